/*
 * Fills one record row from a JiangChiInfo. Awake finds the content label, time label and head
 * icon, and SetInfo puts in the head, the time text and a sentence naming the player, the hand
 * label and the money won.
 */
using UnityEngine;
using Common;


namespace _106
{
    public class UIPlayerInfo : MonoBehaviour
    {

        UILabel LbContent, LbData;

        UISprite IconHead;

        void Awake()
        {
            LbContent = UICommonHelp.FindChildByName<UILabel>(this.gameObject, "Label_Content");
            LbData = UICommonHelp.FindChildByName<UILabel>(this.gameObject, "Label_Time");
            IconHead = UICommonHelp.FindChildByName<UISprite>(this.gameObject, "IconHead_Box/Icon_Head");
        }

        public void SetInfo(GameDefine.JiangChiInfo info)
        {
            UpdateHead(info.UserImageNO);
            LbData.text = info.DataTime;

            // Only card types 7 and 6 get a label; any other value leaves the hand name in the
            // sentence empty.
            string cardType = string.Empty;
            if (info.CardType == 7)
            {
                cardType = "豹子";
            }
            else if (info.CardType == 6)
            {
                cardType = "同花顺";
            }

            // [ffec19] and [-] are NGUI color tags that color only the amount and the word after
            // it.
            LbContent.text = "玩家" + info.UserName + "通过" + cardType + "获得[ffec19] "
                + GameBase.ParseValue(info.WinMoney) + "金币[-]";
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
