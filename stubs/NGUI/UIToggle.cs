// Stand-in for NGUI's UIToggle: an on/off value that fires onChange when it changes, and flips on a click.
using System.Collections.Generic;
using UnityEngine;

public class UIToggle : MonoBehaviour
{
    static UIToggle current;

    public List<EventDelegate> onChange = new List<EventDelegate>();

    [SerializeField] bool mIsActive;

    public bool value
    {
        get { return mIsActive; }
        set
        {
            if (mIsActive == value)
            {
                return;
            }
            mIsActive = value;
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

    void OnClick()
    {
        if (enabled)
        {
            value = !value;
        }
    }
}
