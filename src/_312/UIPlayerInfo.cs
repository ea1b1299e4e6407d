/*
 * Fills one row that shows another player's win: the date text as given, the name, and the win
 * amount formatted by GameBase.ParseValue.
 */
using Common;
using UnityEngine;

namespace _312
{
    /// <summary>
    /// 其他人中奖
    /// </summary>
    public class UIPlayerInfo : MonoBehaviour
    {
        private UILabel LbPlayerName;
        private UILabel LbPlayerMoney;
        private UILabel LbData;

        void Awake()
        {
            LbPlayerName = UICommonHelp.FindChildByName<UILabel>(transform.gameObject, "Label_Name");
            LbPlayerMoney = UICommonHelp.FindChildByName<UILabel>(transform.gameObject, "Label_Coin");
            LbData = UICommonHelp.FindChildByName<UILabel>(transform.gameObject, "Label_Date");
        }

        /// <summary>
        /// Awake must have cached the three labels before this is called.
        /// </summary>
        public void SetInfo(BaoChiInfo info)
        {
            LbData.text = info.DataTime;
            LbPlayerName.text = info.UserName;
            LbPlayerMoney.text = GameBase.ParseValue(info.WinMoney);
        }
    }
}
