/*
 * Receives the round messages for the many-player game with one banker and four betting areas. It
 * tracks the current phase, the banker and the chip values. A station snapshot (for example on
 * joining) goes through SetStation, which stores the phase timers, chips, banker and road records,
 * starts the clock on the remaining time and hides the loading scene. Later phase messages set
 * CurrentGameState and then call the UI. The bet and deal clocks use iXiaZhuTime and iTime, which
 * only a station message fills in. Banker, join and leave messages update ZhuangUser and the kept
 * user list.
 */
using UnityEngine;

namespace _110
{
    /// <summary>
    /// 百人金花的消息接收：解析游戏消息交给GameUIManager，保存状态、庄家和筹码
    /// </summary>
    public class GameManager : GameBase
    {
        private static GameManager instance;
        public static GameManager Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = FindObjectOfType<GameManager>();
                }
                return instance;
            }
        }

        /// <summary>
        /// The UI's quit button reads this to block leaving while the player has bets and the round
        /// is not in GS_WAIT_NEXT.
        /// </summary>
        public GAME_STATE CurrentGameState;
        /// <summary>
        /// 庄家，没有庄家时为null
        /// </summary>
        public SUserBaseInfo ZhuangUser;
        /// <summary>
        /// Empty until a begin or station message arrives. The UI looks up chip amounts in it to
        /// pick a chip sprite.
        /// </summary>
        public int[] ChouMa = new int[0];
        /// <summary>
        /// Both durations come only from station messages and stay 0 until one arrives.
        /// </summary>
        private int iXiaZhuTime;
        private int iTime;

        public override void HandleData(_Define.NetMessageHead headStruct, byte[] dataMsg)
        {
            if (headStruct.dwMainID != (uint)GameRoomConfig.NetMsgMain.ASS_GR_GAME_BASE)
            {
                return;
            }
            GameUIManager ui = GameUIManager.Instance;
            switch ((GAME_MSG_TYPE)headStruct.dwAssistantID)
            {
                case GAME_MSG_TYPE.GM_SUB_GAMESTATION:
                    // The packet is first read as the wait struct just to get bStation. The
                    // matching full struct is then parsed from the same bytes, so every station
                    // variant must share the same leading fields. None of these station branches
                    // checks the payload length.
                    CMD_GM_Station_Wait wait = DataParse.BytesToStruct<CMD_GM_Station_Wait>(dataMsg);
                    switch ((GAME_STATE)wait.bStation)
                    {
                        case GAME_STATE.GS_XIAZHU:
                            CMD_GM_Station_Note note = DataParse.BytesToStruct<CMD_GM_Station_Note>(dataMsg);
                            SetStation(note.bStation, note.iNtStation, note.iChouMa, note.iChouMaNum, note.iXiaZhuTime, note.iTime, note.bIsWin, note.iCountPlayNum, note.iShengYuTime);
                            ui.ShowBets(note.iXiaZhuNum, note.iNoteNum);
                            break;
                        case GAME_STATE.GS_FAPAI:
                            CMD_GM_Station_SendCard send = DataParse.BytesToStruct<CMD_GM_Station_SendCard>(dataMsg);
                            SetStation(send.bStation, send.iNtStation, send.iChouMa, send.iChouMaNum, send.iXiaZhuTime, send.iTime, send.bIsWin, send.iCountPlayNum, send.iShengYuTime);
                            // In the deal state only totals are sent, and passing null leaves the
                            // stored own-bet values untouched.
                            ui.ShowBets(send.iNoteNum, null);
                            ui.SendCard(send.bCard);
                            break;
                        case GAME_STATE.GS_KAIPAI:
                            CMD_GM_Station_OpenCard open = DataParse.BytesToStruct<CMD_GM_Station_OpenCard>(dataMsg);
                            SetStation(open.bStation, open.iNtStation, open.iChouMa, open.iChouMaNum, open.iXiaZhuTime, open.iTime, open.bIsWin, open.iCountPlayNum, open.iShengYuTime);
                            ui.ShowBets(open.iXiaZhuNum, open.iNoteNum);
                            ui.ShowOpenCards(open.bCard, open.byType, open.cbResult);
                            break;
                        case GAME_STATE.GS_WAIT_NEXT:
                            CMD_GM_Station_Next next = DataParse.BytesToStruct<CMD_GM_Station_Next>(dataMsg);
                            SetStation(next.bStation, next.iNtStation, next.iChouMa, next.iChouMaNum, next.iXiaZhuTime, next.iTime, next.bIsWin, next.iCountPlayNum, next.iShengYuTime);
                            break;
                        default:
                            SetStation(wait.bStation, wait.iNtStation, wait.iChouMa, wait.iChouMaNum, wait.iXiaZhuTime, wait.iTime, wait.bIsWin, wait.iCountPlayNum, wait.iShengYuTime);
                            break;
                    }
                    break;
                case GAME_MSG_TYPE.GM_SUB_BEGIN:
                    CMD_GM_Begin begin = DataParse.BytesToStruct<CMD_GM_Begin>(dataMsg);
                    SetChouMa(begin.iChouMa, begin.iChouMaNum);
                    SetZhuang(begin.iNtStation);
                    ui.NewRound();
                    break;
                case GAME_MSG_TYPE.GM_SUB_STATE_NOTE:
                    MD_GM_State_Note stateNote = DataParse.BytesToStruct<MD_GM_State_Note>(dataMsg);
                    SetZhuang(stateNote.bZhuangJiaStation);
                    CurrentGameState = GAME_STATE.GS_XIAZHU;
                    // The betting clock runs for the duration stored by the last station message,
                    // or 0 if none has arrived yet.
                    ui.StartClock(iXiaZhuTime);
                    break;
                case GAME_MSG_TYPE.GM_SUB_NOTERESULT:
                    if (IsMatchLength<MD_GM_NoteResult>(dataMsg))
                    {
                        ui.NoteResult(DataParse.BytesToStruct<MD_GM_NoteResult>(dataMsg));
                    }
                    break;
                case GAME_MSG_TYPE.GM_SUB_SEND_CARD:
                    CurrentGameState = GAME_STATE.GS_FAPAI;
                    // The dealing clock uses iTime from the last station message.
                    ui.StartClock(iTime);
                    ui.SendCard(DataParse.BytesToStruct<MD_GM_State_SendCard>(dataMsg).bCard);
                    break;
                case GAME_MSG_TYPE.GM_SUB_STATE_OPENCARD:
                    CurrentGameState = GAME_STATE.GS_KAIPAI;
                    ui.OpenCard(DataParse.BytesToStruct<MD_GM_State_OpenCard>(dataMsg));
                    break;
                case GAME_MSG_TYPE.GM_SUB_SETTLEMENT:
                // Both settlement IDs are handled the same way and move the phase to waiting for
                // the next round.
                case GAME_MSG_TYPE.GM_SUB_SETTLEMENT1:
                    CurrentGameState = GAME_STATE.GS_WAIT_NEXT;
                    ui.Settlement(DataParse.BytesToStruct<CMD_GM_State_Settlement>(dataMsg));
                    break;
                case GAME_MSG_TYPE.GM_SUB_UPBANKER:
                case GAME_MSG_TYPE.GM_SUB_CHANGENT:
                case GAME_MSG_TYPE.GM_SUB_DOWNRANKER:
                    // All three banker messages share one struct and only the seat number is used.
                    SetZhuang(DataParse.BytesToStruct<MD_GM_UpBanker>(dataMsg).iNtStaton);
                    break;
                case GAME_MSG_TYPE.GM_SUB_NTINFO:
                    CMD_GM_NtInfo ntInfo = DataParse.BytesToStruct<CMD_GM_NtInfo>(dataMsg);
                    SetZhuang(ntInfo.DeskStation);
                    // SetZhuang has just shown the banker's own money; this call overwrites that
                    // label with TotalIntoMoney from the packet.
                    ui.ShowZhuang(ZhuangUser, ntInfo.TotalIntoMoney);
                    break;
                case GAME_MSG_TYPE.SUB_GM_POOLDATA_FRESH:
                    ui.PoolDataRefresh(DataParse.BytesToStruct<CMD_GR_PoolData_Fresh>(dataMsg).iPoolMoney);
                    break;
                case GAME_MSG_TYPE.SUB_GM_POOL_DISTRIBUTE:
                    ui.PoolDataDistrubute(dataMsg);
                    break;
                case GAME_MSG_TYPE.SUB_GM_POOL_CONFIG:
                    ui.PoolConfig(DataParse.BytesToStruct<CMD_GR_PoolConfig>(dataMsg));
                    break;
                case GAME_MSG_TYPE.SUB_GM_POOL_RECORD:
                    ui.PoolRecord(dataMsg);
                    break;
            }
        }

        /// <summary>
        /// Every station variant ends here. The phase and timers are stored first, then the chips,
        /// banker and records are pushed to the UI, the clock starts on leftTime, and the loading
        /// scene is hidden last.
        /// </summary>
        void SetStation(byte state, int ntStation, int[] chouMa, int chouMaNum, int xiaZhuTime, int time, byte[] isWin, int countPlayNum, int leftTime)
        {
            CurrentGameState = (GAME_STATE)state;
            iXiaZhuTime = xiaZhuTime;
            iTime = time;
            SetChouMa(chouMa, chouMaNum);
            SetZhuang(ntStation);
            GameUIManager.Instance.SetRecord(isWin, countPlayNum);
            GameUIManager.Instance.StartClock(leftTime);
            GameBase_HideGameLoadingScene();
        }

        void SetChouMa(int[] chouMa, int chouMaNum)
        {
            // A null chip array leaves the previous chip values and buttons unchanged.
            if (chouMa != null)
            {
                // The count is clamped to the array. Example: with 6 values, chouMaNum 4 keeps 4,
                // chouMaNum 9 keeps 6, and a negative count keeps none.
                ChouMa = new int[Mathf.Clamp(chouMaNum, 0, chouMa.Length)];
                System.Array.Copy(chouMa, ChouMa, ChouMa.Length);
                GameUIManager.Instance.SetChouMa(ChouMa);
            }
        }

        void SetZhuang(int ntStation)
        {
            // Find returns null when nobody sits at that seat, and the banker labels are then
            // cleared.
            ZhuangUser = UserBaseInfo.Find(u => u.iDeskStation == ntStation);
            GameUIManager.Instance.ShowZhuang(ZhuangUser, ZhuangUser == null ? 0 : ZhuangUser.iMoney);
        }

        public override void Action_UserSit(SUserBaseInfo userInfo)
        {
            KeepUserSit(userInfo);
            // Sitting runs the refresh path, which only updates the UI when the user is the local
            // player.
            Action_RefleshUserInfo(userInfo);
        }

        public override void Action_UserLeft(SUserBaseInfo userInfo)
        {
            // Leaving only updates the kept list. ZhuangUser is not re-checked here.
            KeepUserLeft(userInfo);
        }

        public override void Action_RefleshUserInfo(SUserBaseInfo userInfo)
        {
            // Only the local player's money label is redrawn; other users' refreshes are ignored.
            if (userInfo.uiUserID == MyUserInfo.uiUserID)
            {
                GameUIManager.Instance.ShowMe(userInfo.iMoney);
            }
        }
    }
}
