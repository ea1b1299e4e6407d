/*
 * Decodes game messages from the server and hands each one to GameUIManager. Also converts
 * coordinates and angles between the server's 1440×900 space and the local one. HandleData drops
 * anything outside the game main ID and then switches on the assistant ID. Messages with a
 * trailing list go through DataParse.ReceiveData, which is given the head struct's length and
 * returns the remaining bytes in listMsg. The configuration message fills both FishConfig and
 * ConfigData before the UI gets it. Every conversion flips the field when the local player sits in
 * chair 2 or 3.
 */
using System.Collections.Generic;
using UnityEngine;

namespace _206
{
    /// <summary>
    /// 游戏消息：服务器的消息解开后交给 GameUIManager，玩家的操作发往服务器（主 ID 2000180）
    /// </summary>
    public class GameManager : GameBase
    {
        public static GameManager Instance;

        public GameState CurrentGameState = GameState.GameState_Init;
        /// <summary>
        /// 服务器发来的配置（炮台倍数、屏幕内子弹数）
        /// </summary>
        public CMD_GM_S_FishConfig FishConfig;
        /// <summary>
        /// 每种鱼的倍数和宽度，按鱼类型-1 存放（206 的配置消息里没有鱼的宽度）
        /// </summary>
        public FishConfigData ConfigData = new FishConfigData();

        public float ResolutionWidth = 1136;
        public float ResolutionHeigth = 640;

        /// <summary>
        /// The new keyword hides GameBase.Awake, so base.Awake is called explicitly to keep its
        /// setup running.
        /// </summary>
        new void Awake()
        {
            Instance = this;
            base.Awake();
            // 与 NGUI 的 UIRoot 一样：屏幕高度是 2 个世界单位
            transform.localScale = Vector3.one * (2f / ResolutionHeigth);
        }

