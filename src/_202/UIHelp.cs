/*
 * Help panel behaviour. It wires a close button that fades the panel out and then destroys it, two
 * toggles that show or hide the control and fish background objects, and a start-open toggle that
 * Start clears to false. Each listener is attached only when its widget is assigned.
 */
using UnityEngine;

namespace _202
{
    /// <summary>
    /// 帮助界面
    /// </summary>
    public class UIHelp : MonoBehaviour
    {
        public GameObject FishBG;
        public GameObject ControlBG;
        public UIButton UIBtn_Close;
        public UIToggle UIToggle_Control;
        public UIToggle UIToggle_Key;
        public UIToggle UIToggle_IsStartOpen;
        private void Start()
        
        {
            if (UIBtn_Close)
            {
                EventDelegate.Set(UIBtn_Close.onClick, this.OnBtnClosePress);
            }
            if (UIToggle_Control)
            {
                EventDelegate.Set(UIToggle_Control.onChange, this.OnToggleControlChange);
            }
            if (UIToggle_Key)
            {
                EventDelegate.Set(UIToggle_Key.onChange, this.OnToggleFishChange);
            }
            if (UIToggle_IsStartOpen)
            {
                EventDelegate.Set(UIToggle_IsStartOpen.onChange, this.OnToggleStartOpenChange);
            }


            // The start-open toggle is cleared on every open, after its listener is attached.
            if (UIToggle_IsStartOpen)
            {
                UIToggle_IsStartOpen.value = false;
            }
        }

        public void DestroyGameObject()
        {
            Destroy(gameObject);
        }

        void OnBtnClosePress()
        {
            // A TweenAlpha on this object is expected here; the object is destroyed only when the
            // reversed fade finishes.
            GetComponent<TweenAlpha>().PlayReverse();
            GetComponent<TweenAlpha>().SetOnFinished(DestroyGameObject);
        }

        void OnToggleControlChange()
        {
            // ControlBG follows the toggle state directly, active when checked and inactive when
            // cleared.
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
