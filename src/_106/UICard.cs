/*
 * Shows one playing card on its sprite, either a back face or a face chosen from the card byte in
 * CardData. It also remembers its starting local position, which PlayData uses to raise the middle
 * card and ResetCardPosition restores.
 */
using UnityEngine;
namespace _106
{
    [RequireComponent(typeof(UISprite))]
    public class UICard : MonoBehaviour
    {
        public byte CardData;
        /// <summary> 开始位置 </summary>
        [HideInInspector]
        public Vector3 CardStartPosition;

        void Awake()
        {
            // Captured once in Awake, before any caller moves the card.
            CardStartPosition = transform.localPosition;
        }
        public void SetBackCardSprite()
        {
            GetComponent<UISprite>().spriteName = "0_0";
        }

        public void SetBackCardSprite_Activefalse()
        {
            GetComponent<UISprite>().spriteName = "0_1";
        }

        public void SetCardSprite(byte cad)
        {
            CardData = cad;
            SetCardSprite();
        }

        public void SetCardSprite()
        {
            // A zero byte means no card and shows the back sprite.
            if (CardData <= 0)
            {
                GetComponent<UISprite>().spriteName = "0_0";
                return;
            }

            // The high nibble divided by 16, plus one, gives the first part of the sprite name.
            // The low nibble plus one gives the second, with 14 wrapped to 1, so 0x1C shows 2_13
            // and 0x0D shows 1_1.
            int color = CardData & 0xF0;
            int num = CardData & 0x0F;
            color = color / 0x10 + 1;

            num++;

            if (num == 14)
                num = 1;

            GetComponent<UISprite>().spriteName = color + "_" + num;
        }

        public void ResetCardPosition()
        {
            transform.localPosition = CardStartPosition;
        }
    }
}
