/*
 * Receives the room server's game messages, parses each one by its assistant ID into a structure,
 * and hands it to GameUIManager or FishManager, which do the visible work. It also holds the
 * shared state those classes read: the game state, the fish configuration and the half-size of the
 * play area. Players in seats 2 and 3 see the pond turned by 180 degrees. The seat, angle and
 * coordinate helpers therefore flip chair IDs, angles and points between the server's 1440×900
 * frame and the local one. Shooting only works after the station and fish-config messages arrive,
 * because Shot refuses in the Init state and reads ConfigData's bullet cap.
 */
using System.Collections.Generic;
using UnityEngine;

namespace _205
{
    /// <summary>
    /// 游戏消息：服务器的消息解开后交给 GameUIManager 和 FishManager，玩家的操作发往服务器（主 ID 2000180）
    /// </summary>
    public class GameManager : GameBase
    {
        public static GameManager Instance;

        /// <summary>
        /// Starts as Init, and GameUIManager refuses to shoot in that state. The station message
        /// replaces it. The scene-switch wave sets it to Jiesuan and then to ChangeSceneOverState.
        /// </summary>
        public GameState CurrentGameState = GameState.GameState_Init;
        /// <summary>
        /// Filled by the fish-config message. It is read for the number of cannon levels, the
        /// on-screen bullet cap and the number of fish kinds in the settlement.
        /// </summary>
        public CMD_GM_S_FishConfig ConfigData;

        /// <summary>
        /// Half the play area in local units, so the area spans -568..568 by -320..320. The
        /// coordinate helpers and the water wave both scale with these two values.
        /// </summary>
        public float ResolutionWidthHalf = 568;
        public float ResolutionHeightHalf = 320;

        /// <summary>
        /// Sets the static Instance that the other managers read, then runs GameBase's Awake. The
        /// scale set below depends on ResolutionHeightHalf, so changing that field changes the
        /// world size of the whole pond.
        /// </summary>
        new void Awake()
        {
            Instance = this;
            base.Awake();
            // 与 NGUI 的 UIRoot 一样：屏幕高度是 2 个世界单位
            transform.localScale = Vector3.one / ResolutionHeightHalf;
        }

