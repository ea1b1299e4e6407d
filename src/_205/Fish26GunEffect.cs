/*
 * A countdown and score panel for the drum bonus. InitData stores the countdown minus one and the
 * end callback. SetStart begins ticking, and Update counts down and calls the callback once when
 * zero is reached. SetEnd stops the countdown without calling the callback. ShowScoreTxt updates
 * the label and restarts its pulse tween.
 */
using UnityEngine;

namespace _205
{
    public class Fish26GunEffect : MonoBehaviour
    {
        public UILabel ScoreTxt;
        public UILabel CountDownTxt;
        public TweenScale ScoreTS;
        public GameObject DiamondGO;

        private float _countDown;
        private bool _isStart;
        private bool _isEnd;
        private EndCallBack _endCallBack;

        public bool isStart { get { return _isStart; } }
        public bool isEnd { get { return _isEnd; } }

        private void Start()
        {

        }

        private void Update()
        {
            if (_isStart && !_isEnd)
            {
                // The label shows the time rounded up, so 8.5 s remaining reads 9. On the final
                // frame it reads 0.
                _countDown -= Time.deltaTime;
                if (_countDown <= 0f)
                {
                    _countDown = 0f;
                    _isEnd = true;
                    if (_endCallBack != null)
                    {
                        _endCallBack();
                    }
                }
                CountDownTxt.text = Mathf.CeilToInt(_countDown).ToString();
            }
        }

        public void InitData(int countDown, EndCallBack endCallBack)
        {
            _countDown = countDown;
            // A countdown of 10 starts at 9, making the visible count one shorter than the given
            // time.
            _countDown -= 1;
            _endCallBack = endCallBack;
            _isStart = false;
            _isEnd = false;

            CountDownTxt.text = "0";
            ScoreTxt.text = GameBase.ParseValue(0);
        }

        public void SetStart()
        {
            _isStart = true;
            CountDownTxt.text = _countDown.ToString();
        }

        public void SetEnd()
        {
            // Marking the panel ended here means the Update path, and so the callback, will not
            // run afterwards.
            _isEnd = true;
            _countDown = 0f;
            CountDownTxt.text = "0";
        }

        public void ShowScoreTxt(long score)
        {
            ScoreTxt.text = GameBase.ParseValue(score);
            // Restarts the scale tween so each new score pulses.
            ScoreTS.ResetToBeginning();
            ScoreTS.enabled = true;
        }

        public void ShowDiamond()
        {
            DiamondGO.SetActive(true);
        }

        public delegate void EndCallBack();
    }
}
