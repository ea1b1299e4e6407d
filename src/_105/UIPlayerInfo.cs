/*
 * Fills one jackpot-history row. Awake finds the content label, the time label and the head sprite
 * under this object by child path. SetInfo then writes the winner's head icon and the time text,
 * plus a sentence built from the user name, a card-type name and the formatted win amount. SetInfo
 * depends on Awake having cached those references first.
 */
using Common;
using UnityEngine;

namespace _105
{
    public class UIPlayerInfo : MonoBehaviour 
    {
        UILabel LbContent;
        UILabel LbData;
        UISprite IconHead;
        string[] cardTypeName = {"五花牛", "四炸", "五小牛"};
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
            // Maps CardType onto cardTypeName. Below 12 it subtracts 11, so 11 gives index 0;
            // otherwise it subtracts 12, so 12, 13 and 14 give 0, 1 and 2.
            int cardType = 0;
            if (info.CardType < 12)
            {
                cardType = info.CardType - 11;
            }
            else
            {
                cardType = info.CardType - 12;
            }
            // An index outside 0..2, such as CardType 10 giving -1 or 15 giving 3, leaves the
            // content label with whatever text it had before.
            if (cardType < cardTypeName.Length && cardType >= 0)
            {
                LbContent.text = "玩家" + info.UserName + "通过" + cardTypeName[cardType] + "获得[ffec19] " + GameBase.ParseValue(info.WinMoney, false) + "金币[-]";
            }
            
        }

        public void UpdateHead(uint headId)
        {
            string headName = ConfigStatic.StaticData.GetHeadNameById(headId);
            UICommonHelp.SetIcon(IconHead, headName, false);
        }
    }
}
