// Stand-in for NGUI's UIPopupList: the items, the chosen value, and onChange fired when it changes.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A click opens no list here, unlike NGUI, which shows the items to choose from.
/// </summary>
public class UIPopupList : MonoBehaviour
{
    static UIPopupList current;

    public List<string> items = new List<string>();
    public List<EventDelegate> onChange = new List<EventDelegate>();

    [SerializeField] string mSelectedItem;

    public string value
    {
        get { return mSelectedItem; }
        set
        {
            if (mSelectedItem == value)
            {
                return;
            }
            mSelectedItem = value;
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
