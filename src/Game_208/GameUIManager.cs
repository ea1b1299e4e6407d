/*
 * Runs the fishing table's UI for the four cannon seats. Awake sets Instance and the screen
 * scaling. Start, which needs GameManager, builds PlayerGroups indexed by screen direction and
 * wires the lock and auto-fire buttons. Update drives the local fire loop: Shoot aims, creates the
 * bullet locally and then sends it to the server. Server notifications come back through HitFish,
 * PartBombKilled, SDLSCaptureFish and LockFishNotify, which kill fish, change money and start tip
 * effects. The IsCan* flags, GunStatus on each group and GameManager.CurrentGameState form shared
 * state that decides whether firing, aiming, locking and rate changes are allowed.
 */
using System.Collections;
using System.Collections.Generic;
using Common;
using UnityEngine;

namespace Game_208
{
    /// <summary>
    /// 游戏界面：四个炮台、发炮、锁定、定鱼、换场景和结算
    /// </summary>
    public class GameUIManager : MonoBehaviour
    {
        public static GameUIManager Instance;

        public Transform Parent_FirstUI;
        public Transform Parent_Fish;
        public Transform Parent_GameUI;
        public CameraShake ShakeControl;
        public ChangeSceneControl ChangeScene;

        [HideInInspector]
        public UIPlayerGroup[] PlayerGroups;
        [HideInInspector]
        public UIPlayerGroup MyPlayerGroup;
        [HideInInspector]
        public Vector3 Speed;
        [HideInInspector]
        public GameState ChangeSceneOverState;

        [HideInInspector]
        public bool IsPressMouse;
        [HideInInspector]
        public bool IsAutoShot;
        [HideInInspector]
        public bool IsCanLockFish;
        [HideInInspector]
        public bool IsCanUseLockFish = true;
        [HideInInspector]
        public bool IsCanRotateGun = true;
        [HideInInspector]
        public bool IsCanShot = true;
        [HideInInspector]
        public bool IsCanChangeGunRate = true;

        /// <summary>
        /// 定鱼：剩余时间内暂停ID相同的鱼不动
        /// </summary>
        [HideInInspector]
        public float FishStopTime;
        [HideInInspector]
        public uint FishStopID;

        public float ShotInterval = 0.2f;

        private float _shotTime;
        private float _gunAngle = 90;
        private ushort _bulletID;

        /// <summary>
        /// 炮台位置：左下、右下、右上、左上
        /// </summary>
        private Vector3[] _groupPos = new Vector3[]
        {
            new Vector3(-284, -290),
            new Vector3(284, -290),
            new Vector3(284, 290),
            new Vector3(-284, 290)
        };

        void Awake()
        {
            Instance = this;
            // NGUI 的 UIRoot 缩放：2 / 屏幕高度
            transform.localScale = Vector3.one * (2f / 640);
            GetComponent<GamePoolManager>();
            GetComponent<FishManager>();
            GetComponent<AudioManager>();
            // 1136x640 对 1440x900 两个方向的缩放不同
            Speed = new Vector3(1136f / 1440, 640f / 900, 0).normalized;
            // Normalizing keeps the x:y ratio, so x becomes about 0.789/0.711 ≈ 1.109 and Speed is
            // about (1.109, 1.1, 0).
            Speed = new Vector3(Speed.x / Speed.y, 1.1f, 0);
            // 骄虾的两个阴影在同一个父物体下
            Transform shadowJE = ChangeScene.transform.Find("ShadowJE");
            ChangeScene.ShadowJETP.transform.parent = shadowJE;
            ChangeScene.ShadowJETP2.transform.parent = shadowJE;
            // The scene-change overlay stays hidden until ChangeSceneRun starts a change.
            ChangeScene.changeScene.SetActive(false);
        }

