/*
 * Fills three labels (date, name and formatted win money) from a BaoChiInfo record, so Awake must
 * have run before SetInfo.
 */
using UnityEngine;
using Common;

namespace _313
{
    public class UIPlayerInfo : MonoBehaviour
    {

        UILabel LbPlayerName;
        UILabel LbPlayerMoney;
        UILabel LbData;

        void Awake()
        {
            LbPlayerName = UICommonHelp.FindChildByName<UILabel>(transform.gameObject, "Label_Name");
            LbPlayerMoney = UICommonHelp.FindChildByName<UILabel>(transform.gameObject, "Label_Coin");
            LbData = UICommonHelp.FindChildByName<UILabel>(transform.gameObject, "Label_Date");
        }

        public void SetInfo(BaoChiInfo info)
        {
            LbData.text = info.DataTime;
            LbPlayerName.text = info.UserName;
            // WinMoney is formatted through GameBase.ParseValue with false, as the other money
            // labels are.
            LbPlayerMoney.text = GameBase.ParseValue(info.WinMoney, false);
        }
    }
}
