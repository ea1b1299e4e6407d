/*
 * Receives this game's network messages and forwards each one to GameUIManager.Instance.
 * HandleData drops any message whose main id is not the game-base id. It then switches on the
 * assistant id, reads the bytes into the matching struct and calls the UI method for it. The
 * station message is read twice: first as the shared base to learn the state, then as the struct
 * for that state, so a client that joins mid-round rebuilds the table at whatever phase it finds.
 * Bet, cancel and bet-list messages all end in AddNote, with one call per area or entry.
 */
using System.Collections.Generic;

namespace _301
{
    /// <summary>
    /// 游戏消息的接收：按副消息号解出本游戏的结构体，交给 GameUIManager 显示
    /// </summary>
    public class GameManager : GameBase
    {
        /// <summary>
        /// Set in Awake, so it is null until this component has woken; GameUIManager reads it when
        /// it starts listening and when it sends a bet.
        /// </summary>
        public static GameManager Instance;

        void Awake()
        {
            Instance = this;
            base.Awake();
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
                    // The base fields come first: SetState stores the phase and countdown, and the
                    // desk station is saved before any later AddNote compares seats against it.
                    ui.SetState(head.bStation, head.iLeftTick);
                    CommonBase.MyUserInfo.iDeskStation = head.bDeskStation;
                    switch ((GAME_STATE)head.bStation)
                    {
                        case GAME_STATE.ENUM_GAMESTATE_NOTE:
                            CMD_GM_Station_Note note = DataParse.BytesToStruct<CMD_GM_Station_Note>(dataMsg);
                            ui.SetTable(note.SelfAreaNotes, note.Chip, note.Base, note.ResultList, note.ResultCount);
                            break;
                        case GAME_STATE.ENUM_GAMESTATE_OPENPRIZE:
                            CMD_GM_Station_Open open = DataParse.BytesToStruct<CMD_GM_Station_Open>(dataMsg);
                            ui.SetTable(open.SelfAreaNotes, open.Chip, open.Base, open.ResultList, open.ResultCount);
                            // The 庄/闲 box is moved to the drawn result with MoveToResult;
                            // OpenPrize uses StartScroll instead when the draw happens live.
                            ui.ZhuangBox.MoveToResult(open.PrizeZXH);
                            break;
                        case GAME_STATE.ENUM_GAMESTATE_SETTLEMENT:
                            CMD_GM_Station_Settlement settlement = DataParse.BytesToStruct<CMD_GM_Station_Settlement>(dataMsg);
                            ui.SetTable(settlement.SelfAreaNotes, settlement.Chip, settlement.Base, settlement.ResultList, settlement.ResultCount);
                            ui.ZhuangBox.MoveToResult(settlement.PrizeZXH);
                            break;
                        case GAME_STATE.ENUM_GAMESTATE_NEXT:
                            CMD_GM_Station__Next next = DataParse.BytesToStruct<CMD_GM_Station__Next>(dataMsg);
                            // The between-rounds struct carries no own bets, so a new zeroed array
                            // of 15 is passed, and SetTable keeps that array as this seat's bets.
                            ui.SetTable(new long[15], next.Chip, next.Base, next.ResultList, next.ResultCount);
                            break;
                    }
                    break;
                case ASS_GAME_MSG_TYPE.GM_SUB_STATE_SWITCH:
                    CMD_GM_StateSwitch state = DataParse.BytesToStruct<CMD_GM_StateSwitch>(dataMsg);
                    switch ((GAME_STATE)state.iState)
                    {
                        case GAME_STATE.ENUM_GAMESTATE_NOTE:
                            CMD_GM_StateSwitch_Note switchNote = DataParse.BytesToStruct<CMD_GM_StateSwitch_Note>(dataMsg);
                            ui.StartNote(switchNote.iState, switchNote.Tick, switchNote.Base);
                            break;
                        case GAME_STATE.ENUM_GAMESTATE_OPENPRIZE:
                            ui.OpenPrize(DataParse.BytesToStruct<CMD_GM_StateSwitch_Open>(dataMsg));
                            break;
                        case GAME_STATE.ENUM_GAMESTATE_SETTLEMENT:
                            // Settlement only needs the state and tick; the result it shows comes
                            // from what OpenPrize stored earlier.
                            ui.Settlement(state.iState, state.Tick);
                            break;
                        default:
                            ui.SetState(state.iState, state.Tick);
                            break;
                    }
                    break;
                case ASS_GAME_MSG_TYPE.GM_SUB_NOTE:
                    CMD_GM_CurNoteData curNote = DataParse.BytesToStruct<CMD_GM_CurNoteData>(dataMsg);
                    ui.AddNote(curNote.nDeskStation, curNote.AreaIndex, curNote.NoteMoney, curNote.State);
                    break;
                case ASS_GAME_MSG_TYPE.GM_SUB_CONTINUE_NOTE:
                    CMD_GM_ContinueLastNote lastNote = DataParse.BytesToStruct<CMD_GM_ContinueLastNote>(dataMsg);
                    // Repeats last round's bets: area i gets AreaNoteMoney[i], so an area with
                    // zero is still passed and adds nothing.
                    for (int i = 0; i < lastNote.AreaNoteMoney.Length; i++)
                    {
                        ui.AddNote(lastNote.nDeskStation, i, lastNote.AreaNoteMoney[i], lastNote.mState);
                    }
                    break;
                case ASS_GAME_MSG_TYPE.GM_SUB_CANCEL_NOTE:
                case ASS_GAME_MSG_TYPE.GM_SUB_CANCEL_ALLNOTE:
                    CMD_GM_CancelCurAllNote cancel = DataParse.BytesToStruct<CMD_GM_CancelCurAllNote>(dataMsg);
                    for (int i = 0; i < cancel.NoteMoney.Length; i++)
                    {
                        // A cancel goes through AddNote as a negative amount with state 0; if
                        // state 0 passes AddNote's error check, cancelling 500 in area 3 adds -500
                        // to that area's total and, for the own seat, gives the 500 back to the
                        // money.
                        ui.AddNote(cancel.nDeskStation, i, -cancel.NoteMoney[i], 0);
                    }
                    break;
                case ASS_GAME_MSG_TYPE.GM_SUB_NOTEDATA:
                    byte[] bets;
                    // ReceiveData returns the bytes that are read as the list head, which supplies
                    // nCount, and puts the rest into bets, which are read as a list of bet
                    // entries.
                    CMD_GM_UserBetList list = DataParse.BytesToStruct<CMD_GM_UserBetList>(DataParse.ReceiveData(dataMsg, out bets, 4));
                    List<NoteMoneyDataTag> tags = DataParse.ByteListToStructList<NoteMoneyDataTag>(bets);
                    for (int i = 0; i < list.nCount; i++)
                    {
                        ui.AddNote(tags[i].nDeskStation, tags[i].AreaIndex, tags[i].NoteMoney, tags[i].State);
                    }
                    break;
                case ASS_GAME_MSG_TYPE.GM_SUB_STATISTICS:
                    CMD_GM_Station_PrizeCounter counter = DataParse.BytesToStruct<CMD_GM_Station_PrizeCounter>(dataMsg);
                    // Replaces the whole per-area total array rather than adding to it.
                    ui.SetAreaNotes(counter.AreaNotes);
                    break;
                case ASS_GAME_MSG_TYPE.SUB_GM_POOLDATA_FRESH:
                    ui.PoolDataRefresh(DataParse.BytesToStruct<CMD_GR_PoolData_Fresh>(dataMsg).iPoolMoney);
                    break;
            }
        }
    }
}
