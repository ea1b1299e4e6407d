/*
 * A countdown tip. Show sets the base rate and the start time. If no shot has happened within
 * tipShowTime seconds, Update reveals a countdown that drops by one each time its scale tween
 * finishes. When it runs out for the local player, the tip marks itself shot and turns on
 * GameUIManager's auto shot. ShowScore shows the score, then fades the tip 3 s later.
 */
using UnityEngine;

namespace Game_208
{
    public class ZTPEffectTip : MonoBehaviour
    {
        public UILabel baseRateTxt;
        public UILabel scoreTxt;
        public UILabel countDownTxt;
        public TweenScale countDownTS;
        public TweenPosition logoTP;
        public TweenAlpha scoreTA;
        public TweenAlpha thisTA;

        public bool isShot;

        public float tipShowTime = 5f;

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
            if ( !isShot )
            {
                // The activeSelf check makes the reveal run only once.
                if ( !countDownTS.gameObject.activeSelf )
                {
                    if ( Time.time - _startTime > tipShowTime )
                    {
                        countDownTS.gameObject.SetActive ( true );
                        
                        countDownTS.SetOnFinished ( CountDownTxtChange );
                        
                        countDownTxt.text = countDownTime.ToString();
                    }
                }
            }
        }

        private void CountDownTxtChange ()
        {
            countDownTime -= 1;

            // Starting at 9, the label shows 9 down to 0 and the next finish takes it below zero,
            // so the countdown lasts about ten tween cycles. For another player it stops at 0 and
            // the tween is not restarted.
            if ( countDownTime < 0 )
            {
                countDownTime = 0;

                if ( _isMine )
                {
                    HasShot ();

                    GameUIManager.Instance.IsAutoShot = true;
                }
            }
            else 
            {
                countDownTxt.text = countDownTime.ToString();
                
                // Restarts the scale tween so its finish calls this method again for the next
                // number.
                countDownTS.ResetToBeginning();
                
                countDownTS.enabled = true;
            }
        }

        public void Show ( int baseRate, bool isMine )
        {
            baseRateTxt.text = GameBase.ParseValue (baseRate, false);

            _isMine = isMine;

            _startTime = Time.time;
        }

        public void ShowScore ( long score )
        {
            scoreTxt.text = GameBase.ParseValue (score, false);

            logoTP.enabled = true;

            scoreTA.enabled = true;

            Invoke ( "HideThis", 3 );
        }

        private void HideThis ()
        {
            thisTA.enabled = true;
        }

        public void HasShot ()
        {
            countDownTS.gameObject.SetActive ( false );

            // Setting isShot stops Update from ever showing the countdown again.
            isShot = true;
        }
    }
}
