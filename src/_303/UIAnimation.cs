/*
 * Shows per-bet effect objects and hides them after a delay. StartAnimation turns on the object at
 * a bet index, restarts its sprite animations, records the index and reschedules StopAnimation.
 * Each call cancels the pending timer, so every effect started so far is hidden together when the
 * latest call's time runs out. Both stop methods then run the callback given to the latest
 * StartAnimation.
 */
using UnityEngine;
using System.Collections.Generic;

namespace _303
{
    public class UIAnimation : MonoBehaviour
    {
        public GameObject[] Obj_Animation;

        private List<int> mlistIndex = new List<int>();

        public delegate void TimeOutEvent();
        private TimeOutEvent OnTimeOut;

        public void StartAnimation(int BetIndex, float time, TimeOutEvent timeOutEvent)
        {
            // Each call replaces the callback, and passing null leaves no callback at all.
            OnTimeOut = null;
            if (timeOutEvent != null)
            {
                OnTimeOut = timeOutEvent;
            }
            // The index is recorded even when it is out of range; both stop methods check the
            // range before indexing.
            mlistIndex.Add(BetIndex);
            if (0 <= BetIndex && BetIndex < Obj_Animation.Length)
            {
                GameObject go = Obj_Animation[BetIndex];
                if (go)
                {
                    go.SetActive(true);
                    UISpriteAnimation[] anims = go.GetComponentsInChildren<UISpriteAnimation>();
                    if (anims != null)
                    {
                        for (int i = 0; i < anims.Length; i++)
                        {
                            UISpriteAnimation anim = anims[i];
                            if (anim)
                            {
                                anim.gameObject.SetActive(true);
                                anim.enabled = true;
                                anim.ResetToBeginning();
                            }
                        }
                    }
                }
            }

            // Because the timer restarts, a call with time 2 made 1 second after a call with time
            // 5 ends every effect 2 seconds later.
            CancelInvoke("StopAnimation");
            Invoke("StopAnimation", time);
        }
        public void StopAnimation()
        {
            for (int i = 0; i < mlistIndex.Count; i++)
            {
                if (0 <= mlistIndex[i] && Obj_Animation.Length > mlistIndex[i])
                {
                    GameObject go = Obj_Animation[mlistIndex[i]];
                    if (go)
                    {
                        go.SetActive(false);
                    }
                }
            }
            mlistIndex.Clear();
            if (OnTimeOut != null)
            {                
                OnTimeOut();
            }
        }


        public void StopAnimation(int BetIndex)
        {
            if (mlistIndex.Contains(BetIndex))
            {
                if (0 <= BetIndex && Obj_Animation.Length > BetIndex)
                {
                    GameObject go = Obj_Animation[BetIndex];
                    if (go)
                    {
                        go.SetActive(false);
                    }
                }
                mlistIndex.Remove(BetIndex);
            }
            // The callback runs even when the index was not playing, and it is kept for later
            // stops.
            if (OnTimeOut != null)
            {
                OnTimeOut();
            }
        }
    }
}