        void Start()
        {
            PlayerGroups = new UIPlayerGroup[4];
            // PlayerGroups is indexed by screen direction, not by chair, so GetPlayerGroup must
            // map a chair through GetFishPlayerDirection. The direction has to be 0–3 to index
            // _groupPos and the array.
            for (int chair = 0; chair < 4; chair++)
            {
                int index = GameManager.Instance.GetFishPlayerDirection(chair);
                UIPlayerGroup group = UICommonHelp.FindChildByName<UIPlayerGroup>(gameObject, "PlayerGroup" + index);
                group.transform.localPosition = _groupPos[index];
                group.InitData(chair, index);
                PlayerGroups[index] = group;
            }
            MyPlayerGroup = PlayerGroups[GameManager.Instance.GetFishPlayerDirection(CommonBase.MyUserInfo.iDeskStation)];
            Parent_GameUI.GetComponent<UIPressMouse>();
            // 锁定、自动发炮的开关
            EventDelegate.Set(UICommonHelp.FindChildByName<UIButton>(gameObject, "UIBtn_LockFish").onClick, OnBtnLockFish);
            EventDelegate.Set(UICommonHelp.FindChildByName<UIButton>(gameObject, "UIBtn_AutoShot").onClick, OnBtnAutoShot);
        }

        /// <summary>
        /// 关掉锁定时放开锁定的鱼（同鱼游出屏幕时的解锁）
        /// </summary>
        void OnBtnLockFish()
        {
            IsCanLockFish = !IsCanLockFish;
            // When locking is switched off with a fish still followed, Send_LockFish(false) tells
            // the server and also clears FollowTargetFish.
            if (!IsCanLockFish && MyPlayerGroup.FollowTargetFish != null)
            {
                Send_LockFish(false, MyPlayerGroup.FollowTargetFish.FishData.dwFishID);
            }
        }

        void OnBtnAutoShot()
        {
            IsAutoShot = !IsAutoShot;
        }

        void Update()
        {
            // The timer counts down only while positive, so it can end slightly below zero.
            if (FishStopTime > 0)
            {
                FishStopTime -= Time.deltaTime;
            }
            // _shotTime keeps falling while not firing, so the first shot after a pause fires at
            // once. After that, at most one shot goes out every ShotInterval (0.2 s by default).
            _shotTime -= Time.deltaTime;
            // ChangeSceneRun also uses the Jiesuan state, so firing is blocked during a scene
            // change too.
            if ((IsPressMouse || IsAutoShot) && IsCanShot && _shotTime <= 0 && GameManager.Instance.CurrentGameState != GameState.GameState_Jiesuan)
            {
                _shotTime = ShotInterval;
                Shoot();
            }
        }

        public UIPlayerGroup GetPlayerGroup(int chair)
        {
            return PlayerGroups[GameManager.Instance.GetFishPlayerDirection(chair)];
        }

        /// <summary>
        /// 自己发炮：朝锁定的鱼或按下的位置，先出子弹再通知服务器
        /// </summary>
        void Shoot()
        {
            CMD_S_CONFIG_INFO config = GameManager.Instance.ConfigData;
            UIPlayerGroup group = MyPlayerGroup;
            // The shot is skipped if the rate list is missing, if the on-screen bullet cap is
            // reached, or if a paid cannon costs more than the current money.
            if (config.nCannonLevelValList == null || group.BulletShotNotDestroyCount >= config.nBulletCountInSereen || (!IsFreeGun(group.GunStatus) && group.Money < config.nCannonLevelValList[group.CannonLevelIndex]))
            {
                return;
            }
            if (IsCanRotateGun)
            {
                Vector3 muzzle = Parent_FirstUI.InverseTransformPoint(group.Trans_BulletPosition.position);
                // Mouse pixels map onto a 1136x640 space centred on zero, so the screen centre
                // gives (0,0) and the right edge gives x = 568.
                Vector3 target = group.FollowTargetFish ? group.FollowTargetFish.GetFishLocalPosition()
                    : new Vector3(Input.mousePosition.x * 1136 / Screen.width - 568, Input.mousePosition.y * 640 / Screen.height - 320, 0);
                _gunAngle = Mathf.Atan2(target.y - muzzle.y, target.x - muzzle.x) * Mathf.Rad2Deg;
            }
            CMD_C_UserShoot shoot = new CMD_C_UserShoot();
            shoot.dwBulletID = ++_bulletID;
            // When the view is flipped, 180 is added to get server coordinates, and the short cast
            // drops the fraction: 45.7 becomes 225. atan2 returns −180..180, so the result stays
            // within −180..360.
            shoot.fAngle = (short)(GameManager.Instance.IsUpSide ? _gunAngle + 180 : _gunAngle);
            shoot.byCannonLevelIndex = (byte)group.CannonLevelIndex;
            shoot.btCurCannonType = (byte)group.GunStatus;
            // The bullet appears locally before the server hears of it. CreateBullet subtracts the
            // same flip again, so 225 returns to an equivalent 45 degrees.
            CreateBullet(group, shoot.fAngle, shoot.byCannonLevelIndex, shoot.dwBulletID, shoot.btCurCannonType, false, (byte)group.UserInfo.iDeskStation);
            GameManager.Instance.SendGameData(shoot, 2000180, (int)ASS_GAME_TYPE.SUB_C_USER_SHOOT);
        }

