/*
 * Fills one jackpot-winner entry from a JiangChiInfo. It shows the head sprite for the player's
 * image number, the entry's time text, and a sentence with the player's name and the formatted win
 * amount.
 */
using UnityEngine;
using Common;
namespace _303
{
    public class UIPlayerInfo : MonoBehaviour
    {

        private UILabel LbContent;
        private UILabel LbData;

        private UISprite IconHead;

        void Awake()
        {
            LbContent = UICommonHelp.FindChildByName<UILabel>(transform.gameObject, "Label_Content");
            LbData = UICommonHelp.FindChildByName<UILabel>(transform.gameObject, "Label_Time");
            IconHead = UICommonHelp.FindChildByName<UISprite>(transform.gameObject, "IconHead_Box/Icon_Head");
        }

        public void SetInfo(JiangChiInfo info)
        {
            UpdateHead(info.UserImageNO);
            LbData.text = info.DataTime;
            // The [ffec19] and [-] tags color the amount and the text after it in the label.
            LbContent.text = "玩家" + info.UserName + "通过获得[ffec19] " + GameBase.ParseValue(info.WinMoney,true) + "金币[-]";
        }

        public void UpdateHead(uint headId)
        {
            string imgName = ConfigStatic.StaticData.GetHeadNameById(headId);
            UICommonHelp.SetIcon(IconHead, imgName, false);
        }
    }
}
