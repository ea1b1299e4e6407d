/*
 * Drives the game screen: four seat groups, the player's own shooting, lock-on and auto-fire,
 * money display, the scene-switch water wave and the settlement popup. GameManager calls its
 * public methods with parsed server messages. It calls back into GameManager for seat mapping,
 * angles and sending, into GamePoolManager for bullets, and into FishManager for fish lookups.
 * Update runs three timers each frame: the freeze countdown, the hold on own money, and the shot
 * interval. SetMyPlayerGroup must run before shooting or money updates, since those use
 * MyPlayerGroup and IsMyGroup.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Common;
using LuaFramework;

namespace _205
{
    /// <summary>
    /// 游戏界面：座位、开炮、锁定和自动射击、炮台的开关、金币的自动更新、冰冻、结算水波、结算界面
    /// </summary>
    public class GameUIManager : MonoBehaviour
    {
        public static GameUIManager Instance;

        public Transform Parent_FirstUI;
        public Transform Parent_Fish;
        public Transform Parent_GameUI;
        public Transform Trans_WaterWave;
        public CameraShake ShakeControl;

        /// <summary>
        /// IsCanLockFish is toggled by the lock button. IsCanUseLockFish is set and cleared through
        /// the Enable and Disable methods below.
        /// </summary>
        public bool IsCanLockFish;
        public bool IsCanUseLockFish = true;
        public bool IsAutoShot;
        public bool IsPressMouse;
        /// <summary>
        /// 冰冻剩余时间；FishStopID 相同的鱼在冰冻时不动
        /// </summary>
        public float FishStopTime;
        public uint FishStopID;
        /// <summary>
        /// 场景切换后的状态（比赛时鱼直接淡出，不等水波）
        /// </summary>
        public GameState ChangeSceneOverState = GameState.GameState_FishQun;
        /// <summary>
        /// 鱼在两个方向上的速度（按屏幕宽高比）
        /// </summary>
        public Vector3 Speed;

        /// <summary>
        /// Indexed by screen slot, not by chair ID; GetPlayerGroup converts a chair ID to its slot.
        /// </summary>
        public UIPlayerGroup[] PlayerGroups = new UIPlayerGroup[4];
        public UIPlayerGroup MyPlayerGroup { get; private set; }

        private bool IsCanShotGun = true;
        private bool IsCanChangeGunRate = true;
        /// <summary>
        /// 特殊鱼加钱时，服务器更新的金币先不显示（最多 AutoUpdateScoreTime 秒）
        /// </summary>
        private bool IsAutoUpdateScore = true;
        private float AutoUpdateScoreTime;
        /// <summary>
        /// Own money received while auto-update is off, or null when nothing is held.
        /// </summary>
        private long? HeldMoney;

        private const float ShotInterval = 0.2f;
        private const float WaterWaveTime = 3f;
        /// <summary>
        /// Counts down every frame, and a shot fires when it reaches zero, which resets it to
        /// ShotInterval. Holding fire gives at most one shot per 0.2 seconds, and the first press
        /// after a pause fires at once.
        /// </summary>
        private float ShotTime;
        /// <summary>
        /// Incremented before each shot, so the first ID is 1. As a ushort it wraps to 0 after
        /// 65535.
        /// </summary>
        private ushort MyBulletID;

        void Awake()
        {
            Instance = this;
            Common_Game.AudioGameManager audio = new GameObject("AudioManager").AddComponent<Common_Game.AudioGameManager>();
            audio.InitUi();
            UICommonHelp.SetParent(gameObject, audio.gameObject);
            UICommonHelp.FindChildByName<GamePoolManager>(gameObject, "GamePoolManager");
            UICommonHelp.FindChildByName<FishManager>(gameObject, "FishManager");
            for (int i = 0; i < PlayerGroups.Length; i++)
            {
                // Groups are found by the names PlayerGroup_0 to PlayerGroup_3, and each one's
                // index is its screen slot.
                PlayerGroups[i] = UICommonHelp.FindChildByName<UIPlayerGroup>(gameObject, "PlayerGroup_" + i);
                PlayerGroups[i].index = i;
            }
            // The wave stays hidden until a scene switch plays it.
            Trans_WaterWave.gameObject.SetActive(false);
            EventDelegate.Set(UICommonHelp.FindChildByName<UIButton>(gameObject, "Button_LockFish").onClick, SwitchLockFish);
            EventDelegate.Set(UICommonHelp.FindChildByName<UIButton>(gameObject, "Button_AutoShot").onClick, SwitchAutoShot);
            // 同 1440×900 的屏幕比例：x 为宽高比，y 为 1.1
            Speed = new Vector3((float)Screen.width / 1440, (float)Screen.height / 900, 0).normalized;
            // At 1440×900 x is 1. At 1920×1080 the normalised ratio is 1.333 to 1.2, so x is about
            // 1.11.
            Speed = new Vector3(Speed.x / Speed.y, 1.1f, 0);
        }

        /// <summary>
        /// 进入游戏（站立消息）：自己的座位和每个座位的椅子号
        /// </summary>
        public void SetMyPlayerGroup()
        {
            // Writes each real chair ID into the group at that chair's slot. A player in seat 2
            // thus sees chair 2 in slot 0 and chair 0 in slot 2.
            for (int chairID = 0; chairID < PlayerGroups.Length; chairID++)
            {
                GetPlayerGroup(chairID).UserInfo.iDeskStation = chairID;
            }
            MyPlayerGroup = GetPlayerGroup(CommonBase.MyUserInfo.iDeskStation);
            foreach (UIPlayerGroup group in PlayerGroups)
            {
                // Exactly one group is marked as the player's own, and UpdateMoney and ShootCannon
                // rely on this flag.
                group.IsMyGroup = group == MyPlayerGroup;
            }
        }

        public UIPlayerGroup GetPlayerGroup(int chairID)
        {
            return PlayerGroups[GameManager.Instance.GetFishPlayerDirection(chairID)];
        }

        void Update()
        {
            // The freeze timer can end slightly below zero, and this check only looks at whether
            // it is positive.
            if (FishStopTime > 0)
            {
                FishStopTime -= Time.deltaTime;
            }
            if (!IsAutoUpdateScore)
            {
                AutoUpdateScoreTime -= Time.deltaTime;
                // When the hold time runs out, any held money is shown at once.
                if (AutoUpdateScoreTime <= 0)
                {
                    EnableAutoUpdateScore(true);
                }
            }
            ShotTime -= Time.deltaTime;
            if ((IsPressMouse || IsAutoShot) && ShotTime <= 0)
            {
                ShotTime = ShotInterval;
                Shot();
            }
        }

        public void ShowGunRate()
        {
            foreach (UIPlayerGroup group in PlayerGroups)
            {
                group.ShowGunRate();
            }
        }

        /// <summary>
        /// 金币更新：特殊鱼加钱时，自己的金币先记下，恢复自动更新时再显示
        /// </summary>
        public void UpdateMoney(CMD_GM_S_MoneyUpdate moneyUpdate)
        {
            UIPlayerGroup group = GetPlayerGroup(moneyUpdate.wChairID);
            // The settlement's money callback gets every own update, even while the display is
            // held.
            if (group.IsMyGroup && UISettlement.ReSetMyMoney != null)
            {
                UISettlement.ReSetMyMoney(moneyUpdate.iMoney);
            }
            // While auto-update is off, the newest own amount replaces any held one and the label
            // keeps its old value. Other seats update at once.
            if (group.IsMyGroup && !IsAutoUpdateScore)
            {
                HeldMoney = moneyUpdate.iMoney;
                return;
            }
            group.Money = moneyUpdate.iMoney;
            group.ShowMoney();
        }

        /// <summary>
        /// Holds own money updates for the given number of seconds, after which Update turns
        /// auto-update back on. Calling it again restarts the timer with the new time.
        /// </summary>
        public void DisableAutoUpdateScore(float time)
        {
            IsAutoUpdateScore = false;
            AutoUpdateScoreTime = time;
        }

        /// <summary>
        /// With isUpdateNow false, the held amount is dropped and the label waits for the next
        /// server update.
        /// </summary>
        public void EnableAutoUpdateScore(bool isUpdateNow)
        {
            IsAutoUpdateScore = true;
            if (isUpdateNow && HeldMoney.HasValue)
            {
                MyPlayerGroup.Money = HeldMoney.Value;
                MyPlayerGroup.ShowMoney();
            }
            HeldMoney = null;
        }

        public void EnableShotGun()
        {
            IsCanShotGun = true;
        }

        public void DisableShotGun()
        {
            IsCanShotGun = false;
        }

        public void EnableChangeGunRate()
        {
            IsCanChangeGunRate = true;
        }

        public void DisableChangeGunRate()
        {
            IsCanChangeGunRate = false;
        }

        public void EnableCanUseLockFish()
        {
            IsCanUseLockFish = true;
        }

        public void DisableCanUseLockFish()
        {
            IsCanUseLockFish = false;
        }

        /// <summary>
        /// 锁定（解锁）鱼
        /// </summary>
        public void Send_LockFish(bool isLock, uint fishID, Fish fish = null)
        {
            // The lock target is set locally as soon as the request is sent. LockFishResult later
            // sets it again from the server's answer for that chair.
            CMD_GM_C_SelectLockFish lockFish = new CMD_GM_C_SelectLockFish();
            lockFish.dwFishID = fishID;
            lockFish.btLock = (byte)(isLock ? 1 : 0);
            GameManager.Instance.SendGameData(lockFish, (int)GameRoomConfig.NetMsgMain.ASS_GR_GAME_BASE, (int)ASS_GAME_TYPE.GM_SUB_C_SELECT_LOCK_FISH);
            MyPlayerGroup.FollowTargetFish = isLock ? fish : null;
        }

        /// <summary>
        /// 锁定开关：关掉时解锁锁定的鱼
        /// </summary>
        public void SwitchLockFish()
        {
            // Turning the switch off also sends an unlock for the followed fish, while turning it
            // on sends nothing.
            IsCanLockFish = !IsCanLockFish;
            if (!IsCanLockFish && MyPlayerGroup.FollowTargetFish != null)
            {
                Send_LockFish(false, MyPlayerGroup.FollowTargetFish.FishData.dwFishID);
            }
        }

        /// <summary>
        /// 自动射击开关
        /// </summary>
        public void SwitchAutoShot()
        {
            IsAutoShot = !IsAutoShot;
        }

        public void LockFishResult(CMD_GM_S_SelectLockFish_Result result)
        {
            Fish fish = null;
            // An unlock, or a lock on a fish no longer in FishList, leaves the seat with no
            // target.
            if (result.btLock != 0)
            {
                FishManager.Instance.FishList.TryGetValue(result.dwFishID, out fish);
            }
            GetPlayerGroup(result.wChairID).FollowTargetFish = fish;
        }

        /// <summary>
        /// 换炮：炮台倍数在配置的倍数中循环
        /// </summary>
        public void ChangGunCode(bool isAdd)
        {
            int levelSize = GameManager.Instance.ConfigData.nCannonLevelValSize;
            if (!IsCanChangeGunRate || levelSize <= 0)
            {
                return;
            }
            // Adding levelSize-1 and taking the remainder steps down without going negative. With
            // 5 levels, stepping down from 0 gives 4 and stepping up from 4 gives 0.
            MyPlayerGroup.CannonLevelIndex = (byte)((MyPlayerGroup.CannonLevelIndex + (isAdd ? 1 : levelSize - 1)) % levelSize);
            MyPlayerGroup.ShowGunRate();
        }

        /// <summary>
        /// 自己开炮：锁定时对准锁定的鱼，否则向前方
        /// </summary>
        void Shot()
        {
            GameManager gameManager = GameManager.Instance;
            // No shot is fired while shooting is disabled, during the wave, or before the station
            // message. None is fired either once the player's bullets on screen reach the
            // configured cap.
            if (!IsCanShotGun || gameManager.CurrentGameState == GameState.GameState_Jiesuan || gameManager.CurrentGameState == GameState.GameState_Init
                || MyPlayerGroup.BulletShotNotDestroyCount >= gameManager.ConfigData.nBulletCountInSereen)
            {
                return;
            }
            // 90 degrees points straight up from the cannon. With a lock target, the angle runs
            // from the bullet spawn point to the fish in Parent_FirstUI's local space.
            float angle = 90;
            if (MyPlayerGroup.FollowTargetFish != null)
            {
                Vector3 direction = MyPlayerGroup.FollowTargetFish.GetFishLocalPosition() - Parent_FirstUI.InverseTransformPoint(MyPlayerGroup.Trans_BulletPosition.position);
                angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;
            }
            CMD_GM_C_ShootCannon shootCannon = new CMD_GM_C_ShootCannon();
            shootCannon.dwBulletID = ++MyBulletID;
            // The server gets the angle flipped back for reversed seats and cut to a whole number,
            // while the local bullet keeps the exact local angle.
            shootCannon.fAngle = (short)gameManager.ChangeAngle(angle);
            shootCannon.byCannonLevelIndex = MyPlayerGroup.CannonLevelIndex;
            shootCannon.btCurCannonType = (byte)MyPlayerGroup.GunStatus;
            gameManager.SendGameData(shootCannon, (int)GameRoomConfig.NetMsgMain.ASS_GR_GAME_BASE, (int)ASS_GAME_TYPE.GM_SUB_C_SHOOTCANNON);
            // The bullet is created locally right away, so ShootCannon ignores the server's echo
            // of the player's own shot.
            CreateBullet(MyPlayerGroup, angle, shootCannon.dwBulletID, true, false, 0);
        }

        /// <summary>
        /// 别的玩家开炮（自己的子弹开炮时已经生成）
        /// </summary>
        public void ShootCannon(CMD_GM_S_ShootCannon shootCannon)
        {
            UIPlayerGroup group = GetPlayerGroup(shootCannon.wChairID);
            if (group.IsMyGroup)
            {
                return;
            }
            // Other seats' level and cannon type are taken from each shot message, so their
            // display follows their latest shot.
            group.CannonLevelIndex = shootCannon.byCannonLevelIndex;
            group.GunStatus = shootCannon.btCurCannonType;
            group.ShowGunRate();
            CreateBullet(group, GameManager.Instance.ChangeAngle(shootCannon.fAngle), shootCannon.dwBulletID, false, false, 0);
        }

        /// <summary>
        /// 机器人开炮：btProcUserChairID 的玩家替它发送击中消息
        /// </summary>
        internal void AndroidShoot(CMD_GM_S_ANDROID_Shoot shoot)
        {
            UIPlayerGroup group = GetPlayerGroup(shoot.btRobotChairID);
            // Records which chair handles this robot's bullet, and the robot's chair ID is passed
            // on to the bullet.
            group.HelJiQiRen_ID = shoot.btProcUserChairID;
            group.CannonLevelIndex = shoot.btCannonLevelIndex;
            group.GunStatus = shoot.btCurCannonType;
            CreateBullet(group, GameManager.Instance.ChangeAngle(shoot.fAngle), shoot.dwBulletID, false, true, shoot.btRobotChairID);
        }

        void CreateBullet(UIPlayerGroup group, float angle, ushort bulletID, bool isMyBullet, bool isJiQiRen, byte chairID)
        {
            Transform bullet = GamePoolManager.Instance.BulletSpawnPool.Spawn(GamePoolManager.Instance.Trans_Bullet);
            bullet.position = group.Trans_BulletPosition.position;
            bullet.localScale = Vector3.one;
            // The angle is applied as a negative x rotation with a fixed 90-degree y turn. Scale
            // is reset because pooled instances are reused.
            bullet.localEulerAngles = new Vector3(-angle, 90, 0);
            Bullet script = bullet.GetComponent<Bullet>();
            // The cannon level is passed 1-based, as the index plus one. Each created bullet
            // raises the seat's on-screen count, which Shot checks against the cap.
            script.InitData(group.FollowTargetFish, group, bullet.position, isMyBullet, bulletID, group.GunStatus, isJiQiRen, chairID, group.CannonLevelIndex + 1);
            script.SetGunLevel(group.GunRate);
            group.BulletShotNotDestroyCount++;
        }

        /// <summary>
        /// 场景切换：结算水波从右向左扫过，扫过的鱼淡出后销毁，再出轨迹文件的鱼阵
        /// </summary>
        public void SwitchScene(CMD_GM_S_SwitchScene switchScene)
        {
            // Set before the wave starts, so the state after the wave is the fish-formation phase.
            // The wave itself sets Jiesuan, which blocks shooting until it ends.
            ChangeSceneOverState = GameState.GameState_FishZhen;
            StartCoroutine(PlayWaterWave(switchScene));
        }

        IEnumerator PlayWaterWave(CMD_GM_S_SwitchScene switchScene)
        {
            GameManager.Instance.CurrentGameState = GameState.GameState_Jiesuan;
            float halfWidth = GameManager.Instance.ResolutionWidthHalf;
            Trans_WaterWave.localPosition = new Vector3(halfWidth, 0, 0);
            Trans_WaterWave.gameObject.SetActive(true);
            // Moves from +568 to -568 at 1136/3, about 379 units per second, one step per frame.
            // This takes about 3 seconds at any frame rate.
            while (Trans_WaterWave.localPosition.x > -halfWidth)
            {
                Trans_WaterWave.localPosition -= new Vector3(halfWidth * 2 / WaterWaveTime * Time.deltaTime, 0, 0);
                yield return null;
            }
            Trans_WaterWave.gameObject.SetActive(false);
            GameManager.Instance.CurrentGameState = ChangeSceneOverState;
            // The new formation is created only after the wave has left the screen.
            FishManager.Instance.CreateTraceFish(switchScene);
        }

        /// <summary>
        /// 结算界面：赢的钱、自己的金币和每种鱼捕获的数量
        /// </summary>
        public void ShowSettlement(long winMoney, List<CMD_GM_S_CatchFishItem> catchFishList)
        {
            uint[] settleInfos = new uint[GameManager.Instance.ConfigData.fishTypeBaseMul.Length];
            foreach (CMD_GM_S_CatchFishItem item in catchFishList)
            {
                // Counts are indexed by fish kind minus one, since kinds start at 1. Kinds missing
                // from the list stay 0, and the array has one entry per kind in the config.
                settleInfos[item.btFishKind - 1] = item.wFishCount;
            }
            // The popup loads asynchronously, and when the callback gets null nothing is shown.
            // The money shown is the own seat's value when loading finishes, not when the message
            // arrived.
            LuaHelper.GetGameResManager().LoadPrefab(GameResourceManager.GameId + "/Phone/Prefab/Game/gamegroup.u3d", "UISettlement", objs =>
            {
                if (objs != null)
                {
                    GameObject settlement = (GameObject)Instantiate(objs[0], Parent_GameUI);
                    settlement.GetComponent<UISettlement>().ShowInfo(winMoney, MyPlayerGroup.Money, settleInfos);
                }
            });
        }
    }
}
