/*
 * Starts a UISpriteAnimation after a delay through vp_Timer: Start disables it and schedules
 * PlayAnimIcon on TimerIcon, which rewinds it and plays it with looping off, and OnDestroy cancels
 * the timer.
 */
using UnityEngine;
//表情动画连续循环类
public class CartoonSprite : MonoBehaviour
{
    public UISpriteAnimation Sprite;
    protected vp_Timer.Handle TimerIcon;
    public int TimeIteration = -1;
    public int Count = 1;

    void Start()
    {
        TimerIcon = new vp_Timer.Handle();
        if (Sprite)
        {
            Sprite.enabled = false;
            float timeIteration = TimeIteration > 0 ? TimeIteration : UnityEngine.Random.Range(1, 10);
            // Minimum delay is framesPerSecond / 60 * Count: 30 fps with Count 2 gives 1.
            float tempRepeat = Sprite.framesPerSecond * 1f / 60 * Count;
            timeIteration = timeIteration > tempRepeat ? timeIteration : tempRepeat;
            vp_Timer.In(timeIteration, PlayAnimIcon, -1, TimerIcon);
        }
    }

    public void PlayAnimIcon()
    {
        if (Sprite)
        {
            Sprite.loop = false;
            Sprite.enabled = true;
            Sprite.ResetToBeginning();
            Sprite.Play();
        }
    }

    public void OnDestroy()
    {
        if (TimerIcon != null)
        {
            TimerIcon.Cancel();
        }

    }
}
