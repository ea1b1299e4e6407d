/*
 * Runs a whole-second countdown that is shown on a label and on a UISlider. StartClock resets the
 * display, stores the callback and schedules ReduceTime one second later. ReduceTime reschedules
 * itself every second until the count drops below zero, then calls the callback and deactivates
 * the object. Between ticks FixedUpdate drains the slider smoothly; in the last five seconds each
 * tick snaps the slider to the remaining fraction and plays a countdown sound. ResetTimeOutEvent
 * and OnDestroy cancel the pending tick by its method name.
 */
using UnityEngine;

namespace _102
{
    public class UIClock : MonoBehaviour
    {
        #region Member
        int ClockTime;//倒计时时间
        UILabel Label_ClockTime;//倒计时时间Label

        /// <summary>
        /// Follows the enabled state: false while enabled, true after OnDisable.
        /// </summary>
        private bool isMute;

        UISlider sdSlider;
        float tallTime;//总时间
        #endregion

        public bool IsMute
        {
            get 
            {
                return isMute;
            }
            set
            {
                isMute = value;
            }
        }
        void Awake()
        {
            sdSlider = gameObject.GetComponent<UISlider>();
            Label_ClockTime = Common.UICommonHelp.FindChildByName<UILabel>(transform.gameObject, "LbClockTime");
        }

        /// <summary>
        /// 帧时间进度
        /// </summary>
        void FixedUpdate()
        {
            // Removes deltaTime/tallTime on each fixed step, so a full bar empties in about
            // tallTime seconds. With tallTime 10 the bar loses 0.1 per second.
            sdSlider.value -= Time.deltaTime * 1 / tallTime;
        }

        /// <summary>
        /// 激活时调用
        /// </summary>
        void OnEnable()
        {
            IsMute = false;
        }
        /// <summary>
        /// 关闭时调用
        /// </summary>
        void OnDisable()
        {
            IsMute = true;
        }

        /// <summary>
        /// Drops the callback and the pending tick but leaves the label text and slider value
        /// untouched.
        /// </summary>
        public void ResetTimeOutEvent()
        {
            OnTimeOut = null;
            if (IsInvoking("ReduceTime"))
            {
                CancelInvoke("ReduceTime");
            }
        }


        public delegate void TimeOutEvent();
        TimeOutEvent OnTimeOut;
        //开始倒计时
        public void StartClock(int time, TimeOutEvent timeOutEvent)
        {
            Label_ClockTime.text = time.ToString();
            sdSlider.value = 1;
            ClockTime = time;
            tallTime = time;
            // Cancels any earlier countdown so that only one chain of ticks runs.
            CancelInvoke("ReduceTime");
            OnTimeOut = null;
            if (timeOutEvent != null)
                OnTimeOut = timeOutEvent;
            Invoke("ReduceTime", 1);
        }

        //倒计时每秒减少时间并显示剩余时间，小于等于5秒时播放倒计时音效
        void ReduceTime()
        {
            // Skips a tick that lands after the object was destroyed, since Unity's overloaded
            // comparison reports a destroyed object as null.
            if (gameObject == null)
                return;
            ClockTime--;
            // With time 3 the label reads 2, 1 and 0 on successive ticks, and the fourth tick
            // (count -1) fires the timeout.
            if (ClockTime >= 0)
            {
                Label_ClockTime.text = ClockTime.ToString();
                Invoke("ReduceTime", 1);
            }
            else
            {
                if (OnTimeOut != null)
                {
                    OnTimeOut();
                }
                if (IsInvoking("ReduceTime"))
                {
                    CancelInvoke("ReduceTime");
                }
                gameObject.SetActive(false);
            }

            // This check also runs on the timeout tick, when the count is -1. For example, with
            // tallTime 10 a count of 5 sets the slider to 0.5.
            if (ClockTime <= 5)
            {
                sdSlider.value = 1 * ClockTime / tallTime;

                EventManager.Instance.Excute(AUDIOMANAGER.PLAYSOURCE, new EventParams("Game/Effect/countdown1"));
            }

        }

        void OnDestroy()
        {
            if (IsInvoking("ReduceTime"))
            {
                CancelInvoke("ReduceTime");
            }
        }

    }
}
