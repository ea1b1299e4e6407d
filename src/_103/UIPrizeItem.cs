/*
 * Displays one prize-pool winner row. Awake caches the name, score, head, card-type and five card
 * sprites, and SetInfo fills them from a PoolPrizeInfo. GameUIWinPool adds this component to
 * freshly cloned rows and then calls SetInfo on them.
 */
using Common;
using UnityEngine;

namespace _103
{
    public class UIPrizeItem : MonoBehaviour {

        UILabel LbName;
        UILabel LbScore;

        UISprite IconHead;
        UISprite IconCardType;
        /// <summary>
        /// There are five card sprites, so CardData longer than five throws in SetInfo.
        /// </summary>
        UISprite[] IconCards = new UISprite[5];

        void Awake()
        {
            LbName = UICommonHelp.FindChildByName<UILabel>(transform.gameObject, "Label_Name");
            LbScore = UICommonHelp.FindChildByName<UILabel>(transform.gameObject, "Label_Score");

            IconHead = UICommonHelp.FindChildByName<UISprite>(transform.gameObject, "IconHead_Box/Icon_Head");
            IconCardType = UICommonHelp.FindChildByName<UISprite>(transform.gameObject, "CardItems/IconNiuNiu");

            for (int i = 0; i < IconCards.Length; i++)
            {
                IconCards[i] = UICommonHelp.FindChildByName<UISprite>(transform.gameObject, "CardItems/IconCard" + i);
            }
        }

        public void SetInfo(PoolPrizeInfo info)
        {
            UpdateHead(info.UserImageNO);
            LbName.text = info.UserName;
            LbScore.text = GameBase.ParseValue(info.WinMoney);

            // Card sprites beyond CardData's length keep what an earlier SetInfo gave them.
            for (int i = 0; i < info.CardData.Length; i++)
            {
                // Uses the same nibble encoding as UICard: 0x2C gives "3_13", and only a
                // low-nibble result of 14 wraps to 1, so 0x0D gives "1_1". There is no separate
                // rule for a high nibble of 0x40 here, so 0x4E gives "5_15".
                int i1 = info.CardData[i] & 0xF0;
                int j = info.CardData[i] & 0x0F;

                i1 = i1 / 16 + 1;
                j = j + 1;
                // SFS小王为14，切需要计算小王为1的情况

                if (j == 14)
                {
                    j = 1;
                }

                IconCards[i].spriteName = i1 + "_" + j;
            }
            
            // uCardType goes straight into the sprite name.
            IconCardType.spriteName = "txt_game_" + info.uCardType;
        }

        public void UpdateHead(uint headId)
        {
            string strHeadRes = ConfigStatic.StaticData.GetHeadNameById(headId);
            UICommonHelp.SetIcon(this.IconHead, strHeadRes, false);
        }
    }
}
