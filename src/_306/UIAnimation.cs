/*
 * Turns on bet-area effects from Obj_Animation by index and restarts the UISpriteAnimation
 * components under each one, then turns them all off together after a timer. Each StartAnimation
 * records its index in mlistIndex and restarts one shared Invoke timer, so the deadline counts
 * from the latest start. StopAnimation() then hides every recorded object and calls the callback
 * passed to the last start.
 */
using UnityEngine;
using System.Collections.Generic;
namespace _306
{
    public class UIAnimation : MonoBehaviour
    {
        public delegate void TimeOutEvent();
        private TimeOutEvent OnTimeOut = null;
        public GameObject[] Obj_Animation;

        private List<int> mlistIndex = new List<int>();

        public void StartAnimation(int BetIndex, float time, TimeOutEvent timeOutEvent)
        {
			// Only the callback from the latest call is kept, and passing null clears any earlier
			// one.
			OnTimeOut = null;
            if (timeOutEvent!=null)
            {
                OnTimeOut = timeOutEvent;
            }
            // The index is recorded even when it is out of range, and both stop methods skip such
            // indices. Starting the same index twice records it twice.
            mlistIndex.Add(BetIndex);
            if (BetIndex >= 0 && BetIndex < Obj_Animation.Length)
            {
                GameObject BetObj = Obj_Animation[BetIndex];
                if (BetObj)
                {
                    BetObj.SetActive(true);
                

                    UISpriteAnimation[] spriteAnim = BetObj.GetComponentsInChildren<UISpriteAnimation>();
                    if (spriteAnim != null)
                    {

                        for (int i = 0; i < spriteAnim.Length; i++)
                        {
                            UISpriteAnimation temp = spriteAnim[i];
                            if (temp)
                            {
                                temp.gameObject.SetActive(true);
                                temp.enabled = true;
                                // Rewinds each sprite animation so the effect plays from its first
                                // frame.
                                temp.ResetToBeginning();                        }
                        }
                    }
                }
            }

            // Drops any pending timeout so only one is ever scheduled.
            CancelInvoke("StopAnimation");
            Invoke("StopAnimation", time);
        }

        public void StopAnimation()
        {

            for (int i = 0; i < mlistIndex.Count; i++)
            {
                if (mlistIndex[i] >= 0 && Obj_Animation.Length > mlistIndex[i])
                {
                    GameObject BetObj = Obj_Animation[mlistIndex[i]];
                    if (BetObj)
                    {
                        BetObj.SetActive(false);
                    }
                }

            }
            mlistIndex.Clear();
            if (OnTimeOut!=null)
            {
                OnTimeOut();
            }
        }

        public void StopAnimation(int BetIndex)
        {
            // Remove takes out a single occurrence, so an index started twice stays recorded once.
            // The pending timeout is not cancelled, and the callback runs even when the index was
            // not recorded.
            if (mlistIndex.Contains(BetIndex))
            {
                if (BetIndex >= 0 && Obj_Animation.Length > BetIndex)
                {
                    GameObject BetObj = Obj_Animation[BetIndex];
                    if (BetObj)
                    {
                        BetObj.SetActive(false);
                    }
                }
                mlistIndex.Remove(BetIndex);
            }
            if (OnTimeOut!=null)
            {
                OnTimeOut();
            }
        }
    }
}
