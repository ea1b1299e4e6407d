/*
 * Help panel with two toggles that show or hide the control and fish background pages, and a third
 * toggle that writes ConfigStatic.StaticData.IsOpenHelpOnStart. Closing fades out through
 * TweenAlpha when one is present and then asks GameManager to destroy the object; without a tween
 * it destroys at once. OnDestroy unloads the panel's asset bundle.
 */
using UnityEngine;
namespace _205
{
	public class UIHelp : MonoBehaviour
	{
		public GameObject FishBG;
		
		public GameObject ControlBG;
		
		public UIButton UIBtn_Close;
		public UIToggle UIToggle_Control;
		public UIToggle UIToggle_Key;
		public UIToggle UIToggle_IsStartOpen;

		public AssetBundle assetBundle;
		void Start ()
		{
			if(UIBtn_Close)
			{
				EventDelegate.Set(UIBtn_Close.onClick,OnBtnClosePress);
			}
			if(UIToggle_Control)
			{
				EventDelegate.Set(UIToggle_Control.onChange,OnToggleControlChange);
			}
			if(UIToggle_Key)
			{
				EventDelegate.Set(UIToggle_Key.onChange,OnToggleFishChange);
			}
			if(UIToggle_IsStartOpen)
			{
				EventDelegate.Set(UIToggle_IsStartOpen.onChange,OnToggleStartOpenChange);
			}
			if(UIToggle_IsStartOpen)
			{
				// Loads the saved preference into the toggle so the checkbox shows it when the
				// panel opens.
				UIToggle_IsStartOpen.value = ConfigStatic.StaticData.IsOpenHelpOnStart;
			}
		}
		
		public void DestroyGameObject()
		{
			GameManager.Instance.DestroyGameObject(gameObject);
		}

		public void OnBtnClosePress()
		{
			TweenAlpha ta = GetComponent<TweenAlpha>();
			if(ta)
			{
				ta.PlayReverse();
				// SetOnFinished replaces earlier finish callbacks, so only the destroy follows the
				// reverse fade.
				ta.SetOnFinished(DestroyGameObject);
			}
			else
			{
				DestroyGameObject();
			}
		}
		private void OnToggleControlChange()
		{
			// The page's visibility simply mirrors the toggle value.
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
			ConfigStatic.StaticData.IsOpenHelpOnStart = UIToggle_IsStartOpen.value;
		}

		void OnDestroy()
		{
			if (assetBundle != null) 
			{
				assetBundle.Unload (true);
				assetBundle = null;
			}
		}
	}
}
