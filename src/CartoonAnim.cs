/*
 * Plays one named Animation clip after a delay through vp_Timer: Start turns the Animation off,
 * picks the delay and schedules PlayAnimCurve on the TimerCurve handle, and OnDestroy cancels that
 * handle so no callback runs after the object is gone.
 */
using UnityEngine;
using System;
//表情动画基础循环类
public class CartoonAnim : MonoBehaviour
{
    public Animation Anim;
    public string AnimName;
    protected vp_Timer.Handle TimerCurve;
    public int TimeIteration = -1;

    void Start()
    {
        TimerCurve = new vp_Timer.Handle();
        float timeIteration = -1;
        if (Anim)
        {
            float tempRepeat = -1;
            Anim.enabled = false;
            AnimationClip clip = Anim.GetClip(AnimName); ;
            if (clip)
            {
                // A positive TimeIteration is used as is; otherwise a whole number from 1 to 9 is
                // drawn, since the int Random.Range excludes 10.
                timeIteration = TimeIteration > 0 ? TimeIteration : UnityEngine.Random.Range(1, 10);
                tempRepeat = clip.length * clip.frameRate * 0.01f;
                // The delay is never shorter than clip.length * frameRate * 0.01: a 5 s clip at 60
                // fps gives 3, so a delay of 2 becomes 3.
                timeIteration = timeIteration > tempRepeat ? timeIteration : tempRepeat;
                vp_Timer.In(timeIteration, PlayAnimCurve, -1, TimerCurve);
            }
            else
            {
                Debug.Log("clip is couldn't be found! " + AnimName);
            }
           
        }
    }

    public void PlayAnimCurve()
    {
        if (Anim)
        {
            AnimationClip clip = Anim.GetClip(AnimName);
            if (clip)
            {
                Anim.Stop(AnimName);
                Anim.playAutomatically = false;
                Anim.enabled = true;
                Anim.Play(AnimName);
            }
            else
            {
                Debug.Log("clip is couldn't be found! " + AnimName);
            }
        }
    }

    public void OnDestroy()
    {
        if (TimerCurve != null)
        {
            TimerCurve.Cancel();
        }

    }
}
