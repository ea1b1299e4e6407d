/*
 * Turns on effect objects by index and turns them all off together after a timeout. StartAnimation
 * records the index in mlistIndex, activates Obj_Animation[index] and restarts each child sprite
 * animation. It then reschedules the parameterless StopAnimation with Invoke. Each call pushes the
 * timer back, so every index started within the window stops at the same moment. StopAnimation
 * hides every recorded index and then calls the callback stored by the most recent StartAnimation.
 */
using UnityEngine;
using Common;
using System.Collections.Generic;

namespace _309
{
	public class UIAnimation : MonoBehaviour
	{
        public delegate void TimeOutEvent();
        public GameObject[]  Obj_Animation;
        List<int> mlistIndex = new List<int>();
        TimeOutEvent OnTimeOut;

        public void StartAnimation(int BetIndex, float time, TimeOutEvent timeOutEvent)
		{
            // The callback is replaced on every call, and passing null clears an earlier one, so
            // only the latest caller is notified.
            OnTimeOut = null;
            if (timeOutEvent != null)
            {
                OnTimeOut = timeOutEvent;
            }
            // The index is recorded even when it is out of range or already listed. The range
            // checks in both stop methods skip such entries.
            mlistIndex.Add(BetIndex);
            if (0 <= BetIndex && BetIndex < Obj_Animation.Length)
            {
                GameObject obj = Obj_Animation[BetIndex];
                if (obj != null)
                {
                    obj.SetActive(true);
                    UISpriteAnimation[] ufxs = obj.GetComponentsInChildren<UISpriteAnimation>();
                    if (ufxs != null)
                    {
                        for (int i = 0; i < ufxs.Length; ++i)
                        {
                            UISpriteAnimation fxChild = ufxs[i];
                            if (fxChild)
                            {
                                fxChild.gameObject.SetActive(true);
                                fxChild.enabled = true;
                                fxChild.ResetToBeginning();
                            }
                        }
                    }
                }
            }
            // Cancelling by name resets the timer. For example, a call at t=0 with time 2 and
            // another at t=1 with time 2 leads to a single StopAnimation at t=3, which hides both
            // objects.
            CancelInvoke("StopAnimation");
            Invoke("StopAnimation", time);
		}


        public void StopAnimation()
        {			
            //清除之前所有链位置的 动画
            for (int i = 0; i < mlistIndex.Count; i++)
            {
                if (0 <= mlistIndex[i] && mlistIndex[i] < Obj_Animation.Length)
                {
                    GameObject obj = Obj_Animation[mlistIndex[i]];
                    if (obj != null)
                    {
                        obj.SetActive(false);
                    }
                }
            }
            mlistIndex.Clear();

            if (OnTimeOut != null)
            {
                OnTimeOut();
            }
        }

        /// <summary>
        /// Hides a single index only if it was recorded, and List.Remove drops just one occurrence
        /// of it. The stored callback runs whether or not the index was found, and the scheduled
        /// parameterless stop stays pending.
        /// </summary>
        public void StopAnimation(int BetIndex)
        {
            if (mlistIndex.Contains(BetIndex))
            {
                if (0 <= BetIndex && BetIndex < Obj_Animation.Length)
                {
                    GameObject obj = Obj_Animation[BetIndex];
                    if (obj != null)
                    {
                        obj.SetActive(false);
                    }
                }
                mlistIndex.Remove(BetIndex);
            }

            if (OnTimeOut != null)
            {
                OnTimeOut();
            }
        }
    }
}
