//彩金UI
using UnityEngine;
using System.Collections.Generic;
namespace _306
{
    public class UICaijing : MonoBehaviour
    {
        [SerializeField]
        private UILabel UIL_Caijin;

        /// <summary>
        /// Seconds since the last StatUpdate. Update compares it against timeout - 3 to pick the
        /// rolling speed.
        /// </summary>
        private float updatetime;
        /// <summary>
        /// Seconds since the label last changed.
        /// </summary>
        private float curtime;
        private int curindex;

        public List<long> mListHandsel = new List<long>();
        private float timeout = 0.5f;

        // Use this for initialization
        void Start()
        {
        }

        // Update is called once per frame
        void Update()
        {
            if (mListHandsel.Count > 0)
            {
                // curindex advances every frame, and the label shows whichever entry is current
                // when the interval passes. The modulus is Count - 1: with four entries curindex
                // runs 0, 1, 2, so the last entry, appended by StatUpdate, is never picked here.
                // With two entries it stays 0.
                curindex = mListHandsel.Count > 1 ? (curindex + 1) % (mListHandsel.Count - 1) : 0;

                updatetime = updatetime + Time.deltaTime;
                curtime = curtime + Time.deltaTime;
                // With a Tick of 10000 the timeout is 10, so the label changes about once a second
                // for the first 7 seconds and every 0.3 seconds after that. The default timeout of
                // 0.5 makes the limit negative, so only the fast branch runs.
                if (updatetime < timeout - 3f)//显示中奖滚动
                {

                    if (curtime > 1)
                    {
                        curtime = 0;
                        UIL_Caijin.text = mListHandsel[curindex].ToString();
                    }

                }
                else//结束固定彩金
                {
                    if (curtime > 0.3f)
                    {
                        curtime = 0;
                        UIL_Caijin.text = mListHandsel[curindex].ToString();
                    }

                }
            }
        }

        public void StatUpdate(CMD_GM_StateUpdate_Note msg)
        {
            updatetime = 0;
            curtime = 0;
            timeout = msg.Tick / 1000;
            mListHandsel.Clear();
            for (int i = 0; i < msg.mHandselCount; ++i)
            {
                mListHandsel.Add(msg.mHandselData[i]);
            }

            // The final value goes last in the list, where EndUpdate reads it.
            mListHandsel.Add(msg.mLastHandsel);
        }

        public void StatUpdate(int[] mHandselData, int mHandselCount, int mLastHandsel, int Tick)
        {
            updatetime = 0;
            curtime = 0;
            // Tick is an int, so this is integer division: 2500 gives 2.
            timeout = Tick / 1000;
            mListHandsel.Clear();
            for (int i = 0; i < mHandselCount; ++i)
            {
                mListHandsel.Add(mHandselData[i]);
            }

            mListHandsel.Add(mLastHandsel);
        }

        public void EndUpdate()
        {
            // Clearing the list stops Update from rolling, so the label keeps the final value.
            if (mListHandsel.Count > 0)
            {
                long lasthandsel = mListHandsel[mListHandsel.Count - 1];
                mListHandsel.Clear();
                UIL_Caijin.text = lasthandsel.ToString();
            }
        }

        public void EndUpdate(int mLastHandsel)
        {
            mListHandsel.Clear();
            UIL_Caijin.text = mLastHandsel.ToString();
        }
    }
}
