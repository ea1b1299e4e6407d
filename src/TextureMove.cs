/*
 * Slides this object along local x by Speed_x per second. With IsPingPang on, the direction flips
 * at ±640 and the offset is clamped there. Reset puts it back at −640, moving toward positive x.
 */
using UnityEngine;

public class TextureMove : MonoBehaviour
{
    public UITexture player2bg;
    public float Speed_x = 0.1f;
    public float offset_x;
    public bool IsPingPang;
    private int _pingPangTag = 1;

    void Update()
    {
        offset_x += Time.deltaTime * Speed_x * _pingPangTag;
        if (IsPingPang)
        {
            if (offset_x >= 640 || offset_x <= -640)
            {
                _pingPangTag *= -1;
                // The clamp pulls back any overshoot, so the next frame starts inside the range
                // and the direction does not flip twice.
                offset_x = (offset_x > 640) ? 640 : offset_x;
                offset_x = (offset_x < -640) ? -640 : offset_x;
            }
        }
        transform.localPosition = new Vector3(offset_x, transform.localPosition.y, transform.localPosition.z);
    }

    public void Reset()
    {
        offset_x = -640;
        transform.localPosition = new Vector3(offset_x, transform.localPosition.y, transform.localPosition.z);
        _pingPangTag = 1;
    }
}
