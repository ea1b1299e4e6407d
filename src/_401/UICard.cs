/*
 * Displays one card as an NGUI sprite whose name is built from the CardData byte, with 0 showing
 * the back sprite "0_0". When IsCanHit is set, a click toggles the card between CardStartYPosition
 * and 18 units above it. CardStartYPosition must be set by the caller before the card is raised or
 * lowered.
 */
using UnityEngine;

namespace _401
{
    [RequireComponent(typeof(UISprite))]
    public class UICard : MonoBehaviour
    {
        /// <summary>
        /// 牌的值
        /// </summary>
        public byte CardData = 0;
        /// <summary>
        /// 牌的起始Y坐标
        /// </summary>
        [HideInInspector]
        public float CardStartYPosition = 0;
        /// <summary>
        /// 牌当前是否是弹起状态
        /// </summary>
        [HideInInspector]
        public bool CardIsUp = false;

        /// <summary>
        /// 牌是否可以点击
        /// </summary>
        [HideInInspector]
        public bool IsCanHit = false;

        void Start()
        {
        }

        /// <summary>
        /// 点击事件
        /// </summary>
        void OnClick()
        {
            // NGUI sends OnClick to the object; clicks are ignored unless IsCanHit is true.
            if (IsCanHit)
            {
                if (CardIsUp)
                {
                    ResetCardYPosition();
                }
                else {
                    SetCardUp();
                }
            }
        }

        /// <summary>
        /// 设置牌背面图片
        /// </summary>
        public void SetBackCardSprite()
        {
            GetComponent<UISprite>().spriteName = "0_0";
        }

        /// <summary>
        /// 设置牌正面图片
        /// </summary>
        public void SetCardSprite()
        {
            // The raised flag is cleared here without moving the card back down.
            CardIsUp = false;
            // CardData is a byte, so this branch is taken only for 0.
            if (CardData <= 0)
            {
                GetComponent<UISprite>().spriteName = "0_0";
            }
            else
            {
                // The high nibble picks the row and the low nibble the column, both counted from
                // 1. For 0x1C the row is 0x10 / 16 + 1 = 2 and the column 12 + 1 = 13, giving
                // "2_13"; for 0x0D the column would be 14, which wraps to 1, giving "1_1".
                int spritLineIndex = CardData & 0xF0;
                int spritColumnIndex = CardData & 0x0F;
                spritLineIndex = spritLineIndex / 16 + 1;
                spritColumnIndex++;
                if (spritColumnIndex == 14)
                {
                    spritColumnIndex = 1;
                }
                GetComponent<UISprite>().spriteName = spritLineIndex + "_" + spritColumnIndex;
            }
        }

        /// <summary>
        /// 设置牌Y坐标弹起
        /// </summary>
        public void SetCardUp()
        {
            CardIsUp = true;
            // The raised height is always measured from CardStartYPosition, not from the current
            // y, so repeated calls do not stack.
            transform.localPosition = new Vector3(transform.localPosition.x, CardStartYPosition+18, transform.localPosition.z);
        }

        /// <summary>
        /// 恢复牌Y坐标至起始状态
        /// </summary>
        public void ResetCardYPosition()
        {
            CardIsUp = false;
            transform.localPosition = new Vector3(transform.localPosition.x, CardStartYPosition, transform.localPosition.z);
        }
    }
}
