/*
 * Fills one jackpot-record row with a head icon, a time label, and a sentence naming the player,
 * the hand and the coins won. Awake caches the three children by path, so it must run before
 * SetInfo.
 */
using UnityEngine;
using Common;

namespace _102
{
    public class UIPlayerInfo : MonoBehaviour
    {
        private UILabel LbContent;
        private UILabel LbData;
        private UISprite IconHead;

        private void Awake()
        {
            LbContent = UICommonHelp.FindChildByName<UILabel>(transform.gameObject, "Label_Content");
            LbData = UICommonHelp.FindChildByName<UILabel>(transform.gameObject, "Label_Time");
            IconHead = UICommonHelp.FindChildByName<UISprite>(transform.gameObject, "IconHead_Box/Icon_Head");
        }

        public void SetInfo(JiangChiInfo info)
        {
            UpdateHead(info.UserImageNO);
            LbData.text = info.DataTime;
            string strTemp = string.Empty;
            // Only CardType 7 and 6 get hand names. Any other value leaves the hand part of the
            // sentence empty.
            if (info.CardType == 7)
            {
                strTemp = "同花顺";
            }
            else if (info.CardType == 6)
            {
                strTemp = "豹子";
            }
            // [ffec19] and [-] are NGUI colour markup that tint the amount and the word for coins.
            LbContent.text = "玩家" + info.UserName + "通过" + strTemp + "获得[ffec19] " + GameBase.ParseValue(info.WinMoney) + "金币[-]"; 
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