        /// <summary>
        /// 炮台转到 angle（服务器坐标下的角度，度）并从炮口打出子弹，扣除炮台档位的分数
        /// </summary>
        public void CreateBullet(UIPlayerGroup group, short angle, byte levelIndex, ushort bulletID, byte cannonType, bool isRobot, byte chairID)
        {
            float viewAngle = GameManager.Instance.IsUpSide ? angle + 180 : angle;
            int gunRate = GameManager.Instance.ConfigData.nCannonLevelValList[levelIndex];
            // An angle of 90 gives the gun a z rotation of 0.
            group.Trans_Gun.localEulerAngles = new Vector3(0, 0, viewAngle - 90);
            Transform trans = GamePoolManager.Instance.BulletSpawnPool.Spawn(GamePoolManager.Instance.Trans_Bullet);
            trans.position = group.Trans_BulletPosition.position;
            trans.localEulerAngles = new Vector3(-viewAngle, 90, 0);
            Bullet bullet = trans.GetComponent<Bullet>();
            bullet.InitData(group.FollowTargetFish, group, trans.localPosition, group.IsMyGroup, bulletID, cannonType, isRobot, chairID);
            bullet.SetGunLevel(gunRate);
            group.UILbl_GunLevel.text = GameBase.ParseValue(gunRate, false);
            // This is the count Shoot compares with nBulletCountInSereen.
            group.BulletShotNotDestroyCount++;
            if (!IsFreeGun(cannonType))
            {
                // Only cannons with status 0 or 2 cost money; see IsFreeGun.
                group.ChangeMoney(-gunRate);
            }
            if (cannonType == 3)
            {
                // The ZTP bullet is kept on the group until PartBombKilled clears it.
                group.ZTPBullet = bullet;
                group.TipEffect.ZTPHasShot();
            }
            else if (cannonType == 4)
            {
                group.TipEffect.RailgunHasShot();
                if (group.IsMyGroup)
                {
                    // Only the local player's railgun freezes aiming and locking.
                    // EnableCanUseLockFish restores locking.
                    IsCanRotateGun = false;
                    IsCanUseLockFish = false;
                }
            }
            // After a status 3 or 4 shot, the local player's firing and auto-fire are switched
            // off.
            if (group.IsMyGroup && cannonType >= 3)
            {
                DisableShotGun();
            }
        }

        /// <summary>
        /// 连续发炮（1）、钻头炮（3）、海妖炮（4）不花钱
        /// </summary>
        bool IsFreeGun(int gunStatus)
        {
            return gunStatus == 1 || gunStatus >= 3;
        }

        /// <summary>
        /// 打死一条鱼；炮台类型变成钻头炮（3）、海妖炮（4）、连续发炮（1）时开始对应的效果
        /// </summary>
        public void HitFish(CMD_S_HitFish hit)
        {
            UIPlayerGroup group = GetPlayerGroup(hit.wChairID);
            int gunRate = GameManager.Instance.ConfigData.nCannonLevelValList[hit.byCannonLevelIndex];
            Fish fish;
            // The fish may already be gone from FishList. The score is still applied below.
            if (FishManager.Instance.FishList.TryGetValue(hit.dwFishID, out fish))
            {
                FishManager.Instance.KillFish(fish, hit.iFishScore, group, gunRate);
            }
            // The money is added for every seat, the local player's included.
            group.ChangeMoney(hit.iFishScore);
            // When the server reports the same cannon type, nothing else changes.
            if (hit.btCurCannonType == group.GunStatus)
            {
                return;
            }
            group.GunStatus = hit.btCurCannonType;
            // When the local player switches to any special cannon, firing and rate changes are
            // locked. A switch back to 0 does not unlock them here.
            if (group.IsMyGroup && hit.btCurCannonType != 0)
            {
                DisableShotGun();
                IsCanChangeGunRate = false;
            }
            switch (hit.btCurCannonType)
            {
                case 1:
                    group.StartLYFB();
                    break;
                case 3:
                    group.TipEffect.StartCoroutine(group.TipEffect.ShowZTPDeadEffectTip(1f, gunRate));
                    break;
                case 4:
                    group.TipEffect.StartCoroutine(group.TipEffect.ShowRailgunDeadEffectTip(1f, gunRate));
                    break;
            }
        }