        public override void HandleData(_Define.NetMessageHead headStruct, byte[] dataMsg)
        {
            // Messages with any other main ID return here without any effect.
            if (headStruct.dwMainID != (uint)GameRoomConfig.NetMsgMain.ASS_GR_GAME_BASE)
            {
                return;
            }
            GameUIManager ui = GameUIManager.Instance;
            byte[] listMsg;
            switch ((ASS_GAME_TYPE)headStruct.dwAssistantID)
            {
                case ASS_GAME_TYPE.GM_SUB_S_STATION:
                    CMD_GM_CurrentGameScene scene = DataParse.BytesToStruct<CMD_GM_CurrentGameScene>(dataMsg);
                    // A status of 1 selects the boss state; any other value selects the fish-group
                    // state. The local seat is chosen here, so MyUserInfo must already hold this
                    // client's desk station.
                    CurrentGameState = scene.btStatus == 1 ? GameState.GameState_Boss : GameState.GameState_FishQun;
                    ui.SetMyPlayerGroup();
                    break;
                case ASS_GAME_TYPE.GM_SUB_S_FISHCONFIG_INFO:
                    FishConfig = DataParse.BytesToStruct<CMD_GM_S_FishConfig>(dataMsg);
                    // The array is rebuilt with one entry per received item, so its length always
                    // follows the latest configuration. iMul is cast to short to fit
                    // nBaseMultiple.
                    ConfigData.fishTypeBaseMul = new global::CMD_GM_FishConfigItem[FishConfig.fishTypeBaseMul.Length];
                    for (int i = 0; i < FishConfig.fishTypeBaseMul.Length; i++)
                    {
                        ConfigData.fishTypeBaseMul[i].btFishKind = FishConfig.fishTypeBaseMul[i].btKind;
                        ConfigData.fishTypeBaseMul[i].nBaseMultiple = (short)FishConfig.fishTypeBaseMul[i].iMul;
                    }
                    ui.SetFishConfig(FishConfig);
                    break;
                case ASS_GAME_TYPE.GM_SUB_S_TRAJECTORY_POINT:
                    // The head struct comes from the front of the payload, and the trailing bytes
                    // in listMsg are read as trajectory points.
                    CMD_GM_S_FishTrajectory trajectory = DataParse.BytesToStruct<CMD_GM_S_FishTrajectory>(DataParse.ReceiveData(dataMsg, out listMsg, DataParse.GetStructLength<CMD_GM_S_FishTrajectory>()));
                    ui.CreateFish(trajectory, GetFishPoints(listMsg), ui.Parent_Fish);
                    break;
                case ASS_GAME_TYPE.GM_SUB_S_SPECIAL_TRAJECTORY_O:
                    CMD_GM_S_SpecialFishTrajectory_O line = DataParse.BytesToStruct<CMD_GM_S_SpecialFishTrajectory_O>(DataParse.ReceiveData(dataMsg, out listMsg, DataParse.GetStructLength<CMD_GM_S_SpecialFishTrajectory_O>()));
                    ui.CreateFishLine(line, GetFishPoints(listMsg));
                    break;
                case ASS_GAME_TYPE.GM_SUB_S_SPECIAL_TRAJECTORY_T:
                    ui.CreateFishCircle(DataParse.BytesToStruct<CMD_GM_S_SpecialFishTrajectory_T>(dataMsg));
                    break;
                case ASS_GAME_TYPE.GM_SUB_S_ENERGY_GRAVITY_CANNON:
                    CMD_GM_S_EnergyGravityCannon energy = DataParse.BytesToStruct<CMD_GM_S_EnergyGravityCannon>(dataMsg);
                    // Only the flag is stored on the seat. CreateBullet later passes the seat's
                    // PowerFlag to every new bullet.
                    ui.GetPlayerGroup(energy.wChairID).PowerFlag = energy.btFlag;
                    break;
                case ASS_GAME_TYPE.GM_SUB_S_KILLED_FISHLIST:
                    CMD_GM_S_KilledFishList killed = DataParse.BytesToStruct<CMD_GM_S_KilledFishList>(DataParse.ReceiveData(dataMsg, out listMsg, DataParse.GetStructLength<CMD_GM_S_KilledFishList>()));
                    // The kill list, chest-ball blast, swan hit and single hit all end in
                    // ShootFish, each with its own head struct.
                    ui.ShootFish(killed.btChairID, killed.dwBulletID, killed.dwBombFishID, killed.iFishScore, killed.byCannonLevelIndex, DataParse.ByteListToStructList<CMD_GM_S_ShootFishItem>(listMsg));
                    break;
                case ASS_GAME_TYPE.GM_SUB_S_DHND_CATCHFISH:
                    CMD_GM_S_DHND_DO_Catch_Fish dhnd = DataParse.BytesToStruct<CMD_GM_S_DHND_DO_Catch_Fish>(DataParse.ReceiveData(dataMsg, out listMsg, DataParse.GetStructLength<CMD_GM_S_DHND_DO_Catch_Fish>()));
                    ui.DHNDCatchFish(dhnd, DataParse.ByteListToStructList<CMD_GM_DHND_CatchFishInfoItem>(listMsg));
                    break;
                case ASS_GAME_TYPE.GM_SUB_S_CHESTBALL_BLAST:
                    CMD_GM_S_ChestBall_Blast blast = DataParse.BytesToStruct<CMD_GM_S_ChestBall_Blast>(DataParse.ReceiveData(dataMsg, out listMsg, DataParse.GetStructLength<CMD_GM_S_ChestBall_Blast>()));
                    // A blast has no bullet, so bullet ID 0 is passed.
                    ui.ShootFish(blast.wChairID, 0, blast.dwFishID, blast.iFishScore, blast.byCannonLevelIndex, DataParse.ByteListToStructList<CMD_GM_S_ShootFishItem>(listMsg));
                    break;
                case ASS_GAME_TYPE.GM_SUB_S_SWAN_SHOOTED:
                    CMD_GM_S_Swan_Shooted swan = DataParse.BytesToStruct<CMD_GM_S_Swan_Shooted>(dataMsg);
                    // A swan hit carries no extra fish, so an empty list leaves ShootFish's loop
                    // with nothing to catch.
                    ui.ShootFish(swan.wChairID, swan.dwBulletID, swan.dwFishID, swan.iFishScore, swan.byCannonLevelIndex, new List<CMD_GM_S_ShootFishItem>());
                    break;
                case ASS_GAME_TYPE.GM_SUB_S_SHOOTCANNON:
                    ui.ShootCannon(DataParse.BytesToStruct<CMD_GM_S_ShootCannon>(dataMsg));
                    break;
                case ASS_GAME_TYPE.GM_SUB_S_ANDROID_SHOOT:
                    ui.AndroidShoot(DataParse.BytesToStruct<CMD_GM_S_ANDROID_Shoot>(dataMsg));
                    break;
                case ASS_GAME_TYPE.GM_SUB_S_SHOOT_FISH:
                    CMD_GM_S_ShootFish shootFish = DataParse.BytesToStruct<CMD_GM_S_ShootFish>(DataParse.ReceiveData(dataMsg, out listMsg, DataParse.GetStructLength<CMD_GM_S_ShootFish>()));
                    ui.ShootFish(shootFish.wChairID, shootFish.dwBulletID, shootFish.dwFishID, shootFish.iFishScore, shootFish.byCannonLevelIndex, DataParse.ByteListToStructList<CMD_GM_S_ShootFishItem>(listMsg));
                    break;
                case ASS_GAME_TYPE.GM_SUB_S_UPDATEMONEY:
                    ui.UpdateMoney(DataParse.BytesToStruct<CMD_GM_S_MoneyUpdate>(dataMsg));
                    break;
                case ASS_GAME_TYPE.GM_SUB_S_SWITCHSCENE:
                    ui.SwitchScene(DataParse.BytesToStruct<CMD_GM_S_SwitchScene>(dataMsg));
                    break;
                // This is the server's answer to the request that Send_LockFish sends.
                case ASS_GAME_TYPE.GM_SUB_C_SELECT_LOCK_FISH_RESULT:
                    ui.LockFishResult(DataParse.BytesToStruct<CMD_GM_S_SelectLockFish_Result>(dataMsg));
                    break;
            }
        }

