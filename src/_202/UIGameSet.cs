/*
 * Settings panel behaviour. Start waits one frame, then wires the close, confirm and background
 * buttons, the two volume sliders and the music and sound on/off buttons. Slider drags, confirm
 * and music toggles all end in GameManager's background volume reset. The on/off buttons write
 * their flags to PlayerPrefs. Closing fades the panel out when a TweenAlpha is present, and
 * destroying the panel unloads any asset bundle it holds.
 */
using UnityEngine;
using ConfigConst;
using System.Collections;
using System.Collections.Generic;

namespace _202
{

    /// <summary>
    /// 游戏设置界面
    /// </summary> 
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
        static float bg_music_max_volume = 1.0f;

        public AssetBundle assetBundle;

        /// <summary>
        /// Wiring is deferred to the end of the first frame, after other objects have had their
        /// Start calls.
        /// </summary>
        IEnumerator Start()
        {
            yield return new WaitForEndOfFrame();
            if (UIBtn_BackGround)
            {
                EventDelegate.Set(UIBtn_BackGround.onClick, this.OnClosePress);
            }
            if (UIBtn_Close)
            {
                EventDelegate.Set(UIBtn_Close.onClick, this.OnClosePress);
            }
            if (UIBtn_Ok)
            {
                EventDelegate.Set(UIBtn_Ok.onClick, this.OnBtnConfirm);
            }
            if (Slider_BGMusic != null && Slider_GameMusic != null)
            {
                // The sliders are reset to fixed values each time the panel opens, before their
                // handlers are attached.
                Slider_GameMusic.value = 1f;
                Slider_BGMusic.value = 0.5f;
                Slider_GameMusic.onDragFinished = OnSliderGameMusicFinish;
                Slider_BGMusic.onDragFinished = OnSliderMusicFinish;
            }

            if (btn_music_close != null) { EventDelegate.Set(btn_music_close.onClick, Click_CloseMusic); }
            if (btn_music_open != null) { EventDelegate.Set(btn_music_open.onClick, Click_OpenMusic); }
            if (btn_sound_close != null) { EventDelegate.Set(btn_sound_close.onClick, Click_CloseSound); }
            if (btn_sound_open != null) { EventDelegate.Set(btn_sound_open.onClick, Click_OpenSound); }

            StartSetMusic();
            RefreshUI(true);
            RefreshUI(false);
        }

        /// <summary>
        /// This is static, so the background volume can be reapplied without a panel instance.
        /// </summary>
        public static void StartSetMusic()
        {
            GameManager.Instance.Action_ResetBGVolume();
        }

        void OnSliderGameMusicFinish()
        {
            OnBtnConfirm();
        }

        void OnSliderMusicFinish()
        {
            OnBtnConfirm();
        }

        void OnBtnConfirm()
        {
            GameManager.Instance.Action_ResetBGVolume();
        }

        public void OnClosePress()
        {
            TweenAlpha tweenAlpha = GetComponent<TweenAlpha>();
            if (tweenAlpha != null)
            {
                // Destroy is deferred to the end of the reversed fade, so the panel fades out
                // before it is removed.
                tweenAlpha.PlayReverse();
                tweenAlpha.SetOnFinished(() =>
                {
                    Destroy(gameObject);
                });
            }
            else
            {
                Destroy(gameObject);
            }
        }


        void Click_CloseMusic()
        {
            // The music flag is set to 1 here and to 0 in Click_OpenMusic; the sound buttons do
            // the same with their own flag.
            PlayerPrefs.SetInt(ConstPlayerPrefs.IS_OPEN_MUSIC_GAME, 1);
            RefreshUI(true);
            SaveData(true);
        }
        void Click_OpenMusic()
        {
            PlayerPrefs.SetInt(ConstPlayerPrefs.IS_OPEN_MUSIC_GAME, 0);
            RefreshUI(true);
            SaveData(true);
        }
        void Click_CloseSound()
        {
            PlayerPrefs.SetInt(ConstPlayerPrefs.IS_OPEN_SOUND_GAME, 1);
            RefreshUI(false);
            SaveData(false);
        }
        void Click_OpenSound()
        {
            PlayerPrefs.SetInt(ConstPlayerPrefs.IS_OPEN_SOUND_GAME, 0);
            RefreshUI(false);
            SaveData(false);
        }

        void RefreshUI(bool _is_music)
        {
        }

        void SaveData(bool _is_music)
        {
            // Only the music path reapplies volume; sound changes end with the PlayerPrefs write.
            if (_is_music)
            {
                GameManager.Instance.Action_ResetBGVolume();
            }

        }

        void OnDestroy()
        {
            if (assetBundle)
            {
                // Unload(true) also frees the assets already loaded from the bundle, so nothing
                // loaded from it should be used after the panel is gone.
                assetBundle.Unload(true);
                assetBundle = null;
            }
        }

    }
}