        /// <summary>
        /// 钻头炮（29）、海妖炮（30）炸死的鱼和总分
        /// </summary>
        internal void PartBombKilled(CMD_S_PartBombKilledList bomb, List<HitSubFishItem> fishItems)
        {
            UIPlayerGroup group = GetPlayerGroup(bomb.btChairID);
            int gunRate = GameManager.Instance.ConfigData.nCannonLevelValList[bomb.byCannonLevelIndex];
            Fish fish;
            foreach (HitSubFishItem item in fishItems)
            {
                if (FishManager.Instance.FishList.TryGetValue(item.dwFishID, out fish))
                {
                    FishManager.Instance.KillFish(fish, item.iFishScore, group, gunRate);
                }
            }
            // The bomb total is added here only for other seats; the local player's money is not
            // changed here.
            if (!group.IsMyGroup)
            {
                group.ChangeMoney(bomb.iFishScore);
            }
            group.ZTPBullet = null;
            // Kind 29 shows the ZTP score. Every other kind shows the railgun score.
            if (bomb.btFishKind == 29)
            {
                group.TipEffect.StartCoroutine(group.TipEffect.ShowZTPDeadEffectScore(1f, bomb.iFishScore));
            }
            else
            {
                group.TipEffect.StartCoroutine(group.TipEffect.ShowRailgunDeadEffectScore(1f, bomb.iFishScore));
            }
        }

        /// <summary>
        /// 闪电连锁：一条一条地打死，最后一条时显示总分
        /// </summary>
        public void SDLSCaptureFish(CMD_S_SDLS_CaptureFishNotify notify)
        {
            UIPlayerGroup group = GetPlayerGroup(notify.btChairID);
            // A negative SDLSScore means no chain is in progress. The first notice of a chain
            // starts the tip at the current rate and sets the total to 0.
            if (group.SDLSScore < 0)
            {
                group.SDLSScore = 0;
                group.TipEffect.ShowSDLSDeadEffectTip(GameManager.Instance.ConfigData.nCannonLevelValList[group.CannonLevelIndex]);
            }
            Fish fish;
            if (FishManager.Instance.FishList.TryGetValue(notify.dwFishID, out fish))
            {
                group.TipEffect.SetSDLSDeadEffectTips(fish.transform.position);
                FishManager.Instance.KillFish(fish, notify.iFishScore, group, 1);
            }
            // For example, notices worth 100 and then 50 (with btIsEnd set) show 150, and the
            // total is reset to −1 for the next chain.
            group.SDLSScore += notify.iFishScore;
            group.ChangeMoney(notify.iFishScore);
            if (notify.btIsEnd != 0)
            {
                group.TipEffect.StartCoroutine(group.TipEffect.ShowSDLSDeadEffectScore(1f, group.SDLSScore));
                group.SDLSScore = -1;
            }
        }

        public void LockFishNotify(CMD_S_LockFish lockFish)
        {
            Fish fish = null;
            // The local player's own lock was already applied in Send_LockFish, so only other
            // seats are updated. An unknown fish ID leaves fish null and clears that seat's
            // target.
            if (lockFish.wChairID != CommonBase.MyUserInfo.iDeskStation)
            {
                FishManager.Instance.FishList.TryGetValue(lockFish.dwFishID, out fish);
                GetPlayerGroup(lockFish.wChairID).FollowTargetFish = lockFish.btLock == 0 ? fish : null;
            }
        }

