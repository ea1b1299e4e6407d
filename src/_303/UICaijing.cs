/*
 * Rolls a jackpot label through a list of values while a state lasts, then settles on a final
 * value. StatUpdate loads the values, appends the last jackpot and resets the timers. Update then
 * changes the label once a second at first and every 0.3 seconds in the final three seconds.
 * EndUpdate shows the final value and empties the list, which stops Update.
 */
using UnityEngine;
using System.Collections.Generic;
namespace _303
{
    public class UICaijing : MonoBehaviour
    {
        [SerializeField]
        private UILabel UIL_Caijin;

        /// <summary>
        /// StatUpdate always appends the last jackpot as the final entry.
        /// </summary>
        public List<long> mListHandsel = new List<long>();
        private float timeout = 0.5f;
        private float updatetime;
        private float curtime;
        private int curindex;
        // Use this for initialization
        void Start()
        {
           
        }
       
        // Update is called once per frame
        void Update()
        {
            if (mListHandsel.Count > 0)
            {
                // The index advances every frame, not only when the label changes. With more than
                // one value it wraps at Count-1, so with 4 values it cycles 0, 1, 2 and never
                // reaches the appended last value.
                curindex = mListHandsel.Count > 1 ? (curindex + 1) % (mListHandsel.Count - 1) : 0;
                updatetime += Time.deltaTime;
                curtime += Time.deltaTime; 
                // With a timeout of 10, the first 7 seconds update slowly and the rest quickly; a
                // timeout of 3 or less goes straight to the fast rate.
                if (updatetime < timeout - 3f)
                {
                    if (curtime > 1f)
                    {
                        curtime = 0;
                        UIL_Caijin.text = mListHandsel[curindex].ToString();
                    }
                }
                else if (curtime > 0.3f)
                {
                    curtime = 0;
                    UIL_Caijin.text = mListHandsel[curindex].ToString();
                }

            }
            
        }
        public void StatUpdate(CMD_GM_StateUpdate_Note msg)
        {
            updatetime = 0;
            curtime=0;
            // Tick is in milliseconds; for example, 10000 gives a timeout of 10.
            timeout = msg.Tick / 1000;
            mListHandsel.Clear();
            for (int i = 0; i < msg.mHandselCount; i++)
            {
                mListHandsel.Add(msg.mHandselData[i]);
            }
            mListHandsel.Add(msg.mLastHandsel);
        }
        public void StatUpdate(long[] mHandselData, long mHandselCount, long mLastHandsel, int Tick)
        {
            updatetime = 0;
            curtime = 0;
            timeout = Tick / 1000;

            mListHandsel.Clear();
            for (int i = 0; i < mHandselCount; i++)
            {
                mListHandsel.Add(mHandselData[i]);
            }
            mListHandsel.Add(mLastHandsel);
        }
        public void EndUpdate()
        {
            if (mListHandsel.Count > 0)
            {
                // The last entry is the last jackpot appended by StatUpdate.
                long lasthandsel = mListHandsel[mListHandsel.Count - 1];
                mListHandsel.Clear();
                UIL_Caijin.text = lasthandsel.ToString();
            }
        }
        public void EndUpdate(long mLastHandsel)
        {
            mListHandsel.Clear();
            UIL_Caijin.text = mLastHandsel.ToString();
        }
    }
}
