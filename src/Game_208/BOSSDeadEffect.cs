/*
 * Shows the reward for a boss kill. Show stores the score and targets, starts the label count and
 * resets the icon animation for that fish. The icon's scale tween then starts the label and move
 * phase. EndHandler waits for both the move tween and the score count to finish, then schedules
 * cleanup two seconds later. Cleanup spawns gold, credits the score for the local player and
 * destroys the effect and its tip. Show must run before the scale tween ends, because ShowLabel
 * reads _effectTip.
 */
using UnityEngine;

namespace Game_208
{
    public class BOSSDeadEffect : MonoBehaviour
    {
        public TweenScale IconTS;
        public TweenPosition thisTP;
        public LabelNumDynamicChange scoreTxt;
        public UISpriteAnimation iconAnim;

        private int _fishId;
        private long _score;
        private Transform _effectTip;

        private MoneyPoint _moneyPoint;

        private bool _isTPEnd;
        private bool _isScoreEnd;

        private bool _isMine;

        private bool _isStats;
        // Use this for initialization
        void Start()
        {
            // Everything after the icon pop hangs off this one callback.
            IconTS.SetOnFinished(ShowLabel);
        }

        // Update is called once per frame
        void Update()
        {

        }

        public void Show(int fishId,long score,Vector3 targetPos,Transform effectTip,MoneyPoint moneyPoint,int gunRate,bool isMine,bool isStats)
        {
            _fishId = fishId;
            _score = score;
            // ScoreEnd is handed over to be called back, setting one of the two flags EndHandler
            // waits for.
            scoreTxt.Show(new long[] { gunRate,score }, new long[] { gunRate }, ScoreEnd, isMine);
            // For example, fish id 3 gives the prefix "Boss_Fish3".
            iconAnim.namePrefix = "Boss_Fish" + fishId;
            iconAnim.ResetToBeginning();
            thisTP.to = targetPos;
            _effectTip = effectTip;
            _moneyPoint = moneyPoint;
            _isMine = isMine;
            _isStats = isStats;
        }

        private void ShowLabel()
        {
            scoreTxt.gameObject.SetActive(true);
            // Starting from the current local position keeps the move from jumping.
            thisTP.from = transform.localPosition;
            thisTP.enabled = true;
            thisTP.SetOnFinished(TPEnd);

            // Expects _effectTip to have at least one child that carries a TweenAlpha.
            Transform nextChild = _effectTip.GetChild(0);
            nextChild.GetComponent<TweenAlpha>().enabled = true;
        }

        private void ScoreEnd()
        {
            _isScoreEnd = true;
            EndHandler();
        }

        private void TPEnd()
        {
            _isTPEnd = true;
            EndHandler();


        }

        private void EndHandler()
        {
            if (!_isTPEnd || !_isScoreEnd)
            {
                return;
            }
            // The name is passed as a string, so it must match EndHandlerTrue exactly.
            Invoke("EndHandlerTrue", 2);

            if (_isMine)
            {
                AudioManager.Instance.PlayFishScoreGet();
            }
        }

        private void EndHandlerTrue()
        {
            _moneyPoint.FishPos = transform.localPosition;
            FishManager.Instance.StartCoroutine(FishManager.Instance.CreateMoneyGold(_moneyPoint, 0, _isMine, true));
            if (_isMine)
            {
                if (_isStats)
                {
                    GameUIManager.Instance.MyPlayerGroup.ChangeStatsScore(_score, true);
                }
                else
                {
                    FishManager.Instance.ChangeMineMoney(_score);
                }
            }
            // The tip is destroyed together with the effect.
            Destroy(_effectTip.gameObject);
            Destroy(gameObject);
        }
    }
}
