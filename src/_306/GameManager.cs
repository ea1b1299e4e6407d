/*
 * Receives this game's network messages. For the game-base main ID, it parses each payload into
 * the struct that matches the assistant ID and calls the matching GameUIManager method. Station
 * messages are parsed twice: first as the shared head for seat, chips, state and banker, then
 * again as the struct for the current state to restore the table. State updates choose a handler
 * by iState in the same way. Seat events only keep the base user list, which GetUserByStation and
 * GetUserItemInfoById read.
 */
using System.Collections.Generic;

namespace _306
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
                case ASS_GAME_MSG_TYPE.GM_SUB_GAMESTATION:
                    CMD_GM_Station_Head head = DataParse.BytesToStruct<CMD_GM_Station_Head>(dataMsg);
                    // The head goes to the UI first. SetStation records the local seat, which
                    // AddNote and SetPlayerNote compare against later.
                    ui.SetStation(head);
                    // States other than the three below get only the head applied.
                    switch ((GameState)head.bStation)
                    {
                        case GameState.GAMESTATE_NOTE:
                            CMD_GM_Station_Note note = DataParse.BytesToStruct<CMD_GM_Station_Note>(dataMsg);
                            ui.SetTable(note.SelfAreaNotes, note.AreaNotes, note.mRecordData, note.mCurRecordIndex);
                            // Only the note-state restore fills the Caijing panel, with each
                            // handsel amount and mLastHandsel cast to int.
                            ui.Caijing.StatUpdate(System.Array.ConvertAll(note.mHandselData, money => (int)money), note.mHandselCount, (int)note.mLastHandsel, note.iLeftTick);
                            break;
                        case GameState.GAMESTATE_OPENPRIZE:
                            CMD_GM_Station_OpenPrize open = DataParse.BytesToStruct<CMD_GM_Station_OpenPrize>(dataMsg);
                            ui.SetTable(open.SelfAreaNotes, open.AreaNotes, open.mRecordData, open.mCurRecordIndex);
                            break;
                        case GameState.GAMESTATE_SETTLEMENT:
                            CMD_GM_Station_Settlement settlement = DataParse.BytesToStruct<CMD_GM_Station_Settlement>(dataMsg);
                            ui.SetTable(settlement.SelfAreaNotes, settlement.AreaNotes, settlement.mRecordData, settlement.mCurRecordIndex);
                            break;
                    }
                    break;
                case ASS_GAME_MSG_TYPE.GM_SUB_STATEUPDATE:
                    CMD_GM_StateUpdate state = DataParse.BytesToStruct<CMD_GM_StateUpdate>(dataMsg);
                    // Settlement gets only the state and tick. The win figures come from the
                    // OpenPrize message stored earlier.
                    switch ((GameState)state.iState)
                    {
                        case GameState.GAMESTATE_NOTE:
                            ui.StartNote(DataParse.BytesToStruct<CMD_GM_StateUpdate_Note>(dataMsg));
                            break;
                        case GameState.GAMESTATE_OPENPRIZE:
                            ui.OpenPrize(DataParse.BytesToStruct<CMD_GM_StateUpdate_OpenPrize>(dataMsg));
                            break;
                        case GameState.GAMESTATE_SETTLEMENT:
                            CMD_GM_StateUpdate_Settlement account = DataParse.BytesToStruct<CMD_GM_StateUpdate_Settlement>(dataMsg);
                            ui.Settlement(account.iState, account.Tick);
                            break;
                        default:
                            // Any other state, such as waiting for the next round, only updates
                            // the state and the countdown.
                            ui.SetState(state.iState, state.Tick);
                            break;
                    }
                    break;
                case ASS_GAME_MSG_TYPE.GM_SUB_NOTE:
                    CMD_GM_NoteData noteData = DataParse.BytesToStruct<CMD_GM_NoteData>(dataMsg);
                    ui.AddNote(noteData.nDeskStation, noteData.AreaIndex, noteData.NoteKind, noteData.NoteMoney);
                    break;
                case ASS_GAME_MSG_TYPE.GM_SUB_CONTINUEPRENOTE:
                    CMD_GM_ContinuePreNote preNote = DataParse.BytesToStruct<CMD_GM_ContinuePreNote>(dataMsg);
                    // The previous round is replayed as one AddNote per non-zero area, each with
                    // chip kind 0. For example, amounts 0, 500, 0 give a single note of 500 on
                    // area 1.
                    for (int i = 0; i < preNote.AreaNoteMoney.Length; i++)
                    {
                        if (preNote.AreaNoteMoney[i] != 0)
                        {
                            ui.AddNote(preNote.nDeskStation, i, 0, preNote.AreaNoteMoney[i]);
                        }
                    }
                    break;
                case ASS_GAME_MSG_TYPE.GM_SUB_CANCELCURNOTE:
                    CMD_GM_CancelCurrentNote cancel = DataParse.BytesToStruct<CMD_GM_CancelCurrentNote>(dataMsg);
                    ui.CancelNotes(cancel.nDeskStation, cancel.NoteMoney);
                    break;
                case ASS_GAME_MSG_TYPE.GM_SUB_NT_INFO:
                    ui.SetBanker(DataParse.BytesToStruct<CMD_GM_NtInfo>(dataMsg).bDeskStation);
                    break;
                case ASS_GAME_MSG_TYPE.GM_SUB_PLAYER_NOTEINFO:
                    byte[] records;
                    // The list header is parsed from the bytes ReceiveData returns, and the
                    // per-player records are parsed from its out bytes.
                    CMD_GM_PlayerNoteInfoList list = DataParse.BytesToStruct<CMD_GM_PlayerNoteInfoList>(DataParse.ReceiveData(dataMsg, out records, 4));
                    List<CMD_GM_PlayerNoteInfo> infos = DataParse.ByteListToStructList<CMD_GM_PlayerNoteInfo>(records);
                    // Only the first mUserCount records are applied, so infos must hold at least
                    // that many. SetPlayerNote ignores every seat except the local one.
                    for (int i = 0; i < list.mUserCount; i++)
                    {
                        ui.SetPlayerNote(infos[i]);
                    }
                    break;
                case ASS_GAME_MSG_TYPE.SUB_GM_POOLDATA_FRESH:
                    ui.PoolDataRefresh(DataParse.BytesToStruct<CMD_GR_PoolData_Fresh>(dataMsg).iPoolMoney);
                    break;
                case ASS_GAME_MSG_TYPE.SUB_GM_POOL_DISTRIBUTE:
                    // There is one UI call per distribute record, with the user looked up by ID.
                    // PoolDataDistrubute skips the record when that lookup gives null.
                    foreach (CMD_GR_PoolData_Distrubute distrubute in DataParse.ByteListToStructList<CMD_GR_PoolData_Distrubute>(dataMsg))
                    {
                        ui.PoolDataDistrubute(GetUserItemInfoById((int)distrubute.uUserId), distrubute.uPoolMoney);
                    }
                    break;
                case ASS_GAME_MSG_TYPE.SUB_GM_POOL_CONFIG:
                    CMD_GR_PoolConfig config = DataParse.BytesToStruct<CMD_GR_PoolConfig>(dataMsg);
                    // The tax is kept for the help panel. The card-type table and the fetch
                    // percent go to the jackpot panel.
                    ui.PoolConfig(config.CardTypePro, config.Tax, config.iFetchPercent);
                    break;
                case ASS_GAME_MSG_TYPE.SUB_GM_POOL_RECORD:
                    ui.PoolRecord(DataParse.ByteListToStructList<SUB_GM_PoolRecord>(dataMsg));
                    break;
            }
        }
    }
}
