/*
 * Shows either a player's name and money, or one jackpot win entry with head icon, time and a
 * colored message; each SetInfo overload writes only its own labels.
 */
using UnityEngine;
using Common;

namespace _309
{
    public class UIPlayerInfo : MonoBehaviour
    {
        UILabel LbPlayerName;
        UILabel LbPlayerMoney;
        UILabel LbContent;
        UILabel LbData;
        UISprite IconHead;

        void Awake()
        {
            LbPlayerName = UICommonHelp.FindChildByName<UILabel>(this.transform.gameObject, "Label_Name", false);
            LbPlayerMoney = UICommonHelp.FindChildByName<UILabel>(this.transform.gameObject, "Label_Money", false);
            LbContent = UICommonHelp.FindChildByName<UILabel>(this.transform.gameObject, "Label_Content", false);
            LbData = UICommonHelp.FindChildByName<UILabel>(this.transform.gameObject, "Label_Time", false);
            IconHead = UICommonHelp.FindChildByName<UISprite>(this.transform.gameObject, "IconHead_Box/Icon_Head", false);

        }
        /// <summary>
        /// Leaves the head, time and content labels untouched.
        /// </summary>
        public void SetInfo(string name, long money)
        {
            LbPlayerName.text = name;
            LbPlayerMoney.text = GameBase.ParseValue(money,false);
        }
        /// <summary>
        /// The message wraps the formatted amount and the currency word in an NGUI color tag, from
        /// [ffec19] to [-], so only that part is drawn in the highlight color.
        /// </summary>
        public void SetInfo(JiangChiInfo info)
        {
            UpdateHead(info.UserImageNO);
            LbData.text = info.DataTime;
            LbContent.text = "玩家" + info.UserName + "通过获得[ffec19] " + GameBase.ParseValue(info.WinMoney, false) + "金币[-]";
        }
        public void UpdateHead(uint headId)
        {
            string headName = ConfigStatic.StaticData.GetHeadNameById(headId);
            UICommonHelp.SetIcon(IconHead, headName, false);
        }

    }
}
