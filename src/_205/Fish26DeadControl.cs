/*
 * Runs the drum-beating bonus that follows a special fish's death for one player. InitData places
 * a countdown panel (Fish26GunEffect) under the player group and starts it 0.5 s later. While the
 * panel runs, the local player raises a multiplier by clicking or automatically once a second,
 * each step spawning four gold coins, and the multiplier is sent to the server every second.
 * Remote players' scores arrive through SyncGold(int). EndHandler then runs a timed chain: it
 * shows the final score, pays out 3 s later and restores controls 1.5 s after that.
 */
using UnityEngine;

namespace _205
{
    public class Fish26DeadControl : MonoBehaviour
    {
        public UISprite sprite;
        public UISpriteAnimation spriteAnim;

        /// <summary>
        /// The local multiplier also rises by one each time this many seconds pass without a click.
        /// </summary>
        private const float AutoAddTime = 1f;
        private float _CountDownTimeAdd;
        private float _CountDownTimeSync;
        private int _getRate;
        private bool _isMine;
        private int _maxRate;
        private UIPlayerGroup _playerGroup;
        private int _gunRate;
        private bool _isPressed;
        private bool _isReverse;
        private Vector3 _goldTargetPos;
        private Fish26GunEffect _gunEffect;
        private CMD_GM_S_BeatDrum_Finish _hitFishMsg;

        private int _syncScore;

        private void Start()
        {

        }

        private void Update()
        {
            // Inactive until the panel has started and after it ends. InitData must run before the
            // first Update, because _gunEffect is used here.
            if (!_gunEffect.isStart || _gunEffect.isEnd)
            {
                return;
            }

            if (_isMine)
            {
                // _isPressed limits a held button to one step per press. Each click also restarts
                // the auto timer, so the next automatic step comes 1 s after the last click.
                if (!_isPressed && Input.GetMouseButtonDown(0))
                {
                    _getRate++;
                    _isPressed = true;
                    _CountDownTimeAdd = AutoAddTime;
                    // The shown score is cannon value × multiplier; for example 100 × 3 shows 300.
                    _gunEffect.ShowScoreTxt(_gunRate * _getRate);
                    CreateGold();
                }
                if (Input.GetMouseButtonUp(0))
                {
                    _isPressed = false;
                }

                _CountDownTimeAdd -= Time.deltaTime;
                if (_CountDownTimeAdd <= 0f)
                {
                    _getRate++;
                    _CountDownTimeAdd = AutoAddTime;
                    _gunEffect.ShowScoreTxt(_gunRate * _getRate);
                    CreateGold();
                }

                // Reports the current multiplier to the server once per second.
                _CountDownTimeSync -= Time.deltaTime;
                if (_CountDownTimeSync <= 0f)
                {
                    SyncGold();
                    _CountDownTimeSync = 1f;
                }
            }
        }

        private void SyncGold()
        {
            CMD_GM_C_BeatDrum msg;
            msg = new CMD_GM_C_BeatDrum();
            // The parameterless overload also matches EndCallBack, so InitData passes it to the
            // panel and a final report is sent when the countdown ends.
            msg.nFinalMul = _getRate;
            GameManager.Instance.SendGameData<CMD_GM_C_BeatDrum>(msg, 2000180, (int)ASS_GAME_TYPE.GM_SUB_C_BEAT_DRUM);
        }

        private void CreateGold()
        {
            if (_isMine)
            {
                AudioManager.Instance.PlayEffectFish26();
            }

            for (int i = 0; i < 4; ++i)
            {
                // Coins start 85 units below the drum, or above it when the drum is flipped for an
                // upper-side player, at x offsets -108, -36, 36 and 108.
                Vector3 centerPos = transform.localPosition + new Vector3(0, _isReverse ? 85 : -85, 0);

                Transform tran = Instantiate(GamePoolManager.Instance.Money5Assets);
                tran.parent = transform.parent;
                tran.localScale = Vector3.one;
                tran.localPosition = centerPos + new Vector3(-108 + i * 72, 0, -2000);
                tran.localPosition = new Vector3(tran.localPosition.x, tran.localPosition.y, -2000);

                tran.GetComponent<UIWidget>().depth = 2760;

                // Each coin flies to the score label's world x and y while keeping its own z.
                tran.GetComponent<MoneyGold>().Init(new Vector3(_goldTargetPos.x, _goldTargetPos.y, tran.position.z), false);
            }
        }

