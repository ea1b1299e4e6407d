/*
 * Plays sound effects and background music in response to EventManager events. InitUi builds a
 * pool of five child AudioSources for effects and one more for background music, then registers
 * the handlers; OnDestroy removes them again, and nothing here works until InitUi has run. Clips
 * are cached in audioClips under the requested name. On a cache miss a clip is loaded
 * asynchronously from Common/Audio through the game resource manager, then cached and played in
 * the load callback. Two flags gate playback: effects requested while AudioSourceFlag is off are
 * dropped, while background requests still store their clip so switching music back on can resume
 * it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LuaFramework;

namespace Common_Game
{

    /// <summary>
    /// Every AudioSource it creates is a child GameObject of this object, so destroying this object
    /// destroys them too.
    /// </summary>
    public class AudioGameManager : MonoBehaviour
    {
        //音乐播放器
        private List<AudioSource> ASPlay = new List<AudioSource>();
        //背景音乐播放器
        private AudioSource ASBGPlay;
        //添加过的音乐片段
        private Dictionary<string, AudioClip> audioClips = new Dictionary<string, AudioClip>();
        //用来判断当前游戏是否播放音乐
        private bool AudioSourceFlag = true;
        //用来判断当前游戏是否播放背景音乐
        private bool BgAudioSourceFlag = true;


        // Use this for initialization
        public void InitUi()
        {
            // Five effect sources named "0" to "4" are made up front; PlaySource adds more when
            // all are busy and names each by the pool size at that moment, so the names stay
            // sequential.
            for (int i = 0; i < 5; i++)
            {
                ASPlay.Add(new GameObject(i.ToString()).AddComponent<AudioSource>());
                ASPlay[i].transform.parent = this.transform;
            }
            ASBGPlay = new GameObject("BgAudioSource").AddComponent<AudioSource>();
            ASBGPlay.transform.parent = this.transform;

            // Each registration here has a matching UnRegist in OnDestroy with the same key and
            // method; a new event must be added to both lists.
            EventManager.Instance.Regist(AUDIOMANAGER.PLAYSOURCE, PlaySource, true);
            EventManager.Instance.Regist(AUDIOMANAGER.PLAYBGSOURCE, PlayBGSource, true);
            EventManager.Instance.Regist(AUDIOMANAGER.STOPALLSOURCE, StopAllSource, true);
            EventManager.Instance.Regist(AUDIOMANAGER.STOPBGSOURCE, StopBGSource, true);
            EventManager.Instance.Regist(AUDIOMANAGER.STOPSOMESOURCE, StopSomeSource, true);
            EventManager.Instance.Regist(AUDIOMANAGER.SOURCESWITCH, SwitchAudioSource, true);
            EventManager.Instance.Regist(AUDIOMANAGER.BGSOURCESWITCH, SwitchBGAudioSource, true);

        }
        void OnDestroy()
        {
            EventManager.Instance.UnRegist(AUDIOMANAGER.PLAYSOURCE, PlaySource);
            EventManager.Instance.UnRegist(AUDIOMANAGER.PLAYBGSOURCE, PlayBGSource);
            EventManager.Instance.UnRegist(AUDIOMANAGER.STOPALLSOURCE, StopAllSource);
            EventManager.Instance.UnRegist(AUDIOMANAGER.STOPBGSOURCE, StopBGSource);
            EventManager.Instance.UnRegist(AUDIOMANAGER.STOPSOMESOURCE, StopSomeSource);
            EventManager.Instance.UnRegist(AUDIOMANAGER.SOURCESWITCH, SwitchAudioSource);
            EventManager.Instance.UnRegist(AUDIOMANAGER.BGSOURCESWITCH, SwitchBGAudioSource);

        }
        /// <summary>
        /// 设置背景音乐的音量
        /// </summary>
        /// <param name="volume">音量，范围为0.0-1.0</param>
        public void SetBgAudioSoureVolume(float volume)
        {
            // The value goes straight to the AudioSource without clamping, and ASBGPlay is only
            // assigned by InitUi, so this must not be called before it.
            ASBGPlay.volume = volume;
        }

        #region 以下是接口回调函数

        /// <summary>
        /// 音乐播放
        /// </summary>
        private void PlaySource(EventParams arg)
        {
            // A request made while effects are switched off is discarded, not queued, so it will
            // not play when the flag is turned back on.
            if (!AudioSourceFlag)
            {
                return;
            }
            // arg[0] must be the clip path under Common/Audio without its extension; an optional
            // arg[1] must be a bool loop flag, and anything after it is ignored.
            string audioName = (string)arg[0];
            bool isLoop = false;
            if (arg.Args.Length > 1)
            {
                isLoop = (bool)arg[1];
            }

            if (audioClips.ContainsKey(audioName))
            {
                // Reuses the first idle source. For example, with five sources all playing, a
                // sixth GameObject named "5" is created and stays in the pool from then on, since
                // sources are never removed.
                var source = ASPlay.Find(item => { return !item.isPlaying; });
                if (source == null)
                {
                    source = new GameObject(ASPlay.Count.ToString()).AddComponent<AudioSource>();
                    source.transform.parent = this.transform;
                    ASPlay.Add(source);
                }
                source.clip = audioClips[audioName];
                source.loop = isLoop;
                source.Play();
            }
            else
            {
                // On a cache miss the source is chosen only when the load completes, so a source
                // that is busy now may be free by then.
                GetAudioClipFromMeMory(audioName, (assetobj) =>
                {
                    // A failed or empty load plays nothing and leaves the name uncached, so the
                    // next request for it tries loading again.
                    if (assetobj == null || assetobj[0] == null)
                    {
                        return;
                    }
                    var source = ASPlay.Find(item => { return !item.isPlaying; });
                    if (source == null)
                    {
                        source = new GameObject(ASPlay.Count.ToString()).AddComponent<AudioSource>();
                        source.transform.parent = this.transform;
                        ASPlay.Add(source);
                    }
                    // Stored under the requested path, the same key checked above, so later
                    // requests for this name play at once.
                    audioClips[audioName] = (AudioClip)assetobj[0];
                    source.clip = (AudioClip)assetobj[0];
                    source.loop = isLoop;
                    source.Play();
                });
            }

        }

        /// <summary>
        /// 播放背景音乐
        /// </summary>
        private void PlayBGSource(EventParams arg)
        {
            string audioName = (string)arg[0];
            bool isLoop = false;
            if (arg.Args.Length > 1)
            {
                isLoop = (bool)arg[1];
            }

            if (audioClips.ContainsKey(audioName))
            {
                // Clip and loop are set even while music is switched off, so SwitchBGAudioSource
                // can start the last requested track when music is turned back on. There is only
                // one background source, so a new request replaces the current track.
                ASBGPlay.clip = audioClips[audioName];
                ASBGPlay.loop = isLoop;
                if (!BgAudioSourceFlag)
                {
                    return;
                }
                ASBGPlay.Play();
            }
            else
            {
                GetAudioClipFromMeMory(audioName, (assetobj) =>
               {
                   if (assetobj == null || assetobj[0] == null)
                   {
                       return;
                   }
                   audioClips[audioName] = (AudioClip)assetobj[0];
                   ASBGPlay.clip = (AudioClip)assetobj[0];
                   ASBGPlay.loop = isLoop;
                   if (!BgAudioSourceFlag)
                   {
                       return;
                   }
                   ASBGPlay.Play();
               });
            }

        }


        /// <summary>
        /// 停止一个声音的播放
        /// </summary>
        /// <param name="arg"></param>
        private void StopSomeSource(EventParams arg)
        {
            // Only the first pooled source whose current clip name equals the argument is stopped.
            // Other sources playing the same clip keep going, and the background source is never
            // checked.
            string audioName = (string)arg[0];
            var source = ASPlay.Find(item =>
            {
                if (item.clip != null && item.clip.name == audioName)
                    return true;
                else
                    return false;
            });

            if (source != null)
            {
                source.Stop();
            }
        }
        /// <summary>
        /// 停止所有声音
        /// </summary>
        private void StopAllSource()
        {
            // Stops the pooled effect sources only; the background source keeps playing.
            for (int i = 0; i < ASPlay.Count; i++)
            {
                ASPlay[i].Stop();
            }
        }
        /// <summary>
        /// 停止背景音乐
        /// </summary>
        private void StopBGSource()
        {
            ASBGPlay.Stop();
        }
        /// <summary>
        /// 打开关闭声音接口
        /// </summary>
        /// <param name="arg"></param>
        private void SwitchAudioSource(EventParams arg)
        {
            bool switchFlag = (bool)arg[0];
            // Setting the flag to its current value does nothing.
            if (AudioSourceFlag == switchFlag)
            {
                return;
            }
            AudioSourceFlag = switchFlag;
            if (!AudioSourceFlag)
            {
                //这个是去掉在游戏中关背景音乐直接关所有音乐有BUG的情况
                StopAllSource();
            }

        }

        /// <summary>
        /// 打开关闭背景音乐接口
        /// </summary>
        /// <param name="arg"></param>

        private void SwitchBGAudioSource(EventParams arg)
        {
            bool switchFlag = (bool)arg[0];
            if (BgAudioSourceFlag == switchFlag)
            {
                return;
            }
            BgAudioSourceFlag = switchFlag;
            // Turning music on restarts the last assigned clip from its beginning, or does nothing
            // if no background clip was ever assigned. Turning it off stops the background source.
            if (BgAudioSourceFlag)
            {
                if (ASBGPlay.clip != null) ASBGPlay.Play();
            }
            else
            {
                StopBGSource();
            }
        }

        #endregion

        /// <summary>
        /// 从内存中得到声音
        /// </summary>
        /// <param name="audioPath"></param>
        /// <param name="loadFinishCallback"></param>
        private void GetAudioClipFromMeMory(string audioPath, Action<UnityEngine.Object[]> loadFinishCallback)
        {
            // Example: "nn3" becomes the path "Common/Audio/nn3.u3d" with asset name "nn3", and
            // "ui/click" becomes "Common/Audio/ui/click.u3d" with asset name "click", the last
            // path segment.
            string path = "Common/Audio/" + audioPath + ".u3d";
            string[] audioNames = audioPath.Split('/');
            GameResourceManager rs = LuaHelper.GetGameResManager();
            rs.LoadPrefab(path, audioNames[audioNames.Length - 1], loadFinishCallback);
        }

    }


}
