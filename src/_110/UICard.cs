/*
 * Drives one clickable card sprite. SetCardSprite turns the packed CardData byte into a sprite
 * name, and when IsCanHit is set, clicks toggle the card between its start height and 18 units
 * above it.
 */
using UnityEngine;

namespace _110
{
    [RequireComponent(typeof(UISprite))]
    public class UICard : MonoBehaviour
    {
        /// <summary>
        ///精灵数据
        /// </summary>
        public byte CardData;
        /// <summary>
        /// 开始Y坐标
        /// </summary>        
        [HideInInspector]
        public float CardStartYPosition;
        /// <summary>
        /// 是否已点击
        /// </summary>        
        [HideInInspector]
        public bool CardIsUp;

        /// <summary>
        /// 是否可点击
        /// </summary>        
        [HideInInspector]
        public bool IsCanHit;

        void Start()
        {
        }

        /// <summary>
        /// 点击监听
        /// </summary>
        private void OnClick()
        {
            // Clicks are ignored unless IsCanHit is true; otherwise each click flips CardIsUp and
            // moves the card.
            if (IsCanHit)
            {
                if (CardIsUp)
                {
                    ResetCardYPosition();
                }
                else
                {
                    SetCardUp();
                }
            }
        }

        public void SetBackCardSprite()
        {
            GetComponent<UISprite>().spriteName = "0_0";
        }

        /// <summary>
        /// 设置卡牌精灵
        /// </summary>
        public void SetCardSprite()
        {
            CardIsUp = false;
            // A value of zero shows the same sprite as SetBackCardSprite.
            if (CardData <= 0)
            {
                GetComponent<UISprite>().spriteName = "0_0";
            }
            else
            {
                // The high nibble gives the first part of the name, and the low nibble plus one
                // gives the second, with 14 wrapped to 1. For 0x1C: 0x10/16+1 = 2 and 12+1 = 13,
                // giving "2_13". For 0x0D: 1, and 14 wraps to 1, giving "1_1".
                int CardColor = (CardData & 0xF0);
                int CardPoint = (CardData & 0x0F);
                CardColor = CardColor / 16 + 1;
                CardPoint += 1;
                if (CardPoint == 14)
                    CardPoint = 1;
                GetComponent<UISprite>().spriteName = CardColor + "_" + CardPoint;
            }
        }

        /// <summary>
        /// 设置卡牌位置(向上移动一定距离)
        /// </summary>
        public void SetCardUp()
        {
            CardIsUp = true;

            // Y is computed from CardStartYPosition rather than the current height, so repeated
            // calls do not stack the offset.
            transform.localPosition = new Vector3(transform.localPosition.x, CardStartYPosition + 18, transform.localPosition.z);
        }

        /// <summary>
        /// 设置卡牌位置(回到初始位置)
        /// </summary>
        public void ResetCardYPosition()
        {
            CardIsUp = false;
            transform.localPosition = new Vector3(transform.localPosition.x, CardStartYPosition, transform.localPosition.z);
        }
    }
}
