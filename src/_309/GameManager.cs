/*
 * Receives the room's network messages for this game, parses each game sub-message into its struct
 * and hands the fields to GameUIManager, which keeps all display state. Messages with any other
 * main code are dropped before parsing. Seat and leave events go to the base class's bookkeeping.
 * GetUserByStation reads the same UserBaseInfo list to turn a seat number into a player for the
 * banker labels. Instance is set in Awake, and GameUIManager starts listening only in its Start,
 * so both singletons exist before the first message is handled.
 */
using System.Collections.Generic;

namespace _309
{
    /// <summary>
    /// 游戏消息接收：把 2000180 的消息解析成本游戏的结构，交给 GameUIManager
    /// </summary>
    public class GameManager : GameBase
    {
        public static GameManager Instance;

        void Awake()
        {
            // The static Instance is what GameUIManager uses to send data and look up players; a
            // second GameManager would overwrite it.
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
                    // 下注、开奖、结算状态的断线包都以下注包的字段开头，其余状态是等待包
                    byte state = dataMsg[0];
                    // The range test relies on the note, open-prize and settlement values lying
                    // between NOTE and SETTLEMENT. A state outside that range is read with the
                    // wait-state layout, which is handled without area totals.
                    if (state >= (byte)GameState.ENUM_GAMESTATE_NOTE && state <= (byte)GameState.ENUM_GAMESTATE_SETTLEMENT)
                    {
                        CMD_GM_Station_Note note = DataParse.BytesToStruct<CMD_GM_Station_Note>(dataMsg);
                        ui.SetStation(state, note.bDeskStation, note.iLeftTick, note.iNtLeastMoney, note.iNtStation, note.iCanSelectNotes, note.mRecordData, note.mRecordCount);
                        // Must come after SetStation, because SetStation calls SetState, and in
                        // the note state that clears the area totals; calling this first would
                        // have its values wiped.
                        ui.SetAreaNotes(note.AreaNotes, note.SelfAreaNotes);
                    }
                    else
                    {
                        CMD_GM_Station_Next next = DataParse.BytesToStruct<CMD_GM_Station_Next>(dataMsg);
                        ui.SetStation(state, next.bDeskStation, next.iLeftTick, next.iNtLeastMoney, next.iNtStation, next.iCanSelectNotes, next.mRecordData, next.mRecordCount);
                    }
                    break;
                case ASS_GAME_MSG_TYPE.GM_SUB_STATE_SWITCH:
                    CMD_GM_StateSwitch stateSwitch = DataParse.BytesToStruct<CMD_GM_StateSwitch>(dataMsg);
                    ui.SetState(stateSwitch.iState, stateSwitch.Tick);
                    // Only the open-prize switch carries the draw result, so the same bytes are
                    // parsed a second time as the open struct.
                    if (stateSwitch.iState == (byte)GameState.ENUM_GAMESTATE_OPENPRIZE)
                    {
                        ui.ShowPrize(DataParse.BytesToStruct<CMD_GM_StateSwitch_Open>(dataMsg));
                    }
                    break;
                case ASS_GAME_MSG_TYPE.GM_SUB_NOTE:
                    ui.OnNote(DataParse.BytesToStruct<CMD_GM_CurNoteData>(dataMsg));
                    break;
                case ASS_GAME_MSG_TYPE.GM_SUB_CONTINUE_NOTE:
                    CMD_GM_ContinueLastNote lastNote = DataParse.BytesToStruct<CMD_GM_ContinueLastNote>(dataMsg);
                    // The replayed bets arrive as one amount per area. Areas with zero are
                    // skipped, and each other area is added as a bet with chip kind 0.
                    for (int i = 0; i < lastNote.AreaNoteMoney.Length; i++)
                    {
                        if (lastNote.AreaNoteMoney[i] != 0)
                        {
                            ui.AddNote(lastNote.nDeskStation, i, 0, lastNote.AreaNoteMoney[i]);
                        }
                    }
                    break;
                case ASS_GAME_MSG_TYPE.GM_SUB_CANCEL_NOTE:
                // Cancelling one note and cancelling all notes share one layout: the per-area
                // amounts are subtracted and all chips of that seat are removed.
                case ASS_GAME_MSG_TYPE.GM_SUB_CANCEL_ALLNOTE:
                    CMD_GM_CancelCurAllNote cancel = DataParse.BytesToStruct<CMD_GM_CancelCurAllNote>(dataMsg);
                    ui.CancelNotes(cancel.nDeskStation, cancel.NoteMoney);
                    break;
                case ASS_GAME_MSG_TYPE.GM_SUB_MONEY_PHONE:
                    CMD_GM_PlayerOwnMoney money = DataParse.BytesToStruct<CMD_GM_PlayerOwnMoney>(dataMsg);
                    ui.SetMoney(money.nDeskStation, money.mMoney);
                    break;
                case ASS_GAME_MSG_TYPE.GM_SUB_NT_LIST:
                    // 人数和庄家位置之后是排队玩家的位置
                    NtListtag list = DataParse.BytesToStruct<NtListtag>(dataMsg);
                    // The queued seats start at byte 2 and are bNtCount bytes long; for example,
                    // bNtCount 3 takes bytes 2, 3 and 4. GetRange throws if the message is shorter
                    // than 2 + bNtCount bytes.
                    ui.SetNtList(list.bStation, new List<byte>(dataMsg).GetRange(2, list.bNtCount));
                    break;
                case ASS_GAME_MSG_TYPE.GM_SUB_NT_INFO:
                    ui.SetZhuang(DataParse.BytesToStruct<NtInfotag>(dataMsg).bDeskStation);
                    break;
                case ASS_GAME_MSG_TYPE.SUB_GM_POOLDATA_FRESH:
                    ui.SetPoolMoney(DataParse.BytesToStruct<CMD_GR_PoolData_Fresh>(dataMsg).iPoolMoney);
                    break;
                case ASS_GAME_MSG_TYPE.SUB_GM_POOL_CONFIG:
                    CMD_GR_PoolConfig config = DataParse.BytesToStruct<CMD_GR_PoolConfig>(dataMsg);
                    ui.SetPoolConfig(config.Tax, config.CardTypePro, config.iFetchPercent);
                    break;
                case ASS_GAME_MSG_TYPE.SUB_GM_POOL_DISTRIBUTE:
                    // The message is split into consecutive records of the struct's length, so one
                    // message can carry several winners.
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
            // Linear scan that returns the first player whose seat matches; a seat with no player
            // gives null.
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
