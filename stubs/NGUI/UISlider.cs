// Stand-in for NGUI's UIProgressBar and UISlider: a value from 0 to 1 that fires onChange when it changes.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIProgressBar : MonoBehaviour
{
    public delegate void OnDragFinished();

    static UIProgressBar current;

    [NonSerialized] public OnDragFinished onDragFinished;
    public List<EventDelegate> onChange = new List<EventDelegate>();

    [SerializeField] float mValue = 1f;

    public float value
    {
        get { return mValue; }
        set
        {
            float v = Mathf.Clamp01(value);
            if (mValue == v)
            {
                return;
            }
            mValue = v;
            if (current == null)
            {
                current = this;
                try
                {
                    EventDelegate.Execute(onChange);
                }
                finally
                {
                    current = null;
                }
            }
        }
    }
}

/// <summary>
/// Adds nothing, so no drag moves the value and onDragFinished is never called, unlike NGUI's
/// slider.
/// </summary>
public class UISlider : UIProgressBar
{
}
