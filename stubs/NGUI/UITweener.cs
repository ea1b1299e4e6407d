// Stand-in for NGUI's UITweener: a factor run from 0 to 1 over the duration, frame by frame, sampled by each tween kind.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public enum Method
    {
        Linear,
        EaseIn,
        EaseOut,
        EaseInOut
    }

    public enum Style
    {
        Once,
        Loop,
        PingPong
    }

    static UITweener current;

    public Method method = Method.Linear;
    public Style style = Style.Once;
    public bool ignoreTimeScale = true;
    public float duration = 1f;
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    // Set once from/to have had their first values: the current ones, as NGUI's editor gives a new tween.
    [SerializeField] bool mValuesSet;

    bool mStarted;
    float mFactor;
    bool mReverse;

    void Awake()
    {
        if (!mValuesSet)
        {
            mValuesSet = true;
            SetStartToCurrentValue();
            SetEndToCurrentValue();
        }
    }

    void Start()
    {
        Update();
    }

    // The first call starts the tween where it stands; each later one moves the factor on by the frame's time.
    void Update()
    {
        float delta = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
        if (!mStarted)
        {
            delta = 0f;
            mStarted = true;
        }
        float step = duration > 0f ? delta / duration : 2f;
        mFactor += mReverse ? -step : step;
        if (style == Style.Loop && (mFactor > 1f || mFactor < 0f))
        {
            mFactor -= Mathf.Floor(mFactor);
        }
        else if (style == Style.PingPong && (mFactor > 1f || mFactor < 0f))
        {
            mFactor = mFactor > 1f ? 2f - mFactor : -mFactor;
            mFactor = Mathf.Clamp01(mFactor);
            mReverse = !mReverse;
        }
        if (style == Style.Once && (mFactor > 1f || mFactor < 0f))
        {
            mFactor = Mathf.Clamp01(mFactor);
            Sample(mFactor, true);
            enabled = false;
            Finish();
        }
        else
        {
            Sample(mFactor, false);
        }
    }

    void Finish()
    {
        if (current == this)
        {
            return;
        }
        UITweener before = current;
        current = this;
        try
        {
            EventDelegate.Execute(onFinished);
        }
        finally
        {
            current = before;
        }
    }

    public void SetOnFinished(EventDelegate.Callback del)
    {
        EventDelegate.Set(onFinished, del);
    }

    public void SetOnFinished(EventDelegate del)
    {
        EventDelegate.Set(onFinished, del);
    }

    public void AddOnFinished(EventDelegate.Callback del)
    {
        EventDelegate.Add(onFinished, del);
    }

    public void AddOnFinished(EventDelegate del)
    {
        EventDelegate.Add(onFinished, del);
    }

    protected void Sample(float factor, bool isFinished)
    {
        float v = Mathf.Clamp01(factor);
        switch (method)
        {
            case Method.EaseIn:
                v = 1f - Mathf.Cos(0.5f * Mathf.PI * v);
                break;
            case Method.EaseOut:
                v = Mathf.Sin(0.5f * Mathf.PI * v);
                break;
            // A cosine ease; NGUI's EaseInOut is v - sin(2πv)/(2π), so at 0.25 this gives about
            // 0.146 where NGUI gives about 0.091, though both give 0, 0.5 and 1 at 0, 0.5 and 1.
            case Method.EaseInOut:
                v = 0.5f - 0.5f * Mathf.Cos(Mathf.PI * v);
                break;
        }
        OnUpdate(v, isFinished);
    }

    public void Play()
    {
        Play(true);
    }

    public void Play(bool forward)
    {
        mReverse = !forward;
        enabled = true;
        Update();
    }

    public void PlayForward()
    {
        Play(true);
    }

    public void PlayReverse()
    {
        Play(false);
    }

    public void ResetToBeginning()
    {
        mStarted = false;
        mFactor = mReverse ? 1f : 0f;
        Sample(mFactor, false);
    }

    protected abstract void OnUpdate(float factor, bool isFinished);

    protected abstract void SetStartToCurrentValue();

    protected abstract void SetEndToCurrentValue();

    public static T Begin<T>(GameObject go, float duration) where T : UITweener
    {
        T comp = go.GetComponent<T>();
        if (comp == null)
        {
            comp = go.AddComponent<T>();
        }
        // onFinished is kept, unlike NGUI's Begin, which clears it, so delegates left on a reused
        // tween fire again at its next finish.
        comp.mStarted = false;
        comp.mReverse = false;
        comp.mFactor = 0f;
        comp.duration = duration;
        comp.style = Style.Once;
        comp.enabled = true;
        return comp;
    }
}