        /// <summary>
        /// Every message whose main ID is not the game base is ignored. For the rest, the assistant
        /// ID picks the structure to parse and its receiver, and an assistant ID with no case
        /// passes through the switch with no effect.
        /// </summary>
        public override void HandleData(_Define.NetMessageHead headStruct, byte[] dataMsg)
        {
            if (headStruct.dwMainID != (uint)GameRoomConfig.NetMsgMain.ASS_GR_GAME_BASE)
            {
                return;
            }
            GameUIManager ui = GameUIManager.Instance;
            FishManager fishManager = FishManager.Instance;
            byte[] listMsg;
            switch ((ASS_GAME_TYPE)headStruct.dwAssistantID)
            {
                case ASS_GAME_TYPE.GM_SUB_S_STATION:
                    CMD_GM_CurrentGameScene scene = DataParse.BytesToStruct<CMD_GM_CurrentGameScene>(dataMsg);
                    // Status 1 means the boss phase, and any other value means the normal
                    // fish-group phase. SetMyPlayerGroup then fills the seat slots, which later
                    // messages reach through GetPlayerGroup.
                    CurrentGameState = scene.btStatus == 1 ? GameState.GameState_Boss : GameState.GameState_FishQun;
                    ui.SetMyPlayerGroup();
                    break;
                case ASS_GAME_TYPE.GM_SUB_S_FISHCONFIG_INFO:
                    ConfigData = DataParse.BytesToStruct<CMD_GM_S_FishConfig>(dataMsg);
                    ui.ShowGunRate();
                    break;
                case ASS_GAME_TYPE.GM_SUB_S_TRAJECTORY_POINT:
                    // This is a header-plus-list message. ReceiveData is given the header struct's
                    // length, its return value is parsed as the header, and listMsg is parsed as
                    // the trailing array of points.
                    CMD_GM_S_FishTrajectory trajectory = DataParse.BytesToStruct<CMD_GM_S_FishTrajectory>(DataParse.ReceiveData(dataMsg, out listMsg, DataParse.GetStructLength<CMD_GM_S_FishTrajectory>()));
                    List<FishPoint> pointList = new List<FishPoint>();
                    foreach (CMD_GM_FishTrajectoryPoint point in DataParse.ByteListToStructList<CMD_GM_FishTrajectoryPoint>(listMsg))
                    {
                        FishPoint fishPoint = new FishPoint();
                        // Each point is converted from server coordinates to the local frame,
                        // mirrored for seats 2 and 3. Its speed is divided by 100, so nSpead 250
                        // gives MoveSpeed 2.5.
                        fishPoint.MovePoint = ScreenPointToRealPoint(point.nInitX, point.nInitY);
                        fishPoint.MoveSpeed = point.nSpead * 0.01f;
                        pointList.Add(fishPoint);
                    }
                    fishManager.CreateFish(trajectory, pointList);
                    break;
                case ASS_GAME_TYPE.GM_SUB_S_SHOOTCANNON:
                    ui.ShootCannon(DataParse.BytesToStruct<CMD_GM_S_ShootCannon>(dataMsg));
                    break;
                case ASS_GAME_TYPE.GM_SUB_S_ANDROID_SHOOT:
                    ui.AndroidShoot(DataParse.BytesToStruct<CMD_GM_S_ANDROID_Shoot>(dataMsg));
                    break;
                case ASS_GAME_TYPE.GM_SUB_S_SHOOT_FISH:
                    // Uses the same header-plus-list layout as the trajectory message, with a list
                    // of CMD_GM_S_ShootFishItem records.
                    CMD_GM_S_ShootFish shootFish = DataParse.BytesToStruct<CMD_GM_S_ShootFish>(DataParse.ReceiveData(dataMsg, out listMsg, DataParse.GetStructLength<CMD_GM_S_ShootFish>()));
                    fishManager.ShootSpecialFish(shootFish, DataParse.ByteListToStructList<CMD_GM_S_ShootFishItem>(listMsg));
                    break;
                case ASS_GAME_TYPE.GM_SUB_S_KILLED_FISHLIST:
                    CMD_GM_S_KilledFishList killedFish = DataParse.BytesToStruct<CMD_GM_S_KilledFishList>(DataParse.ReceiveData(dataMsg, out listMsg, DataParse.GetStructLength<CMD_GM_S_KilledFishList>()));
                    // The chair, bomb fish ID, score and cannon level index are passed separately,
                    // together with an item list of the same type.
                    fishManager.ShootFish(killedFish.btChairID, killedFish.dwBombFishID, killedFish.iFishScore, killedFish.byCannonLevelIndex, DataParse.ByteListToStructList<CMD_GM_S_ShootFishItem>(listMsg));
                    break;
                case ASS_GAME_TYPE.GM_SUB_S_UPDATEMONEY:
                    ui.UpdateMoney(DataParse.BytesToStruct<CMD_GM_S_MoneyUpdate>(dataMsg));
                    break;
                case ASS_GAME_TYPE.GM_SUB_S_SWITCHSCENE:
                    ui.SwitchScene(DataParse.BytesToStruct<CMD_GM_S_SwitchScene>(dataMsg));
                    break;
                case ASS_GAME_TYPE.GM_SUB_S_SELECT_LOCK_FISH_RESULT:
                    ui.LockFishResult(DataParse.BytesToStruct<CMD_GM_S_SelectLockFish_Result>(dataMsg));
                    break;
                case ASS_GAME_TYPE.GM_SUB_S_CANNONTYPE_SWITCH_RESULT:
                    CMD_S_CannonChangedNotify cannonChanged = DataParse.BytesToStruct<CMD_S_CannonChangedNotify>(dataMsg);
                    // The server's cannon type becomes the seat's GunStatus. Shot sends that
                    // value, and CreateBullet gives it to new bullets.
                    ui.GetPlayerGroup(cannonChanged.btChairID).GunStatus = cannonChanged.btCurCannonType;
                    break;
                case ASS_GAME_TYPE.GM_SUB_S_AIGUILLE_SHOOTFINISH:
                    // When that special shot finishes, the seat's GunStatus returns to 0.
                    ui.GetPlayerGroup(DataParse.BytesToStruct<CMD_GM_S_Aiguille_ShootFinish>(dataMsg).btChairID).GunStatus = 0;
                    break;
                case ASS_GAME_TYPE.GM_SUB_S_CATCHFISH_INFO:
                    CMD_GM_S_CatchFishInfo catchFishInfo = DataParse.BytesToStruct<CMD_GM_S_CatchFishInfo>(DataParse.ReceiveData(dataMsg, out listMsg, DataParse.GetStructLength<CMD_GM_S_CatchFishInfo>()));
                    ui.ShowSettlement(catchFishInfo.iWinMoney, DataParse.ByteListToStructList<CMD_GM_S_CatchFishItem>(listMsg));
                    break;
                case ASS_GAME_TYPE.GM_SUB_S_DRUMFISH_DEATH:
                    fishManager.DrumFishDeath(DataParse.BytesToStruct<CMD_GM_S_DrumFish_Death>(dataMsg));
                    break;
                case ASS_GAME_TYPE.GM_SUB_S_BEAT_DRUM:
                    CMD_GM_S_BeatDrum beatDrum = DataParse.BytesToStruct<CMD_GM_S_BeatDrum>(dataMsg);
                    // Drum updates go to the drum of the given chair. The finish message is passed
                    // whole to the same drum's EndHandler.
                    fishManager.GetDrum(beatDrum.nChairID).SyncGold(beatDrum.nFinalScore);
                    break;
                case ASS_GAME_TYPE.GM_SUB_S_BEAT_DRUM_FINISH:
                    CMD_GM_S_BeatDrum_Finish beatDrumFinish = DataParse.BytesToStruct<CMD_GM_S_BeatDrum_Finish>(dataMsg);
                    fishManager.GetDrum(beatDrumFinish.nChairID).EndHandler(beatDrumFinish);
                    break;
                case ASS_GAME_TYPE.GM_SUB_S_DEATH_CROCODILE:
                    fishManager.CrocodileDeath(DataParse.BytesToStruct<CMD_S_Death_Crocodile>(dataMsg));
                    break;
                case ASS_GAME_TYPE.GM_SUB_S_CROCODILE_EAT_FISH:
                    fishManager.CrocodileEatFish(DataParse.BytesToStruct<CMD_S_CrocodileEatFish>(dataMsg));
                    break;
                case ASS_GAME_TYPE.GM_SUB_LUCKYSEAT_PRIZE:
                    // Each prize message creates a new LuckChairControl object under the game UI.
                    // With worldPositionStays set to false, its local transform is kept relative
                    // to that parent.
                    GameObject luckChair = new GameObject("LuckChairControl");
                    luckChair.transform.SetParent(ui.Parent_GameUI, false);
                    luckChair.AddComponent<LuckChairControl>().StartHandler(DataParse.BytesToStruct<CMD_GM_S_LuckySeat_Prize>(dataMsg));
                    break;
                case ASS_GAME_TYPE.GM_SUB_MOSAICGOLD_UPDATE:
                    CMD_GM_S_MosaicGold_Update mosaicGold = DataParse.BytesToStruct<CMD_GM_S_MosaicGold_Update>(dataMsg);
                    Fish fish;
                    // If the fish is no longer in FishList, the update is dropped.
                    if (fishManager.FishList.TryGetValue(mosaicGold.dwFishID, out fish))
                    {
                        fish.SetLabelNumText(mosaicGold.nCurScore);
                    }
                    break;
                case ASS_GAME_TYPE.GM_SUB_MOSAICGOLD_DEATH:
                    fishManager.MosaicGoldDeath(DataParse.BytesToStruct<CMD_GM_S_MosaicGold_Death>(dataMsg));
                    break;
                case ASS_GAME_TYPE.GM_SUB_S_MATCH_RULEINFO:
                    // Stored in a static field of UICompetition, and no UI is refreshed here.
                    UICompetition.CompetitionRuleData = DataParse.BytesToStruct<CMD_GM_S_Match_RuleInfo>(dataMsg);
                    break;
            }
        }

