/*
 * Sound hooks for game 208. Awake creates a child object carrying AudioGameManager. Each Play call
 * fires an EventManager event with a clip name prefixed "Game208/" and a loop flag. A counter lets
 * every score that is rolling at the same time share one looping number-change sound.
 */
using Common_Game;
using UnityEngine;

namespace Game_208
{
    /// <summary>
    /// 游戏音效：通过 AudioGameManager 的事件播放
    /// </summary>
    public class AudioManager : MonoBehaviour
    {
        public static AudioManager Instance;

        private int _numChangeCount;

        void Awake()
        {
            Instance = this;
            GameObject audio = new GameObject("AudioManager");
            audio.transform.parent = transform;
            audio.AddComponent<AudioGameManager>().InitUi();
        }

        void Play(string name, bool isLoop = false)
        {
            EventManager.Instance.Excute(AUDIOMANAGER.PLAYSOURCE, new EventParams("Game208/" + name, isLoop));
        }

        public void PlayBomb()
        {
            Play("Bomb");
        }

        public void PlayBombEndWin()
        {
            Play("BombEndWin");
        }

        public void PlayFishScoreGet()
        {
            Play("FishScoreGet");
        }

        public void PlayLYFBByTag(int tag)
        {
            Play("LYFB" + tag);
        }

        /// <summary>
        /// 分数滚动的循环音效，返回它的序号（第几个在滚动的分数）
        /// </summary>
        public int PlayNumDynamicChange()
        {
            if (_numChangeCount == 0)
            {
                Play("NumChange", true);
            }
            // The loop starts only for the first roller: two calls return 1 and 2, and only the
            // first one plays NumChange.
            return ++_numChangeCount;
        }

        public void PlayNumChangeUp(int index)
        {
            // The loop stops when the last roller ends; clamping at 0 keeps extra calls from
            // pushing the count below zero.
            if (--_numChangeCount <= 0)
            {
                _numChangeCount = 0;
                EventManager.Instance.Excute(AUDIOMANAGER.STOPSOMESOURCE, new EventParams("NumChange"));
            }
            Play("NumChangeUp");
        }
    }
}
