/*
 * Runs a timed bonus round for one player seat. Enabling the object resets a 30-second countdown
 * that starts 3.5 seconds later and lets that seat fire. Update counts the time down and shows it
 * as seconds:hundredths, and for the local player's seat it plays sound cues. At zero the round
 * stops firing and swaps the gun sprite back. ChangeBeiLv raises the shown multiplier. After
 * CreateLYFBEffect, ShowTotalScore counts the total up on screen; two seconds after that finishes,
 * the effect is destroyed, the object hides, and the local seat gets its guns back and the total
 * added to its money.
 */
using UnityEngine;

namespace Game_208
{
    public class LYFBControl : MonoBehaviour
    {
        public UILabel CountDownTxt;
        public UILabel BeiLvTxt;
        public LabelNumDynamicChange TotalScoreTxt;
        public Transform BeiLvTrans;
        public UIPlayerGroup playerGroup;

        /// <summary>
        /// Remaining time in ten-thousandths of a second, so 300000 is 30 s; Update subtracts
        /// Time.deltaTime times 10000, truncated to an int, each frame.
        /// </summary>
        private int _countDownTime;
        private bool _isStart;
        private bool _isEnd;
        /// <summary>
        /// Effect instance made by CreateLYFBEffect. ShowTotalScore reads it, so CreateLYFBEffect
        /// must run first; ShowEndHandler or ReconnectInit destroys it.
        /// </summary>
        private Transform _effectTip;

        private int _beiLv;
        /// <summary>
        /// Last whole second that triggered a countdown sound, so each cue plays once per second
        /// rather than every frame. The reset value 30 lies outside every cue range.
        /// </summary>
        private int _recordCurCountDown;

        /// <summary>
        /// Score kept from ShowTotalScore until ShowEndHandler credits it to the local player.
        /// </summary>
        private long _totalScore;

        public bool IsEnd
        {
            get { return _isEnd; }
        }

        // Use this for initialization
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {
            if (!_isStart || _isEnd) return;
            
            // Truncation drops the fraction: a 16.67 ms frame gives 166.7, so 166 units are
            // subtracted.
            int t = (int) (Time.deltaTime*10000);
            _countDownTime -= t;
            // Clamps so the display ends on 00:00. Disabling the gun and the end sound apply only
            // when this seat is the local player's.
            if (_countDownTime <= 0)
            {
                _countDownTime = 0;
                _isEnd = true;

                if (playerGroup.UserInfo.iDeskStation == CommonBase.MyUserInfo.iDeskStation)
                {
                    GameUIManager.Instance.DisableShotGun();
                    AudioManager.Instance.PlayLYFBByTag(5);
                }

                playerGroup.ChangeFireGunSprite(false);
            }

            ShowCountDownTxt();
        }

        private void ShowCountDownTxt()
        {
            // Splits the time into whole seconds and hundredths: 123456 gives 12 s, remainder 3456
            // and 34 hundredths, shown as "12:34".
            int seconds = _countDownTime/10000;
            int secondsL = _countDownTime%10000;
            int mSeconds = secondsL/100;

            CountDownTxt.text = seconds.ToString("00") + ":" + mSeconds.ToString("00");

            if (playerGroup.UserInfo.iDeskStation == CommonBase.MyUserInfo.iDeskStation)
            {
                // Cues for the local seat: tag 2 at 10 s, tag 3 on each of 9 down to 1, and tag 4
                // once the display reaches 0. The record check plays each only once per second
                // value.
                if (seconds == 10 && seconds != _recordCurCountDown)
                {
                    AudioManager.Instance.PlayLYFBByTag(2);
                    _recordCurCountDown = seconds;
                }
                else if (seconds > 0 && seconds < 10 && seconds != _recordCurCountDown)
                {
                    AudioManager.Instance.PlayLYFBByTag(3);
                    _recordCurCountDown = seconds;
                }
                else if (seconds == 0 && seconds != _recordCurCountDown)
                {
                    AudioManager.Instance.PlayLYFBByTag(4);
                    _recordCurCountDown = seconds;
                }
            }
        }

