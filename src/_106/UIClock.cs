/*
 * Counts down a whole-second timer on its own label by re-scheduling ReduceTime with Invoke every
 * second. When the time runs out it calls an optional callback and then hides itself.
 */
using UnityEngine;

namespace _106
{
    public class UIClock : MonoBehaviour
    {
        public delegate void TimeOutEvent();

        TimeOutEvent OnTimeOut;
        int ClockTime;

        UILabel Label_ClockTime;

        private bool isMute;

        /// <summary>
        /// False while the component is enabled and true while it is disabled, through OnEnable and
        /// OnDisable.
        /// </summary>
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
            Label_ClockTime = gameObject.GetComponent<UILabel>();
        }

        void OnEnable()
        {
            IsMute = false;
        }

        void OnDisable()
        {
            IsMute = true;
        }

        public void ResetTimeOutEvent()
        {
            OnTimeOut = null;
			if(IsInvoking("ReduceTime")) {
				CancelInvoke ("ReduceTime");
			}
            gameObject.SetActive(false);
        }

        float tallTime = 0;
        //开始倒计时
        public void StartClock(int time, TimeOutEvent timeOutEvent)
        {
            // Showing the clock and cancelling any pending tick first means a new call fully
            // replaces an earlier countdown and its callback.
            gameObject.SetActive(true);
            Label_ClockTime.text = time.ToString();
            ClockTime = time;
            tallTime = time;
            CancelInvoke("ReduceTime");
            OnTimeOut = null;
            if (timeOutEvent != null)
            {
                this.OnTimeOut = timeOutEvent;
            }

            Invoke("ReduceTime", 1);
        }




        /// <summary>
        /// With StartClock(3), the label shows 3, then 2, 1 and 0 at one-second steps. On the
        /// fourth tick ClockTime reaches -1, the callback fires and the clock hides. The countdown
        /// sound plays on every tick at or below 5, including that last one.
        /// </summary>
        void ReduceTime()
        {
            ClockTime--;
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
                CancelInvoke("ReduceTime");
                gameObject.SetActive(false);
            }

            if (ClockTime <= 5)
            {
                EventManager.Instance.Excute(AUDIOMANAGER.PLAYSOURCE, new EventParams("countdown"));
            }

        }
    }
}