        public void SyncGold(int score)
        {
            // Spawns coins only when the reported score changes, so repeated identical syncs do
            // not add gold.
            if (_syncScore != score)
            {
                if (_gunEffect)
                {
                    _gunEffect.ShowScoreTxt(score);
                }

                CreateGold();
                _syncScore = score;
            }
        }

        public void InitData(CMD_GM_S_DrumFish_Death hitFishMsg, UIPlayerGroup playerGroup)
        {
            _playerGroup = playerGroup;

            // Upper-side players see the drum rotated 180°, and the coin offset is flipped to
            // match.
            if (_playerGroup.IsUpPlayer)
            {
                transform.localEulerAngles = new Vector3(0f, 0f, 180f);
                _isReverse = true;
            }

            _isMine = (hitFishMsg.commmonFishKill.btChairID == CommonBase.MyUserInfo.iDeskStation);
            _gunRate = GameManager.Instance.ConfigData.nCannonLevelValList[hitFishMsg.commmonFishKill.btCannonLevelIndex];
            _maxRate = hitFishMsg.nMaxMul;

            Transform fishGunEffect = Instantiate(GamePoolManager.Instance.Fish26GunEffectPrefab);
            fishGunEffect.parent = playerGroup.transform;
            fishGunEffect.localPosition = Vector3.zero;
            fishGunEffect.localScale = Vector3.one;
            fishGunEffect.localEulerAngles = Vector3.zero;
            _gunEffect = fishGunEffect.GetComponent<Fish26GunEffect>();
            _gunEffect.InitData(hitFishMsg.nContinueTime, SyncGold);
            _goldTargetPos = _gunEffect.ScoreTxt.transform.position;

            if (_isMine)
            {
                // The local player cannot shoot, change cannon level or lock fish during the
                // bonus; EndHandler3 restores these.
                GameUIManager.Instance.DisableShotGun();
                GameUIManager.Instance.DisableChangeGunRate();
                GameUIManager.Instance.DisableCanUseLockFish();
                GameUIManager.Instance.DisableAutoUpdateScore(100f);

                _CountDownTimeAdd = AutoAddTime;
                _CountDownTimeSync = 1f;
                _getRate = 0;
            }

            Invoke("BeatStart", 0.5f);
        }

        private void BeatStart()
        {
            _gunEffect.SetStart();
        }

        public void EndHandler(CMD_GM_S_BeatDrum_Finish hitFishMsg)
        {
            _hitFishMsg = hitFishMsg;
            _gunEffect.ShowScoreTxt(_hitFishMsg.nFinalScore);
            _gunEffect.SetEnd();
            _gunEffect.ShowDiamond();

            // Holds the final score on screen for 3 s before paying out.
            Invoke("EndHandler2", 3f);
        }

        private void EndHandler2()
        {
            Destroy(_gunEffect.gameObject);

            // The reward effect plays for every player, but money changes only for the local
            // player.
            _playerGroup.ShowMoneyRewardEffect(_hitFishMsg.nFinalScore);

            if (_isMine)
            {
                _playerGroup.ChangeMoney(_hitFishMsg.nFinalScore);
            }

            Invoke("EndHandler3", 1.5f);
        }

        private void EndHandler3()
        {
            if (_isMine)
            {
                GameUIManager.Instance.EnableShotGun();
                GameUIManager.Instance.EnableChangeGunRate();
                GameUIManager.Instance.EnableCanUseLockFish();
                GameUIManager.Instance.EnableAutoUpdateScore(true);
            }

            // With an extra score the drum sprite hides, a particle plays and the extra reward
            // shows, and the object is kept for 3 s so the effects can finish.
            if (_hitFishMsg.nExtraScore > 0)
            {
                sprite.enabled = false;
                FishManager.Instance.playtexiao(transform.position, "Particle_GU");

                _playerGroup.ShowMoneyRewardEffect(_hitFishMsg.nExtraScore);
                Destroy(gameObject, 3f);
            }
            else
            {
                Destroy(gameObject);
            }
        }

        private void OnDestroy()
        {
            // Removes the panel if the drum is destroyed before EndHandler2 has removed it.
            if (_gunEffect)
            {
                Destroy(_gunEffect.gameObject);
            }
            _gunEffect = null;
        }
    }
}
