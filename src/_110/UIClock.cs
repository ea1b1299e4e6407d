/*
 * Counts a whole-second timer down on a label using Invoke, raises the stored callback once the
 * count passes zero, then deactivates the clock.
 */
using UnityEngine;

namespace _110
{
    public class UIClock : MonoBehaviour
    {
        public delegate void TimeOutEvent();

        private TimeOutEvent OnTimeOut;

        private int ClockTime;

        private float tallTime;
        UILabel LbClockTime;
        public AudioSource Audio_Game;

        bool isMute;
        void Awake()
        {
            LbClockTime = Common.UICommonHelp.FindChildByName<UILabel>(this.gameObject, "LbClockTime");
        }

        /// <summary>
        /// 重置倒计时回调事件
        /// </summary>
        public void ResetTimeOutEvent()
        {
            OnTimeOut = null;
            if (IsInvoking("ReduceTime"))
                CancelInvoke("ReduceTime");
        }

        /// <summary>
        /// 开始倒计时 动画  上层UI在动画结束处 调用此方法
        /// </summary>
        public void StartClock(int time, TimeOutEvent timeOutEvent)
        {
            LbClockTime.text = time.ToString();
            ClockTime = time;
            tallTime = time;
            // Cancelling first stops a restart from running two tick chains at once.
            CancelInvoke("ReduceTime");
            OnTimeOut = null;
            if (timeOutEvent != null)
                OnTimeOut = timeOutEvent;
            Invoke("ReduceTime", 1);
        }

        /// <summary>
        ///  削减倒计时
        /// </summary>
        private void ReduceTime()
        {
            // Each tick schedules the next one. For StartClock(3), the label shows 3, then 2, 1
            // and 0 at one-second steps; the fourth tick takes the count to -1, fires OnTimeOut
            // and hides the clock.
            ClockTime--;
            if (ClockTime >= 0)
            {
                LbClockTime.text = ClockTime.ToString();
                Invoke("ReduceTime", 1);

            }
            else
            {
                if (OnTimeOut != null)
                    OnTimeOut();
                CancelInvoke("ReduceTime");
                gameObject.SetActive(false);
            }
            // The countdown sound plays on every tick at or below 5, including the final -1 tick.
            if (ClockTime <= 5)
            {
                EventManager.Instance.Excute(AUDIOMANAGER.PLAYSOURCE, new EventParams("countdown"));
            }
        }
    }
}
