/*
 * Copies NGUI's press state on this object into GameUIManager.IsPressMouse: true while held, false
 * on release.
 */
using UnityEngine;

namespace Game_208
{
    public class UIPressMouse : MonoBehaviour
    {

        // Use this for initialization
        void Start()
        {
        
        }

        void OnPress(bool isPress)
        {
            GameUIManager.Instance.IsPressMouse = isPress;
        }
    }
}
