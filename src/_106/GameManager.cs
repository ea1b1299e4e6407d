/*
 * Receives this game's network messages, drops any whose main ID is not the game base, and
 * dispatches on the assistant ID. Most branches check the payload length with IsMatchLength before
 * parsing it into a struct, so a packet of the wrong size is skipped. Parsed data goes to the
 * GameUIManager singleton; the two pool branches without a check pass the raw bytes. The station
 * message also stores the room settings in this object's public fields. Seat joins and leaves
 * update the kept user list through KeepUserSit or KeepUserLeft before the UI is told.
 */
using UnityEngine;

namespace _106
{
    /// <summary>
    /// 扎金花的消息接收：解析游戏消息交给GameUIManager，保存1001带来的房间设置
    /// </summary>
    public class GameManager : GameBase
    {
        private static GameManager instance;
        public static GameManager Instance
        {
            get
            {
                // GameUIManager on the same root wakes first and asks for it
                if (instance == null)
                {
                    // FindObjectOfType returns null when no GameManager is active. The null is not
                    // cached, so the search runs again on the next access.
                    instance = FindObjectOfType<GameManager>();
                }
                return instance;
            }
        }

        /// <summary>
        /// Sized by ADDNOTE_COUNT at first, but the station message replaces the whole array, so
        /// afterwards its length follows the packet.
        /// </summary>
        public int[] iAddNote = new int[GameDefine.ADDNOTE_COUNT];
        public int iBaseNote;
        public int iMaxGameCount;
        public int iThinkOperateTick;      //毫秒
        public int iCompareCardTick;       //毫秒
        public int iStuffyCardCount;
        public int iNextGameTick;          //毫秒

        void Start()
        {
            uDeskPeople = GameDefine.PLAY_COUNT;
        }

