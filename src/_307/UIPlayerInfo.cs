/*
 * Fills one list entry from either of two sources. SetInfo(string, long) writes only a name and
 * formatted money, while SetInfo(JiangChiInfo) writes a head icon, a time text and a sentence
 * built from the user name and win amount. Awake looks up all five widgets with the extra false
 * argument, and each overload touches only its own widgets.
 */
using UnityEngine;
using Common;
namespace _307
{
    public class UIPlayerInfo : MonoBehaviour
    {
        private UILabel LbPlayerName;
        private UILabel LbPlayerMoney;
        private UILabel LbContent;
        private UILabel LbData;
        private UISprite IconHead;

        private void Awake()
        {
            LbPlayerName = UICommonHelp.FindChildByName<UILabel>(transform.gameObject, "Label_Name", false);
            LbPlayerMoney = UICommonHelp.FindChildByName<UILabel>(transform.gameObject, "Label_Money", false);
            LbContent = UICommonHelp.FindChildByName<UILabel>(transform.gameObject, "Label_Content", false);
            LbData =  UICommonHelp.FindChildByName<UILabel>(transform.gameObject, "Label_Time", false);
            IconHead = UICommonHelp.FindChildByName<UISprite>(transform.gameObject, "IconHead_Box/Icon_Head", false);
        }

        /// <summary>
        /// 设置上庄玩家信息
        /// </summary>
        /// <param name="name"></param>
        /// <param name="money"></param>
        public void SetInfo(string name, long money)
        {
            LbPlayerName.text = name;
            LbPlayerMoney.text = GameBase.ParseValue(money);
        }

        /// <summary>
        /// 设置奖池玩家信息
        /// </summary>
        /// <param name="info"></param>
        public void SetInfo(JiangChiInfo info)
        {
            UpdateHead(info.UserImageNO);
            LbData.text = info.DataTime;
            // The [ffec19] and [-] tags are NGUI color markup, so only the amount and the text
            // after it up to [-] are tinted.
            LbContent.text = "玩家" + info.UserName + "通过获得[ffec19] " + GameBase.ParseValue(info.WinMoney) + "金币[-]";
        }

        public void UpdateHead(uint headId)
        {
            string name = ConfigStatic.StaticData.GetHeadNameById(headId);
            UICommonHelp.SetIcon(IconHead, name);
        }
    }
}
