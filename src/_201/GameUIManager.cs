/*
 * Runs the fish table view: four seat groups, fish tracked by ID, this player's cannon, everyone's
 * bullets, catches and scene changes. GameManager calls in with decoded server messages, while
 * shot, gun-switch and lock requests go out through GameManager.SendGameData. Fish stay in
 * FishList until DestroyFish removes them and clears any seat locked onto them. Bullets are kept
 * per seat in DicBullets by bullet ID, so a catch message can find its bullet. Seat lookups pass
 * through GameManager.GetFishPlayerDirection, which puts the local player at the bottom. Update
 * counts down FishStopTime and fires at most every 0.2 s while the mouse is held or auto-shot is
 * on.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Common;

namespace _201
{
    /// <summary>
    /// The fish table: the seats, the fish, the player's own shots, locks, catches and the scene
    /// change.
    /// </summary>
    public class GameUIManager : MonoBehaviour
    {
        public static GameUIManager Instance;

        public Transform Parent_FirstUI;
        public Transform Parent_Fish;
        public Transform Trans_WaterWave;
        public UISprite UISprite_BG;

        /// <summary>
        /// Toggled by the lock button; turning it off releases the current lock.
        /// </summary>
        [HideInInspector]
        public bool IsCanLockFish;
        [HideInInspector]
        public bool IsAutoShot;
        /// <summary>
        /// Not set in this class; Update keeps firing while it is true.
        /// </summary>
        [HideInInspector]
        public bool IsPressMouse;

        [System.NonSerialized]
        public UIPlayerGroup MyPlayerGroup;

        /// <summary>
        /// 定屏：剩余时间内，FishStopID 相同的鱼不动
        /// </summary>
        [HideInInspector]
        public float FishStopTime;
        /// <summary>
        /// CreateFish copies the current value onto each new fish.
        /// </summary>
        [HideInInspector]
        public uint FishStopID;

        /// <summary>
        /// Indexed by direction (screen position), not by chair; GetPlayerGroup does the mapping.
        /// </summary>
        private UIPlayerGroup[] PlayerGroups = new UIPlayerGroup[4];
        /// <summary>
        /// Live fish by server fish ID. A repeated ID overwrites the earlier entry without
        /// destroying its object.
        /// </summary>
        private Dictionary<uint, Fish> FishList = new Dictionary<uint, Fish>();
        private Transform Trans_FishAssets;
        /// <summary>
        /// Incremented before each local shot, so the first ID is 1; as a ushort it wraps from
        /// 65535 back to 0.
        /// </summary>
        private ushort BulletID;
        /// <summary>
        /// Shoot moves this 0.2 s ahead each time a shot goes out.
        /// </summary>
        private float NextShotTime;
        /// <summary>
        /// Holds the background kind from SwitchScene until the wave finishes.
        /// </summary>
        private byte NextSceneKind;

        void Awake()
        {
            Instance = this;
            Trans_WaterWave.gameObject.SetActive(false);
            UICommonHelp.FindChildByName<GamePoolManager>(gameObject, "GamePoolManager");
            Trans_FishAssets = UICommonHelp.FindChildByName(gameObject, "FishAssets");
            // The fish prefabs stay under an inactive holder, and CreateFish clones them from
            // here.
            Trans_FishAssets.gameObject.SetActive(false);
            // 0 左下，1 右下，2 右上，3 左上
            for (int i = 0; i < PlayerGroups.Length; i++)
            {
                PlayerGroups[i] = UICommonHelp.FindChildByName<UIPlayerGroup>(gameObject, "Parent_FirstUI/PlayerGroup" + i);
                PlayerGroups[i].Direction = i;
                // Directions 0 and 3 sit at x = -284, 1 and 2 at +284; 0 and 1 at y = -320, 2 and
                // 3 at +320. For example, direction 2 is (284, 320).
                PlayerGroups[i].transform.localPosition = new Vector3(i == 0 || i == 3 ? -284 : 284, i < 2 ? -320 : 320, 0);
            }
            // 锁定、自动发炮的开关
            EventDelegate.Set(UICommonHelp.FindChildByName<UIButton>(gameObject, "UIBtn_LockFish").onClick, OnBtnLockFish);
            EventDelegate.Set(UICommonHelp.FindChildByName<UIButton>(gameObject, "UIBtn_AutoShot").onClick, OnBtnAutoShot);
        }

        void Start()
        {
            // Listening starts in Start, after the scene's Awake calls, so incoming messages find
            // both Instance fields set.
            GameManager.Instance.GameBase_StartListenData();
        }

        void Update()
        {
            // Counts down to zero or slightly below, and stops once it is no longer positive.
            if (FishStopTime > 0)
            {
                FishStopTime -= Time.deltaTime;
            }
            // If Shoot refuses, NextShotTime is unchanged, so the check repeats every frame until
            // a shot goes out.
            if ((IsPressMouse || IsAutoShot) && Time.time >= NextShotTime)
            {
                Shoot();
            }
        }

        /// <summary>
        /// 关掉锁定时放开锁定的鱼（同鱼游出屏幕时的解锁）
        /// </summary>
        void OnBtnLockFish()
        {
            IsCanLockFish = !IsCanLockFish;
            // Turning locking on sends nothing; only turning it off while a fish is held sends an
            // unlock, which also clears FollowTargetFish.
            if (!IsCanLockFish && MyPlayerGroup.FollowTargetFish != null)
            {
                Send_LockFish(false, MyPlayerGroup.FollowTargetFish.FishData.dwFishID, null);
            }
        }

        void OnBtnAutoShot()
        {
            IsAutoShot = !IsAutoShot;
        }

        public UIPlayerGroup GetPlayerGroup(int chairID)
        {
            // In the normal view a chair of 4 or more falls outside the four groups.
            return PlayerGroups[GameManager.Instance.GetFishPlayerDirection(chairID)];
        }

        private Fish GetFish(uint fishID)
        {
            Fish fish;
            // Returns null for an unknown ID, such as a fish already destroyed; KillFish and
            // CatchFish handle null.
            FishList.TryGetValue(fishID, out fish);
            return fish;
        }

        public void InitScene(byte sceneKind)
        {
            // For example, kind 2 gives UI_SceneBG2.
            UISprite_BG.spriteName = "UI_SceneBG" + sceneKind;
            // Shooting, the lock button and gun switching need MyPlayerGroup, so they depend on
            // the scene message having been handled.
            MyPlayerGroup = GetPlayerGroup(CommonBase.MyUserInfo.iDeskStation);
            foreach (UIPlayerGroup group in PlayerGroups)
            {
                group.IsMyGroup = group == MyPlayerGroup;
            }
            // Redraws every known user, so seats filled before the scene message show under the
            // right mapping.
            foreach (SUserBaseInfo user in GameManager.Instance.UserBaseInfo)
            {
                ShowUser(user);
            }
        }

        public void ShowUser(SUserBaseInfo user)
        {
            UIPlayerGroup group = GetPlayerGroup(user.iDeskStation);
            group.UILbl_Name.text = user.szNickName;
            group.Money = user.iMoney;
            group.ShowMoney();
        }

        public void HideUser(int chairID)
        {
            UIPlayerGroup group = GetPlayerGroup(chairID);
            // Only the labels are cleared; the seat's bullets, lock and gun label stay.
            group.UILbl_Name.text = "";
            group.UILbl_Money.text = "";
        }

        public void ShowGuns()
        {
            foreach (UIPlayerGroup group in PlayerGroups)
            {
                group.ShowGun();
            }
        }

        public void UpdateMoney(int chairID, long money)
        {
            UIPlayerGroup group = GetPlayerGroup(chairID);
            group.Money = money;
            group.ShowMoney();
        }

        /// <summary>
        /// 本玩家开炮：朝锁定的鱼，没有锁定时朝鼠标；子弹数、金币不够或结算时不开炮
        /// </summary>
        private void Shoot()
        {
            GameManager manager = GameManager.Instance;
            // With nCannonLevelValList {10, 50, 100} and GunLevel 1, a shot costs 50 and the seat
            // needs at least that much money.
            int cost = manager.ConfigData.nCannonLevelValList[MyPlayerGroup.GunLevel];
            // A shot is also refused while the seat already has nBulletCountInSereen bullets in
            // DicBullets.
            if (manager.CurrentGameState == GameState.GameState_Jiesuan || MyPlayerGroup.Money < cost
                || MyPlayerGroup.DicBullets.Count >= manager.ConfigData.nBulletCountInSereen)
            {
                return;
            }
            // Set only when a shot goes ahead, which caps firing at five shots a second.
            NextShotTime = Time.time + 0.2f;
            // Maps the mouse to centred UI coordinates by screen fraction, whatever the real
            // screen size. The screen centre gives (0, 0), and the right edge gives x = 568 at
            // width 1136.
            Vector3 target = new Vector3((Input.mousePosition.x / Screen.width - 0.5f) * manager.ResolutionWidth,
                (Input.mousePosition.y / Screen.height - 0.5f) * manager.ResolutionHeigth, 0);
            // A locked fish overrides the mouse only while IsCanHit is true.
            if (MyPlayerGroup.FollowTargetFish != null && MyPlayerGroup.FollowTargetFish.IsCanHit)
            {
                target = MyPlayerGroup.FollowTargetFish.GetFishLocalPosition();
            }
            // The aim runs from the muzzle, converted into Parent_FirstUI's local space, to the
            // target.
            Vector3 direction = target - Parent_FirstUI.InverseTransformPoint(MyPlayerGroup.Trans_BulletPosition.position);
            // Vector3.Angle is unsigned (0–180), so the sign comes from y: straight up gives -90
            // and straight down gives +90.
            float angle = Vector3.Angle(direction, Vector3.right);
            if (direction.y > 0)
            {
                angle = -angle;
            }
            // The bullet is drawn and charged locally before the server is told, which is why
            // GameManager skips this seat's echo.
            BulletID++;
            SpawnBullet(MyPlayerGroup, angle, MyPlayerGroup.GunLevel, BulletID, true, false, 0);
            CMD_GM_C_ShootCannon cmd = new CMD_GM_C_ShootCannon();
            cmd.dwBulletID = BulletID;
            // The server works in its unrotated view, so the upper view adds 180. The cast
            // truncates toward zero, e.g. -37.6 becomes -37.
            cmd.fAngle = (short)(manager.IsUpView ? angle + 180 : angle);
            cmd.byCannonLevelIndex = MyPlayerGroup.GunLevel;
            manager.SendGameData(cmd, 2000180, (int)ASS_GAME_TYPE.GM_SUB_C_SHOOTCANNON);
        }

        /// <summary>
        /// Another seat's (or a robot's) shot; the angle comes in the server's view.
        /// </summary>
        public void ShootBullet(int chairID, short angle, byte gunLevel, ushort bulletID, bool isJiQiRen, byte procChairID)
        {
            UIPlayerGroup group = GetPlayerGroup(chairID);
            // The shooter's level is taken from each shot, so a remote seat's gun label follows
            // its switches.
            group.GunLevel = gunLevel;
            group.ShowGun();
            if (isJiQiRen)
            {
                group.HelJiQiRen_ID = procChairID;
            }
            // Converts the server-view angle to this view. The bullet's procChairID is the
            // shooting chair itself; the helper chair is stored only on the group.
            SpawnBullet(group, GameManager.Instance.IsUpView ? angle + 180 : angle, gunLevel, bulletID, false, isJiQiRen, (byte)chairID);
        }

        private void SpawnBullet(UIPlayerGroup group, float angle, byte gunLevel, ushort bulletID, bool isMine, bool isJiQiRen, byte procChairID)
        {
            CMD_GM_S_FishConfig config = GameManager.Instance.ConfigData;
            Transform trans = GamePoolManager.Instance.BulletSpawnPool.Spawn(GamePoolManager.Instance.Trans_Bullet);
            // Bullets share one pooled prefab, and a reused instance keeps its last transform, so
            // position, scale and rotation are reset on every spawn.
            trans.position = group.Trans_BulletPosition.position;
            trans.localScale = Vector3.one;
            trans.localEulerAngles = new Vector3(angle, 90, 0);
            Bullet bullet = trans.GetComponent<Bullet>();
            bullet.InitData(group.FollowTargetFish, group, trans.position, isMine, bulletID, group.PowerFlag, config.nCannonShowNumList[gunLevel], isJiQiRen, procChairID);
            // Keyed by bullet ID so CatchFish can find the bullet; a repeated ID replaces the
            // earlier entry.
            group.DicBullets[bulletID] = bullet;
            // The cost is charged on the client for remote seats too; UpdateMoney replaces Money
            // with the server's figure.
            group.Money -= config.nCannonLevelValList[gunLevel];
            group.ShowMoney();
        }

        public void ChangGunCode(bool isAdd)
        {
            int count = GameManager.Instance.ConfigData.nCannonLevelValSize;
            // Cycles with wrap-around: with 3 levels, up from 2 gives 0, and down from 0 gives (0
            // + 2) % 3 = 2. Adding count - 1 avoids a negative modulo.
            MyPlayerGroup.GunLevel = (byte)((MyPlayerGroup.GunLevel + (isAdd ? 1 : count - 1)) % count);
            MyPlayerGroup.ShowGun();
            // The new level is sent as one raw byte, not a struct.
            GameManager.Instance.SendGameData(new byte[] { MyPlayerGroup.GunLevel }, 2000180, (int)ASS_GAME_TYPE.GM_SUB_C_SWITCH_CANNON);
        }

        public void Send_LockFish(bool isLock, uint fishID, Fish fish)
        {
            // The local lock is set at once, before any server answer; LockFish may set it again.
            MyPlayerGroup.FollowTargetFish = isLock ? fish : null;
            CMD_GM_C_SelectLockFish cmd = new CMD_GM_C_SelectLockFish();
            cmd.dwFishID = fishID;
            cmd.btLock = (byte)(isLock ? 1 : 0);
            GameManager.Instance.SendGameData(cmd, 2000180, (int)ASS_GAME_TYPE.GM_SUB_C_SELECT_LOCK_FISH);
        }

        public void LockFish(int chairID, uint fishID, bool isLock)
        {
            // A fish ID missing from FishList leaves the seat locked on nothing (null).
            GetPlayerGroup(chairID).FollowTargetFish = isLock ? GetFish(fishID) : null;
        }

        public Fish CreateFish(CMD_GM_S_FishTrajectory fishData, List<FishPoint> points, Transform parent)
        {
            // The prefab is found by name, Fish plus the kind number, e.g. Fish12.
            Transform trans = Instantiate(Trans_FishAssets.Find("Fish" + fishData.btFishKind), parent);
            Fish fish = trans.GetComponent<Fish>();
            fish.FishData = fishData;
            fish.FishStopID = FishStopID;
            // Registering by ID makes the fish reachable for locks, catches and DestroyFish.
            FishList[fishData.dwFishID] = fish;
            // Circle fish arrive without points and are placed under their holder instead. A point
            // list must hold at least one entry.
            if (points != null)
            {
                trans.localPosition = points[0].MovePoint;
                fish.FishPointList = points;
                fish.InitMoveData();
            }
            return fish;
        }

        /// <summary>
        /// Builds a header carrying only kind and ID, for formation fish that have no header of
        /// their own.
        /// </summary>
        private CMD_GM_S_FishTrajectory GetFishData(byte fishKind, uint fishID)
        {
            CMD_GM_S_FishTrajectory fishData = new CMD_GM_S_FishTrajectory();
            fishData.btFishKind = fishKind;
            fishData.dwFishID = fishID;
            return fishData;
        }

        /// <summary>
        /// 鱼阵：一条线上的鱼，依次相隔 nFishDistance 走同一条轨迹
        /// </summary>
        public void CreateFishLine(CMD_GM_S_SpecialFishTrajectory1 line, List<FishPoint> points)
        {
            // Unit vector from the second point back to the first, scaled by nFishDistance
            // converted to UI units. Distance 100 at width 1136 gives about 78.9 units, so fish i
            // starts i steps behind the start. The path needs at least two points.
            Vector3 back = (points[0].MovePoint - points[1].MovePoint).normalized * line.nFishDistance * GameManager.Instance.ResolutionWidth / 1440;
            for (int i = 0; i < line.nFishCount; i++)
            {
                // Each fish gets a copy of the list, so all fish share the later points. A new
                // object replaces list[0], which leaves the shared first point untouched.
                List<FishPoint> list = new List<FishPoint>(points);
                list[0] = new FishPoint();
                list[0].MovePoint = points[0].MovePoint + back * i;
                list[0].MoveSpeed = points[0].MoveSpeed;
                // Fish IDs run consecutively from dwStartFishID.
                CreateFish(GetFishData(line.btFishKind, line.dwStartFishID + (uint)i), list, Parent_Fish);
            }
        }

        /// <summary>
        /// 鱼阵：一圈鱼绕中心转 btTotalCircleCount 圈，再各自朝外游走
        /// </summary>
        public void CreateFishCircle(CMD_GM_S_SpecialFishTrajectory2 circle)
        {
            // All circle fish are children of one holder that RoundFishControl drives.
            Transform round = new GameObject("RoundFish").transform;
            round.SetParent(Parent_Fish, false);
            round.localPosition = GameManager.Instance.ScreenPointToRealPoint(circle.nCenterPX, circle.nCenterPY);
            RoundFishControl control = round.gameObject.AddComponent<RoundFishControl>();
            // The radius makes the ring's circumference equal count × fish width: 20 fish of width
            // 60 give 1200 / 2π ≈ 191 units. fishTypeBaseMul is indexed by kind minus one.
            float radius = circle.nFishCountEveryCircle * GameManager.Instance.ConfigData.fishTypeBaseMul[circle.btFishKind - 1].nFishWidth / (2 * Mathf.PI);
            for (int i = 0; i < circle.nFishCountEveryCircle; i++)
            {
                uint fishID = circle.dwStartFishID + (uint)i;
                Fish fish = CreateFish(GetFishData(circle.btFishKind, fishID), null, round);
                // Spaced evenly: with 20 fish each sits 18 degrees from the next and is turned to
                // match.
                float angle = 360f * i / circle.nFishCountEveryCircle;
                fish.transform.localPosition = Quaternion.Euler(0, 0, angle) * Vector3.right * radius;
                fish.transform.localEulerAngles = new Vector3(-angle, 90, 0);
                if (fishID == circle.dwRedFishID)
                {
                    fish.SetRedFish();
                }
                control.MyFishList.Add(fish);
            }
            // The first value is total degrees over nSpead, e.g. 3 circles at nSpead 60 give 3 ×
            // 360 / 60 = 18. nSpead is also passed raw and in hundredths.
            control.InitData(circle.btTotalCircleCount * 360f / circle.nSpead, circle.nSpead, circle.nSpead * 0.01f, Vector3.forward);
        }

        /// <summary>
        /// 捕获：还在飞的子弹张网，鱼死去，金币飞向炮口，分数堆在座位旁；炸弹波及的鱼用闪电连起来
        /// </summary>
        public void CatchFish(CMD_GM_S_ShootFish shootFish, List<CMD_GM_S_ShootFishItem> items)
        {
            UIPlayerGroup group = GetPlayerGroup(shootFish.wChairID);
            Bullet bullet;
            // A bullet no longer in the seat's DicBullets is simply skipped.
            if (group.DicBullets.TryGetValue(shootFish.dwBulletID, out bullet))
            {
                bullet.DestroyBullet();
            }
            Fish fish = GetFish(shootFish.dwFishID);
            // The score totals the main fish and every item, e.g. 300 plus two items of 50 gives
            // 400; it is added even if the main fish is gone.
            long score = shootFish.iFishScore;
            foreach (CMD_GM_S_ShootFishItem item in items)
            {
                Fish other = GetFish(item.dwFishID);
                // Lightning is drawn only when both fish still exist. KillFish still runs for the
                // other fish and ignores null.
                if (fish != null && other != null)
                {
                    ShowThunder(fish.GetFishLocalPosition(), other.GetFishLocalPosition());
                }
                KillFish(other, group);
                score += item.iFishScore;
            }
            KillFish(fish, group);
            // Credited locally; UpdateMoney replaces it with the server's figure.
            group.Money += score;
            Transform trans = Instantiate(GamePoolManager.Instance.Trans_MoneyEffect, group.transform);
            UIMoneyEffect moneyEffect = trans.GetComponent<UIMoneyEffect>();
            // Direction < 2 tells the effect whether the seat is on the bottom row.
            moneyEffect.InitData(score, GameManager.Instance.ConfigData.fishTypeBaseMul[shootFish.btFishKind - 1].nBaseMultiple, group.IsMyGroup, group.Direction < 2, group);
            StartCoroutine(HideMoneyEffect(moneyEffect));
        }

        IEnumerator HideMoneyEffect(UIMoneyEffect moneyEffect)
        {
            // The effect is shown for 2 s, hidden, then destroyed 1.5 s later; unlike coins and
            // lightning, it is instantiated rather than pooled.
            yield return new WaitForSeconds(2f);
            moneyEffect.HideObject();
            Destroy(moneyEffect.gameObject, 1.5f);
        }

        private void ShowThunder(Vector3 from, Vector3 to)
        {
            Transform trans = GamePoolManager.Instance.ThunderSpawnPool.Spawn(GamePoolManager.Instance.Trans_Thunder);
            trans.localPosition = from;
            // Turns the bolt toward the target and passes the distance truncated to int: from (0,
            // 0) to (30, 40) gives 53.13 degrees and 50.
            trans.localEulerAngles = new Vector3(0, 0, Mathf.Atan2(to.y - from.y, to.x - from.x) * Mathf.Rad2Deg);
            trans.GetComponent<EffectThunder>().StartEffect((int)Vector3.Distance(from, to), 1f);
        }

        private void KillFish(Fish fish, UIPlayerGroup group)
        {
            if (fish == null)
            {
                return;
            }
            // The fish's DestroyFishTime of 1 matches the 1 s delayed destroy below, while a
            // pooled coin flies toward the seat's muzzle.
            fish.IsDead = true;
            fish.DestroyFishTime = 1f;
            Transform gold = GamePoolManager.Instance.GoldSpawnPool.Spawn(GamePoolManager.Instance.Trans_Gold);
            gold.position = fish.transform.position;
            gold.GetComponent<MoneyGold>().Init(group.Trans_BulletPosition.position);
            DestroyFish(fish, 1f);
        }

        public void DestroyFish(Fish fish, float delay)
        {
            // Removal from FishList and from every seat's lock happens at once, even though the
            // object lives on for delay seconds, so the dying fish can no longer be found by ID.
            FishList.Remove(fish.FishData.dwFishID);
            foreach (UIPlayerGroup group in PlayerGroups)
            {
                if (group.FollowTargetFish == fish)
                {
                    group.FollowTargetFish = null;
                }
            }
            Destroy(fish.gameObject, delay);
        }

        /// <summary>
        /// 结算：海浪从右向左扫过，之后换场景、清掉剩下的鱼
        /// </summary>
        public void SwitchScene(byte sceneKind)
        {
            // The kind is applied only in SwitchSceneEnd, once the wave has crossed.
            NextSceneKind = sceneKind;
            float width = GameManager.Instance.ResolutionWidth;
            Trans_WaterWave.gameObject.SetActive(true);
            // The wave starts at the right edge, x = width/2 (568 at 1136), and tweens for 3 s to
            // the left edge.
            Trans_WaterWave.localPosition = new Vector3(width / 2, 0, 0);
            TweenPosition.Begin(Trans_WaterWave.gameObject, 3f, new Vector3(-width / 2, 0, 0)).SetOnFinished(SwitchSceneEnd);
        }

        void SwitchSceneEnd()
        {
            // Iterates over a copy because DestroyFish removes entries from FishList.
            foreach (Fish fish in new List<Fish>(FishList.Values))
            {
                DestroyFish(fish, 0);
            }
            Trans_WaterWave.gameObject.SetActive(false);
            UISprite_BG.spriteName = "UI_SceneBG" + NextSceneKind;
            // Setting GameState_FishQun lifts the Jiesuan block on firing.
            GameManager.Instance.CurrentGameState = GameState.GameState_FishQun;
        }
    }
}
