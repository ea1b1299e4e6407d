/*
 * Fills one prize-pool history entry. SetInfo sets the head icon and the date, and for card types
 * 11 to 14 writes a sentence with the player's name, the hand name from cardTypeName and the
 * coloured win amount.
 */
using Common;
using UnityEngine;

namespace _103
{
    public class UIPlayerInfo : MonoBehaviour
    {
        /// <summary>
        /// Indexed by CardType - 11, so type 11 picks the first name and type 14 the last.
        /// </summary>
        string[] cardTypeName = new string[]{
                "葫芦",
                "四炸",
                "五花牛",
                "五小牛"
            };
        UILabel LbContent;
        UILabel LbData;

        UISprite IconHead;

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
            int nIndex = info.CardType - 11;
            Debug.Log("info.CardType = " + info.CardType);
            // Types outside 11 to 14 leave the content label with whatever text it already had.
            if (nIndex >= 0 && nIndex < cardTypeName.Length)
            {
                // [ffec19] and [-] are NGUI colour markup around the amount.
                LbContent.text = "玩家" + info.UserName + "通过" + cardTypeName[nIndex] + "获得[ffec19] " + GameBase.ParseValue(info.WinMoney) + "金币[-]";
            }
        }

        public void UpdateHead(uint headId)
        {
            string strHeadRes = ConfigStatic.StaticData.GetHeadNameById(headId);
            UICommonHelp.SetIcon(this.IconHead, strHeadRes, false);
        }
    }
}
