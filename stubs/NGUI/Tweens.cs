// Stand-in for NGUI's TweenPosition, TweenAlpha, TweenScale, TweenRotation, TweenColor and TweenWidth.
using UnityEngine;

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;
    public bool worldSpace;

    public Vector3 value
    {
        get { return worldSpace ? transform.position : transform.localPosition; }
        // Always writes the transform; NGUI's TweenPosition moves an anchored UIRect through its
        // rect instead.
        set
        {
            if (worldSpace)
            {
                transform.position = value;
            }
            else
            {
                transform.localPosition = value;
            }
        }
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        value = from * (1f - factor) + to * factor;
    }

    protected override void SetStartToCurrentValue()
    {
        from = value;
    }

    protected override void SetEndToCurrentValue()
    {
        to = value;
    }

    public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
    {
        return Begin(go, duration, pos, false);
    }

    public static TweenPosition Begin(GameObject go, float duration, Vector3 pos, bool worldSpace)
    {
        TweenPosition comp = Begin<TweenPosition>(go, duration);
        comp.worldSpace = worldSpace;
        comp.from = comp.value;
        comp.to = pos;
        if (duration <= 0f)
        {
            comp.Sample(1f, true);
            comp.enabled = false;
        }
        return comp;
    }
}

public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    UIRect mRect;
    float mAlpha = 1f;

    UIRect rect
    {
        get
        {
            if (mRect == null)
            {
                mRect = GetComponent<UIRect>() ?? GetComponentInChildren<UIRect>();
            }
            return mRect;
        }
    }

    public float value
    {
        // Only a UIRect on the object or a child fades; NGUI also fades a SpriteRenderer or
        // material, while here the value then only sits in mAlpha.
        get { return rect != null ? rect.alpha : mAlpha; }
        set
        {
            mAlpha = value;
            if (rect != null)
            {
                rect.alpha = value;
            }
        }
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        value = Mathf.Lerp(from, to, factor);
    }

    protected override void SetStartToCurrentValue()
    {
        from = value;
    }

    protected override void SetEndToCurrentValue()
    {
        to = value;
    }

    public static TweenAlpha Begin(GameObject go, float duration, float alpha)
    {
        TweenAlpha comp = Begin<TweenAlpha>(go, duration);
        comp.from = comp.value;
        comp.to = alpha;
        if (duration <= 0f)
        {
            comp.Sample(1f, true);
            comp.enabled = false;
        }
        return comp;
    }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    public Vector3 value
    {
        get { return transform.localScale; }
        set { transform.localScale = value; }
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        value = from * (1f - factor) + to * factor;
    }

    protected override void SetStartToCurrentValue()
    {
        from = value;
    }

    protected override void SetEndToCurrentValue()
    {
        to = value;
    }

    public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
    {
        TweenScale comp = Begin<TweenScale>(go, duration);
        comp.from = comp.value;
        comp.to = scale;
        if (duration <= 0f)
        {
            comp.Sample(1f, true);
            comp.enabled = false;
        }
        return comp;
    }
}

public class TweenRotation : UITweener
{
    public Vector3 from;
    public Vector3 to;

    public Quaternion value
    {
        get { return transform.localRotation; }
        set { transform.localRotation = value; }
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        // No Begin and no quaternionLerp option, unlike NGUI: angles lerp per component, so y from
        // 0 to 270 passes 135 at factor 0.5.
        value = Quaternion.Euler(new Vector3(Mathf.Lerp(from.x, to.x, factor), Mathf.Lerp(from.y, to.y, factor), Mathf.Lerp(from.z, to.z, factor)));
    }

    protected override void SetStartToCurrentValue()
    {
        from = value.eulerAngles;
    }

    protected override void SetEndToCurrentValue()
    {
        to = value.eulerAngles;
    }
}

public class TweenColor : UITweener
{
    public Color from = Color.white;
    public Color to = Color.white;

    UIWidget mWidget;
    Color mColor = Color.white;

    UIWidget widget
    {
        get
        {
            if (mWidget == null)
            {
                mWidget = GetComponent<UIWidget>();
            }
            return mWidget;
        }
    }

    public Color value
    {
        // Only a UIWidget takes the color; NGUI also tints a Light, SpriteRenderer or material,
        // where this stub just keeps it in mColor.
        get { return widget != null ? widget.color : mColor; }
        set
        {
            mColor = value;
            if (widget != null)
            {
                widget.color = value;
            }
        }
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        value = Color.Lerp(from, to, factor);
    }

    protected override void SetStartToCurrentValue()
    {
        from = value;
    }

    protected override void SetEndToCurrentValue()
    {
        to = value;
    }

    public static TweenColor Begin(GameObject go, float duration, Color color)
    {
        TweenColor comp = Begin<TweenColor>(go, duration);
        comp.from = comp.value;
        comp.to = color;
        if (duration <= 0f)
        {
            comp.Sample(1f, true);
            comp.enabled = false;
        }
        return comp;
    }
}

public class TweenWidth : UITweener
{
    public int from = 100;
    public int to = 100;

    UIWidget mWidget;

    UIWidget widget
    {
        get
        {
            if (mWidget == null)
            {
                mWidget = GetComponent<UIWidget>();
            }
            return mWidget;
        }
    }

    public int value
    {
        // Without a UIWidget this gives 0; NGUI's TweenWidth also has a Begin, which this stub
        // lacks.
        get { return widget != null ? widget.width : 0; }
        set
        {
            if (widget != null)
            {
                widget.width = value;
            }
        }
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        value = Mathf.RoundToInt(from * (1f - factor) + to * factor);
    }

    protected override void SetStartToCurrentValue()
    {
        from = value;
    }

    protected override void SetEndToCurrentValue()
    {
        to = value;
    }
}
