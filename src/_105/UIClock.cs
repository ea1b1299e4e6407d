/*
 * Runs a whole-second countdown shown on a label and on a draining slider, then calls an optional
 * callback and deactivates itself. StartClock arms ReduceTime through Invoke, and ReduceTime
 * reschedules itself every second while FixedUpdate drains the slider smoothly. ResetTimeOutEvent
 * drops the callback and stops the countdown.
 */
using UnityEngine;

namespace _105
{
    public class UIClock : MonoBehaviour
    {
        public delegate void TimeOutEvent();
        TimeOutEvent OnTimeOut;
        private int ClockTime = 0;

        [SerializeField]
        private UILabel Label_ClockTime;
        public AudioSource  Audio_Game = null;
        private bool isMute =false;
        private UISlider sdSlider;
        public bool IsMute{get{return isMute;} set{isMute = value;}}
        float tallTime;

        void Awake()
        {
            sdSlider = Common.UICommonHelp.FindChildByName<UISlider>(gameObject, "Slider");
        }

        void FixedUpdate()
        {
            // Drains 1/tallTime per second, so a full slider empties over the clock's starting
            // time; inside FixedUpdate, Time.deltaTime is the fixed step.
            sdSlider.value -= Time.deltaTime *1/ tallTime;
        }

        void OnEnable()
        {
           
            // IsMute follows the enabled state: false while enabled, true once disabled.
            IsMute = false;
                
        }

        void OnDisable()
        {
            IsMute = true;
        }

        /// <summary>
        /// 重置倒计时计时器
        /// </summary>
        public void ResetTimeOutEvent()
        {
            OnTimeOut = null;
            if (IsInvoking("ReduceTime"))
            {
                CancelInvoke("ReduceTime");
            }
        }

        /// <summary>
        /// 开始时钟计时器
        /// 传入时间和超时间后要做的事件
        /// </summary>
        /// <param name="time"></param>
        /// <param name="timeOutEvent"></param>
        public void StartClock(int time, TimeOutEvent timeOutEvent)
        {
            Label_ClockTime.text = time.ToString();
            sdSlider.value = 1;
            ClockTime = time;
            // Keeps the starting time for slider ratios while ClockTime counts down.
            tallTime = time;
            // Cancels a running countdown so a restart never doubles the ticks.
            CancelInvoke("ReduceTime");
            OnTimeOut = null;
            if (timeOutEvent != null)
            {
                OnTimeOut = timeOutEvent;
            }
           
            Invoke("ReduceTime", 1.0f);
        }
        
        /// <summary>
        /// 减少时间
        /// </summary>
        private void ReduceTime()
        {
            // The label steps down once per second. For example, StartClock(3) shows 3, 2, 1, 0
            // and fires the callback on the fourth tick, when ClockTime reaches -1.
            ClockTime--;

            if (ClockTime >= 0)
            {
                Label_ClockTime.text = ClockTime.ToString();
                Invoke("ReduceTime", 1.0f);
            }
            else
            { 
                if(OnTimeOut !=null)
                {
                    OnTimeOut();
                }
                CancelInvoke("ReduceTime");
                gameObject.SetActive(false);
            }


            // In the last five seconds the slider snaps to the exact ratio and a countdown sound
            // plays each tick; for example, time 10 at ClockTime 5 gives 0.5.
            if (ClockTime <= 5)
            {
                sdSlider.value = 1.0f *ClockTime/ tallTime;
                EventManager.Instance.Excute(AUDIOMANAGER.PLAYSOURCE, new EventParams("Game/Effect/countdown1"));
            }
           

        }


    }
}
