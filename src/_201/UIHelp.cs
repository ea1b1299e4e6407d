/*
 * Drives a help panel. Start links the close button and the three toggles to handlers, but only
 * for references that are assigned. UIToggle_Control shows or hides ControlBG and UIToggle_Key
 * shows or hides FishBG, each following the toggle's value. Closing plays the panel's TweenAlpha
 * in reverse and, when it finishes, passes the object to GameManager for destruction. The
 * start-open toggle's handler does nothing.
 */
using UnityEngine;

namespace _201
{
    public class UIHelp : MonoBehaviour
    {

        public GameObject FishBG;

        public GameObject ControlBG;

        public UIButton UIBtn_Close;

        public UIToggle UIToggle_Control;
        public UIToggle UIToggle_Key;
        public UIToggle UIToggle_IsStartOpen;

        void Start()
        {
            // The cast uses Unity's object truth test, so an unassigned or destroyed reference
            // skips its hookup.
            if ((bool)UIBtn_Close)
            {
                // EventDelegate.Set replaces any delegates already on the list with this one.
                EventDelegate.Set(UIBtn_Close.onClick, OnBtnClosePress);
            }

            if ((bool)UIToggle_Control)
            {
                EventDelegate.Set(UIToggle_Control.onChange, OnToggleControlChange);
            }

            if ((bool)UIToggle_Key)
            {
                EventDelegate.Set(UIToggle_Key.onChange, OnToggleFishChange);
            }

            if ((bool)UIToggle_IsStartOpen)
            {
                EventDelegate.Set(UIToggle_IsStartOpen.onChange, OnToggleStartOpenChange);
            }
        }

        public void DestroyGameObject()
        {
            GameManager.Instance.DestroyGameObject(this.gameObject);
        }

        void OnBtnClosePress()
        {
            // Requires a TweenAlpha on this object. The finish callback is attached right after
            // the reverse play starts.
            GetComponent<TweenAlpha>().PlayReverse();
            GetComponent<TweenAlpha>().SetOnFinished(DestroyGameObject);
        }

        void OnToggleControlChange()
        {
            if (UIToggle_Control.value)
            {
                ControlBG.SetActive(true);
            }
            else
            {
                ControlBG.SetActive(false);
            }
        }

        void OnToggleFishChange()
        {
            if (UIToggle_Key.value)
            {
                FishBG.SetActive(true);
            }
            else
            {
                FishBG.SetActive(false);
            }
        }

        void OnToggleStartOpenChange()
        {
            
        }
    }
}