        /// <summary>
        /// 锁定（或解锁）一条鱼：通知服务器，自己的子弹追这条鱼
        /// </summary>
        public void Send_LockFish(bool isLock, uint fishID, Fish fish = null)
        {
            CMD_C_LockFish lockFish = new CMD_C_LockFish();
            lockFish.dwFishID = fishID;
            // The encoding is inverted: 0 means lock and 1 means unlock, matching LockFishNotify.
            lockFish.btLock = (byte)(isLock ? 0 : 1);
            GameManager.Instance.SendGameData(lockFish, 2000180, (int)ASS_GAME_TYPE.SUB_C_LOCK_FISH);
            // The local target changes at once, without waiting for the server.
            MyPlayerGroup.FollowTargetFish = isLock ? fish : null;
        }

        /// <summary>
        /// 切换炮台档位
        /// </summary>
        public void ChangGunCode(bool isAdd)
        {
            if (!IsCanChangeGunRate)
            {
                return;
            }
            int count = GameManager.Instance.ConfigData.nCannonLevelValSize;
            // Lowering the rate adds count−1 so the index wraps without going negative. With 5
            // levels, index 0 goes down to 4 and index 4 goes up to 0.
            MyPlayerGroup.CannonLevelIndex = (MyPlayerGroup.CannonLevelIndex + (isAdd ? 1 : count - 1)) % count;
            MyPlayerGroup.UILbl_GunLevel.text = GameBase.ParseValue(GameManager.Instance.ConfigData.nCannonLevelValList[MyPlayerGroup.CannonLevelIndex], false);
        }

        public void EnableShotGun()
        {
            IsCanShot = true;
        }

        public void DisableShotGun()
        {
            IsCanShot = false;
            IsAutoShot = false;
        }

        public void EnableChangeGunRate()
        {
            IsCanChangeGunRate = true;
        }

        public void EnableCanUseLockFish()
        {
            IsCanUseLockFish = true;
        }

        public void ShowGameScene(int sceneKind)
        {
            GameManager.Instance.CurrentGameState = GameState.GameState_FishQun;
            ChangeScene.StartCoroutine(ChangeScene.LoadSceneBG(sceneKind));
            ChangeScene.ShowSceneBg(sceneKind);
        }

        /// <summary>
        /// 换场景：场上的鱼游走消失，波浪过去后换背景，换场中不能打鱼
        /// </summary>
        public IEnumerator ChangeSceneRun(int sceneKind, GameState overState)
        {
            ChangeSceneOverState = overState;
            // The Jiesuan state blocks firing in Update for the whole change, until overState is
            // restored.
            GameManager.Instance.CurrentGameState = GameState.GameState_Jiesuan;
            ChangeScene.ChangeSceneStart(sceneKind);
            ChangeScene.StartCoroutine(ChangeScene.LoadSceneBG(sceneKind));
            // Looping over a copy keeps it valid even if fish leave FishList during their
            // change-scene handling.
            foreach (Fish fish in new List<Fish>(FishManager.Instance.FishList.Values))
            {
                fish.ChangeSceneHandler(false);
            }
            yield return new WaitForSeconds(3f);
            ChangeScene.ChangeSceneEnd(sceneKind);
            GameManager.Instance.CurrentGameState = overState;
        }

        /// <summary>
        /// 结算界面：本局赢分、自己的分数和每种鱼打到的条数
        /// </summary>
        public IEnumerator ShowSettlement(long winMoney, List<CMD_S_CptrFishItem> fishItems)
        {
            AssetBundleCreateRequest request = AssetBundle.LoadFromMemoryAsync(CommonManager.ReadResourceNoEncrypt(208u, false, "/Prefab/Game/UISettlement.u3d", null));
            yield return request;
            // The bundle is loaded asynchronously from the resource bytes, and the prefab is
            // created under Parent_GameUI.
            GameObject go = (GameObject)Instantiate(request.assetBundle.LoadAsset("UISettlement"));
            go.transform.parent = Parent_GameUI;
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;
            UISettlement settlement = go.GetComponent<UISettlement>();
            // The loaded bundle is handed to the settlement object, which now holds it.
            settlement.assetBundle = request.assetBundle;
            uint[] settleInfos = new uint[30];
            foreach (CMD_S_CptrFishItem item in fishItems)
            {
                // Fish kind k goes to slot k−1, so kinds must be 1–30. Kind 1 with 7 fish sets
                // slot 0 to 7, and kinds that are not reported stay 0.
                settleInfos[item.btFishKind - 1] = item.wFishCount;
            }
            settlement.ShowInfo(winMoney, MyPlayerGroup.Money, settleInfos);
        }
    }
}