        void OnEnable()
        {
            // Re-enabling resets a full run: 30 s, multiplier x1 and the score hidden. The
            // countdown waits 3.5 s, and the start sound plays at 2.2 s for the local seat.
            _countDownTime = 300000;
            ShowCountDownTxt();
            _isStart = false;
            _isEnd = false;
            _beiLv = 1;
            BeiLvTxt.text = "x" + _beiLv;
            TotalScoreTxt.gameObject.SetActive(false);
            _recordCurCountDown = 30;

            Invoke("StartCountDown", 3.5f);

            if (playerGroup.UserInfo.iDeskStation == CommonBase.MyUserInfo.iDeskStation)
            {
                Invoke("PlayStartMusic", 2.2f);
            }
        }

        private void PlayStartMusic()
        {
            AudioManager.Instance.PlayLYFBByTag(1);
        }

        private void StartCountDown()
        {
            // Unblocks Update; from now on the local seat may fire.
            _isStart = true;
            if (playerGroup.UserInfo.iDeskStation == CommonBase.MyUserInfo.iDeskStation)
            {
                GameUIManager.Instance.EnableShotGun();
            }

            playerGroup.ChangeFireGunSprite(true);
        }

        public void ChangeBeiLv()
        {
            // Only the label uses _beiLv; ShowTotalScore takes its multiplier as a parameter
            // instead.
            _beiLv++;
            BeiLvTxt.text = "x" + _beiLv;
        }

        public void ShowTotalScore(long totalScore, int beiLv)
        {
            TotalScoreTxt.gameObject.SetActive(true);
            // The displayed total counts up from 0 to totalScore; the extra value is totalScore
            // divided by beiLv (at least 1 for a positive total), so beiLv must not be zero.
            TotalScoreTxt.Show(new long[] {0, totalScore}, new long[] {totalScore > 0 && totalScore < beiLv ? 1 : totalScore/beiLv}, ScoreShowEndHandler, false);
            // Stops the effect's animation and sets two children fully visible. Setting
            // _countDownTime to 0 makes a still-running countdown end on the next Update.
            _effectTip.GetComponent<Animation>().enabled = false;
            _effectTip.GetChild(0).GetComponent<UISprite>().alpha = 1;
            _effectTip.GetChild(5).GetComponent<UISprite>().alpha = 1;
            _countDownTime = 0;

            // Kept for ShowEndHandler, which the score counter's end callback schedules 2 s later.
            _totalScore = totalScore;
        }

        public void CreateLYFBEffect()
        {
            _effectTip = Instantiate(GamePoolManager.Instance.LYFBEffectTipB);
            _effectTip.parent = transform.parent;
            _effectTip.localPosition = Vector3.zero;
            _effectTip.localScale = Vector3.one;
            _effectTip.localEulerAngles = Vector3.zero;
        }

        private void ScoreShowEndHandler()
        {
            Invoke("ShowEndHandler", 2.0f); 
        }

        private void ShowEndHandler()
        {
            // Deactivating this object means the next SetActive(true) runs OnEnable and resets the
            // state. Only the local seat regains gun controls and gets the score added to its
            // money.
            Destroy(_effectTip.gameObject);
            gameObject.SetActive(false);
            if (playerGroup.UserInfo.iDeskStation == CommonBase.MyUserInfo.iDeskStation)
            {
                playerGroup.RecoverGunStatus();
                GameUIManager.Instance.EnableShotGun();
                GameUIManager.Instance.EnableChangeGunRate();
                FishManager.Instance.ChangeMineMoney(_totalScore);
            }

            playerGroup.HideStatsScore();
        }

        public void ReconnectInit()
        {
            // The implicit bool check skips a tip that was already destroyed or never created.
            if (_effectTip) Destroy(_effectTip.gameObject);
        }
    }
}
