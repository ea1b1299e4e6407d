/*
 * Shows a won amount and, when the claim button is clicked, hides itself and runs the stored
 * callback once.
 */
using System;
using Common;
using UnityEngine;

namespace solrenex
{
    /// <summary>
    /// 奖励结算面板：显示赢得的钱，领取时执行回调后关闭。
    /// </summary>
    public class GameUIBonusResult : MonoBehaviour
    {
        private UILabel LbWinScore;
        private Action CallBack;

        void Awake()
        {
            LbWinScore = UICommonHelp.FindChildByName<UILabel>(gameObject, "UI_Group/Coin_Box/Label_Coin");
            EventDelegate.Set(UICommonHelp.FindChildByName<UIButton>(gameObject, "UI_Group/Button_Get").onClick, OnPressLingQu);
        }

        /// <summary>
        /// The callback is cleared after it runs, so another claim without a new ShowUi does
        /// nothing more.
        /// </summary>
        private void OnPressLingQu()
        {
            gameObject.SetActive(false);
            if (CallBack != null)
            {
                CallBack();
                CallBack = null;
            }
        }

        /// <summary>
        /// Only stores and fills; making the panel visible is left to the caller.
        /// </summary>
        public void ShowUi(long winScore, Action callBack)
        {
            CallBack = callBack;
            LbWinScore.text = GameBase.ParseValue(winScore);
        }
    }
}
