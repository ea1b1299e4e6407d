/*
 * Drives one NGUI card sprite. SetCardSprite turns CardData into a face sprite name and
 * SetBackCardSprite shows the back. Clicks raise or lower the card by 18 units, but only while
 * IsCanHit is set. CardStartYPosition must be assigned before SetCardUp or ResetCardYPosition,
 * because both place the card relative to it.
 */
using UnityEngine;

namespace _102
{
    [RequireComponent(typeof(UISprite))]
    public class UICard : MonoBehaviour
    {
        //当前牌数据
        public byte  CardData;

        [HideInInspector] //牌的初始坐标
        public float CardStartYPosition;

        [HideInInspector] //牌是否抬起
        public bool CardIsUp = false;

        /// <summary>
        /// 牌是否能摸起
        /// </summary>
        [HideInInspector] 
        public bool IsCanHit;

        void Start() { }
        /// <summary>
        /// NGUI click message. It toggles the card between its raised height and its resting
        /// height.
        /// </summary>
        void OnClick()
        {
            if (IsCanHit)
            {
                if (CardIsUp)
                    ResetCardYPosition();
                else
                    SetCardUp();
            }
        }

        /// <summary>
        /// 设置牌背面
        /// </summary>
        public void SetBackCardSprite()
        {
            GetComponent<UISprite>().spriteName = "0_0";
        }

        /// <summary>
        /// 设置牌正面
        /// </summary>
        public void SetCardSprite()
        {
            // Clears the raised flag but does not move the card.
            CardIsUp = false;
            // For a byte, 0 is the only value that passes this test, and it shows the back sprite.
            if (CardData <= 0)
            {
                GetComponent<UISprite>().spriteName = "0_0";
            }
            else
            {
                // The high nibble selects the suit and the low nibble the rank. For 0x3C,
                // 0x30/16+1 = 4 and 12+1 = 13, which gives "4_13". A low nibble of 0x0D becomes 14
                // and is wrapped to 1.
                int temColor = CardData & 0xF0;
                int temNumber = CardData & 0x0F;

                temColor = temColor / 16 + 1;       //1方块   2梅花   3红心   4黑桃
                temNumber++;
                if (temNumber == 14)
                {
                    temNumber = 1;
                }
            
                GetComponent<UISprite>().spriteName = temColor + "_" + temNumber;    //2_5  3_11
            }
        }

        public void SetCardUp()
        {
            CardIsUp = true;
            transform.localPosition = new Vector3(transform.localPosition.x, CardStartYPosition + 18, transform.localPosition.z);
        }

        public void ResetCardYPosition()
        {
            CardIsUp = false;
            transform.localPosition = new Vector3(transform.localPosition.x, CardStartYPosition, transform.localPosition.z);
        }
    }
}
