/*
 * Fills one row of three labels (date, player name and formatted winnings) from a BaoChiInfo
 * record. The labels are found by child name in Awake, so SetInfo must run after Awake.
 */
using Common;
using UnityEngine;

namespace _316
{
    public class UIPlayerInfo : MonoBehaviour
    {
        private UILabel LbPlayerName;
        private UILabel LbPlayerMoney;
        private UILabel LbData;
        void Awake()
        {
            LbPlayerName = UICommonHelp.FindChildByName<UILabel>(this.transform.gameObject, "Label_Name");
            LbPlayerMoney = UICommonHelp.FindChildByName<UILabel>(this.transform.gameObject, "Label_Coin");
            LbData = UICommonHelp.FindChildByName<UILabel>(this.transform.gameObject, "Label_Date");
        }

        public void SetInfo(BaoChiInfo info)
        {
            LbData.text = info.DataTime;
            LbPlayerName.text = info.UserName;
            LbPlayerMoney.text = GameBase.ParseValue(info.WinMoney);
        }
    }
}
