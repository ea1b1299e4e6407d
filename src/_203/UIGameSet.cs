/*
 * Settings panel for music and sound. Its Start coroutine waits for the end of the frame, then
 * binds whichever close, confirm, slider and on/off buttons are assigned, sets the sliders to 1
 * and 0.5, and reapplies the background volume through GameManager. The on/off buttons write 1 or
 * 0 to player-preference keys. Closing fades the panel out with TweenAlpha when that component is
 * present and then destroys it, and destruction unloads any attached asset bundle.
 */
using UnityEngine;
using ConfigConst;
using System.Collections;
using Common;
namespace _203
{
	public class UIGameSet : MonoBehaviour
	{
		public UISlider Slider_GameMusic;
		public UISlider Slider_BGMusic;
		public UIButton UIBtn_BackGround;
		public UIButton UIBtn_Close;
		public UIButton UIBtn_Ok;
		
		public UIButton btn_music_close;

		public UIButton btn_music_open;

		public UIButton btn_sound_close;

		public UIButton btn_sound_open;

        public AssetBundle assetBundle;

        IEnumerator Start()
		{
			yield return new WaitForEndOfFrame();
			// 关闭/取消
			if (UIBtn_BackGround)
				EventDelegate.Set(UIBtn_BackGround.onClick, OnClosePress);
			if (UIBtn_Close)
				EventDelegate.Set(UIBtn_Close.onClick, OnClosePress);
			// 确认
			if (UIBtn_Ok)
				EventDelegate.Set(UIBtn_Ok.onClick, OnBtnConfirm);
			// 设置SlideBar的方法
			if (Slider_BGMusic != null && Slider_GameMusic != null)
			{
				// The sliders are set up only when both are assigned. Finishing a drag on either
				// one calls OnBtnConfirm, so the volume is reapplied after each drag without
				// pressing Ok.
				Slider_GameMusic.value = 1f;
				Slider_BGMusic.value = 0.5f;
				Slider_GameMusic.onDragFinished = OnSliderGameMusicFinish;
				Slider_BGMusic.onDragFinished = OnSliderMusicFinish;
			}
			
			if(btn_music_close != null)
				EventDelegate.Set(btn_music_close.onClick, Click_CloseMusic);
			
			if(btn_music_open != null)
				EventDelegate.Set(btn_music_open.onClick, Click_OpenMusic);
			
			if(btn_sound_close != null)
				EventDelegate.Set(btn_sound_close.onClick, Click_CloseSound);
			
			if(btn_sound_open != null)
				EventDelegate.Set(btn_sound_open.onClick, Click_OpenSound);
			StartSetMusic();
			RefreshUI (true);
			RefreshUI (false);
		}

        private static float bg_music_max_volume = 1;

        public static void StartSetMusic() { 
			GameManager.Instance.Action_ResetBGVolume();
		}
		
		// 游戏音效滑动条置倾
		private void OnSliderGameMusicFinish()
		{
			OnBtnConfirm();
		}
		
		// 背景音乐滑动条置倾
		private void OnSliderMusicFinish()
		{
			OnBtnConfirm();
		}
		
		// 点击确认的时候，将新的值写入
		private void OnBtnConfirm()
		{
			GameManager.Instance.Action_ResetBGVolume();
		}

        
		// 关闭/取消
		public void OnClosePress()
		{
			TweenAlpha alpha = GetComponent<TweenAlpha>();
			if(alpha!=null)
			{
				alpha.PlayReverse();
				// The panel is destroyed only after the reversed fade finishes, so it stays
				// visible while it fades out.
				alpha.SetOnFinished(delegate()
					{
						UICommonHelp.DestroyGo(gameObject, 0f);	
					});
			}
			else
			{
				UICommonHelp.DestroyGo(gameObject, 0f);
			}
		}
		
		#region 按钮设置
		private void Click_CloseMusic()
		{
			// The close button stores 1 under the music key and the open button stores 0. The
			// sound buttons follow the same pattern under their own key.
			PlayerPrefs.SetInt(ConstPlayerPrefs.IS_OPEN_MUSIC_GAME, 1);
			RefreshUI (true);
			SaveData (true);
		}
		
		private void Click_OpenMusic()
		{
			PlayerPrefs.SetInt(ConstPlayerPrefs.IS_OPEN_MUSIC_GAME, 0);
			RefreshUI (true);
			SaveData (true);
		}
		
		private void Click_CloseSound()
		{
			PlayerPrefs.SetInt(ConstPlayerPrefs.IS_OPEN_SOUND_GAME, 1);
			RefreshUI (false);
			SaveData (false);
		}
		
		private void Click_OpenSound()
		{
			PlayerPrefs.SetInt(ConstPlayerPrefs.IS_OPEN_SOUND_GAME, 0);
			RefreshUI (false);
			SaveData (false);
		}

		private void RefreshUI(bool _is_music)
		{
		}
		
		private void SaveData(bool _is_music)
		{
		}

        void OnDestroy() {
            if (!!assetBundle) {
                assetBundle.Unload(true);
                assetBundle = null;
            }
        }

		#endregion
	}
	
}
