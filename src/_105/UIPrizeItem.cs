/*
 * Fills one prize-pool winner row. Awake caches the name, score and head widgets, the card-type
 * sprite and five card sprites named IconCard0 to IconCard4. SetInfo turns a PoolPrizeInfo into
 * label text and sprite names, decoding each card byte into a "suit_value" sprite name.
 */
using Common;
using UnityEngine;

namespace _105
{
    public class UIPrizeItem : MonoBehaviour
    {
        UILabel LbName;
        UILabel LbScore;
        UISprite IconHead;
        UISprite IconCardType;
        /// <summary>
        /// Five card slots, filled by index 0 to 4 in Awake from children IconCard0 to IconCard4.
        /// </summary>
        UISprite[] IconCards = new UISprite[5];

        void Awake()
        {
            LbName = UICommonHelp.FindChildByName<UILabel>(transform.gameObject, "Label_Name");
            LbScore = UICommonHelp.FindChildByName<UILabel>(transform.gameObject, "Label_Score");
            IconHead = UICommonHelp.FindChildByName<UISprite>(transform.gameObject, "IconHead_Box/Icon_Head");
            IconCardType = UICommonHelp.FindChildByName<UISprite>(transform.gameObject, "CardItems/IconNiuNiu");
            for (var i = 0; i < IconCards.Length; ++i)
            {
                IconCards[i] = UICommonHelp.FindChildByName<UISprite>(transform.gameObject, "CardItems/IconCard" + i);
            }
        }

        public void SetInfo(PoolPrizeInfo info)
        {
            UpdateHead(info.UserImageNO);
            LbName.text = info.UserName;
            LbScore.text = GameBase.ParseValue(info.WinMoney, false);
            // Each card byte is split into a high nibble and a low nibble, each shifted to start
            // at 1. For 0x2C the first part is 0x20/0x10+1 = 3 and the second is 0x0C+1 = 13, so
            // the sprite is "3_13".
            for (var i = 0; i < info.CardData.Length; i++)
            {
                int huaCard = info.CardData[i] & 0xF0;
                int valueCard = info.CardData[i] & 0x0F;
                huaCard = huaCard / 0x10 + 1;
                valueCard++;
                // A low nibble of 13 gives 14, which wraps to 1, so 0x0D becomes "1_1".
                if (valueCard == 14)
                {
                    valueCard = 1;
                }
                IconCards[i].spriteName = huaCard + "_" + valueCard;
            }
            // The card-type sprite name is the prefix plus the number, so uCardType 5 selects
            // "txt_game_5".
            IconCardType.spriteName = "txt_game_" + info.uCardType;
        }

        public void UpdateHead(uint headId)
        {
            string headName = ConfigStatic.StaticData.GetHeadNameById(headId);
            UICommonHelp.SetIcon(IconHead, headName, false);
        }
    }
}
