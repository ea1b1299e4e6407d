// Stand-in for NGUI's RealTime: the frame time that ignores the time scale, from the engine's clock.
using UnityEngine;

public class RealTime : MonoBehaviour
{
    public static float deltaTime
    {
        get { return Time.unscaledDeltaTime; }
    }
}
