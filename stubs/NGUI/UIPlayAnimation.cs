// Stand-in for NGUI's UIPlayAnimation and UIPlayTween: a click plays the Animation (then fires onFinished) or the tweens.
using System.Collections.Generic;
using UnityEngine;

public class UIPlayAnimation : MonoBehaviour
{
    public Animation target;
    public string clipName;
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    Animation mPlaying;

    void OnClick()
    {
        if (enabled)
        {
            Play(true);
        }
    }

    // Plays the target, or the first Animation at or below this object; onFinished fires when it stops.
    public void Play(bool forward)
    {
        Animation anim = target != null ? target : GetComponentInChildren<Animation>(true);
        if (anim != null && (string.IsNullOrEmpty(clipName) ? anim.Play() : anim.Play(clipName)))
        {
            mPlaying = anim;
        }
    }

    void Update()
    {
        if (mPlaying != null && !mPlaying.isPlaying)
        {
            mPlaying = null;
            EventDelegate.Execute(onFinished);
        }
    }
}

public class UIPlayTween : MonoBehaviour
{
    void OnClick()
    {
        if (enabled)
        {
            Play(true);
        }
    }

    // Plays the tweens on this object.
    public void Play(bool forward)
    {
        foreach (UITweener tw in GetComponents<UITweener>())
        {
            tw.Play(forward);
        }
    }
}
