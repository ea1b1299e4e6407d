/*
 * Receives this game's messages and passes them to GameUIManager.Instance, ignoring any message
 * whose main id is not the game-base id. Each assistant id is read into its struct and handed to
 * one UI method, so this class keeps no game state of its own. Seat changes are passed to the base
 * class's KeepUserSit and KeepUserLeft.
 */
namespace _302
{
    /// <summary>
    /// 游戏消息的接收：按副消息号解出本游戏的结构体，交给 GameUIManager 显示
    /// </summary>
    public class GameManager : GameBase
    {
        /// <summary>
        /// Set in Awake, so it is null until this component has woken.
        /// </summary>
        public static GameManager Instance;

        void Awake()
        {
            Instance = this;
            base.Awake();
        }

        public override void Action_UserSit(SUserBaseInfo userInfo)
        {
            KeepUserSit(userInfo);
        }

        public override void Action_UserLeft(SUserBaseInfo userInfo)
        {
            KeepUserLeft(userInfo);
        }

        public override void HandleData(_Define.NetMessageHead headStruct, byte[] dataMsg)
        {
            if (headStruct.dwMainID != (uint)GameRoomConfig.NetMsgMain.ASS_GR_GAME_BASE)
            {
                return;
            }
            GameUIManager ui = GameUIManager.Instance;
            switch ((ASS_GAME_MSG_TYPE)headStruct.dwAssistantID)
            {
                case ASS_GAME_MSG_TYPE.GM_SUB_GAMESTATION:
                    ui.SetStation(DataParse.BytesToStruct<CMD_GM_Station_Base>(dataMsg));
                    break;
                case ASS_GAME_MSG_TYPE.GM_SUB_STATE_NOTE:
                    ui.StartNote(DataParse.BytesToStruct<CMD_GM_State_Note>(dataMsg));
                    break;
                case ASS_GAME_MSG_TYPE.GM_SUB_PLAYER_NOTE:
                // A player's bet and a repeat of the previous bets share one result struct and one
                // handler.
                case ASS_GAME_MSG_TYPE.GM_SUB_CONTINUE_PRE_NOTE:
                    ui.NoteResult(DataParse.BytesToStruct<CMD_GM_PlayerNoteResult>(dataMsg));
                    break;
                case ASS_GAME_MSG_TYPE.GM_SUB_STATE_OPENPRISE:
                    ui.OpenPrize(DataParse.BytesToStruct<CMD_GM_State_Open>(dataMsg));
                    break;
                case ASS_GAME_MSG_TYPE.GM_SUB_STATE_SETTLEMENT:
                    ui.Settlement(DataParse.BytesToStruct<CMD_GM_Settlement>(dataMsg));
                    break;
                case ASS_GAME_MSG_TYPE.GM_SUB_STATION_STATISTICS:
                    // Only the prize counts of the statistics struct reach the UI.
                    ui.SetStatistics(DataParse.BytesToStruct<CMD_GM_Station_Statistics>(dataMsg).m_PrizesCount);
                    break;
                case ASS_GAME_MSG_TYPE.SUB_GM_POOLDATA_FRESH:
                    ui.PoolDataRefresh(DataParse.BytesToStruct<CMD_GR_PoolData_Fresh>(dataMsg).iPoolMoney);
                    break;
                case ASS_GAME_MSG_TYPE.SUB_GM_POOL_DISTRIBUTE:
                    // The payload is a list of payouts; each one's user id is looked up as a user
                    // item before the UI shows the amount won from the pool.
                    foreach (CMD_GR_PoolData_Distrubute distrubute in DataParse.ByteListToStructList<CMD_GR_PoolData_Distrubute>(dataMsg))
                    {
                        ui.PoolDataDistrubute(GetUserItemInfoById((int)distrubute.uUserId), distrubute.uPoolMoney);
                    }
                    break;
                case ASS_GAME_MSG_TYPE.SUB_GM_POOL_CONFIG:
                    CMD_GR_PoolConfig config = DataParse.BytesToStruct<CMD_GR_PoolConfig>(dataMsg);
                    ui.PoolConfig(config.CardTypePro, config.iFetchPercent);
                    break;
                case ASS_GAME_MSG_TYPE.SUB_GM_POOL_RECORD:
                    // The record payload is read as a list of entries and passed on whole.
                    ui.PoolRecord(DataParse.ByteListToStructList<SUB_GM_PoolRecord>(dataMsg));
                    break;
            }
        }
    }
}
