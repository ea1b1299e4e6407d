/*
 * Counts down whole seconds on a label while a UISlider drains smoothly from 1 toward 0.
 * StartClock sets the count, stores the callback and schedules ReduceTime with Invoke; each tick
 * schedules the next one. When the count drops below zero, the callback runs and the object
 * deactivates. During the last five seconds each tick resets the slider to the exact ratio and
 * plays the countdown sound.
 */
using UnityEngine;

namespace _401
{
    /// <summary>
    /// 在界面中,计时器Component
    /// </summary>
    public class UIClock : MonoBehaviour
    {
        public delegate void TimeOutEvent();

        private TimeOutEvent OnTimeOut = null;

        /// <summary>
        /// Whole seconds left; it becomes -1 on the tick that ends the clock.
        /// </summary>
        private int ClockTime=0;

        private UILabel LbClockTime;

        public AudioSource Audio_Game = null;

        bool isMute;

        private UISlider sdSlider;

        /// <summary>
        /// The starting time, used as the slider divisor, so the slider loses 1 / tallTime per
        /// second.
        /// </summary>
        private float tallTime = 0;

        void Awake()
        {
            sdSlider = this.gameObject.GetComponent<UISlider>();
            LbClockTime = Common.UICommonHelp.FindChildByName<UILabel>(this.transform.gameObject, "LbClockTime");
        }

        void FixedUpdate()
        {
            // In FixedUpdate, Time.deltaTime is the fixed step, so the drain matches elapsed time
            // between the one-second ticks.
            sdSlider.value -= Time.deltaTime * 1f / tallTime;
        }

        /// <summary>
        /// Drops the callback and stops ticking, but the label and slider stay as they are.
        /// </summary>
        public void ResetTimeOutEvent()
        {
            OnTimeOut = null;
            if (this.IsInvoking("ReduceTime"))
            {
                this.CancelInvoke("ReduceTime");
            }
        }

        /// <summary>
        /// 开始
        /// </summary>
        /// <param name="time"></param>
        /// <param name="timeOutEvent"></param>
        public void StartClock(int time, TimeOutEvent timeOutEvent)
        {
            LbClockTime.text = time.ToString();

            sdSlider.value = 1;
            ClockTime = time;
            tallTime = time;
            // Any running countdown is cancelled first, so restarting never leaves two tick chains
            // running.
            this.CancelInvoke("ReduceTime");
            OnTimeOut = null;
            if (timeOutEvent != null)
            {
                OnTimeOut = timeOutEvent;
            }
            // The first decrement comes one second after start.
            this.Invoke("ReduceTime", 1);
        }

        private void ReduceTime()
        {
            ClockTime--;
            // With time = 3, the label shows 3, 2, 1 and 0 on successive ticks; the fifth tick
            // reaches -1, fires OnTimeOut and deactivates the clock.
            if (ClockTime >= 0)
            {
                LbClockTime.text = ClockTime.ToString();
                this.Invoke("ReduceTime", 1);
            }
            else
            {
                if (OnTimeOut != null)
                {
                    OnTimeOut();
                }
                this.CancelInvoke("ReduceTime");
                gameObject.SetActive(false);
            }

            // Also runs on the final -1 tick after the clock has been deactivated.
            if (ClockTime <= 5)
            {
                sdSlider.value = 1f * ClockTime / tallTime;
                EventManager.Instance.Excute(AUDIOMANAGER.PLAYSOURCE, new EventParams("countdown"));
            }
        }
    }
}