        /// <summary>
        /// Uses Unity's Object.Destroy, which removes the object at the end of the current frame
        /// rather than at once.
        /// </summary>
        public void DestroyGameObject(GameObject go)
        {
            Destroy(go);
        }

        /// <summary>
        /// 上方座位（2、3）的玩家看到的渔场是倒转的
        /// </summary>
        public bool IsReverse
        {
            // Seats 0 and 1 use the server layout as it is. Seats 2 and 3 get every chair, angle
            // and point turned by half a circle.
            get { return MyUserInfo.iDeskStation >= 2; }
        }

        /// <summary>
        /// 椅子号 --> 座位在屏幕上的方位（座位按桌子转一圈排列，倒转时相差两个座位）
        /// </summary>
        public int GetFishPlayerDirection(int chairID)
        {
            // For a player in seat 2, chair 2 maps to slot 0, chair 3 to slot 1, chair 0 to slot 2
            // and chair 1 to slot 3. The player's own seat therefore lands in slot 0 or 1.
            return IsReverse ? (chairID + 2) % 4 : chairID;
        }

        /// <summary>
        /// 炮台角度：服务器 <--> 本机（倒转时相差 180 度）
        /// </summary>
        public float ChangeAngle(float angle)
        {
            // With the half turn, 90 becomes 270 and 270 becomes 90. Inputs from -180 upward keep
            // the sum non-negative, so the result stays from 0 up to 360.
            return IsReverse ? (angle + 180) % 360 : angle;
        }

        /// <summary>
        /// 服务器坐标（1440×900）--> 坐标系
        /// </summary>
        public Vector3 ScreenPointToRealPoint(float xPoint, float yPoint)
        {
            // Linear map from 0..1440 to -568..568: x 0 gives -568, 720 gives 0 and 1440 gives
            // 568, and y 0..900 maps to -320..320 the same way. For reversed seats the point is
            // then mirrored through the origin.
            xPoint = xPoint * ResolutionWidthHalf / 720 - ResolutionWidthHalf;
            yPoint = yPoint * ResolutionHeightHalf / 450 - ResolutionHeightHalf;
            return IsReverse ? new Vector3(-xPoint, -yPoint, 0) : new Vector3(xPoint, yPoint, 0);
        }

        /// <summary>
        /// 坐标系 --> 服务器坐标（1440×900）
        /// </summary>
        public void RealPointToScreenPoint(ref float xPoint, ref float yPoint)
        {
            // Inverse of ScreenPointToRealPoint, so the mirror is undone first and the scaling
            // second. For example, local 568 becomes (568+568)×720/568 = 1440.
            if (IsReverse)
            {
                xPoint = -xPoint;
                yPoint = -yPoint;
            }
            xPoint = (xPoint + ResolutionWidthHalf) * 720 / ResolutionWidthHalf;
            yPoint = (yPoint + ResolutionHeightHalf) * 450 / ResolutionHeightHalf;
        }
    }
}
