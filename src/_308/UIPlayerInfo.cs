/*
 * Fills a player info widget from one of two sources. SetInfo(string, long) writes only the name
 * and money labels. SetInfo(JiangChiInfo) writes the head, the time label and a content line.
 * Awake looks up all five widgets, so each caller must use the overload that matches its prefab.
 */
using Common;
using UnityEngine;

namespace _308
{
    public class UIPlayerInfo : MonoBehaviour
    {

        private UILabel LbPlayerName;

        private UILabel LbPlayerMoney;

        private UILabel LbContent;

        private UILabel LbData;
        private UISprite IconHead;

        void Awake()
        {
            LbPlayerName = UICommonHelp.FindChildByName<UILabel>(gameObject, "Label_Name", false);
            LbPlayerMoney = UICommonHelp.FindChildByName<UILabel>(gameObject, "Label_Money", false);

            LbContent = UICommonHelp.FindChildByName<UILabel>(gameObject, "Label_Content", false);
            LbData = UICommonHelp.FindChildByName<UILabel>(gameObject, "Label_Time", false);
            IconHead = UICommonHelp.FindChildByName<UISprite>(gameObject, "IconHead_Box/Icon_Head", false);
        }

        public void SetInfo(string name, long money)
        {
            LbPlayerName.text = name;
            LbPlayerMoney.text = GameBase.ParseValue(money);
        }

        /// <summary>
        /// Uses the head, time and content widgets but not the name or money labels.
        /// </summary>
        public void SetInfo(JiangChiInfo info)
        {
            UpdateHead(info.UserImageNO);
            LbData.text = info.DataTime;
            // The amount sits inside NGUI colour markup, so [ffec19] tints it and [-] restores the
            // previous colour.
            LbContent.text ="玩家" + info.UserName + "通过获得[ffec19] " + GameBase.ParseValue(info.WinMoney) + "金币[-]";
        }

        public void UpdateHead(uint headId)
        {
            string headName = ConfigStatic.StaticData.GetHeadNameById(headId);
            UICommonHelp.SetIcon(IconHead, headName);
        }
    }
}
