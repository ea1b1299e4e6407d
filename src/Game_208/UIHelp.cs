/*
 * A help panel. Two toggles show or hide the control and fish background panels. A third toggle
 * saves whether help opens on start to PlayerPrefs as 1 or 0. The close button destroys the panel
 * through GameManager. Each handler is wired in Start only when its component is assigned, and
 * OnDestroy unloads the asset bundle.
 */
using UnityEngine;

namespace Game_208
{
    /// <summary>
    /// 玩法提示
    /// </summary>
    public class UIHelp : MonoBehaviour
    {

        public GameObject FishBG;
        public GameObject ControlBG;

        public UIButton UIBtn_Close;

        public UIToggle UIToggle_Control;

        public UIToggle UIToggle_Key;

        public UIToggle UIToggle_IsStartOpen;
        public AssetBundle assetBundle;
        private bool IsOpenHelpOnStart;
        /// <summary>
        /// PlayerPrefs key under which the start-open choice is stored as 1 or 0.
        /// </summary>
        private static string Key_IsOpenHelpOnStart = "IsOpenHelpOnStart";

        // Use this for initialization
        void Start()
        {
            if (UIBtn_Close)
            {
                EventDelegate.Set(UIBtn_Close.onClick, OnBtnClosePress);
            }
            if (UIToggle_Control)
            {
                // EventDelegate.Set replaces any existing onChange handlers on the toggle.
                EventDelegate.Set(UIToggle_Control.onChange, OnToggleControlChange);
            }
            if (UIToggle_Key)
            {
                // UIToggle_Key controls FishBG, not a key panel.
                EventDelegate.Set(UIToggle_Key.onChange, OnToggleFishChange);
            }

            if (UIToggle_IsStartOpen)
            {
                EventDelegate.Set(UIToggle_IsStartOpen.onChange, OnToggleStartOpenChange);
            }
        }

        public void OnBtnClosePress()
        {
            GameManager.Instance.DestroyGameObject(gameObject);
        }

        private void OnToggleControlChange()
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

        private void OnToggleFishChange()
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

        private void OnToggleStartOpenChange()
        {
            // Saved on every change; the private field only mirrors the value for this instance.
            PlayerPrefs.SetInt(Key_IsOpenHelpOnStart, UIToggle_IsStartOpen.value ? 1 : 0);
            IsOpenHelpOnStart = UIToggle_IsStartOpen.value;
        }
        void OnDestroy()
        {
            if (assetBundle)
            {
                assetBundle.Unload(true);
                assetBundle = null;
            }
        }
    }
}