        public override void HandleData(_Define.NetMessageHead headStruct, byte[] dataMsg)
        {
            // Only game-base messages reach the switch; every other main ID is dropped here.
            if (headStruct.dwMainID != (uint)GameRoomConfig.NetMsgMain.ASS_GR_GAME_BASE)
            {
                return;
            }
            GameUIManager ui = GameUIManager.Instance;
            // The assistant ID is cast to int so it can be matched against the int constants in
            // GameDefine.
            switch ((int)headStruct.dwAssistantID)
            {
                case GameDefine.ASS_GM_GAME_STATION:
                    // 下注、比牌时的断线包是完整的 CMD_GM_Station_Note，其余状态只有开头的 CMD_GM_Station_Base
                    if (IsMatchLength<GameDefine.CMD_GM_Station_Base>(dataMsg))
                    {
                        GameDefine.CMD_GM_Station_Base gmStation = DataParse.BytesToStruct<GameDefine.CMD_GM_Station_Base>(dataMsg);
                        // A null array field keeps the previous bet options instead of wiping
                        // them.
                        if (gmStation.iAddNote != null)
                        {
                            iAddNote = gmStation.iAddNote;
                        }
                        iBaseNote = gmStation.iBaseNote;
                        iMaxGameCount = gmStation.iMaxGameCount;
                        iThinkOperateTick = gmStation.iThinkOperateTick;
                        iCompareCardTick = gmStation.iCompareCardTick;
                        iStuffyCardCount = gmStation.iStuffyCardCount;
                        iNextGameTick = gmStation.iNextGameTick;
                        if (gmStation.bEnableLookCard != null)
                        {
                            // Writes PLAY_COUNT flags. A byte of 1 means look-card is enabled, and
                            // any other value means it is disabled.
                            for (int i = 0; i < GameDefine.PLAY_COUNT; i++)
                            {
                                ui.bEnableLookCard[i] = gmStation.bEnableLookCard[i] == 1;
                            }
                        }
                        // The banker seat comes from the base part, so it is applied in every game
                        // state.
                        ui.SetNtDeskStation(gmStation.cbNtDeskStation);
                        // Example: a station packet in the note state that is only base-length
                        // updates the settings and the banker, but skips restoring the current
                        // player.
                        if ((gmStation.bStation == (byte)GameDefine.GameStation.ENUM_GAMESTATE_NOTE || gmStation.bStation == (byte)GameDefine.GameStation.ENUM_GAMESTATE_COMPARE) && IsMatchLength<GameDefine.CMD_GM_Station_Note>(dataMsg))
                        {
                            ui.SetContorNowPlayer(DataParse.BytesToStruct<GameDefine.CMD_GM_Station_Note>(dataMsg));
                        }
                    }
                    break;
                case GameDefine.GM_SUB_SENDCARD:
                    if (IsMatchLength<GameDefine.CMD_GM_SendCard>(dataMsg))
                    {
                        GameDefine.CMD_GM_SendCard sendCard = DataParse.BytesToStruct<GameDefine.CMD_GM_SendCard>(dataMsg);
                        // The banker is set before dealing, so it is in place when SendCard runs.
                        ui.SetNtDeskStation(sendCard.cbNtDeskStation);
                        ui.SendCard(sendCard);
                    }
                    break;
                case GameDefine.GM_SUB_NOTE_NOTICE:
                    if (IsMatchLength<GameDefine.CMD_GM_NoteNotice>(dataMsg))
                    {
                        ui.NoteNotice(DataParse.BytesToStruct<GameDefine.CMD_GM_NoteNotice>(dataMsg));
                    }
                    break;
                case GameDefine.GM_SUB_NOTE_RESULT:
                    if (IsMatchLength<GameDefine.CMD_GM_NoteResult>(dataMsg))
                    {
                        ui.NoteResult(DataParse.BytesToStruct<GameDefine.CMD_GM_NoteResult>(dataMsg));
                    }
                    break;
                case GameDefine.GM_SUB_LOOKCARD:
                    if (IsMatchLength<GameDefine.CMD_GM_LookCard>(dataMsg))
                    {
                        ui.LookCard(DataParse.BytesToStruct<GameDefine.CMD_GM_LookCard>(dataMsg));
                    }
                    break;
                case GameDefine.GM_SUB_COMPARECARD:
                    if (IsMatchLength<GameDefine.CMD_GM_CompareCard>(dataMsg))
                    {
                        ui.ComPare(DataParse.BytesToStruct<GameDefine.CMD_GM_CompareCard>(dataMsg));
                    }
                    break;
                case GameDefine.CMD_GM_ACCOUNT:
                    if (IsMatchLength<GameDefine.CMD_GM_Account>(dataMsg))
                    {
                        ui.ShowAccount(DataParse.BytesToStruct<GameDefine.CMD_GM_Account>(dataMsg));
                    }
                    break;
                case GameDefine.CMD_GM_ENABLE_LOOKCARD:
                    if (IsMatchLength<GameDefine.CMD_GM_Enable_LookCard>(dataMsg))
                    {
                        GameDefine.CMD_GM_Enable_LookCard enable = DataParse.BytesToStruct<GameDefine.CMD_GM_Enable_LookCard>(dataMsg);
                        // cbDeskStation is used directly as an array index, so it must be below
                        // the length of bEnableLookCard.
                        ui.bEnableLookCard[enable.cbDeskStation] = enable.cbEnable == 1;
                        // Only enabling calls IsShowCard; disabling just clears the flag.
                        if (enable.cbEnable == 1)
                        {
                            ui.IsShowCard(enable.cbDeskStation);
                        }
                    }
                    break;
                case GameDefine.GM_SUB_SHOWCARD:
                    if (IsMatchLength<GameDefine.ShowCardData>(dataMsg))
                    {
                        ui.ShowCard(DataParse.BytesToStruct<GameDefine.ShowCardData>(dataMsg));
                    }
                    break;
                case GameDefine.SUB_GM_POOLDATA_FRESH:
                    if (IsMatchLength<GameDefine.CMD_GR_PoolData_Fresh>(dataMsg))
                    {
                        // Only iPoolMoney is taken from the refresh packet.
                        ui.PoolDataRefresh(DataParse.BytesToStruct<GameDefine.CMD_GR_PoolData_Fresh>(dataMsg).iPoolMoney);
                    }
                    break;
                case GameDefine.SUB_GM_POOL_DISTRIBUTE:
                    // Passed as raw bytes without a length check; parsing is left to the UI.
                    ui.PoolDataDistrubute(dataMsg);
                    break;
                case GameDefine.SUB_GM_POOL_CONFIG:
                    if (IsMatchLength<GameDefine.CMD_GR_PoolConfig>(dataMsg))
                    {
                        GameDefine.CMD_GR_PoolConfig config = DataParse.BytesToStruct<GameDefine.CMD_GR_PoolConfig>(dataMsg);
                        ui.PoolConfig(config.CardTypePro, config.Tax, config.iFetchPercent);
                        // The pool button is shown only when cbPoolSwitch is exactly 1.
                        ui.SetBtnJiangChiState(config.cbPoolSwitch == 1);
                    }
                    break;
                case GameDefine.SUB_GM_POOL_RECORD:
                    ui.PoolRecord(dataMsg);
                    break;
            }
        }

        public override void Action_UserSit(SUserBaseInfo userInfo)
        {
            // The user is added to the kept list before the UI draws the seat.
            KeepUserSit(userInfo);
            GameUIManager.Instance.PlayerSit(userInfo);
        }

        public override void Action_UserLeft(SUserBaseInfo userInfo)
        {
            KeepUserLeft(userInfo);
            GameUIManager.Instance.PlayerLeft(userInfo);
        }

        public override void Action_RefleshUserInfo(SUserBaseInfo userInfo)
        {
            // A refresh only updates the UI; the kept user list is not changed here.
            GameUIManager.Instance.UdataUserInfo(userInfo);
        }
    }
}
