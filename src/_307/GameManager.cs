/*
 * Receives this game's game-base network messages, parses each payload into its struct according
 * to the assistant ID, and calls GameUIManager. Station messages first pass the seat, state, tick
 * and banker to SetStation, then parse the same bytes again as the struct for the current state to
 * restore self notes, chips and results. State switches are dispatched by iState in the same way.
 * Seat events only update the base user list, which GetUserByStation reads.
 */
using System.Collections.Generic;

namespace _307
{
    /// <summary>
    /// 游戏消息的接收：按副消息号解出本游戏的结构体，交给 GameUIManager 显示
    /// </summary>
    public class GameManager : GameBase
    {
        public static GameManager Instance;

        void Awake()
        {
            Instance = this;
            base.Awake();
        }

        /// <summary>
        /// 房间内坐在该座位的玩家，没有时为 null
        /// </summary>
        public SUserBaseInfo GetUserByStation(int station)
        {
            // Scans the base user list in order, and the first user at that seat wins.
            foreach (SUserBaseInfo user in UserBaseInfo)
            {
                if (user.iDeskStation == station)
                {
                    return user;
                }
            }
            return null;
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
                case ASS_GAME_MSG_TYPE.GM_SUB_STATION:
                    CMD_GM_Station_Base head = DataParse.BytesToStruct<CMD_GM_Station_Base>(dataMsg);
                    // SetStation gets the head fields one by one, before any state-specific parse.
                    ui.SetStation(head.bStation, head.bDeskStation, head.iLeftTick, head.iNtStation);
                    switch ((GAME_STATE)head.bStation)
                    {
                        case GAME_STATE.ENUM_GAMESTATE_NOTE:
                            CMD_GM_Station_Note note = DataParse.BytesToStruct<CMD_GM_Station_Note>(dataMsg);
                            ui.SetTable(note.SelfAreaNotes, note.Chip, note.ResultList, note.ResultCount);
                            break;
                        case GAME_STATE.ENUM_GAMESTATE_OPENPRIZE:
                            CMD_GM_Station_Open open = DataParse.BytesToStruct<CMD_GM_Station_Open>(dataMsg);
                            ui.SetTable(open.SelfAreaNotes, open.Chip, open.ResultList, open.ResultCount);
                            break;
                        case GAME_STATE.ENUM_GAMESTATE_SETTLEMENT:
                            CMD_GM_Station_Settlement settlement = DataParse.BytesToStruct<CMD_GM_Station_Settlement>(dataMsg);
                            ui.SetTable(settlement.SelfAreaNotes, settlement.Chip, settlement.ResultList, settlement.ResultCount);
                            break;
                        case GAME_STATE.ENUM_GAMESTATE_NEXT:
                            CMD_GM_Station_Next next = DataParse.BytesToStruct<CMD_GM_Station_Next>(dataMsg);
                            // The wait-next state has no self notes, so an array of eight zeros is
                            // passed in their place.
                            ui.SetTable(new long[8], next.Chip, next.ResultList, next.ResultCount);
                            break;
                    }
                    break;
                case ASS_GAME_MSG_TYPE.GM_SUB_STATE_SWITCH:
                    CMD_GM_StateSwitch state = DataParse.BytesToStruct<CMD_GM_StateSwitch>(dataMsg);
                    switch ((GAME_STATE)state.iState)
                    {
                        case GAME_STATE.ENUM_GAMESTATE_NOTE:
                            CMD_GM_StateSwitch_Note switchNote = DataParse.BytesToStruct<CMD_GM_StateSwitch_Note>(dataMsg);
                            // Only the state and tick are used from the note switch.
                            ui.StartNote(switchNote.iState, switchNote.Tick);
                            break;
                        case GAME_STATE.ENUM_GAMESTATE_OPENPRIZE:
                            ui.OpenPrize(DataParse.BytesToStruct<CMD_GM_StateSwitch_Open>(dataMsg));
                            break;
                        // Settlement and any other state only change the state and the countdown.
                        default:
                            ui.SetState(state.iState, state.Tick);
                            break;
                    }
                    break;
                case ASS_GAME_MSG_TYPE.GM_SUB_NOTE:
                    CMD_GM_CurNoteData curNote = DataParse.BytesToStruct<CMD_GM_CurNoteData>(dataMsg);
                    // Each note carries the state it was placed in, and that state is passed to
                    // AddNote with the seat, area, kind and amount.
                    ui.AddNote(curNote.nDeskStation, curNote.AreaIndex, curNote.NoteKind, curNote.NoteMoney, curNote.State);
                    break;
                case ASS_GAME_MSG_TYPE.GM_SUB_CONTINUE_NOTE:
                    CMD_GM_ContinueLastNote lastNote = DataParse.BytesToStruct<CMD_GM_ContinueLastNote>(dataMsg);
                    for (int i = 0; i < lastNote.AreaNoteMoney.Length; i++)
                    {
                        if (lastNote.AreaNoteMoney[i] != 0)
                        {
                            // Continuing the last bet repeats it as one AddNote per non-zero area,
                            // with chip kind 0. For example, amounts 0, 200, 0, 100 give notes on
                            // areas 1 and 3.
                            ui.AddNote(lastNote.nDeskStation, i, 0, lastNote.AreaNoteMoney[i], lastNote.mState);
                        }
                    }
                    break;
                case ASS_GAME_MSG_TYPE.GM_SUB_CANCEL_NOTE:
                // Single and full cancellation share one struct and one handler, and both remove
                // the per-area amounts for that seat.
                case ASS_GAME_MSG_TYPE.GM_SUB_CANCEL_ALLNOTE:
                    CMD_GM_CancelCurAllNote cancel = DataParse.BytesToStruct<CMD_GM_CancelCurAllNote>(dataMsg);
                    ui.CancelNotes(cancel.nDeskStation, cancel.NoteMoney);
                    break;
                case ASS_GAME_MSG_TYPE.GM_SUB_NT_LIST:
                    // The whole payload goes to the banker list as raw bytes, without being
                    // parsed.
                    ui.ShangZhuang.UpdateData(new List<byte>(dataMsg));
                    break;
                case ASS_GAME_MSG_TYPE.SUB_GM_POOLDATA_FRESH:
                    ui.PoolDataRefresh(DataParse.BytesToStruct<CMD_GR_PoolData_Fresh>(dataMsg).iPoolMoney);
                    break;
                case ASS_GAME_MSG_TYPE.SUB_GM_POOL_DISTRIBUTE:
                    // There is one UI call per distribute record, with the user looked up by ID.
                    foreach (CMD_GR_PoolData_Distrubute distrubute in DataParse.ByteListToStructList<CMD_GR_PoolData_Distrubute>(dataMsg))
                    {
                        ui.PoolDataDistrubute(GetUserItemInfoById((int)distrubute.uUserId), distrubute.uPoolMoney);
                    }
                    break;
                case ASS_GAME_MSG_TYPE.SUB_GM_POOL_CONFIG:
                    // Only the tax field of the pool config is passed on.
                    ui.PoolConfig(DataParse.BytesToStruct<CMD_GR_PoolConfig>(dataMsg).Tax);
                    break;
            }
        }
    }
}