        /// <summary>
        /// 消息后面的轨迹点（服务器坐标，速度以 0.01 为单位）
        /// </summary>
        List<FishPoint> GetFishPoints(byte[] listMsg)
        {
            // Each point is mapped into local coordinates. A speed of 250 becomes 2.5.
            List<FishPoint> pointList = new List<FishPoint>();
            foreach (CMD_GM_FishTrajectoryPoint point in DataParse.ByteListToStructList<CMD_GM_FishTrajectoryPoint>(listMsg))
            {
                FishPoint fishPoint = new FishPoint();
                fishPoint.MovePoint = ScreenPointToRealPoint(point.nInitX, point.nInitY);
                fishPoint.MoveSpeed = point.nSpead * 0.01f;
                pointList.Add(fishPoint);
            }
            return pointList;
        }

        /// <summary>
        /// 上方座位（2、3）的玩家看到的渔场是倒转的
        /// </summary>
        public bool IsReverse
        {
            get { return MyUserInfo.iDeskStation >= 2; }
        }

        /// <summary>
        /// 椅子号 --> 座位在屏幕上的方位
        /// </summary>
        public int GetFishPlayerDirection(int chairID)
        {
            // Example when reversed: chair 2 maps to direction 0, chair 3 to 1 and chair 0 to 2.
            // The local player's own seat therefore always lands at direction 0 or 1.
            return IsReverse ? (chairID + 2) % 4 : chairID;
        }

        /// <summary>
        /// 炮台角度：服务器 <--> 本机（倒转时相差 180 度）
        /// </summary>
        public float ChangeAngle(float angle)
        {
            // Example when reversed: 90 becomes 270 and 300 becomes 120. For angles from 0 up to
            // 360, applying it twice returns the same angle, so one call serves both directions.
            return IsReverse ? (angle + 180) % 360 : angle;
        }

        /// <summary>
        /// 服务器坐标（1440×900）--> 坐标系
        /// </summary>
        public Vector3 ScreenPointToRealPoint(float xPoint, float yPoint)
        {
            // Example with the defaults: server (1440, 900) scales to (1136, 640), and centring
            // then gives (568, 320). When reversed, it is first flipped to (0, 0) and centring
            // then gives (-568, -320).
            xPoint *= ResolutionWidth / 1440;
            yPoint *= ResolutionHeigth / 900;
            if (IsReverse)
            {
                xPoint = ResolutionWidth - xPoint;
                yPoint = ResolutionHeigth - yPoint;
            }
            return new Vector3(xPoint - ResolutionWidth / 2, yPoint - ResolutionHeigth / 2, 0);
        }

        /// <summary>
        /// 坐标系 --> 服务器坐标（1440×900）
        /// </summary>
        public void RealPointToScreenPoint(ref float xPoint, ref float yPoint)
        {
            // The steps of ScreenPointToRealPoint run in reverse order: undo the centring, undo
            // the flip, then rescale. Local (0, 0) maps to server (720, 450) whether or not the
            // view is reversed.
            xPoint = xPoint + ResolutionWidth / 2;
            yPoint = yPoint + ResolutionHeigth / 2;
            if (IsReverse)
            {
                xPoint = ResolutionWidth - xPoint;
                yPoint = ResolutionHeigth - yPoint;
            }
            xPoint = xPoint * (1440 / ResolutionWidth);
            yPoint = yPoint * (900 / ResolutionHeigth);
        }
    }

    /// <summary>
    /// 鱼的配置：大厅的捕鱼配置项（倍数、宽度、高度），按鱼类型-1 存放
    /// </summary>
    public class FishConfigData
    {
        /// <summary>
        /// Starts as an empty array, so code that reads it before the configuration message arrives
        /// sees zero entries rather than null.
        /// </summary>
        public global::CMD_GM_FishConfigItem[] fishTypeBaseMul = new global::CMD_GM_FishConfigItem[0];
    }
}
