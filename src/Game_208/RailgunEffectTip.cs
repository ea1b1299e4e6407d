/*
 * Drives one railgun reward tip. Show records the base rate, the owner and the start time. After
 * tipShowTime seconds, Update starts a countdown that steps down each time a scale tween finishes;
 * if the owner has not fired by the end, the local player's gun is set to shoot automatically.
 * HasShot stops the countdown, and ShowScore shows the won amount and starts the whole tip's alpha
 * tween three seconds later.
 */
using UnityEngine;

namespace Game_208
{
    public class RailgunEffectTip : MonoBehaviour
    {
        public UILabel baseRateTxt;
        public UILabel scoreTxt;
        public UILabel countDownTxt;
        public TweenScale countDownTS;
        public TweenPosition logoTP;
        public TweenAlpha scoreTA;
        public TweenAlpha thisTA;

        /// <summary>
        /// Set by HasShot; once it is true, Update never shows the countdown again.
        /// </summary>
        public bool isShot;

        public float tipShowTime = 5;
        public int countDownTime = 9;
        private float _startTime;

        private bool _isMine;

        // Use this for initialization
        void Start()
        {
	
        }

        // Update is called once per frame
        void Update()
        {
            // The countdown appears tipShowTime seconds after Show. The activeSelf check keeps it
            // from being set up again on every frame.
            if (!isShot && !countDownTS.gameObject.activeSelf && Time.time - _startTime > tipShowTime)
            {
                countDownTS.gameObject.SetActive(true);
                countDownTS.SetOnFinished(CountDownTxtChange);
                countDownTxt.text = countDownTime.ToString();
            }
        }

        private void CountDownTxtChange()
        {
            // Runs each time the scale tween finishes. Starting from 9, it shows 9 down to 0, and
            // the finish at 0 makes it -1, clamped to 0. For the local seat that hides the
            // countdown and turns on auto shooting; for other seats the countdown stays at 0.
            countDownTime--;
            if (countDownTime < 0)
            {
                countDownTime = 0;
                if (_isMine)
                {
                    HasShot();
                    GameUIManager.Instance.IsAutoShot = true;
                }
            }
            else
            {
                countDownTxt.text = countDownTime.ToString();
                countDownTS.ResetToBeginning();
                countDownTS.enabled = true;
            }
        }

        public void Show(int baseRate, bool isMine)
        {
            baseRateTxt.text = GameBase.ParseValue(baseRate, false);
            _isMine = isMine;
            _startTime = Time.time;
        }

        public void ShowScore(long score)
        {
            scoreTxt.text = GameBase.ParseValue(score, false);
            logoTP.enabled = true;
            scoreTA.enabled = true;
            Invoke("HideThis", 3.0f);
        }

        private void HideThis()
        {
            thisTA.enabled = true;
        }

        public void HasShot()
        {
            countDownTS.gameObject.SetActive(false);
            isShot = true;
        }
    }
}
