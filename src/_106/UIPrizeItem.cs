/*
 * Displays one winner row for GameUIWinPool, which adds this component to each cloned row. Awake
 * finds the name, score, head, card-type and three card sprites, and SetInfo fills them from a
 * PoolPrizeInfo.
 */
using UnityEngine;
using Common;
using ConfigStatic;

namespace _106
{
    public class UIPrizeItem : MonoBehaviour
    {

        UILabel LbName,LbScore ;

        UISprite IconHead,IconCardType;

        /// <summary>
        /// Fixed at three entries; SetInfo indexes it with every entry of info.CardData, so that
        /// array must not be longer than three.
        /// </summary>
        UISprite[] IconCards = new UISprite[3];

        void Awake()
        {
            LbName = UICommonHelp.FindChildByName<UILabel>(this.gameObject, "Label_Name");
            LbScore = UICommonHelp.FindChildByName<UILabel>(this.gameObject, "Label_Score");
            IconHead = UICommonHelp.FindChildByName<UISprite>(this.gameObject, "IconHead_Box/Icon_Head");
            IconCardType = UICommonHelp.FindChildByName<UISprite>(this.gameObject, "CardItems/IconPaiXing");
            for (int i = 0; i < IconCards.Length; i++)
            {
                IconCards[i] = UICommonHelp.FindChildByName<UISprite>(this.gameObject, "CardItems/IconCard" + i);
            }
        }

        public void SetInfo(GameDefine.PoolPrizeInfo info)
        {
            UpdateHead(info.UserImageNO);
            Debug.Log("infoUserName = " + info.UserName);
            LbName.text = info.UserName;
            LbScore.text = GameBase.ParseValue(info.WinMoney);

            // Uses the same decoding as UICard.SetCardSprite, so 0x1C shows 2_13. A zero byte
            // gives 1_1 here, because there is no separate back-face case.
            for (int i = 0; i < info.CardData.Length; i++)
            {
                int color = info.CardData[i] & 0xF0;
                int num = info.CardData[i] & 0x0F;
                color = color / 0x10 + 1;

                num++;

                if (num == 14)
                    num = 1;

                IconCards[i].spriteName = color + "_" + num;
            }

            // Type 7 uses the sprite PlayData shows for SH_THREE, and 6 the one for
            // SH_SAME_HUA_CONTINUE. Other values leave the previous sprite, which stays visible
            // when GameUIWinPool reuses a row.
            if (info.uCardType == 7)
            {
                IconCardType.spriteName = "txt_game_6";
            }
            else if (info.uCardType == 6)
            {
                IconCardType.spriteName = "txt_game_5";
            }
        }


        /// <summary>
        /// 更新玩家头像
        /// </summary>
        /// <param name="headId">头像ID.</param>
        public void UpdateHead(uint headId)
        {
            string headIcon = ConfigStatic.StaticData.GetHeadNameById(headId);
            UICommonHelp.SetIcon(IconHead, headIcon, false);
        }
    }
}
