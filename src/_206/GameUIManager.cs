/*
 * Runs the play field: the four seats, single fish and fish formations, bullets, kills with their
 * coins and effects, lock-on, auto fire and the scene switch. GameManager calls in here with
 * decoded server messages. Update fires this client's own shots every 0.2 s while the mouse is
 * held or auto fire is on. FishList, keyed by fish ID, is the shared registry: CreateFish adds to
 * it, DestroyFish removes from it, and hits, locks and the scene switch look fish up in it. Seats
 * are reached through GetPlayerGroup, which turns a chair number into a screen direction.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Common;
using LuaFramework;
using _BuYu;

namespace _206
{
    /// <summary>
    /// 游戏界面：座位、鱼、子弹、金币、锁定和自动射击、冰冻、结算水波
    /// </summary>
    public class GameUIManager : MonoBehaviour
    {
        public static GameUIManager Instance;

        public Transform Parent_FirstUI;
        public Transform Parent_Fish;
        public Transform Trans_WaterWave;
        public Transform Parent_FishAssets;
        public AudioSource Audio_GameBG;
        public GameObject Partical_LXJT_GetFish_DSY;

        public bool IsCanLockFish;
        public bool IsAutoShot;
        public bool IsPressMouse;
        /// <summary>
        /// 冰冻剩余时间；FishStopID 相同的鱼在冰冻时不动
        /// </summary>
        public float FishStopTime;
        public uint FishStopID;
        /// <summary>
        /// 屏幕上悟空的数量
        /// </summary>
        public int WuKon_Num;

        /// <summary>
        /// 鱼的预制体，按鱼类型
        /// </summary>
        public Dictionary<byte, GameObject> FishAssets = new Dictionary<byte, GameObject>();
        /// <summary>
        /// Holds the live fish, keyed by server fish ID. A new fish with an existing ID replaces
        /// the entry.
        /// </summary>
        public Dictionary<uint, Fish> FishList = new Dictionary<uint, Fish>();

        public UIPlayerGroup MyPlayerGroup { get; private set; }
        /// <summary>
        /// Indexed by screen direction, not by chair number.
        /// </summary>
        private UIPlayerGroup[] PlayerGroups = new UIPlayerGroup[4];

        private const float ShotInterval = 0.2f;
        private const float WaterWaveTime = 3f;
        /// <summary>
        /// 同心圆鱼阵相邻两圈的距离
        /// </summary>
        private const float RingDistance = 100f;
        /// <summary>
        /// Counts down every frame. When it reaches zero or below a shot may fire, and it is then
        /// reset to ShotInterval.
        /// </summary>
        private float ShotTime;
        /// <summary>
        /// Own bullet IDs are pre-incremented, so the first one is 1. As a ushort, the counter
        /// wraps back to 0 after 65535.
        /// </summary>
        private ushort MyBulletID;

        void Awake()
        {
            Instance = this;
            Common_Game.AudioGameManager audio = new GameObject("AudioManager").AddComponent<Common_Game.AudioGameManager>();
            audio.InitUi();
            UICommonHelp.SetParent(gameObject, audio.gameObject);
            UICommonHelp.FindChildByName<GamePoolManager>(gameObject, "GamePoolManager");
            // Children named PlayerGroup_0 to PlayerGroup_3 fill the array in direction order, and
            // each seat is given its own index as its direction.
            for (int i = 0; i < PlayerGroups.Length; i++)
            {
                PlayerGroups[i] = UICommonHelp.FindChildByName<UIPlayerGroup>(gameObject, "PlayerGroup_" + i);
                PlayerGroups[i].Direction = i;
            }
            Trans_WaterWave.gameObject.SetActive(false);
            EventDelegate.Set(UICommonHelp.FindChildByName<UIButton>(gameObject, "Button_LockFish").onClick, SwitchLockFish);
            EventDelegate.Set(UICommonHelp.FindChildByName<UIButton>(gameObject, "Button_AutoShot").onClick, SwitchAutoShot);
            // The templates are hidden. SetFishConfig still finds them, because Transform.Find
            // also searches inactive children.
            Parent_FishAssets.gameObject.SetActive(false);
        }

        /// <summary>
        /// 进入游戏（站立消息）：自己的座位
        /// </summary>
        public void SetMyPlayerGroup()
        {
            // The own chair goes through the same direction mapping, so the seat found is one of
            // the two lower ones.
            MyPlayerGroup = GetPlayerGroup(CommonBase.MyUserInfo.iDeskStation);
            foreach (UIPlayerGroup group in PlayerGroups)
            {
                group.IsMyGroup = group == MyPlayerGroup;
            }
        }

        void Update()
        {
            // The freeze timer counts down only while positive, so it stops at or just below zero.
            if (FishStopTime > 0)
            {
                FishStopTime -= Time.deltaTime;
            }
            ShotTime -= Time.deltaTime;
            // ShotTime keeps falling while idle, so the first frame of a press fires at once.
            // After that, shots come no faster than one every 0.2 s.
            if ((IsPressMouse || IsAutoShot) && ShotTime <= 0)
            {
                ShotTime = ShotInterval;
                Shot();
            }
        }

        /// <summary>
        /// 配置：取出配置里每种鱼的预制体（FishAssets 节点下的 Fish_类型），显示炮台倍数
        /// </summary>
        public void SetFishConfig(CMD_GM_S_FishConfig config)
        {
            foreach (CMD_GM_FishConfigItem item in config.fishTypeBaseMul)
            {
                // Kind 0 entries are skipped. Each other kind is looked up by child name: kind 12,
                // for example, uses Fish_12.
                if (item.btKind != 0)
                {
                    FishAssets[item.btKind] = Parent_FishAssets.Find("Fish_" + item.btKind).gameObject;
                }
            }
            foreach (UIPlayerGroup group in PlayerGroups)
            {
                // Each seat shows the rate at its current level index, so that index must lie
                // inside the received list.
                group.ShowGunRate(config.nCannonLevelValList[group.CannonLevelIndex]);
            }
        }

        /// <summary>
        /// 按轨迹生成鱼
        /// </summary>
        public Fish CreateFish(CMD_GM_S_FishTrajectory fishData, List<FishPoint> pointList, Transform parent)
        {
            GameObject asset;
            // Unknown kinds are logged and return null. AddRoundFish checks for that null before
            // using the fish.
            if (!FishAssets.TryGetValue(fishData.btFishKind, out asset))
            {
                Debug.LogError("没有鱼的资源：" + fishData.btFishKind);
                return null;
            }
            GameObject go = (GameObject)Instantiate(asset);
            go.transform.SetParent(parent, false);
            // The fish starts on its first trajectory point, so the list needs at least one point.
            go.transform.localPosition = pointList[0].MovePoint;
            Fish fish = go.GetComponent<Fish>();
            fish.FishData = fishData;
            fish.FishPointList = pointList;
            // Only kind 24 sets this flag, and DestroyFish reads it when lowering WuKon_Num.
            fish.ISPlayBgAuodio = fishData.btFishKind == 24;
            fish.InitMoveData();
            fish.SetFish_sanyuan(fishData.btFishKind, 10);
            // Registered by server ID, so later hits, locks and the scene switch can find this
            // fish.
            FishList[fishData.dwFishID] = fish;
            return fish;
        }

        /// <summary>
        /// 鱼阵：一条线上的鱼，依次相隔 nFishDistance 走同一条轨迹
        /// </summary>
        public void CreateFishLine(CMD_GM_S_SpecialFishTrajectory_O line, List<FishPoint> points)
        {
            // The spacing is in server units, scaled to the local width: 200 becomes about 157.8
            // at a width of 1136. The vector points from the second point back to the first, so
            // each later fish starts further behind the line's start.
            Vector3 back = (points[0].MovePoint - points[1].MovePoint).normalized * line.nFishDistance * GameManager.Instance.ResolutionWidth / 1440;
            for (int i = 0; i < line.nFishCount; i++)
            {
                // Each fish gets its own copy of the list with only the first point replaced.
                // FishPoint is a class, so the remaining point objects are shared between the
                // fish.
                List<FishPoint> list = new List<FishPoint>(points);
                list[0] = new FishPoint();
                list[0].MovePoint = points[0].MovePoint + back * i;
                list[0].MoveSpeed = points[0].MoveSpeed;
                // IDs run on from dwStartFishID: a start of 500 with 3 fish gives 500, 501 and
                // 502.
                CreateFish(GetFishData(line.btFishKind, line.dwStartFishID + (uint)i), list, Parent_Fish);
            }
        }

        /// <summary>
        /// 鱼阵：btTotalCircleCount 个同心圆，每圈 nFishCountEveryCircle 条鱼朝外，一起绕中心转一圈后游走；
        /// dwRedFishID 是红鱼
        /// </summary>
        public void CreateFishCircle(CMD_GM_S_SpecialFishTrajectory_T circle)
        {
            RoundFishControl round = CreateRound(GameManager.Instance.ScreenPointToRealPoint(circle.nCenterPX, circle.nCenterPY));
            // IDs advance around each ring before moving outward, so ring 1 takes the first
            // nFishCountEveryCircle IDs.
            uint fishID = circle.dwStartFishID;
            for (int ring = 1; ring <= circle.btTotalCircleCount; ring++)
            {
                for (int i = 0; i < circle.nFishCountEveryCircle; i++, fishID++)
                {
                    List<FishPoint> points = new List<FishPoint> { new FishPoint(), new FishPoint() };
                    // Fish i on ring r sits at angle 360·i/count and radius 100·r. With 8 fish per
                    // ring, fish 2 on ring 3 is at 90° and 300 units out.
                    points[0].MovePoint = Quaternion.Euler(0, 0, 360f * i / circle.nFishCountEveryCircle) * Vector3.right * RingDistance * ring;
                    // The second point doubles the radius, which gives each fish a heading
                    // straight out from the centre.
                    points[1].MovePoint = points[0].MovePoint * 2;
                    AddRoundFish(round, CreateFish(GetFishData(circle.btFishKind, fishID), points, round.transform));
                    if (fishID == circle.dwRedFishID)
                    {
                        // The red fish is the one just added, which is the last entry of
                        // MyFishList.
                        round.MyFishList[round.MyFishList.Count - 1].SetRedFish();
                    }
                }
            }
            // All three values come from nSpead: at 30 the first argument is 12 (360/30) and the
            // third is 0.3.
            round.InitData(360f / circle.nSpead, circle.nSpead, circle.nSpead * 0.01f, Vector3.forward);
        }

        RoundFishControl CreateRound(Vector3 center)
        {
            Transform round = new GameObject("RoundFish").transform;
            round.SetParent(Parent_Fish, false);
            // Fish are created as children of this centre object, so their ring positions are
            // relative to it.
            round.localPosition = center;
            return round.gameObject.AddComponent<RoundFishControl>();
        }

        /// <summary>
        /// 圈上的鱼先停在圈上，等 RoundFishControl 放它们游走
        /// </summary>
        void AddRoundFish(RoundFishControl round, Fish fish)
        {
            if (fish)
            {
                fish.IsCanMove = false;
                round.MyFishList.Add(fish);
            }
        }

        /// <summary>
        /// Builds a trajectory record with only the kind and the ID set; every other field keeps
        /// its default.
        /// </summary>
        CMD_GM_S_FishTrajectory GetFishData(byte fishKind, uint fishID)
        {
            CMD_GM_S_FishTrajectory fishData = new CMD_GM_S_FishTrajectory();
            fishData.btFishKind = fishKind;
            fishData.dwFishID = fishID;
            return fishData;
        }

        /// <summary>
        /// 场景切换后的鱼阵：轨迹文件里的鱼走各自的点，圆上的鱼由 RoundFishControl 转；文件从右向左时左右翻转
        /// </summary>
        void CreateTraceFish(CMD_GM_S_SwitchScene switchScene)
        {
            FishXmlParse parse = FishXmlParse.Load(GameResourceManager.GameId, switchScene.szTraceFile, switchScene.szFileVersion);
            // When Load returns null, no formation is created and the field stays empty after the
            // wave.
            if (parse == null)
            {
                return;
            }
            // Any non-zero byte counts as left to right.
            bool isLToR = switchScene.bLToR != 0;
            foreach (TraceBase trace in parse.TraceList)
            {
                foreach (KeyValuePair<CMD_S_FishTrace, List<_BuYu.FishPoint>> fish in FishXmlParse.GetFishDic(trace))
                {
                    CreateFish(GetFishData(fish.Key), GetFishPoints(fish.Value, Vector3.zero, isLToR), Parent_Fish);
                }
                if (trace is TraceCircle)
                {
                    foreach (RoundCircle circle in ((TraceCircle)trace).CircleList)
                    {
                        // The centre is mapped the same way as the points and negated for a
                        // reversed view, which matches the 180° turn.
                        RoundFishControl round = CreateRound(FishXmlParse.GetPoint(circle.centerPoint, Vector3.zero, isLToR) * (GameManager.Instance.IsReverse ? -1 : 1));
                        foreach (KeyValuePair<CMD_S_FishTrace, List<_BuYu.FishPoint>> fish in circle.fish_dic)
                        {
                            AddRoundFish(round, CreateFish(GetFishData(fish.Key), GetFishPoints(fish.Value, circle.centerPoint, isLToR), round.transform));
                        }
                        // The first argument is turns × 360 / speed, so 2 turns at speed 90 give
                        // 8. The rotation axis follows the circle's direction and is negated when
                        // the file runs right to left.
                        round.InitData(circle.roundTimes * 360f / circle.roundSpeed, circle.roundSpeed, circle.leaveSpeed, Vector3.forward * (isLToR ? circle.direction : -circle.direction));
                    }
                }
            }
        }

        CMD_GM_S_FishTrajectory GetFishData(CMD_S_FishTrace trace)
        {
            CMD_GM_S_FishTrajectory fishData = GetFishData(trace.btFishKind, trace.dwFishID);
            // Besides kind and ID, this overload also copies the grouping and count fields from
            // the trace.
            fishData.FishKindGroup1 = trace.FishKindGroup1;
            fishData.FishKindGroup2 = trace.FishKindGroup2;
            fishData.nInitCount = trace.nInitCount;
            return fishData;
        }

        List<FishPoint> GetFishPoints(List<_BuYu.FishPoint> points, Vector3 origin, bool isLToR)
        {
            List<FishPoint> list = new List<FishPoint>();
            foreach (_BuYu.FishPoint point in points)
            {
                FishPoint fishPoint = new FishPoint();
                // Points are measured from origin, which is the circle centre for round fish and
                // zero otherwise. The result is negated as a whole for a reversed view, which
                // equals a 180° turn about the local centre.
                fishPoint.MovePoint = FishXmlParse.GetPoint(point.MovePoint, origin, isLToR) * (GameManager.Instance.IsReverse ? -1 : 1);
                fishPoint.MoveSpeed = point.MoveSpeed;
                fishPoint.StopTime = point.StopTime;
                list.Add(fishPoint);
            }
            return list;
        }

        public void DestroyFish(Fish fish, float delay)
        {
            RemoveFishInFishList(fish);
            // WuKon_Num drops only for kind 24 fish that do not play the background audio, and it
            // never goes below zero.
            if (fish.FishData.btFishKind == 24 && !fish.ISPlayBgAuodio && WuKon_Num > 0)
            {
                WuKon_Num--;
            }
            // The fish leaves FishList at once even when destruction is delayed, so a dying fish
            // can no longer be hit or locked.
            Destroy(fish.gameObject, delay);
        }

        public bool RemoveFishInFishList(Fish fish)
        {
            // Returns false when the ID is not registered, for example because it was already
            // removed.
            return FishList.Remove(fish.FishData.dwFishID);
        }

        /// <summary>
        /// 播放鱼的声音，返回声音的路径
        /// </summary>
        public string GetFishAudioPathByFishKind(int fishKind)
        {
            string path = "Game/Fish/Fish_" + fishKind;
            // The path is handed to the audio manager through the event system.
            EventManager.Instance.Excute(AUDIOMANAGER.PLAYSOURCE, new EventParams(path));
            return path;
        }

        /// <summary>
        /// 锁定（解锁）鱼
        /// </summary>
        public void Send_LockFish(bool isLock, uint fishID, Fish fish = null)
        {
            CMD_GM_C_SelectLockFish lockFish = new CMD_GM_C_SelectLockFish();
            lockFish.dwFishID = fishID;
            lockFish.btLock = (byte)(isLock ? 1 : 0);
            GameManager.Instance.SendGameData(lockFish, (int)GameRoomConfig.NetMsgMain.ASS_GR_GAME_BASE, (int)ASS_GAME_TYPE.GM_SUB_C_SELECT_LOCK_FISH);
            // The local seat's target changes at once, before the server answers. LockFishResult
            // may overwrite it later.
            MyPlayerGroup.FollowTargetFish = isLock ? fish : null;
        }

        /// <summary>
        /// 锁定开关：关掉时解锁锁定的鱼
        /// </summary>
        public void SwitchLockFish()
        {
            IsCanLockFish = !IsCanLockFish;
            if (!IsCanLockFish && MyPlayerGroup.FollowTargetFish != null)
            {
                // The unlock request also clears the local target through Send_LockFish.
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
            if (result.btLock != 0)
            {
                // An unknown ID leaves fish null, so the seat ends up with no target.
                FishList.TryGetValue(result.dwFishID, out fish);
            }
            GetPlayerGroup(result.wChairID).FollowTargetFish = fish;
        }

        /// <summary>
        /// 换炮：炮台倍数在配置的倍数中循环
        /// </summary>
        public void ChangGunCode(bool isAdd)
        {
            CMD_GM_S_FishConfig config = GameManager.Instance.FishConfig;
            if (config.nCannonLevelValSize <= 0)
            {
                return;
            }
            // Stepping down adds size-1, which equals -1 modulo size. With 5 levels, down from
            // index 0 gives 4 and up from index 4 gives 0.
            MyPlayerGroup.CannonLevelIndex = (byte)((MyPlayerGroup.CannonLevelIndex + (isAdd ? 1 : config.nCannonLevelValSize - 1)) % config.nCannonLevelValSize);
            MyPlayerGroup.ShowGunRate(config.nCannonLevelValList[MyPlayerGroup.CannonLevelIndex]);
        }

        /// <summary>
        /// 自己开炮：锁定时对准锁定的鱼，否则向前方
        /// </summary>
        void Shot()
        {
            GameManager gameManager = GameManager.Instance;
            // No shot fires during the settlement wave or before the game starts. None fires
            // either once this seat tracks nBulletCountInSereen bullets.
            if (gameManager.CurrentGameState == GameState.GameState_Jiesuan || gameManager.CurrentGameState == GameState.GameState_Init
                || MyPlayerGroup.DicBullets.Count >= gameManager.FishConfig.nBulletCountInSereen)
            {
                return;
            }
            // This is the aim used when no fish is locked.
            float angle = 90;
            if (MyPlayerGroup.FollowTargetFish != null)
            {
                // Both positions are in Parent_FirstUI's local space. A fish 100 units right of
                // and 100 units above the muzzle gives 45°.
                Vector3 direction = MyPlayerGroup.FollowTargetFish.GetFishLocalPosition() - Parent_FirstUI.InverseTransformPoint(MyPlayerGroup.Trans_BulletPosition.position);
                angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;
            }
            CMD_GM_C_ShootCannon shootCannon = new CMD_GM_C_ShootCannon();
            shootCannon.dwBulletID = ++MyBulletID;
            // The server gets the angle in its own orientation, truncated to a whole number.
            shootCannon.fAngle = (short)gameManager.ChangeAngle(angle);
            shootCannon.byCannonLevelIndex = MyPlayerGroup.CannonLevelIndex;
            gameManager.SendGameData(shootCannon, (int)GameRoomConfig.NetMsgMain.ASS_GR_GAME_BASE, (int)ASS_GAME_TYPE.GM_SUB_C_SHOOTCANNON);
            // The bullet is created locally right away. ShootCannon ignores the echo for this
            // seat, so the bullet is not created twice.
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
            // The shooter's level comes from the message, so the seat's shown rate follows their
            // latest shot.
            group.CannonLevelIndex = shootCannon.byCannonLevelIndex;
            group.ShowGunRate(GameManager.Instance.FishConfig.nCannonLevelValList[group.CannonLevelIndex]);
            CreateBullet(group, GameManager.Instance.ChangeAngle(shootCannon.fAngle), shootCannon.dwBulletID, false, false, 0);
        }

        /// <summary>
        /// 机器人开炮：btProcUserChairID 的玩家替它发送击中消息
        /// </summary>
        internal void AndroidShoot(CMD_GM_S_ANDROID_Shoot shoot)
        {
            UIPlayerGroup group = GetPlayerGroup(shoot.btRobotChairID);
            // Records which chair reports hits for this robot's bullets.
            group.HelJiQiRen_ID = shoot.btProcUserChairID;
            CreateBullet(group, GameManager.Instance.ChangeAngle(shoot.fAngle), shoot.dwBulletID, false, true, shoot.btRobotChairID);
        }

        void CreateBullet(UIPlayerGroup group, float angle, ushort bulletID, bool isMyBullet, bool isJiQiRen, byte chairID)
        {
            Transform bullet = GamePoolManager.Instance.BulletSpawnPool.Spawn(GamePoolManager.Instance.Trans_Bullet);
            bullet.position = group.Trans_BulletPosition.position;
            bullet.localScale = Vector3.one;
            bullet.localEulerAngles = new Vector3(-angle, 90, 0);
            Bullet script = bullet.GetComponent<Bullet>();
            script.InitData(group.FollowTargetFish, group, bullet.position, isMyBullet, bulletID, group.PowerFlag, false, isJiQiRen, chairID);
            // Stored by bullet ID so that a later hit can find and remove it. A reused ID replaces
            // the entry.
            group.DicBullets[bulletID] = script;
        }

        /// <summary>
        /// 打死鱼：子弹变网，鱼（和炸弹波及的鱼）死亡，金币飞向座位，加钱
        /// </summary>
        public void ShootFish(byte chairID, ushort bulletID, uint fishID, long fishScore, byte cannonLevelIndex, List<CMD_GM_S_ShootFishItem> floatFishList)
        {
            UIPlayerGroup group = GetPlayerGroup(chairID);
            Bullet bullet;
            // A bullet that is no longer tracked is simply skipped; the rest of the kill still
            // runs.
            if (group.DicBullets.TryGetValue(bulletID, out bullet))
            {
                bullet.DestroyBullet();
            }
            Fish fish;
            bool isFish = FishList.TryGetValue(fishID, out fish);
            // Extra fish are caught even when the main fish is not found here. Lightning from the
            // main fish is drawn only when it exists.
            foreach (CMD_GM_S_ShootFishItem item in floatFishList)
            {
                Fish floatFish;
                if (FishList.TryGetValue(item.dwFishID, out floatFish))
                {
                    if (isFish)
                    {
                        PlayThunder(fish.transform.position, floatFish.transform.position);
                    }
                    CatchFish(floatFish);
                }
            }
            if (isFish)
            {
                int gunRate = GameManager.Instance.FishConfig.nCannonLevelValList[cannonLevelIndex];
                MoneyPoint moneyPoint = new MoneyPoint();
                moneyPoint.FishPos = fish.transform.position;
                moneyPoint.TargetPos = group.Trans_BulletPosition.position;
                // The multiple is the score divided by the rate: 3000 at rate 100 gives 30, and
                // CreateMoneyGold makes 3 coins from that.
                moneyPoint.FishBeilv = gunRate > 0 ? (int)(fishScore / gunRate) : 0;
                // The fish's position is read before CatchFish, which only schedules the object's
                // destruction.
                CatchFish(fish);
                CreateMoneyGold(moneyPoint);
                ShowMoneyEffect(group, fishScore, moneyPoint.FishBeilv);
            }
            // The money rises by the score even when the fish was not found locally.
            group.Money += fishScore;
            group.ShowMoney();
        }

        void ShowMoneyEffect(UIPlayerGroup group, long money, int beilv)
        {
            Transform moneyEffect = Instantiate(GamePoolManager.Instance.Trans_MoneyEffect);
            moneyEffect.SetParent(group.transform, false);
            // The last flag is true for the two lower seats.
            moneyEffect.GetComponent<UIMoneyEffect>().InitData(money, beilv, group.IsMyGroup, group.Direction < 2);
            // Each money effect is destroyed after 5 seconds.
            Destroy(moneyEffect.gameObject, 5f);
        }

        /// <summary>
        /// 龙啸九天（钻头炮）：从炮口抓住每条捕获的鱼拉回来，最后一条时显示总分
        /// </summary>
        public void DHNDCatchFish(CMD_GM_S_DHND_DO_Catch_Fish catchFish, List<CMD_GM_DHND_CatchFishInfoItem> fishItems)
        {
            UIPlayerGroup group = GetPlayerGroup(catchFish.btChairID);
            foreach (CMD_GM_DHND_CatchFishInfoItem item in fishItems)
            {
                Fish fish;
                if (FishList.TryGetValue(item.dwFishIDList, out fish))
                {
                    // One grab effect is made for each caught fish that is still present, and each
                    // one is destroyed after 3 seconds.
                    Transform bullet = Instantiate(GamePoolManager.Instance.Trans_LongXiaoJiuTian, Parent_FirstUI);
                    bullet.position = group.Trans_BulletPosition.position;
                    bullet.GetComponent<Bullets_LongXiaoJiuTian>().ChatTheFish(fish);
                    Destroy(bullet.gameObject, 3f);
                }
            }
            // The total appears only on the message flagged as the last one.
            if (catchFish.btIsEnd != 0)
            {
                ShowMoneyEffect(group, catchFish.iCurTotalCaptureMoney, catchFish.nCurTotalCaptureRate);
            }
        }

        void CatchFish(Fish fish)
        {
            fish.IsDead = true;
            // DestroyFish is delayed by the same 1 second, which leaves the death tween time to
            // play.
            fish.DestroyFishTime = 1f;
            fish.StartCoroutine(fish.DestryFish_PlayTween());
            GetFishAudioPathByFishKind(fish.FishData.btFishKind);
            DestroyFish(fish, fish.DestroyFishTime);
        }

        /// <summary>
        /// 金币：每 10 倍一个，最多 10 个，排成一行飞向座位
        /// </summary>
        void CreateMoneyGold(MoneyPoint moneyPoint)
        {
            // One coin per 10 of multiple, kept between 1 and 10: 5 gives 1, 35 gives 3 and 250
            // gives 10.
            int goldCount = Mathf.Clamp(moneyPoint.FishBeilv / 10, 1, 10);
            for (int i = 0; i < goldCount; i++)
            {
                Transform gold = GamePoolManager.Instance.GoldSpawnPool.Spawn(GamePoolManager.Instance.Trans_Gold);
                gold.position = moneyPoint.FishPos;
                // Coins are centred on the fish, 40 units apart: with 3 coins the offsets are -40,
                // 0 and 40.
                gold.localPosition += new Vector3((i - (goldCount - 1) / 2f) * 40, 0, 0);
                // The second argument is 0.5 for the first coin and grows by 0.05 for each one
                // after it.
                gold.GetComponent<MoneyGold>().Init(moneyPoint.TargetPos, 0.5f + i * 0.05f);
            }
        }

        void PlayThunder(Vector3 from, Vector3 to)
        {
            Transform thunder = GamePoolManager.Instance.ThunderSpawnPool.Spawn(GamePoolManager.Instance.Trans_Thunder);
            thunder.position = from;
            // The direction is worked out in the pool's local space, and its length is passed on
            // as a whole number.
            Vector3 direction = thunder.parent.InverseTransformPoint(to) - thunder.localPosition;
            thunder.localEulerAngles = new Vector3(0, 0, Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg);
            thunder.GetComponent<EffectThunder>().StartEffect((int)direction.magnitude, 1f);
        }

        public void UpdateMoney(CMD_GM_S_MoneyUpdate moneyUpdate)
        {
            UIPlayerGroup group = GetPlayerGroup(moneyUpdate.wChairID);
            // The server's value replaces the total that ShootFish built up locally.
            group.Money = moneyUpdate.iMoney;
            group.ShowMoney();
        }

        /// <summary>
        /// 场景切换：结算水波从右向左扫过，扫过的鱼淡出，扫完后清掉所有鱼，再出轨迹文件的鱼阵
        /// </summary>
        public void SwitchScene(CMD_GM_S_SwitchScene switchScene)
        {
            StartCoroutine(PlayWaterWave(switchScene));
        }

        IEnumerator PlayWaterWave(CMD_GM_S_SwitchScene switchScene)
        {
            // The settlement state blocks Shot for the whole wave.
            GameManager.Instance.CurrentGameState = GameState.GameState_Jiesuan;
            float halfWidth = GameManager.Instance.ResolutionWidth / 2;
            Trans_WaterWave.localPosition = new Vector3(halfWidth, 0, 0);
            Trans_WaterWave.gameObject.SetActive(true);
            while (Trans_WaterWave.localPosition.x > -halfWidth)
            {
                // The wave crosses the full width in 3 seconds. At a width of 1136 it moves about
                // 378.7 units per second, from +568 to -568.
                Trans_WaterWave.localPosition -= new Vector3(halfWidth * 2 / WaterWaveTime * Time.deltaTime, 0, 0);
                yield return null;
            }
            Trans_WaterWave.gameObject.SetActive(false);
            // A copy is iterated because DestroyFish removes entries from FishList.
            foreach (Fish fish in new List<Fish>(FishList.Values))
            {
                DestroyFish(fish, 0);
            }
            // The state is set before the formation is created.
            GameManager.Instance.CurrentGameState = GameState.GameState_FishZhen;
            CreateTraceFish(switchScene);
        }

        public UIPlayerGroup GetPlayerGroup(int chairID)
        {
            // The chair is mapped to a direction first, so the seat array is indexed by screen
            // position.
            return PlayerGroups[GameManager.Instance.GetFishPlayerDirection(chairID)];
        }
    }
}
