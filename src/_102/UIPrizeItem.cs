/*
 * Fills one prize-pool row with the winner's head, name, amount, up to five card sprites and the
 * hand-type badge. GameUIWinPool adds this component to each cloned row and then calls SetInfo.
 * Awake resolves the children under the row by path before that.
 */
using UnityEngine;
using Common;

namespace _102
{
    public class UIPrizeItem : MonoBehaviour
    {
        private UILabel LbName;
        private UILabel LbScore;
        private UISprite IconHead;
        private UISprite IconCardType;
        private UISprite[] IconCards = new UISprite[5];

        private void Awake()
        {
            LbName = UICommonHelp.FindChildByName<UILabel>(transform.gameObject, "Label_Name");
            LbScore = UICommonHelp.FindChildByName<UILabel>(transform.gameObject, "Label_Score");
            IconHead = UICommonHelp.FindChildByName<UISprite>(transform.gameObject, "IconHead_Box/Icon_Head");
            IconCardType = UICommonHelp.FindChildByName<UISprite>(transform.gameObject, "CardItems/IconNiuNiu");
            for(int i=0;i<IconCards.Length;i++)
            {
                IconCards[i] = UICommonHelp.FindChildByName<UISprite>(transform.gameObject, "CardItems/IconCard"+i);
            }
        }

        public void SetInfo(PoolPrizeInfo info)
        {
            UpdateHead(info.UserImageNO);
            LbName.text = info.UserName;
            LbScore.text = GameBase.ParseValue(info.WinMoney);
            // One sprite per card, so CardData may hold at most five values. The decoding matches
            // UICard: 0x3C gives suit 4 and rank 13, producing "4_13", and a low nibble of 0x0D
            // wraps to 1. Slots beyond the array length keep their previous sprite.
            for (int i = 0; i < info.CardData.Length; i++)
            {
                int temColor = info.CardData[i] & 0xF0;
                int temNumber = info.CardData[i] & 0x0F;

                temColor = temColor / 16 + 1;       //1方块   2梅花   3红心   4黑桃
                temNumber++;
                if (temNumber == 14)
                {
                    temNumber = 1;
                }

                IconCards[i].spriteName = temColor + "_" + temNumber;    //2_5  3_11
            }
            // The badge name follows the same "txt_game_" plus type pattern that the seat panels
            // use.
            IconCardType.spriteName = "txt_game_" + info.uCardType;
        }
        /// <summary>
        /// 修改玩家头像
        /// </summary>
        /// <param name="headId">头像ID</param>
        public void UpdateHead(uint headId)
        {
            string nameIcon = ConfigStatic.StaticData.GetHeadNameById(headId);
            UICommonHelp.SetIcon(IconHead, nameIcon);
        }
    }
}
