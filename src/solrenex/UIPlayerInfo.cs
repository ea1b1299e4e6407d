/*
 * Fills one record row from a BaoChiInfo: the date text, the user name and the win amount
 * formatted through GameBase.ParseValue.
 */
using UnityEngine;
using Common;

namespace solrenex
{
    public class UIPlayerInfo : MonoBehaviour
    {
        private UILabel LbPlayerName;

        private UILabel LbPlayerMoney;

        private UILabel LbData;

        void Awake()
        {
            LbPlayerName = UICommonHelp.FindChildByName<UILabel>(gameObject, "Label_Name");
            LbPlayerMoney = UICommonHelp.FindChildByName<UILabel>(gameObject, "Label_Coin");
            LbData = UICommonHelp.FindChildByName<UILabel>(gameObject, "Label_Date");

        }

        /// <summary>
        /// Awake must have run first, since it caches the three labels.
        /// </summary>
        public void SetInfo(BaoChiInfo info)
        {
            LbData.text = info.DataTime;
            LbPlayerName.text = info.UserName;
            LbPlayerMoney.text = GameBase.ParseValue(info.WinMoney, false);
        }
    }
}
