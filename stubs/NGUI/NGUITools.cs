// Stand-in for NGUI's NGUITools: the helpers that the code calls.
using UnityEngine;

public static class NGUITools
{
    public static T FindInParents<T>(GameObject go) where T : Component
    {
        if (go == null)
        {
            return null;
        }
        for (Transform t = go.transform; t != null; t = t.parent)
        {
            T[] comps = t.gameObject.GetComponents<T>();
            if (comps.Length > 0)
            {
                return comps[0];
            }
        }
        return null;
    }
}
