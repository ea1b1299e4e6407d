/*
 * Decodes the server's game messages, forwards each to GameUIManager.Instance, and keeps the table
 * state and the fish config. HandleData accepts only main ID 2000180 and parses the payload by
 * assistant ID. Some messages are a fixed header followed by a list, and it splits these before
 * parsing. Server coordinates live in a 1440×900 space. ScreenPointToRealPoint turns them into
 * centred UI positions, mirrored for seats 2 and 3, and RealPointToScreenPoint undoes that. Shots
 * and cannon labels read ConfigData, so they rely on the config message having been handled first.
 */
using System.Collections.Generic;
using UnityEngine;

namespace _201
{
    /// <summary>
    /// The game's message receiver: decodes the server's messages and hands them to the UI. The
    /// server works in 1440×900 screen points; the game's UI is ResolutionWidth×ResolutionHeigth
    /// around its centre, turned half a circle for the seats of the upper side.
    /// </summary>
    public class GameManager : GameBase
    {
        /// <summary>
        /// Set in Awake; GameUIManager and UIPlayerGroup reach this component through it.
        /// </summary>
        public static GameManager Instance;

        /// <summary>
        /// Set from the scene message and forced to GameState_Jiesuan on a scene switch.
        /// GameUIManager.Shoot refuses to fire while it is Jiesuan, and SwitchSceneEnd sets it to
        /// GameState_FishQun.
        /// </summary>
        [HideInInspector]
        public GameState CurrentGameState = GameState.GameState_Init;

        /// <summary>
        /// Filled by the fish-config message. Its cannon lists are indexed by gun level, and
        /// fishTypeBaseMul by fish kind minus one.
        /// </summary>
        [HideInInspector]
        public CMD_GM_S_FishConfig ConfigData;

        /// <summary>
        /// The UI design size that the server's 1440×900 coordinates are scaled into.
        /// </summary>
        public float ResolutionWidth = 1136;
        public float ResolutionHeigth = 640;

        /// <summary>
        /// With a height of 640 the root scale is 2/640 = 0.003125, so a UI point 320 units above
        /// the centre lands 1 world unit above it.
        /// </summary>
        new void Awake()
        {
            Instance = this;
            base.Awake();
            // NGUI's UIRoot: the UI is 2 world units high.
            transform.localScale = Vector3.one * (2f / ResolutionHeigth);
        }

        /// <summary>
        /// 本玩家坐在上方，画面转半圈
        /// </summary>
        public bool IsUpView
        {
            // Seats 2 and 3 are the upper side, so those players see the table turned 180 degrees
            // and their own seat at the bottom.
            get { return MyUserInfo.iDeskStation >= 2; }
        }

        /// <summary>
        /// Maps a server chair to a screen direction. In the upper view chairs shift by two, e.g.
        /// chair 2 → 0 (bottom left) and chair 0 → 2 (top right); otherwise chair and direction are
        /// equal.
        /// </summary>
        public int GetFishPlayerDirection(int chairID)
        {
            return IsUpView ? (chairID + 2) % 4 : chairID;
        }

        /// <summary>
        /// Scales from 1440×900 into the UI size, mirrors both axes for the upper view, then moves
        /// the origin to the centre. At 1136×640, server (720, 450) → (568, 320) → (0, 0). Server
        /// (0, 0) gives (-568, -320) normally, or (568, 320) in the upper view.
        /// </summary>
        public Vector3 ScreenPointToRealPoint(float xPoint, float yPoint)
        {
            xPoint *= ResolutionWidth / 1440;
            yPoint *= ResolutionHeigth / 900;
            if (IsUpView)
            {
                xPoint = ResolutionWidth - xPoint;
                yPoint = ResolutionHeigth - yPoint;
            }
            return new Vector3(xPoint - ResolutionWidth / 2, yPoint - ResolutionHeigth / 2, 0);
        }

        /// <summary>
        /// Inverse of ScreenPointToRealPoint: shift to a corner origin, undo the mirror, then scale
        /// back to 1440×900. At 1136×640, (-568, -320) becomes (0, 0) normally, or (1440, 900) in
        /// the upper view.
        /// </summary>
        public void RealPointToScreenPoint(ref float xPoint, ref float yPoint)
        {
            xPoint += ResolutionWidth / 2;
            yPoint += ResolutionHeigth / 2;
            if (IsUpView)
            {
                xPoint = ResolutionWidth - xPoint;
                yPoint = ResolutionHeigth - yPoint;
            }
            xPoint *= 1440 / ResolutionWidth;
            yPoint *= 900 / ResolutionHeigth;
        }

