// Stand-in for NGUI's UICamera: the last event's position kept as a plain static, and events sent NGUI's way.
using UnityEngine;

public class UICamera : MonoBehaviour
{
    public static Vector2 lastEventPosition;

    public static void Notify(GameObject go, string funcName, object obj)
    {
        if (go != null && go.activeInHierarchy)
        {
            go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
        }
    }

    // A touch on the object as UICamera delivers it: pressed, released, then clicked.
    public static void Click(GameObject go)
    {
        Notify(go, "OnPress", true);
        Notify(go, "OnPress", false);
        Notify(go, "OnClick", null);
    }
}
