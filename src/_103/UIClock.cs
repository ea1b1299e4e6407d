/*
 * Runs a countdown on an NGUI slider and label. StartClock sets the seconds, fills the slider and
 * schedules ReduceTime once a second through Invoke. FixedUpdate drains the slider smoothly over
 * the whole time. ReduceTime updates the label and, in the last five seconds, snaps the slider to
 * the remaining fraction and plays a tick sound. When the count passes zero, the callback runs and
 * the object deactivates itself.
 */
using UnityEngine;

namespace _103
{
    public class UIClock : MonoBehaviour
    {
        public delegate void TimeOutEvent();
        /// <summary>
        /// 时间超出代理事件
        /// </summary>
        private TimeOutEvent OnTimeOut;
        /// <summary>
        /// 基础时间
        /// </summary>
        private int ClockTime;
        /// <summary>
        /// 文本时间
        /// </summary>
        private UILabel Label_ClockTime;

        private bool isMute;
        /// <summary>
        /// 闹钟滑动条
        /// </summary>
        private UISlider sdSlider;
        /// <summary>
        /// 结束时间
        /// </summary>
        float tallTime;

        public bool IsMute
        {
            get { return isMute; }
            set { isMute = value; }
        }

        void Awake()
        {
            sdSlider = gameObject.GetComponent<UISlider>();

            Label_ClockTime = Common.UICommonHelp.FindChildByName<UILabel>(transform.gameObject, "LbClockTime");
        }

        void FixedUpdate()
        {
            // The bar loses 1/tallTime per second, so a 10-second clock empties in about 10
            // seconds. Time.deltaTime inside FixedUpdate returns the fixed step.
            sdSlider.value -= Time.deltaTime * 1 / tallTime;
        }

        void OnEnable()
        {
            IsMute = false;
        }

        void OnDisable()
        {
            IsMute = true;
        }

        /// <summary>
        /// Drops the callback and any pending tick so an earlier clock can no longer fire. The
        /// slider still drains while the object stays active.
        /// </summary>
        public void ResetTimeOutEvent()
        {
            OnTimeOut = null;
            if (IsInvoking("ReduceTime"))
            {
                CancelInvoke("ReduceTime");
            }
        }

        public void StartClock(int time, TimeOutEvent timeOutEvent)
        {
            Label_ClockTime.text = time.ToString();
            sdSlider.value = 1;
            ClockTime = time;
            this.tallTime = time;
            // Cancelling first keeps a restarted clock from running two tick chains at once. A
            // null callback is accepted and simply means nothing runs at timeout.
            CancelInvoke("ReduceTime");
            OnTimeOut = null;
            if (timeOutEvent != null)
            {
                OnTimeOut = timeOutEvent;
            }
            Invoke("ReduceTime", 1.0f);
        }

        /// <summary>
        /// Trace for StartClock(10): the label shows 9 down to 0, one second apart. From 5 on, the
        /// slider is set to 5/10 = 0.5, then 0.4, and so on. The tick after 0 makes ClockTime -1,
        /// which fires the callback and hides the clock.
        /// </summary>
        private void ReduceTime()
        {
            ClockTime--;

            if (ClockTime >= 0)
            {
                Label_ClockTime.text = ClockTime.ToString();
                Invoke("ReduceTime", 1.0f);
            }
            else
            {
                if (OnTimeOut != null)
                {
                    OnTimeOut();
                }
                CancelInvoke("ReduceTime");
                this.gameObject.SetActive(false);
            }

            // This block also runs on the timeout tick, so the sound plays once more as the clock
            // hides.
            if (ClockTime <= 5)
            {//倒计时操作闹钟滑动条
                // ClockTime is an int but tallTime is a float, so the division keeps the fraction.
                sdSlider.value = 1 * ClockTime / tallTime;
                EventManager.Instance.Excute(AUDIOMANAGER.PLAYSOURCE, new EventParams("Game/Effect/countdown1"));
            }
        }
    }
}
