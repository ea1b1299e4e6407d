/*
 * Represents one clickable playing card. SetCardSprite turns the high and low nibbles of CardData
 * into a sprite name. While IsCanHit is set, clicks toggle the card between its rest height and 18
 * units above it. CardStartYPosition must be set before the position methods run, since both
 * rebuild the local position from it.
 */
using UnityEngine;

namespace _103
{
    [RequireComponent(typeof(UISprite))]
    public class UICard : MonoBehaviour
    {
        public byte CardData;

        [HideInInspector]
        public float CardStartYPosition;
        [HideInInspector]
        public bool CardIsUp;
        [HideInInspector]
        public bool IsCanHit;

        void Start()
        {
        }

        /// <summary>
        /// This is the NGUI click message. It is ignored unless IsCanHit is true; otherwise a
        /// lowered card is raised and a raised card is lowered.
        /// </summary>
        void OnClick()
        {
            if (!IsCanHit)
                return;

            if (CardIsUp)
            {
                ResetCardYPosition();
            }
            else
            {
                SetCardUp();
            }
        }

        /// <summary>
        /// 设置牌背
        /// </summary>
        public void SetBackCardSprite()
        {
            GetComponent<UISprite>().spriteName = "0_0";
        }

        /// <summary>
        /// 设置牌面
        /// </summary>
        public void SetCardSprite()
        {
            // Only the flag is cleared here and the position is not moved, so callers lower the
            // card themselves.
            CardIsUp = false;

            // A zero byte shows the same "0_0" sprite as SetBackCardSprite.
            if (CardData <= 0)
            {
                this.GetComponent<UISprite>().spriteName = "0_0";
            }
            else
            {
                int i = CardData & 0xF0;
                int j = CardData & 0x0F;

                // The name is (high nibble / 16 + 1) "_" (low nibble + 1). For example, 0x2C gives
                // 3 and 13, so "3_13".
                i = i / 16 + 1;
                j = j + 1;
                //SFS小王为14，切需要计算小王为1的情况

                if (i == 5)
                {
                    // For a high nibble of 0x40 (i = 5), values of 14 and above are shifted down
                    // by 14: 0x4E gives "5_1" and 0x4D gives "5_0". For other rows only 14 wraps
                    // to 1, so 0x0D gives "1_1".
                    if (j >= 14)
                        j -= 14;
                }
                else
                    if (j == 14)
                        j = 1;

                this.GetComponent<UISprite>().spriteName = i + "_" + j;
            }
        }

        /// <summary>
        /// 设置牌升起状态
        /// </summary>
        public void SetCardUp()
        {
            CardIsUp = true;
            // The raised height is always measured from the stored rest height, so repeated calls
            // do not stack.
            transform.localPosition = new Vector3(transform.localPosition.x, CardStartYPosition + 18, transform.localPosition.z);
        }

        /// <summary>
        /// 重设牌的位置
        /// </summary>
        public void ResetCardYPosition()
        {
            CardIsUp = false;
            transform.localPosition = new Vector3(transform.localPosition.x, CardStartYPosition, transform.localPosition.z);
        }
    }
}
