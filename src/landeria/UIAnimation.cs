/*
 * Switches on effect objects picked by bet index from Obj_Animation and restarts their sprite
 * animations. It remembers every started index. One shared timer then stops them all together and
 * invokes a single callback. Each StartAnimation replaces the callback and restarts the timer, so
 * all running effects end `time` seconds after the latest start. StopAnimation(int) stops one
 * effect early without touching the timer.
 */
using UnityEngine;
using System.Collections.Generic;

namespace landeria
{
    public class UIAnimation : MonoBehaviour
    {
        public delegate void TimeOutEvent();

        private TimeOutEvent OnTimeOut;

        public GameObject[] Obj_Animation;
        /// <summary>
        /// Indices started since the last full stop. An index is added before its range check, so
        /// duplicates and out-of-range values can appear here; the stop methods range-check them.
        /// </summary>
        List<int> mlistIndex = new List<int>();

        public void StartAnimation(int BetIndex, float time, TimeOutEvent timeOutEvent)
        {
            // Passing null clears the callback left by an earlier call.
            OnTimeOut = null;
            if (timeOutEvent != null)
            {
                OnTimeOut = timeOutEvent;
            }
                mlistIndex.Add(BetIndex);
                if (0 <= BetIndex && BetIndex < Obj_Animation.Length)
                {
                    GameObject gameObject = Obj_Animation[BetIndex];
                    if (gameObject)
                    {
                        gameObject.SetActive(true);
                        UISpriteAnimation[] sprite = gameObject.GetComponentsInChildren<UISpriteAnimation>();
                        if (sprite != null)
                        {
                            for (int i = 0; i < sprite.Length; i++)
                            {
                                if (sprite[i])
                                {
                                    sprite[i].gameObject.SetActive(true);
                                    sprite[i].enabled = true;
                                    // Rewinds each sprite animation so a replay starts from its
                                    // first frame.
                                    sprite[i].ResetToBeginning();
                                }
                            }
                        }
                    }
                }
            // Restarts the shared timer. Example: a 2 s start at t=0 followed by a 2 s start at
            // t=1 stops both effects at t=3.
            CancelInvoke("StopAnimation");
            Invoke("StopAnimation", time);
        }

        public void StopAnimation()
        {
            for (int i = 0; i < mlistIndex.Count; i++)
            {
                if (0 <= mlistIndex[i] && mlistIndex[i] < Obj_Animation.Length)
                {
                    GameObject gameObject = Obj_Animation[mlistIndex[i]];
                    if (gameObject)
                    {
                        gameObject.SetActive(false);
                    }
                }
            }
            // Cleared after deactivation so the next round starts with an empty set.
            mlistIndex.Clear();
            if (OnTimeOut != null)
            {
                OnTimeOut();
            }
        }

        /// <summary>
        /// The callback fires even when BetIndex was never started, and the pending full-stop timer
        /// keeps running.
        /// </summary>
        public void StopAnimation(int BetIndex)
        {
            if (mlistIndex.Contains(BetIndex))
            {
                if (0 <= BetIndex && BetIndex < Obj_Animation.Length)
                {
                    GameObject gameObject = Obj_Animation[BetIndex];
                    if (gameObject)
                    {
                        gameObject.SetActive(false);
                    }
                }    
                // List.Remove drops only the first occurrence if the index was started more than
                // once.
                mlistIndex.Remove(BetIndex); 
            }
            if (OnTimeOut != null)
            {
                OnTimeOut();
            }
        }
    }

}
