/*
 * Network receiver for game 208. HandleData parses each assistant id's payload into its struct and
 * passes the result to GameUIManager, FishManager or static UI fields. Payloads with a variable
 * part are split by Tail, which skips the fixed header struct and returns the rest for list
 * parsing. Server positions become local points centred on zero with half-size ResolutionWidthHalf
 * by ResolutionHeightHalf, mirrored for seats at the top. A scene change also builds the formation
 * fish from a trace file.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Game_208
{
    /// <summary>
    /// 游戏消息接收：main 2000180 的消息解成本游戏的结构交给界面；客户端坐标与服务器 1440x900 坐标的换算
    /// </summary>
    public class GameManager : GameBase
    {
        public static GameManager Instance;

        /// <summary>
        /// Half of the field's width and height in local units: 568 by 320 describes a 1136 by 640
        /// field.
        /// </summary>
        public float ResolutionWidthHalf = 568;
        public float ResolutionHeightHalf = 320;

        [HideInInspector]
        public GameState CurrentGameState = GameState.GameState_Init;

        [HideInInspector]
        public CMD_S_CONFIG_INFO ConfigData;

        new void Awake()
        {
            Instance = this;
            // Instance is set before base.Awake, so anything base.Awake reaches can already use
            // it.
            base.Awake();
        }

        public override void HandleData(_Define.NetMessageHead headStruct, byte[] dataMsg)
        {
            if (headStruct.dwMainID != (uint)GameRoomConfig.NetMsgMain.ASS_GR_GAME_BASE)
            {
                return;
            }
            GameUIManager ui = GameUIManager.Instance;
            Fish fish;
            // Assistant ids that are not listed fall through the switch and are dropped.
            switch ((ASS_GAME_TYPE)headStruct.dwAssistantID)
            {
                case ASS_GAME_TYPE.SUB_S_GAME_SCENE:
                    ui.ShowGameScene(DataParse.BytesToStruct<CMD_S_GameScene>(dataMsg).btCureSeaSceneKind);
                    break;
                case ASS_GAME_TYPE.SUB_S_CONFIG_INFO:
                    // This has to arrive before any fish is created, since prefab setup and kill
                    // scoring index fishTypeBaseMul by kind.
                    ConfigData = DataParse.BytesToStruct<CMD_S_CONFIG_INFO>(dataMsg);
                    break;
                case ASS_GAME_TYPE.SUB_S_MONEY_NOTIFY:
                    CMD_S_MONEY_NOTIFY money = DataParse.BytesToStruct<CMD_S_MONEY_NOTIFY>(dataMsg);
                    UIPlayerGroup moneyGroup = ui.GetPlayerGroup(money.wChairID);
                    moneyGroup.SetMoney(money.iMoney);
                    // ReSetMyMoney is a static delegate and is null when nothing has assigned it.
                    if (moneyGroup.IsMyGroup && UISettlement.ReSetMyMoney != null)
                    {
                        UISettlement.ReSetMyMoney(money.iMoney);
                    }
                    break;
                case ASS_GAME_TYPE.SUB_S_TRACE_POINT:
                    CMD_S_FishTrace trace = DataParse.BytesToStruct<CMD_S_FishTrace>(dataMsg);
                    // FishTracePoint records follow the trace header; the fish is listed, moves at
                    // once, can be hit and is not a formation fish.
                    FishManager.Instance.CreateFish(trace, GetFishPoints(Tail<CMD_S_FishTrace>(dataMsg)), 0, true, true, false, false);
                    break;
                case ASS_GAME_TYPE.SUB_S_SPECIAL_BOSS_TRACE:
                    CMD_S_SPECIAL_BossFishTrace boss = DataParse.BytesToStruct<CMD_S_SPECIAL_BossFishTrace>(dataMsg);
                    // The boss header is copied into a plain trace struct so CreateFish can take
                    // it; only these five fields carry over and the rest keep default values.
                    CMD_S_FishTrace bossData = new CMD_S_FishTrace();
                    bossData.btFishKind = boss.btFishKind;
                    bossData.FishKindGroup1 = boss.FishKindGroup1;
                    bossData.dwFishID = boss.dwFishID;
                    bossData.iBaseMul = boss.iBaseMul;
                    bossData.nInitCount = boss.nInitCount;
                    FishManager.Instance.CreateFish(bossData, GetFishPoints(Tail<CMD_S_SPECIAL_BossFishTrace>(dataMsg)), 0, true, true, false, false);
                    break;
                case ASS_GAME_TYPE.SUB_S_DLX_TRACE_POINT:
                    CMD_S_DLX_ChildFishTrace dlx = DataParse.BytesToStruct<CMD_S_DLX_ChildFishTrace>(dataMsg);
                    // Child traces are grouped by btBelongCount, so children with counts 1, 1, 2
                    // give batches {1: two items, 2: one item}.
                    Dictionary<int, List<stDlxChildTracePoint>> batches = new Dictionary<int, List<stDlxChildTracePoint>>();
                    foreach (stDlxChildTracePoint child in DataParse.ByteListToStructList<stDlxChildTracePoint>(Tail<CMD_S_DLX_ChildFishTrace>(dataMsg)))
                    {
                        if (!batches.ContainsKey(child.btBelongCount))
                        {
                            batches[child.btBelongCount] = new List<stDlxChildTracePoint>();
                        }
                        batches[child.btBelongCount].Add(child);
                    }
                    // The parent fish must still be in FishList; if it is gone, the child traces
                    // are discarded.
                    if (FishManager.Instance.FishList.TryGetValue(dlx.dwDlxFishID, out fish))
                    {
                        fish.GetComponent<Fish25CreateFish07>().InitData(batches);
                    }
                    break;
                case ASS_GAME_TYPE.SUB_S_USER_SHOOT:
                    CMD_S_UserShoot shoot = DataParse.BytesToStruct<CMD_S_UserShoot>(dataMsg);
                    // Only shots from other seats are drawn here; a message for this client's own
                    // seat is ignored.
                    if (shoot.wChairID != MyUserInfo.iDeskStation)
                    {
                        ui.CreateBullet(ui.GetPlayerGroup(shoot.wChairID), shoot.fAngle, shoot.byCannonLevelIndex, shoot.dwBulletID, shoot.btCurCannonType, false, shoot.wChairID);
                    }
                    break;
                case ASS_GAME_TYPE.SUB_S_ROBOT_SHOOT:
                    CMD_S_RobotShoot robot = DataParse.BytesToStruct<CMD_S_RobotShoot>(dataMsg);
                    UIPlayerGroup robotGroup = ui.GetPlayerGroup(robot.btRobotChairID);
                    // The robot's seat records which player's seat it acts for before its bullet
                    // is created.
                    robotGroup.HelJiQiRen_ID = robot.btProcUserChairID;
                    ui.CreateBullet(robotGroup, robot.fAngle, robot.btCannonLevelIndex, robot.dwBulletID, robot.btCurCannonType, true, robot.btRobotChairID);
                    break;
                case ASS_GAME_TYPE.SUB_S_HIT_FISH:
                    ui.HitFish(DataParse.BytesToStruct<CMD_S_HitFish>(dataMsg));
                    break;
                case ASS_GAME_TYPE.SUB_S_SEND_PARTBOMB_KILLED_LT:
                    ui.PartBombKilled(DataParse.BytesToStruct<CMD_S_PartBombKilledList>(dataMsg), DataParse.ByteListToStructList<HitSubFishItem>(Tail<CMD_S_PartBombKilledList>(dataMsg)));
                    break;
                case ASS_GAME_TYPE.SUB_S_LHZDX_HIT_FISH:
                    CMD_S_HitLhzdxFish zdx = DataParse.BytesToStruct<CMD_S_HitLhzdxFish>(dataMsg);
                    ui.GetPlayerGroup(zdx.btChairID).TipEffect.ShowZDXDeadEffectTip(zdx, DataParse.ByteListToStructList<stLhzdxZhenItem>(Tail<CMD_S_HitLhzdxFish>(dataMsg)));
                    break;
                case ASS_GAME_TYPE.SUB_S_SDLS_CAPTURE_FISH_NOTIFY:
                    ui.SDLSCaptureFish(DataParse.BytesToStruct<CMD_S_SDLS_CaptureFishNotify>(dataMsg));
                    break;
                case ASS_GAME_TYPE.SUB_S_ZTP_FREE_END_NOTIFY:
                    Bullet ztp = ui.GetPlayerGroup(DataParse.BytesToStruct<CMD_S_ZTP_EndShootNotify>(dataMsg).btChairID).ZTPBullet;
                    // Unity's bool check skips the switch to bomb when there is no bullet or it
                    // was destroyed.
                    if (ztp)
                    {
                        ztp.ChangeZTPToBombStatus();
                    }
                    break;
                case ASS_GAME_TYPE.SUB_S_LYFB_FREE_END_NOTIFY:
                    CMD_S_LYFB_EndShootNotify lyfb = DataParse.BytesToStruct<CMD_S_LYFB_EndShootNotify>(dataMsg);
                    LYFBControl lyfbControl = ui.GetPlayerGroup(lyfb.btChairID).LYFB;
                    // The total is shown only while the LYFB control exists and is active.
                    if (lyfbControl && lyfbControl.gameObject.activeSelf)
                    {
                        lyfbControl.ShowTotalScore(lyfb.iFishScore, lyfb.btCurRate);
                    }
                    break;
                case ASS_GAME_TYPE.SUB_S_LOCK_FISH_NOTIFY:
                    ui.LockFishNotify(DataParse.BytesToStruct<CMD_S_LockFish>(dataMsg));
                    break;
                case ASS_GAME_TYPE.SUB_S_NOTIFY_FISH_INVALID:
                    if (FishManager.Instance.FishList.TryGetValue(DataParse.BytesToStruct<CMD_S_NotifyFishInvalid>(dataMsg).unFishID, out fish))
                    {
                        FishManager.Instance.DestroyFish(fish, 0);
                    }
                    break;
                case ASS_GAME_TYPE.SUB_S_CANNON_TYPE_CHANGED:
                    CMD_S_CannonChangedNotify cannon = DataParse.BytesToStruct<CMD_S_CannonChangedNotify>(dataMsg);
                    ui.GetPlayerGroup(cannon.btChairID).GunStatus = cannon.btCurCannonType;
                    break;
                case ASS_GAME_TYPE.SUB_S_CHANGE_SCENE:
                    CMD_S_ChangeScene changeScene = DataParse.BytesToStruct<CMD_S_ChangeScene>(dataMsg);
                    // The scene change runs as a coroutine on the UI, while the formation fish
                    // below are created at once.
                    ui.StartCoroutine(ui.ChangeSceneRun(changeScene.CureSeaSceneKind, GameState.GameState_FishZhen));
                    CreateTraceFish(changeScene);
                    break;
                case ASS_GAME_TYPE.SUB_S_CHANGE_BOSS:
                    ui.ChangeScene.ChangeSceneBoss(DataParse.BytesToStruct<CMD_S_ChangeBoss>(dataMsg).btCureSeaSceneKind);
                    break;
                case ASS_GAME_TYPE.SUB_S_FISH_CAPTURED_COUNT:
                    ui.StartCoroutine(ui.ShowSettlement(DataParse.BytesToStruct<CMD_S_CptrFishInfo>(dataMsg).iWinMoney, DataParse.ByteListToStructList<CMD_S_CptrFishItem>(Tail<CMD_S_CptrFishInfo>(dataMsg))));
                    break;
                case ASS_GAME_TYPE.SUB_S_COMPETITION_RULE:
                    UICompetition.CompetitionRuleData = DataParse.BytesToStruct<CMD_S_CompetitionRule>(dataMsg);
                    break;
                case ASS_GAME_TYPE.SUB_S_RSP_GAME_STATE:
                    // The raw server value is cast straight to GameState, so both numberings have
                    // to match.
                    CurrentGameState = (GameState)DataParse.BytesToStruct<CMD_S_GameState>(dataMsg).CurGameState;
                    break;
            }
        }

        /// <summary>
        /// 换场景后的鱼阵：游戏目录下的轨迹文件里的鱼，换场结束后沿各自的点游，圆上的鱼由 RoundFishControl 转；
        /// 文件从右向左时左右翻转，上方的座位看到的再转半圈
        /// </summary>
        void CreateTraceFish(CMD_S_ChangeScene changeScene)
        {
            // A null result from Load creates no formation fish.
            _BuYu.FishXmlParse parse = _BuYu.FishXmlParse.Load(208, changeScene.szTraceFile, changeScene.szFileVersion);
            if (parse == null)
            {
                return;
            }
            // Any non-zero bLToR means left to right.
            bool isLToR = changeScene.bLToR != 0;
            foreach (_BuYu.TraceBase trace in parse.TraceList)
            {
                foreach (KeyValuePair<_BuYu.CMD_S_FishTrace, List<_BuYu.FishPoint>> pair in _BuYu.FishXmlParse.GetFishDic(trace))
                {
                    Fish fish = CreateTraceFish(pair.Key, pair.Value, Vector3.zero, isLToR);
                    // Fish on plain paths get a 3 s start wait, the same delay used below for
                    // MakeStart on the circles.
                    fish.StartCoroutine(fish.YuZhenStartWait(3f));
                }
                if (trace is _BuYu.TraceCircle)
                {
                    foreach (_BuYu.RoundCircle circle in ((_BuYu.TraceCircle)trace).CircleList)
                    {
                        Transform round = new GameObject("RoundFish").transform;
                        round.parent = GameUIManager.Instance.Parent_Fish;
                        // Circle centres go through the same flip as fish points and are negated
                        // for top seats.
                        round.localPosition = _BuYu.FishXmlParse.GetPoint(circle.centerPoint, Vector3.zero, isLToR) * (IsUpSide ? -1 : 1);
                        round.localScale = Vector3.one;
                        RoundFishControl control = round.gameObject.AddComponent<RoundFishControl>();
                        foreach (KeyValuePair<_BuYu.CMD_S_FishTrace, List<_BuYu.FishPoint>> pair in circle.fish_dic)
                        {
                            Fish fish = CreateTraceFish(pair.Key, pair.Value, circle.centerPoint, isLToR);
                            fish.transform.parent = round;
                            // Set again after reparenting so the first point is measured from the
                            // circle centre and not from the fish parent.
                            fish.transform.localPosition = fish.FishPointList[0].MovePoint;
                            control.MyFishList.Add(fish);
                        }
                        // Run time is roundTimes × 360 / roundSpeed, so 2 turns at speed 90 give
                        // 8; the spin axis changes sign when the file runs right to left.
                        control.InitDataOnly(circle.roundTimes * 360f / circle.roundSpeed, circle.roundSpeed, circle.leaveSpeed, Vector3.forward * circle.direction * (isLToR ? 1 : -1), 0, 0);
                        // Invoke finds MakeStart by its name string, so renaming that method stops
                        // this call from reaching it.
                        control.Invoke("MakeStart", 3f);
                    }
                }
            }
        }

        /// <summary>
        /// 轨迹文件里的一条鱼，点相对 origin（圆心）
        /// </summary>
        Fish CreateTraceFish(_BuYu.CMD_S_FishTrace trace, List<_BuYu.FishPoint> tracePoints, Vector3 origin, bool isLToR)
        {
            CMD_S_FishTrace fishData = new CMD_S_FishTrace();
            fishData.btFishKind = trace.btFishKind;
            fishData.FishKindGroup1 = trace.FishKindGroup1;
            fishData.FishKindGroup2 = trace.FishKindGroup2;
            fishData.dwFishID = trace.dwFishID;
            // nInitCount is the number of points in this fish's path.
            fishData.nInitCount = (short)tracePoints.Count;
            List<FishPoint> points = new List<FishPoint>();
            foreach (_BuYu.FishPoint tracePoint in tracePoints)
            {
                FishPoint point = new FishPoint();
                // Negating a point turns it half a circle for top seats, so (100, 50) becomes
                // (-100, -50).
                point.MovePoint = _BuYu.FishXmlParse.GetPoint(tracePoint.MovePoint, origin, isLToR) * (IsUpSide ? -1 : 1);
                point.MoveSpeed = tracePoint.MoveSpeed;
                point.StopTime = tracePoint.StopTime;
                points.Add(point);
            }
            // Formation fish are listed and move, but stay hidden until the formation is ready.
            return FishManager.Instance.CreateFish(fishData, points, 0, true, true, false, true);
        }

        /// <summary>
        /// 消息头之后的部分（轨迹点、鱼列表）
        /// </summary>
        byte[] Tail<T>(byte[] dataMsg) where T : struct
        {
            byte[] tail;
            // The fixed part is as long as T's struct layout, and the bytes after it are returned
            // for list parsing.
            DataParse.ReceiveData(dataMsg, out tail, DataParse.GetStructLength<T>());
            return tail;
        }

        List<FishPoint> GetFishPoints(byte[] data)
        {
            List<FishPoint> points = new List<FishPoint>();
            foreach (FishTracePoint tracePoint in DataParse.ByteListToStructList<FishTracePoint>(data))
            {
                FishPoint point = new FishPoint();
                point.MovePoint = ScreenPointToRealPoint(tracePoint.nInitX, tracePoint.nInitY, true);
                // Server speed is in hundredths, so 250 becomes 2.5.
                point.MoveSpeed = tracePoint.nSpead * 0.01f;
                points.Add(point);
            }
            return points;
        }

        /// <summary>
        /// 2、3 号位在上方，他们看到的桌面旋转 180 度
        /// </summary>
        public bool IsUpSide
        {
            get { return MyUserInfo.iDeskStation >= 2; }
        }

        /// <summary>
        /// 椅子号 --> 界面上的位置（自己总在下方）
        /// </summary>
        public int GetFishPlayerDirection(int chair)
        {
            // For a top seat, chairs rotate by two: 2 maps to 0, 3 to 1, 0 to 2 and 1 to 3.
            return IsUpSide ? (chair + 2) % 4 : chair;
        }

        /// <summary>
        /// 服务器坐标 --> 坐标系
        /// </summary>
        public Vector3 ScreenPointToRealPoint(short xPoint, short yPoint, bool isIgnore)
        {
            // With half-sizes 568 and 320, server x 720 scales to 568 and becomes 0 once centred
            // below.
            float x = xPoint * ResolutionWidthHalf * 2 / 1440;
            float y = yPoint * ResolutionHeightHalf * 2 / 900;
            // isIgnore set to false skips the top-seat mirror; mirroring in full-size space and
            // then centring equals negating the centred point.
            if (isIgnore && IsUpSide)
            {
                x = ResolutionWidthHalf * 2 - x;
                y = ResolutionHeightHalf * 2 - y;
            }
            // Server (1440, 900) gives (568, 320) for a bottom seat and (-568, -320) for a top
            // seat.
            return new Vector3(x - ResolutionWidthHalf, y - ResolutionHeightHalf, 0);
        }

        /// <summary>
        /// 坐标系 --> 服务器坐标
        /// </summary>
        public void RealPointToScreenPoint(ref float xPoint, ref float yPoint)
        {
            if (IsUpSide)
            {
                // Undoes ScreenPointToRealPoint with its mirror, so local (0, 0) gives server
                // (720, 450) for any seat.
                xPoint = -xPoint;
                yPoint = -yPoint;
            }
            // Local x -568 gives 0 and local x 568 gives 1440.
            xPoint = (xPoint + ResolutionWidthHalf) * 1440 / (ResolutionWidthHalf * 2);
            yPoint = (yPoint + ResolutionHeightHalf) * 900 / (ResolutionHeightHalf * 2);
        }

        public bool IsInScreen(Vector3 pos, int offset)
        {
            // offset widens the field by that many local units on each side; z is not checked.
            return Mathf.Abs(pos.x) <= ResolutionWidthHalf + offset && Mathf.Abs(pos.y) <= ResolutionHeightHalf + offset;
        }

        public void DestroyGameObject(GameObject go)
        {
            Destroy(go);
        }
    }
}
