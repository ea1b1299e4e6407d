/*
 * Receives network messages for the game. It ignores everything whose main ID is not the game's,
 * and switches on the assistant ID to parse the bytes into the matching struct. Each result goes
 * to the matching method on GameUIManager.Instance, so that UI must already be awake before data
 * arrives. Sit and leave events pass to the base class, and GetUserByStation lets the UI turn a
 * seat number into a user.
 */
using System.Collections.Generic;

namespace _308
{
    /// <summary>
    /// 游戏消息接收：把 2000180 的消息解析成本游戏的结构，交给 GameUIManager
    /// </summary>
    public class GameManager : GameBase
    {
        public static GameManager Instance;

        void Awake()
        {
            // Instance is set before the base Awake runs.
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
            // Messages with any other main ID are dropped with no effect.
            if (headStruct.dwMainID != (uint)GameRoomConfig.NetMsgMain.ASS_GR_GAME_BASE)
            {
                return;
            }
            GameUIManager ui = GameUIManager.Instance;
            switch ((ASS_GAME_MSG_TYPE)headStruct.dwAssistantID)
            {
                case ASS_GAME_MSG_TYPE.GM_SUB_GAMESTATION:
                    CMD_GM_Station_Head station = DataParse.BytesToStruct<CMD_GM_Station_Head>(dataMsg);
                    // SetStation runs first because it calls SetState, which clears the per-area
                    // totals in the note state. The restored notes applied next would otherwise be
                    // wiped.
                    ui.SetStation(station);
                    // 下注、开奖、加注、结算状态的断线包都以下注包的字段开头
                    if (station.bStation >= (uint)GameState.GAMESTATE_NOTE && station.bStation <= (uint)GameState.GAMESTATE_SETTLEMENT)
                    {
                        // The same bytes are parsed a second time as the larger struct, to reach
                        // the area totals after the head fields.
                        CMD_GM_Station_Note note = DataParse.BytesToStruct<CMD_GM_Station_Note>(dataMsg);
                        ui.SetAreaNotes(note.AreaNotes, note.SelfAreaNotes);
                    }
                    break;
                case ASS_GAME_MSG_TYPE.GM_SUB_STATEUPDATE:
                    CMD_GM_StateUpdate state = DataParse.BytesToStruct<CMD_GM_StateUpdate>(dataMsg);
                    ui.SetState(state.iState, state.Tick);
                    // An open-prize update carries extra fields, so the same message is parsed
                    // again as the prize struct after the state is set.
                    if (state.iState == (uint)GameState.GAMESTATE_OPENPRIZE)
                    {
                        ui.ShowPrize(DataParse.BytesToStruct<CMD_GM_StateUpdate_OpenPrize>(dataMsg));
                    }
                    break;
                case ASS_GAME_MSG_TYPE.GM_SUB_NT_LIST:
                    // 人数和庄家位置之后是排队玩家的位置
                    CMD_GM_NtList list = DataParse.BytesToStruct<CMD_GM_NtList>(dataMsg);
                    // The queue starts at byte offset 2 and is bNtCount bytes long. For example, a
                    // count of 3 takes bytes 2, 3 and 4. GetRange throws if the count runs past
                    // the end of the message.
                    ui.SetNtList(list.bStation, new List<byte>(dataMsg).GetRange(2, list.bNtCount));
                    break;
                case ASS_GAME_MSG_TYPE.GM_SUB_NOTE:
                    CMD_GM_NoteData noteData = DataParse.BytesToStruct<CMD_GM_NoteData>(dataMsg);
                    ui.AddNote(noteData.nDeskStation, noteData.AreaIndex, noteData.NoteKind, noteData.NoteMoney);
                    break;
                case ASS_GAME_MSG_TYPE.GM_SUB_ADDNOTE:
                    CMD_GM_AddNote addNote = DataParse.BytesToStruct<CMD_GM_AddNote>(dataMsg);
                    ui.AddMoney(addNote.bDeskStation, addNote.iAddMoney);
                    break;
                case ASS_GAME_MSG_TYPE.GM_SUB_KEYNOTE:
                // Both message types share one layout and are replayed area by area.
                case ASS_GAME_MSG_TYPE.GM_SUB_CONTINUEPRENOTE:
                    CMD_GM_ContinuePreNote preNote = DataParse.BytesToStruct<CMD_GM_ContinuePreNote>(dataMsg);
                    for (int i = 0; i < preNote.AreaNoteMoney.Length; i++)
                    {
                        // Areas with zero are skipped, so only areas that were actually bet on get
                        // a chip animation.
                        if (preNote.AreaNoteMoney[i] != 0)
                        {
                            // Each replayed area goes through AddNote with chip kind 0, so it
                            // shows as one chip carrying the whole area amount.
                            ui.AddNote(preNote.nDeskStation, i, 0, preNote.AreaNoteMoney[i]);
                        }
                    }
                    break;
                case ASS_GAME_MSG_TYPE.GM_SUB_CANCELCURNOTE:
                    CMD_GM_CancelCurrentNote cancel = DataParse.BytesToStruct<CMD_GM_CancelCurrentNote>(dataMsg);
                    ui.CancelNotes(cancel.nDeskStation, cancel.NoteMoney);
                    break;
                case ASS_GAME_MSG_TYPE.GM_SUB_NT_INFO:
                    ui.SetZhuang(DataParse.BytesToStruct<CMD_GM_NtInfo>(dataMsg).bDeskStation);
                    break;
                case ASS_GAME_MSG_TYPE.GM_SUB_SETTLEMENT:
                    ui.ShowSettlement(DataParse.BytesToStruct<CMD_GM_StateUpdate_Settlement>(dataMsg));
                    break;
                case ASS_GAME_MSG_TYPE.SUB_GM_POOLDATA_FRESH:
                    ui.SetPoolMoney(DataParse.BytesToStruct<CMD_GR_PoolData_Fresh>(dataMsg).iPoolMoney);
                    break;
                case ASS_GAME_MSG_TYPE.SUB_GM_POOL_CONFIG:
                    ui.SetPoolConfig(DataParse.BytesToStruct<CMD_GR_PoolConfig>(dataMsg));
                    break;
                case ASS_GAME_MSG_TYPE.SUB_GM_POOL_DISTRIBUTE:
                    // The body is split into consecutive fixed-size records, one per winner.
                    ui.PoolDistribute(DataParse.ByteListToStructList<CMD_GR_PoolData_Distrubute>(dataMsg, DataParse.GetStructLength<CMD_GR_PoolData_Distrubute>()));
                    break;
                case ASS_GAME_MSG_TYPE.SUB_GM_POOL_RECORD:
                    ui.PoolRecord(DataParse.ByteListToStructList<SUB_GM_PoolRecord>(dataMsg, DataParse.GetStructLength<SUB_GM_PoolRecord>()));
                    break;
            }
        }

        /// <summary>
        /// 该位置上的玩家，没有时为 null
        /// </summary>
        public SUserBaseInfo GetUserByStation(int station)
        {
            // A linear search returns the first user on that seat. A seat with no user, such as
            // the default 255, gives null.
            foreach (SUserBaseInfo user in UserBaseInfo)
            {
                if (user.iDeskStation == station)
                {
                    return user;
                }
            }
            return null;
        }
    }
}