        public void DestroyGameObject(GameObject go)
        {
            Destroy(go);
        }

        /// <summary>
        /// 房间里的玩家：坐下的进列表并显示在座位上，离开的从列表和座位上去掉
        /// </summary>
        public override void Action_UserSit(SUserBaseInfo userInfo)
        {
            // Only chairs 0–3 have a seat display; other chairs are ignored and are not even added
            // to the user list.
            if (userInfo.iDeskStation >= 4)
            {
                return;
            }
            KeepUserSit(userInfo);
            GameUIManager.Instance.ShowUser(userInfo);
        }

        public override void Action_UserLeft(SUserBaseInfo userInfo)
        {
            // Unlike sitting, the user is removed from the list whatever the chair; only the seat
            // display is limited to chairs 0–3.
            KeepUserLeft(userInfo);
            if (userInfo.iDeskStation < 4)
            {
                GameUIManager.Instance.HideUser(userInfo.iDeskStation);
            }
        }

        public override void HandleData(_Define.NetMessageHead headStruct, byte[] dataMsg)
        {
            // Every request GameUIManager sends back uses this same main ID.
            if (headStruct.dwMainID != 2000180)
            {
                return;
            }
            GameUIManager ui = GameUIManager.Instance;
            // Assistant IDs without a case fall through with no effect.
            switch ((ASS_GAME_TYPE)headStruct.dwAssistantID)
            {
                case ASS_GAME_TYPE.GM_SUB_S_STATION:
                    CMD_GM_CurrentGameScene scene = DataParse.BytesToStruct<CMD_GM_CurrentGameScene>(dataMsg);
                    // InitScene also fixes MyPlayerGroup, which shooting, locking and gun
                    // switching use.
                    CurrentGameState = (GameState)scene.btStatus;
                    ui.InitScene(scene.btCureSeaSceneKind);
                    break;
                case ASS_GAME_TYPE.GM_SUB_S_FISHCONFIG_INFO:
                    ConfigData = DataParse.BytesToStruct<CMD_GM_S_FishConfig>(dataMsg);
                    ui.ShowGuns();
                    break;
                case ASS_GAME_TYPE.GM_SUB_S_SHOOTCANNON:
                    CMD_GM_S_ShootCannon shoot = DataParse.BytesToStruct<CMD_GM_S_ShootCannon>(dataMsg);
                    // This player's own shots are drawn when fired in GameUIManager.Shoot, so the
                    // server's echo of them is skipped to avoid a second bullet.
                    if (shoot.wChairID != MyUserInfo.iDeskStation)
                    {
                        ui.ShootBullet(shoot.wChairID, shoot.fAngle, shoot.byCannonLevelIndex, shoot.dwBulletID, false, 0);
                    }
                    break;
                case ASS_GAME_TYPE.GM_SUB_S_ANDROID_SHOOT:
                    CMD_GM_S_ANDROID_Shoot robot = DataParse.BytesToStruct<CMD_GM_S_ANDROID_Shoot>(dataMsg);
                    // Robot shots are drawn for every chair; btProcUserChairID is stored on the
                    // seat as the player who reports hits for the robot.
                    ui.ShootBullet(robot.btRobotChairID, robot.fAngle, robot.btCannonLevelIndex, robot.dwBulletID, true, robot.btProcUserChairID);
                    break;
                case ASS_GAME_TYPE.GM_SUB_S_SHOOT_FISH:
                    // The payload is a CMD_GM_S_ShootFish header followed by extra caught fish.
                    // ReceiveData splits off the header's bytes and hands the remainder back
                    // through dataMsg, which is then parsed as the item list.
                    CMD_GM_S_ShootFish catchFish = DataParse.BytesToStruct<CMD_GM_S_ShootFish>(DataParse.ReceiveData(dataMsg, out dataMsg, DataParse.GetStructLength<CMD_GM_S_ShootFish>()));
                    ui.CatchFish(catchFish, DataParse.ByteListToStructList<CMD_GM_S_ShootFishItem>(dataMsg));
                    break;
                case ASS_GAME_TYPE.GM_SUB_S_UPDATEMONEY:
                    CMD_GM_S_MoneyUpdate money = DataParse.BytesToStruct<CMD_GM_S_MoneyUpdate>(dataMsg);
                    ui.UpdateMoney(money.wChairID, money.iMoney);
                    break;
                case ASS_GAME_TYPE.GM_SUB_S_SWITCHSCENE:
                    CMD_GM_S_SwitchScene switchScene = DataParse.BytesToStruct<CMD_GM_S_SwitchScene>(dataMsg);
                    // Jiesuan blocks firing until SwitchSceneEnd runs after the wave animation.
                    CurrentGameState = GameState.GameState_Jiesuan;
                    ui.SwitchScene(switchScene.CureSeaSceneKind);
                    break;
                case ASS_GAME_TYPE.GM_SUB_S_TRAJECTORY_POINT:
                    // Same header-plus-list layout: the trajectory header, then its points.
                    CMD_GM_S_FishTrajectory trace = DataParse.BytesToStruct<CMD_GM_S_FishTrajectory>(DataParse.ReceiveData(dataMsg, out dataMsg, DataParse.GetStructLength<CMD_GM_S_FishTrajectory>()));
                    ui.CreateFish(trace, GetFishPoints(dataMsg), ui.Parent_Fish);
                    break;
                case ASS_GAME_TYPE.GM_SUB_C_SELECT_LOCK_FISH_RESULT:
                    CMD_GM_S_SelectLockFish_Result lockFish = DataParse.BytesToStruct<CMD_GM_S_SelectLockFish_Result>(dataMsg);
                    // Any non-zero btLock locks; zero unlocks.
                    ui.LockFish(lockFish.wChairID, lockFish.dwFishID, lockFish.btLock != 0);
                    break;
                case ASS_GAME_TYPE.GM_SUB_S_SPECIAL_TRAJECTORY_1:
                    CMD_GM_S_SpecialFishTrajectory1 line = DataParse.BytesToStruct<CMD_GM_S_SpecialFishTrajectory1>(DataParse.ReceiveData(dataMsg, out dataMsg, DataParse.GetStructLength<CMD_GM_S_SpecialFishTrajectory1>()));
                    // The line formation carries a point list; the circle formation below carries
                    // none.
                    ui.CreateFishLine(line, GetFishPoints(dataMsg));
                    break;
                case ASS_GAME_TYPE.GM_SUB_S_SPECIAL_TRAJECTORY_2:
                    ui.CreateFishCircle(DataParse.BytesToStruct<CMD_GM_S_SpecialFishTrajectory2>(dataMsg));
                    break;
                case ASS_GAME_TYPE.GM_SUB_S_ENERGY_GRAVITY_CANNON:
                    CMD_GM_S_EnergyGravityCannon energy = DataParse.BytesToStruct<CMD_GM_S_EnergyGravityCannon>(dataMsg);
                    // Only the flag is stored here; bullets that seat fires afterwards pick it up
                    // in SpawnBullet.
                    ui.GetPlayerGroup(energy.wChairID).PowerFlag = energy.btFlag;
                    break;
            }
        }

        /// <summary>
        /// The trajectory points that follow a trace; the speed travels in hundredths.
        /// </summary>
        private List<FishPoint> GetFishPoints(byte[] points)
        {
            // Positions are converted into centred UI space here, so CreateFish and CreateFishLine
            // work in UI units. Speed is scaled, e.g. nSpead 250 gives MoveSpeed 2.5. StopTime
            // keeps its default of 0.
            List<FishPoint> list = new List<FishPoint>();
            foreach (CMD_GM_FishTrajectoryPoint point in DataParse.ByteListToStructList<CMD_GM_FishTrajectoryPoint>(points))
            {
                FishPoint fishPoint = new FishPoint();
                fishPoint.MovePoint = ScreenPointToRealPoint(point.nInitX, point.nInitY);
                fishPoint.MoveSpeed = point.nSpead * 0.01f;
                list.Add(fishPoint);
            }
            return list;
        }
    }
}
