/*
 * Runs the client side of one five-seat table through a rob phase, a betting phase, dealing, card
 * reveal, settlement and a shared prize pool. Server messages enter through HandleData, which
 * checks the payload length, parses it into a struct and hands it to a small helper that updates
 * seat widgets, the button boxes and the clock. Button clicks send the player's choice back
 * through SendGameData. Several fields carry state from one message to a later one, so message
 * order matters. ntView and bets, both indexed by view seat, must be set before cards are dealt,
 * and noteMoney must be filled before a bet is sent. GameStation rebuilds the same state in one
 * step on entry or reconnect.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Common;
using Common_Game;

namespace _102
{
    /// <summary>
    /// 抢庄牛牛的消息接收者，也是桌面：五个座位、时钟、抢庄/下注/开牌按钮、规则与奖池界面都在游戏根节点下
    /// </summary>
    public class GameManager : GameBase
    {
        /// <summary>
        /// Set in Start, so it holds the instance whose Start ran most recently.
        /// </summary>
        public static GameManager Instance;

        /// <summary>
        /// 本局服务费（结算消息带来）
        /// </summary>
        public int ServeTax;

        /// <summary>
        /// Indexed by view seat, where 0 is the local player. Start fills the array from the
        /// children "Playeritems/0" through "Playeritems/4", so the prefab must contain all five.
        /// </summary>
        private UIPlayerGroup[] seats = new UIPlayerGroup[5];
        /// <summary>
        /// Indexed by view seat. Null marks an empty seat, and ShowPlayerInfo ignores clicks on
        /// null entries.
        /// </summary>
        private SUserBaseInfo[] users = new SUserBaseInfo[5];
        /// <summary>
        /// Bet per view seat for the current round. ResetRound zeroes it, and bet results or
        /// station data fill it. SendCard reads it to pick which other seats get card backs, and
        /// GS_XIAZHU reads bets[0] to tell whether the local player has already bet.
        /// </summary>
        private long[] bets = new long[5];
        private UIClock clock;
        private UIRule uiRule;
        private GameUIJiangChi uiJiangChi;
        private GameUIWinPool uiWinPool;
        private GamePlayerInfor uiPlayerInfo;
        private UILabel LbJiangChi;
        private GameObject BtnJiangChi;
        private GameObject GoQiang;
        private GameObject GoNote;
        private UILabel[] LbNotes = new UILabel[4];
        private GameObject BtnKaiPai;

        /// <summary>
        /// Phase durations passed to ShowClock by the live messages: iNtTime for the rob notice,
        /// iThinkTime for betting and iShowCardTime after dealing. Only station messages set them
        /// through SetTimes, so before the first station message they are 0.
        /// </summary>
        private byte iBeginTime, iThinkTime, iNtTime, iShowCardTime;
        /// <summary>
        /// View seat of the banker, or -1 when there is none. SendCard deals backs to this seat,
        /// and ShowNote hides the bet buttons when the value is 0.
        /// </summary>
        private int ntView = -1;
        /// <summary>
        /// The four bet amounts offered on the buttons. SendNote sends noteMoney[index] for the
        /// clicked button, so ShowNote must run first.
        /// </summary>
        private long[] noteMoney = new long[4];
        private long poolMoney;
        /// <summary>
        /// Taken from the pool config message and passed to the rule panel when it opens.
        /// </summary>
        private int iTax;
        /// <summary>
        /// Pool win history. SUB_GM_POOL_RECORD replaces the whole list, and PoolDistribute appends
        /// to it while keeping at most 10 entries.
        /// </summary>
        private List<JiangChiInfo> jiangChiList = new List<JiangChiInfo>();

        void Start()
        {
            Instance = this;
            // Must be set before View and Action_UserSit run below, because both compare stations
            // against it.
            uDeskPeople = 5;
            // The audio object is created and then parented under the game root, so it lives with
            // this table's objects.
            AudioGameManager audio = new GameObject("AudioManager").AddComponent<AudioGameManager>();
            audio.InitUi();
            UICommonHelp.SetParent(gameObject, audio.gameObject);

            for (int i = 0; i < seats.Length; i++)
            {
                seats[i] = UICommonHelp.FindChildByName<UIPlayerGroup>(gameObject, "Playeritems/" + i);
                seats[i].StartCardPosition = Config.StartCardPosition[i];
                // 五张牌以座位为中心排开
                seats[i].AddXValue = -Config.StartCardPosition[i].x / 2;
                // The local copy is needed because the lambda captures a variable, and a for-loop
                // variable is shared across iterations. Without the copy, every head click would
                // see the final value 5 and index past the end of users.
                int view = i;
                UIEventListener.Get(UICommonHelp.FindChildByName(seats[i].gameObject, "IconHeadBox/ImHead").gameObject).onClick = go => ShowPlayerInfo(view);
            }
            // Marks view seat 0 as the local player's own group.
            seats[0].IsMyselfGroup = 0;

            clock = UICommonHelp.FindChildByName<UIClock>(gameObject, "TipsGroup/LbTime");
            uiRule = UICommonHelp.FindChildByName<UIRule>(gameObject, "GameHelp");
            uiJiangChi = UICommonHelp.FindChildByName<GameUIJiangChi>(gameObject, "Game_JiangChi");
            uiWinPool = UICommonHelp.FindChildByName<GameUIWinPool>(gameObject, "Game_JiangChi_Win");
            uiPlayerInfo = UICommonHelp.FindChildByName<GamePlayerInfor>(gameObject, "GamePlayerInfor");
            BtnJiangChi = UICommonHelp.FindChildByName(gameObject, "BtnJiangChi").gameObject;
            LbJiangChi = UICommonHelp.FindChildByName<UILabel>(gameObject, "BtnJiangChi/Label_Coin");
            UIEventListener.Get(BtnJiangChi).onClick = OnBtnJiangChi;
            UIEventListener.Get(UICommonHelp.FindChildByName(gameObject, "Btn_Group/BtnRule").gameObject).onClick = OnBtnRule;

            GoQiang = UICommonHelp.FindChildByName(gameObject, "Btn_Group/Qiang_Box").gameObject;
            // The rob choice byte is 1 for the rob button and 0 for the decline button. SendRob
            // forwards it unchanged.
            UIEventListener.Get(UICommonHelp.FindChildByName(GoQiang, "BtnQiang").gameObject).onClick = go => SendRob(1);
            UIEventListener.Get(UICommonHelp.FindChildByName(GoQiang, "BtnBuQiang").gameObject).onClick = go => SendRob(0);
            GoNote = UICommonHelp.FindChildByName(gameObject, "Btn_Group/Note_Box").gameObject;
            for (int i = 0; i < LbNotes.Length; i++)
            {
                GameObject btn = UICommonHelp.FindChildByName(GoNote, "BtnNote" + i).gameObject;
                LbNotes[i] = UICommonHelp.FindChildByName<UILabel>(btn, "Label");
                int index = i;
                // Copied for the same closure reason as above. Button i sends the amount in
                // noteMoney[i].
                UIEventListener.Get(btn).onClick = go => SendNote(index);
            }
            BtnKaiPai = UICommonHelp.FindChildByName(gameObject, "Btn_Group/BtnKaiPai").gameObject;
            UIEventListener.Get(BtnKaiPai).onClick = OnBtnKaiPai;

            // Every panel, the clock and all three action boxes start hidden. Only incoming
            // messages or clicks reveal them.
            UICommonHelp.SetActiveStatus(false, clock.gameObject, uiRule.gameObject, uiJiangChi.gameObject, uiWinPool.gameObject, uiPlayerInfo.gameObject, GoQiang, GoNote, BtnKaiPai);
            // If the local user is already seated on entry, their seat is drawn now, before any
            // sit event arrives.
            if (MyUserInfo.iDeskStation < uDeskPeople)
            {
                Action_UserSit(MyUserInfo);
            }
            Action_ResetBGVolume();
            EventManager.Instance.Excute(AUDIOMANAGER.PLAYBGSOURCE, new EventParams("cheerful"));
            // Kept last, after every field that the message handlers dereference has been
            // assigned.
            GameBase_StartListenData();
        }

        public override void HandleData(_Define.NetMessageHead headStruct, byte[] dataMsg)
        {
            // Messages with any other main ID are ignored here.
            if (headStruct.dwMainID != (uint)GameRoomConfig.NetMsgMain.ASS_GR_GAME_BASE)
            {
                return;
            }
            switch ((GAME_MSG_TYPE)headStruct.dwAssistantID)
            {
                case GAME_MSG_TYPE.GM_SUB_GAMESTATION:
                    // The first byte of a station payload is the game state, so an empty payload
                    // is skipped to avoid reading index 0.
                    if (dataMsg.Length > 0)
                    {
                        GameStation((GAME_STATE)dataMsg[0], dataMsg);
                    }
                    break;
                case GAME_MSG_TYPE.GM_SUB_ROBNT_NOTICE:
                    // A rob notice opens a new round. It clears the previous one, starts the clock
                    // with the stored iNtTime and shows the rob box.
                    ResetRound();
                    ShowClock(iNtTime);
                    GoQiang.SetActive(true);
                    break;
                case GAME_MSG_TYPE.GM_SUB_ROBNT_RESULT:
                    // Each struct message below is parsed only when IsMatchLength accepts the
                    // payload size. Any other payload is dropped without a change.
                    if (IsMatchLength<CMD_GM_RobNt_Result>(dataMsg))
                    {
                        CMD_GM_RobNt_Result rob = DataParse.BytesToStruct<CMD_GM_RobNt_Result>(dataMsg);
                        seats[View(rob.uDeskStation)].ShowOrHideQiangZhuangTishi(true, rob.bIsQiang != 0);
                        // Only the local player's own echo hides the rob box. Other seats only get
                        // their hint shown.
                        if (View(rob.uDeskStation) == 0)
                        {
                            GoQiang.SetActive(false);
                        }
                    }
                    break;
                case GAME_MSG_TYPE.GM_SUB_NTRESULT:
                    if (IsMatchLength<CMD_GM_NtResult>(dataMsg))
                    {
                        // Once the banker is fixed, the rob box is hidden and every seat's rob
                        // hint is cleared.
                        SetNt(DataParse.BytesToStruct<CMD_GM_NtResult>(dataMsg).iNtStation);
                        GoQiang.SetActive(false);
                        for (int i = 0; i < seats.Length; i++)
                        {
                            seats[i].ShowOrHideQiangZhuangTishi(false, false);
                        }
                    }
                    break;
                case GAME_MSG_TYPE.GM_SUB_STATE_NOTE:
                    if (IsMatchLength<CMD_GM_State_Note>(dataMsg))
                    {
                        CMD_GM_State_Note note = DataParse.BytesToStruct<CMD_GM_State_Note>(dataMsg);
                        // SetNt runs before ShowNote because ShowNote reads ntView to hide the bet
                        // buttons from the banker.
                        SetNt(note.uNtStation);
                        ShowNote(note.iMaxXiaZhu);
                        ShowClock(iThinkTime);
                    }
                    break;
                case GAME_MSG_TYPE.GM_SUB_NOTERESULT:
                    if (IsMatchLength<CMD_GM_NoteResult>(dataMsg))
                    {
                        CMD_GM_NoteResult result = DataParse.BytesToStruct<CMD_GM_NoteResult>(dataMsg);
                        int view = View(result.uDeskStation);
                        // Recording the bet at the view seat is what later makes SendCard deal
                        // card backs to that seat.
                        bets[view] = result.iMoney;
                        seats[view].PlayChouMaAnimation(result.iMoney);
                        if (view == 0)
                        {
                            GoNote.SetActive(false);
                        }
                    }
                    break;
                case GAME_MSG_TYPE.GM_SUB_SENDCARD:
                    if (IsMatchLength<CMD_GM_SendCard>(dataMsg))
                    {
                        CMD_GM_SendCard send = DataParse.BytesToStruct<CMD_GM_SendCard>(dataMsg);
                        // Only the first iCardCount bytes of bCard are used. For example,
                        // iCardCount = 5 yields a 5-byte hand.
                        byte[] cards = new byte[send.iCardCount];
                        Array.Copy(send.bCard, cards, cards.Length);
                        SendCard(cards);
                        ShowClock(iShowCardTime);
                    }
                    break;
                case GAME_MSG_TYPE.GM_SUB_OPENCARD:
                    // The button is hidden only when the open-card message comes from the local
                    // player's station.
                    if (IsMatchLength<CMD_GM_Begin_OpenCard>(dataMsg) && View(DataParse.BytesToStruct<CMD_GM_Begin_OpenCard>(dataMsg).cbDeskStation) == 0)
                    {
                        BtnKaiPai.SetActive(false);
                    }
                    break;
                case GAME_MSG_TYPE.GM_SUB_OPENCARD_RESULT:
                    if (IsMatchLength<CMD_GM_OpenCard_Result>(dataMsg))
                    {
                        CMD_GM_OpenCard_Result open = DataParse.BytesToStruct<CMD_GM_OpenCard_Result>(dataMsg);
                        if (View(open.uDeskStation) == 0)
                        {
                            BtnKaiPai.SetActive(false);
                        }
                        // Reveals the hand and card type of whichever seat opened, including the
                        // local player's.
                        seats[View(open.uDeskStation)].KaiPai(false, open.bCard, open.iCardType);
                    }
                    break;
                case GAME_MSG_TYPE.GM_SUB_CONTINUE_SETTLEMENT:
                    if (IsMatchLength<GameCutStruct>(dataMsg))
                    {
                        Settlement(DataParse.BytesToStruct<GameCutStruct>(dataMsg));
                    }
                    break;
                case GAME_MSG_TYPE.SUB_GM_POOLDATA_FRESH:
                    if (IsMatchLength<CMD_GR_PoolData_Fresh>(dataMsg))
                    {
                        SetPool(DataParse.BytesToStruct<CMD_GR_PoolData_Fresh>(dataMsg).iPoolMoney);
                    }
                    break;
                case GAME_MSG_TYPE.SUB_GM_POOL_DISTRIBUTE:
                    // This payload is split into consecutive records of the struct's size. No
                    // length check is applied here.
                    PoolDistribute(DataParse.ByteListToStructList<CMD_GR_PoolData_Distrubute>(dataMsg, DataParse.GetStructLength<CMD_GR_PoolData_Distrubute>()));
                    break;
                case GAME_MSG_TYPE.SUB_GM_POOL_CONFIG:
                    if (IsMatchLength<CMD_GR_PoolConfig>(dataMsg))
                    {
                        CMD_GR_PoolConfig config = DataParse.BytesToStruct<CMD_GR_PoolConfig>(dataMsg);
                        iTax = config.Tax;
                        uiJiangChi.SetPlane(config.CardTypePro);
                        // The pool button is shown only while the config's switch byte is nonzero.
                        BtnJiangChi.SetActive(config.cbPoolSwitch != 0);
                    }
                    break;
                case GAME_MSG_TYPE.SUB_GM_POOL_RECORD:
                    // The history is replaced outright, with no 10-entry cap, unlike
                    // PoolDistribute.
                    jiangChiList.Clear();
                    foreach (SUB_GM_PoolRecord record in DataParse.ByteListToStructList<SUB_GM_PoolRecord>(dataMsg, DataParse.GetStructLength<SUB_GM_PoolRecord>()))
                    {
                        // sTime is read as ASCII with trailing zero bytes trimmed. For example,
                        // "12:30:05" followed by padding zeros becomes "12:30:05".
                        jiangChiList.Add(new JiangChiInfo() { UserName = CommonManager.ByteArrayToString(record.sName), DataTime = System.Text.Encoding.ASCII.GetString(record.sTime).TrimEnd('\0'), UserImageNO = record.cbFace, WinMoney = record.iPoolMoney.ToString(), CardType = record.bCardType });
                    }
                    break;
            }
        }

        /// <summary>
        /// 断线重连或进入时的游戏状态
        /// </summary>
        private void GameStation(GAME_STATE state, byte[] dataMsg)
        {
            // The table is cleared first, so each restored state builds on an empty round.
            ResetRound();
            switch (state)
            {
                // In both waiting states the client stores the timings and pool, then sends agree
                // straight away.
                case GAME_STATE.GS_WAIT_SETGAME:
                case GAME_STATE.GS_WAIT_ARGEE:
                    if (IsMatchLength<CMD_GM_Station_Agree>(dataMsg))
                    {
                        CMD_GM_Station_Agree agree = DataParse.BytesToStruct<CMD_GM_Station_Agree>(dataMsg);
                        SetTimes(agree.iBeginTime, agree.iThinkTime, agree.iNtTime, agree.iShowCardTime);
                        SetPool(agree.iActiveRewardVaul);
                        SendAgree();
                    }
                    break;
                case GAME_STATE.GS_XUANZHUANG:
                    if (IsMatchLength<CMD_GM_Station_RobNt>(dataMsg))
                    {
                        CMD_GM_Station_RobNt rob = DataParse.BytesToStruct<CMD_GM_Station_RobNt>(dataMsg);
                        SetTimes(rob.iBeginTime, rob.iThinkTime, rob.iNtTime, rob.iShowCardTime);
                        SetPool(rob.iActiveRewardVaul);
                        ShowClock(rob.iLeaveTime);
                        // The MyStation() < 5 check keeps the bIsDo index in range. The rob box
                        // appears only if the local station's bIsDo entry is nonzero.
                        GoQiang.SetActive(MyStation() < 5 && rob.bIsDo[MyStation()] != 0);
                    }
                    break;
                case GAME_STATE.GS_XIAZHU:
                    if (IsMatchLength<CMD_GM_Station_Note>(dataMsg))
                    {
                        CMD_GM_Station_Note note = DataParse.BytesToStruct<CMD_GM_Station_Note>(dataMsg);
                        SetTimes(note.iBeginTime, note.iThinkTime, note.iNtTime, note.iShowCardTime);
                        SetPool(note.iActiveRewardVaul);
                        // The order matters here. The banker is set and bets are restored first.
                        // Then bets[0] == 0 means the local player has not bet yet, so the buttons
                        // are offered, and ShowNote still hides them when the local player is the
                        // banker.
                        SetNt(note.iNtStation);
                        ShowBets(note.iXiaZhuNum);
                        if (bets[0] == 0)
                        {
                            ShowNote(note.iDongTaiBeiLv);
                        }
                        ShowClock(note.iLeaveTime);
                    }
                    break;
                case GAME_STATE.GS_FAPAI:
                    if (IsMatchLength<CMD_GM_Station_SendCard>(dataMsg))
                    {
                        CMD_GM_Station_SendCard send = DataParse.BytesToStruct<CMD_GM_Station_SendCard>(dataMsg);
                        SetTimes(send.iBeginTime, send.iThinkTime, send.iNtTime, send.iShowCardTime);
                        SetPool(send.iActiveRewardVaul);
                        // SetNt and ShowBets must run before SendCard, because SendCard uses
                        // ntView and bets to choose which seats get card backs.
                        SetNt(send.iNtStation);
                        ShowBets(send.iXiaZhuNum);
                        SendCard(send.iUserCardList);
                        ShowClock(send.iLeaveTime);
                    }
                    break;
                case GAME_STATE.GS_BIPAI:
                    if (IsMatchLength<CMD_GM_Station_OpenCard>(dataMsg))
                    {
                        CMD_GM_Station_OpenCard open = DataParse.BytesToStruct<CMD_GM_Station_OpenCard>(dataMsg);
                        SetTimes(open.iBeginTime, open.iThinkTime, open.iNtTime, open.iShowCardTime);
                        SetPool(open.iActiveRewardVaul);
                        SetNt(open.iNtStation);
                        for (int i = 0; i < open.bIsDo.Length; i++)
                        {
                            // Stations whose bIsDo entry is 0 took no part in this round, so they
                            // get no chips or cards.
                            if (open.bIsDo[i] == 0)
                            {
                                continue;
                            }
                            UIPlayerGroup seat = seats[View(i)];
                            bets[View(i)] = open.iXiaZhuNum[i];
                            if (open.iXiaZhuNum[i] > 0)
                            {
                                seat.PlayChouMaAnimation(open.iXiaZhuNum[i]);
                            }
                            seat.InitCards(open.iUserCardList[i].data);
                            seat.ShowOrHideAllCards(true);
                            // Hands already opened are rearranged and their type is shown.
                            // Unopened hands stay as dealt.
                            if (open.iDoShowCard[i] != 0)
                            {
                                seat.SetCardNtUp(open.CardNN[i].data);
                                seat.ShowNiuPai(open.iCardType[i]);
                            }
                        }
                        // Worked example: local station 2 with bIsDo[2] = 1 and iDoShowCard[2] = 0
                        // shows the button. Once iDoShowCard[2] is nonzero, it stays hidden.
                        BtnKaiPai.SetActive(MyStation() < 5 && open.bIsDo[MyStation()] != 0 && open.iDoShowCard[MyStation()] == 0);
                        ShowClock(open.iLeaveTime);
                    }
                    break;
                case GAME_STATE.GS_WAIT_NEXT:
                    if (IsMatchLength<CMD_GM_Station_Next>(dataMsg))
                    {
                        CMD_GM_Station_Next next = DataParse.BytesToStruct<CMD_GM_Station_Next>(dataMsg);
                        SetTimes(next.iBeginTime, next.iThinkTime, next.iNtTime, next.iShowCardTime);
                        SetPool(next.iActiveRewardVaul);
                        SendAgree();
                    }
                    break;
            }
        }

        /// <summary>
        /// 一局开始：清掉上一局的庄、注、牌和结算
        /// </summary>
        private void ResetRound()
        {
            // -1 means no banker, so no seat matches ntView until SetNt runs.
            ntView = -1;
            for (int i = 0; i < seats.Length; i++)
            {
                bets[i] = 0;
                seats[i].ResetReadyPlayerGroup();
                seats[i].ShowOrHideQiangZhuangTishi(false, false);
                seats[i].ShowOrHideReadyTishi(false);
            }
            UICommonHelp.SetActiveStatus(false, GoQiang, GoNote, BtnKaiPai);
        }

        private void SetTimes(byte beginTime, byte thinkTime, byte ntTime, byte showCardTime)
        {
            iBeginTime = beginTime;
            iThinkTime = thinkTime;
            iNtTime = ntTime;
            iShowCardTime = showCardTime;
        }

        private void SetNt(int ntStation)
        {
            // Each seat's banker marker is refreshed, so only the seat at ntView keeps it.
            ntView = View(ntStation);
            for (int i = 0; i < seats.Length; i++)
            {
                seats[i].ShowOrHideZhuangTishi(i == ntView);
            }
        }

        /// <summary>
        /// xiaZhu is indexed by server station and written at the view seat. For example, xiaZhu[2]
        /// = 100 with View(2) = 4 sets bets[4] = 100 and animates chips at seat 4. Zero entries
        /// store 0 with no animation.
        /// </summary>
        private void ShowBets(int[] xiaZhu)
        {
            for (int i = 0; i < xiaZhu.Length; i++)
            {
                bets[View(i)] = xiaZhu[i];
                if (xiaZhu[i] > 0)
                {
                    seats[View(i)].PlayChouMaAnimation(xiaZhu[i]);
                }
            }
        }

        /// <summary>
        /// 闲家下注按钮：庄家不下注
        /// </summary>
        private void ShowNote(long[] money)
        {
            // Exactly four amounts are copied, one per button, into noteMoney for SendNote.
            Array.Copy(money, noteMoney, noteMoney.Length);
            for (int i = 0; i < LbNotes.Length; i++)
            {
                LbNotes[i].text = GameBase.ParseValue(noteMoney[i]);
            }
            GoNote.SetActive(ntView != 0);
        }

        /// <summary>
        /// 发牌：自己的牌正面朝上可摸起，在局中的其他人是牌背
        /// </summary>
        private void SendCard(byte[] myCards)
        {
            for (int i = 0; i < seats.Length; i++)
            {
                if (i == 0)
                {
                    seats[i].InitCards(myCards);
                    seats[i].SetIsCanHit(true);
                }
                else if (bets[i] > 0 || i == ntView)
                {
                    // Other seats get five zero bytes only if they bet or are the banker. All
                    // remaining seats are skipped and show no cards.
                    seats[i].InitCards(new byte[5]);
                }
                else
                {
                    continue;
                }
                seats[i].ShowOrHideAllCards(true);
            }
            // The open-card button is shown after every deal, including a deal rebuilt during
            // reconnect.
            BtnKaiPai.SetActive(true);
        }

        private void Settlement(GameCutStruct cut)
        {
            ServeTax = cut.iFuWuFeiMoney;
            UICommonHelp.SetActiveStatus(false, GoQiang, GoNote, BtnKaiPai);
            for (int i = 0; i < cut.iCountCard.Length; i++)
            {
                // A positive iCountCard entry marks a station that held cards. Only those seats
                // show their win or loss.
                if (cut.iCountCard[i] > 0)
                {
                    seats[View(i)].ShowWinLost(cut.iTurePoint[i]);
                }
            }
            ShowClock(cut.iEndTimes);
            // Agree is sent automatically right after settlement, so the client is ready for the
            // next round without a click.
            SendAgree();
        }

        private void SetPool(long money)
        {
            poolMoney = money;
            LbJiangChi.text = GameBase.ParseValue(poolMoney);
            // The label is always updated. The panel is updated only while open, because
            // OnBtnJiangChi passes the current poolMoney when it opens.
            if (uiJiangChi.gameObject.activeSelf)
            {
                uiJiangChi.UpdatePoolData(poolMoney);
            }
        }

        /// <summary>
        /// 奖池发奖：获奖者加钱，本桌获奖者弹出获奖界面，并记入奖池记录
        /// </summary>
        private void PoolDistribute(List<CMD_GR_PoolData_Distrubute> list)
        {
            List<PoolPrizeInfo> prizeList = new List<PoolPrizeInfo>();
            foreach (CMD_GR_PoolData_Distrubute distrubute in list)
            {
                SUserBaseInfo user = GetUserItemInfoById((int)distrubute.uUserId);
                // Winners not found by ID are skipped entirely. They get neither a seat update nor
                // a history entry.
                if (user == null)
                {
                    continue;
                }
                // Only winners at this desk with a seat from 0 to 4 get a seat update and a
                // prize-panel entry.
                if (user.iDeskNO == MyUserInfo.iDeskNO && user.iDeskStation < uDeskPeople)
                {
                    UIPlayerGroup seat = seats[View(user.iDeskStation)];
                    seat.UpDatePool(distrubute.uPoolMoney);
                    byte[] cards = new byte[5];
                    for (int i = 0; i < cards.Length; i++)
                    {
                        // The winner's five cards are read back from the seat for display in the
                        // prize panel.
                        cards[i] = seat.GetCardData(i);
                    }
                    prizeList.Add(new PoolPrizeInfo() { UserName = user.szNickName, UserImageNO = user.iImageNO, WinMoney = distrubute.uPoolMoney.ToString(), uCardType = (int)distrubute.uCardType, CardData = cards });
                }
                // The cap is 10 entries. With 10 already stored, the oldest is removed before the
                // append, so the count stays 10.
                if (jiangChiList.Count >= 10)
                {
                    jiangChiList.RemoveAt(0);
                }
                // The entry is stamped with the client's local time, not a server time.
                jiangChiList.Add(new JiangChiInfo() { UserName = user.szNickName, UserImageNO = user.iImageNO, WinMoney = distrubute.uPoolMoney.ToString(), CardType = (int)distrubute.uCardType, DataTime = DateTime.Now.ToString("HH:mm:ss") });
            }
            // The prize panel opens only if at least one winner sits at this desk.
            if (prizeList.Count > 0)
            {
                uiWinPool.gameObject.SetActive(true);
                uiWinPool.ShowUi();
                uiWinPool.UpdateUI(prizeList);
            }
            if (uiJiangChi.gameObject.activeSelf)
            {
                uiJiangChi.UpdateUI(jiangChiList);
            }
        }

        private void ShowClock(int time)
        {
            clock.gameObject.SetActive(true);
            // The clock is started with no callback, so nothing runs when it expires.
            clock.StartClock(time, null);
        }

        /// <summary>
        /// 同意开始（准备）
        /// </summary>
        private void SendAgree()
        {
            // The local seat shows its ready hint before the agree message is sent.
            seats[0].ShowOrHideReadyTishi(true);
            SendGameData((int)GameRoomConfig.NetMsgMain.ASS_GR_GAME_BASE, (int)ASS_MSG_TYPE.SUB_GM_AGREE_INGAME);
        }

        private void SendRob(byte isQiang)
        {
            // The box is hidden before sending so the choice cannot be sent twice. The server's
            // echo hides it again.
            GoQiang.SetActive(false);
            SendGameData(new CMD_GM_RobNt_Result() { uDeskStation = MyStation(), bIsQiang = isQiang }, (int)GameRoomConfig.NetMsgMain.ASS_GR_GAME_BASE, (int)GAME_MSG_TYPE.GM_SUB_ROBNT_RESULT);
        }

        private void SendNote(int index)
        {
            GoNote.SetActive(false);
            // The amount is sent together with the button index it came from.
            SendGameData(new CMD_GM_NoteResult() { uDeskStation = MyStation(), iMoney = noteMoney[index], iChouMaIndex = index }, (int)GameRoomConfig.NetMsgMain.ASS_GR_GAME_BASE, (int)GAME_MSG_TYPE.GM_SUB_NOTERESULT);
        }

        private void OnBtnKaiPai(GameObject go)
        {
            BtnKaiPai.SetActive(false);
            SendGameData(new CMD_GM_Begin_OpenCard() { cbDeskStation = (byte)MyStation() }, (int)GameRoomConfig.NetMsgMain.ASS_GR_GAME_BASE, (int)GAME_MSG_TYPE.GM_SUB_OPENCARD);
        }

        private void OnBtnJiangChi(GameObject go)
        {
            uiJiangChi.gameObject.SetActive(true);
            // The panel is refreshed with the current pool amount and history each time it opens.
            uiJiangChi.ShowUi(poolMoney);
            uiJiangChi.UpdateUI(jiangChiList);
        }

        private void OnBtnRule(GameObject go)
        {
            uiRule.gameObject.SetActive(true);
            uiRule.ShowUi(iTax);
        }

        private void ShowPlayerInfo(int view)
        {
            // Clicks on an empty seat do nothing.
            SUserBaseInfo user = users[view];
            if (user == null)
            {
                return;
            }
            uiPlayerInfo.gameObject.SetActive(true);
            uiPlayerInfo.Show(new PlayerInfo() { UserId = user.uiUserID, UserImageNO = user.iImageNO, iPhotoFrame = user.iPhotoFrame, UserName = user.szNickName, UserMoney = user.iMoney, szGameSign = user.szGameSign, iWinCount = user.iWinCount, iLostCount = user.iLostCount });
        }

        // 用户进入
        public override void Action_UserSit(SUserBaseInfo userInfo)
        {
            // Stations 5 and above are ignored before anything is recorded.
            if (userInfo.iDeskStation >= uDeskPeople)
            {
                return;
            }
            KeepUserSit(userInfo);
            int view = View(userInfo.iDeskStation);
            users[view] = userInfo;
            seats[view].gameObject.SetActive(true);
            seats[view].ResetPlayerGroup(userInfo);
        }

        public override void Action_UserLeft(SUserBaseInfo userInfo)
        {
            // KeepUserLeft runs for every leaving user, before the range check that guards the
            // seat arrays.
            KeepUserLeft(userInfo);
            if (userInfo.iDeskStation < uDeskPeople)
            {
                users[View(userInfo.iDeskStation)] = null;
                seats[View(userInfo.iDeskStation)].gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// 服务器座位号转成界面座位（0是自己）；还没坐下时按服务器座位显示
        /// </summary>
        private int View(int station)
        {
            // If the local user is not seated, the server station is used directly, so view 0 is
            // then server station 0.
            return MyStation() < uDeskPeople ? GetPlayerDirectionView(station) : station;
        }

        private int MyStation()
        {
            return MyUserInfo.iDeskStation;
        }
    }
}
