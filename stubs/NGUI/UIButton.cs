// Stand-in for NGUI's UIButtonColor and UIButton: the button state, and the onClick delegates run on a click.
using System.Collections.Generic;
using UnityEngine;

public class UIButtonColor : MonoBehaviour
{
    public enum State
    {
        Normal,
        Hover,
        Pressed,
        Disabled
    }

    [SerializeField] protected State mState = State.Normal;

    /// <summary>
    /// Only records the state and ignores immediate; NGUI's UIButtonColor also tweens the target's
    /// colour to the colour of the new state.
    /// </summary>
    public virtual void SetState(State state, bool immediate)
    {
        mState = state;
    }

    public virtual bool isEnabled
    {
        get { return enabled; }
        set { enabled = value; }
    }
}

public class UIButton : UIButtonColor
{
    static UIButton current;

    public List<EventDelegate> onClick = new List<EventDelegate>();

    [SerializeField] string mNormalSprite;

    public string normalSprite
    {
        get { return mNormalSprite; }
        set
        {
            mNormalSprite = value;
            if (mState == State.Normal)
            {
                ShowSprite(value);
            }
        }
    }

    // As in NGUI, a button with a collider is enabled while both the component and its collider are.
    public override bool isEnabled
    {
        get
        {
            Collider col = FindCollider();
            return enabled && (col == null || col.enabled);
        }
        set
        {
            if (isEnabled == value)
            {
                return;
            }
            Collider col = FindCollider();
            if (col != null)
            {
                col.enabled = value;
            }
            if (col == null || value)
            {
                enabled = value;
            }
            SetState(value ? State.Normal : State.Disabled, true);
        }
    }

    /// <summary>
    /// Only the Normal state shows a sprite here; NGUI's UIButton also swaps in its hover, pressed
    /// and disabled sprites.
    /// </summary>
    public override void SetState(State state, bool immediate)
    {
        base.SetState(state, immediate);
        if (state == State.Normal)
        {
            ShowSprite(mNormalSprite);
        }
    }

    Collider FindCollider()
    {
        Collider[] cols = gameObject.GetComponents<Collider>();
        return cols.Length > 0 ? cols[0] : null;
    }

    void ShowSprite(string spriteName)
    {
        UISprite sprite = gameObject.GetComponent<UISprite>();
        if (sprite != null && !string.IsNullOrEmpty(spriteName))
        {
            sprite.spriteName = spriteName;
        }
    }

    void OnClick()
    {
        if (current == null && isEnabled)
        {
            current = this;
            try
            {
                EventDelegate.Execute(onClick);
            }
            finally
            {
                current = null;
            }
        }
    }
}
