/*
 * Receives game-room messages for a five-seat card table and turns them into seat animations,
 * buttons, a countdown clock and prize-pool panels. Button clicks send the player's bid,
 * multiplier choice and card arrangement back to the server. Start finds every UI reference and
 * wires the clicks, and only then calls GameBase_StartListenData. HandleData routes each message
 * by its assistant ID. GameStation rebuilds the table after joining or reconnecting, and
 * StateUpdate moves it through the bid, multiplier, show-card, result and settlement phases.
 * Values stored in one phase (cards, multipliers, card counts, winnings, banker seat) are read by
 * the handlers of later phases.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Common;

namespace _105
{
    /// <summary>
    /// 看牌抢庄牛牛的消息接收者：解析服务器消息，驱动 GameUIManager 的桌面，并发送抢庄、选倍、摊牌和排队
    /// </summary>
    public class GameManager : GameBase
    {
        /// <summary>
        /// Assigned in Start, so it stays null until this component has started.
        /// </summary>
        public static GameManager Instance;

        /// <summary>
        /// 服务费（游戏状态消息带来）
        /// </summary>
        public int ServeTax;

        /// <summary>
        /// Scene references below are all looked up once in Start and never reassigned.
        /// </summary>
        private GameUIManager ui;
        private UIClock clock;
        private UIRule uiRule;
        private GameUIJiangChi uiJiangChi;
        private GameUIWinPool uiWinPool;
        private GamePlayerInfor uiPlayerInfo;
        private UILabel LbJiangChi;
        private GameObject BtnJiangChi;
        private GameObject GoQiang;
        /// <summary>
        /// Index i is the multiplier the button bids; clicking button 2 sends bValue 2.
        /// </summary>
        private GameObject[] BtnQiangs = new GameObject[5];
        private GameObject GoPoint;
        /// <summary>
        /// Label i shows basePoint[i]; a click sends the index i, not the multiplier it displays.
        /// </summary>
        private UILabel[] LbPoints = new UILabel[5];
        private GameObject BtnTanPai;
        /// <summary>
        /// Indexed by view seat (0 is the local player); null marks an empty seat, which DealFirst
        /// and DealSecond skip and ShowPlayerInfo ignores.
        /// </summary>
        private SUserBaseInfo[] users = new SUserBaseInfo[5];
        /// <summary>
        /// Phase durations in milliseconds, filled only by GameStation; until that message arrives
        /// they are zero and StateUpdate starts a zero-second clock.
        /// </summary>
        private int RobRankerTick, SelectPointTick, ShowCardTick, ShowCardResultTick, AccountTick;
        /// <summary>
        /// View seat of the banker, or -1 when none is known; comparing it with 0 tells whether the
        /// local player is banker.
        /// </summary>
        private int ntView = -1;
        /// <summary>
        /// Slots 0-3 come from DealFirst and slot 4 from the show-card phase; the full five are
        /// sent on show.
        /// </summary>
        private byte[] myCards = new byte[5];
        /// <summary>
        /// Multiplier values offered this round; the select-result handler turns a received index
        /// into chips through this array.
        /// </summary>
        private int[] basePoint = new int[5];
        /// <summary>
        /// cardCount and winMoney are indexed by server station, not view, and carry the show-card
        /// result over to the settlement phase.
        /// </summary>
        private byte[] cardCount = new byte[5];
        private long[] winMoney = new long[5];
        /// <summary>
        /// Last pool total received, passed to the pool panel when it opens.
        /// </summary>
        private long poolMoney;
        /// <summary>
        /// Tax from the pool config message, shown by the rule panel; separate from ServeTax.
        /// </summary>
        private int iTax;
        /// <summary>
        /// Pool winner history: replaced wholesale by a record message, appended to by
        /// PoolDistribute.
        /// </summary>
        private List<JiangChiInfo> jiangChiList = new List<JiangChiInfo>();

        void Start()
        {
            Instance = this;
            // Must be set before the seat checks below, since MyStation() < uDeskPeople decides
            // whether the local player is at the table.
            uDeskPeople = 5;
            ui = GameUIManager.Instance;
            clock = UICommonHelp.FindChildByName<UIClock>(gameObject, "TipsGroup/LbTime");
            uiRule = UICommonHelp.FindChildByName<UIRule>(gameObject, "GameHelp");
            uiJiangChi = UICommonHelp.FindChildByName<GameUIJiangChi>(gameObject, "Game_JiangChi");
            uiWinPool = UICommonHelp.FindChildByName<GameUIWinPool>(gameObject, "Game_JiangChi_Win");
            uiPlayerInfo = UICommonHelp.FindChildByName<GamePlayerInfor>(gameObject, "GamePlayerInfor");
            BtnJiangChi = UICommonHelp.FindChildByName(gameObject, "BtnJiangChi").gameObject;
            LbJiangChi = UICommonHelp.FindChildByName<UILabel>(gameObject, "BtnJiangChi/Label_Coin");
            GoQiang = UICommonHelp.FindChildByName(gameObject, "Btn_Group/Qiang_Box").gameObject;
            GoPoint = UICommonHelp.FindChildByName(gameObject, "Btn_Group/Point_Box").gameObject;
            BtnTanPai = UICommonHelp.FindChildByName(gameObject, "Btn_Group/BtnTanPai").gameObject;
            for (int i = 0; i < ui.seats.Length; i++)
            {
                // The for-loop variable is shared by every iteration, so it is copied into a local
                // that each lambda captures separately.
                int view = i;
                BtnQiangs[i] = UICommonHelp.FindChildByName(GoQiang, "BtnQiang" + i).gameObject;
                LbPoints[i] = UICommonHelp.FindChildByName<UILabel>(GoPoint, "BtnPoint" + i + "/Label");
                // Clicking a seat's head shows the player sitting in that view seat.
                UIEventListener.Get(UICommonHelp.FindChildByName(ui.seats[i].gameObject, "IconHeadBox/ImHead").gameObject).onClick = go => ShowPlayerInfo(view);
                // Sent under the same assistant ID that the server uses for its rob reply, which
                // HandleData handles below.
                UIEventListener.Get(BtnQiangs[i]).onClick = go => SendGameData(new CMD_GM_RobRanker() { bDeskStation = (byte)MyStation(), bValue = (byte)view }, (int)GameRoomConfig.NetMsgMain.ASS_GR_GAME_BASE, (int)GAME_MSG_TYPE.GM_SUB_ROBRANKER_RESULT);
                UIEventListener.Get(LbPoints[i].transform.parent.gameObject).onClick = go => SendGameData(new CMD_GM_SelectPoint() { bDeskStation = (byte)MyStation(), bPointIndex = (byte)view }, (int)GameRoomConfig.NetMsgMain.ASS_GR_GAME_BASE, (int)GAME_MSG_TYPE.GM_SUB_SELECTPOINT_RESULT);
            }
            UIEventListener.Get(BtnTanPai).onClick = OnBtnTanPai;
            UIEventListener.Get(BtnJiangChi).onClick = OnBtnJiangChi;
            UIEventListener.Get(UICommonHelp.FindChildByName(gameObject, "Btn_Group/BtnRule").gameObject).onClick = OnBtnRule;
            // Every panel and action group starts hidden; later messages switch on only what the
            // current phase needs.
            UICommonHelp.SetActiveStatus(false, clock.gameObject, uiRule.gameObject, uiJiangChi.gameObject, uiWinPool.gameObject, uiPlayerInfo.gameObject, GoQiang, GoPoint, BtnTanPai);
            // Draws the local player's own seat at once when their station lies within the five
            // seats.
            if (MyStation() < uDeskPeople)
            {
                Action_UserSit(MyUserInfo);
            }
            Action_ResetBGVolume();
            EventManager.Instance.Excute(AUDIOMANAGER.PLAYBGSOURCE, new EventParams("cheerful"));
            // Listening starts last, so that message handlers only run once all fields above are
            // set.
            GameBase_StartListenData();
        }

        public override void HandleData(_Define.NetMessageHead headStruct, byte[] dataMsg)
        {
            // Only table messages are handled here; anything else is dropped.
            if (headStruct.dwMainID != (uint)GameRoomConfig.NetMsgMain.ASS_GR_GAME_BASE)
            {
                return;
            }
            switch ((GAME_MSG_TYPE)headStruct.dwAssistantID)
            {
                case GAME_MSG_TYPE.GM_SUB_GAMESTATION:
                    // Each fixed-size message is parsed only when its length matches the struct;
                    // otherwise it is ignored silently.
                    if (IsMatchLength<CMD_GM_Station_Base>(dataMsg))
                    {
                        GameStation(dataMsg);
                    }
                    break;
                case GAME_MSG_TYPE.GM_SUB_STATE_UPDATE:
                    // The first byte names the new state; the whole buffer is passed on so the
                    // state-specific struct can be length-checked and parsed.
                    if (dataMsg.Length > 0)
                    {
                        StateUpdate((GAME_STATE)dataMsg[0], dataMsg);
                    }
                    break;
                case GAME_MSG_TYPE.GM_SUB_ROBRANKER_RESULT:
                    if (IsMatchLength<CMD_GM_RobRanker>(dataMsg))
                    {
                        CMD_GM_RobRanker rob = DataParse.BytesToStruct<CMD_GM_RobRanker>(dataMsg);
                        ui.seats[View(rob.bDeskStation)].ShowOrHideQiangZhuangTishi(true, rob.bValue);
                        // The local player's own bid is acknowledged, so the bid buttons go away.
                        if (View(rob.bDeskStation) == 0)
                        {
                            GoQiang.SetActive(false);
                        }
                    }
                    break;
                case GAME_MSG_TYPE.GM_SUB_RANKER_INFO:
                    if (IsMatchLength<CMD_GM_RobRankerResult>(dataMsg))
                    {
                        CMD_GM_RobRankerResult result = DataParse.BytesToStruct<CMD_GM_RobRankerResult>(dataMsg);
                        for (int i = 0; i < result.bStation.Length; i++)
                        {
                            // bStation is indexed by station; the random-banker flicker plays on
                            // every nonzero seat, but only when more than one player bid.
                            if (result.RobRankerCount > 1 && result.bStation[i] != 0)
                            {
                                ui.seats[View(i)].RandomZhuang();
                            }
                        }
                        SetNt(result.bDeskStation);
                        GoQiang.SetActive(false);
                    }
                    break;
                case GAME_MSG_TYPE.GM_SUB_SELECTPOINT_RESULT:
                    if (IsMatchLength<CMD_GM_SelectPoint>(dataMsg))
                    {
                        CMD_GM_SelectPoint point = DataParse.BytesToStruct<CMD_GM_SelectPoint>(dataMsg);
                        // The message carries an index; the chip amount shown is the multiplier
                        // stored at that index, e.g. index 1 with basePoint {1,2,3,4,5} shows 2.
                        ui.seats[View(point.bDeskStation)].PlayChouMaAnimation(basePoint[point.bPointIndex]);
                        if (View(point.bDeskStation) == 0)
                        {
                            GoPoint.SetActive(false);
                        }
                    }
                    break;
                case GAME_MSG_TYPE.GM_SUB_SHOW_CARD_RESULT:
                    if (IsMatchLength<CMD_GM_ShowCard>(dataMsg))
                    {
                        int view = View(DataParse.BytesToStruct<CMD_GM_ShowCard>(dataMsg).bDeskStation);
                        ui.seats[view].CompleteFaPaiAnimation();
                        // When the local player's show is confirmed, the show button and
                        // calculator are hidden.
                        if (view == 0)
                        {
                            BtnTanPai.SetActive(false);
                            ui.ShowCalc(false);
                        }
                    }
                    break;
                case GAME_MSG_TYPE.GM_SUB_LEFT_NOTICE:
                    // The round is cleared and the client asks to rejoin the queue; the queue
                    // reply below shows the shelter overlay.
                    ResetRound();
                    SendGameData((int)GameRoomConfig.NetMsgMain.ASS_GR_GAME_BASE, (int)GAME_MSG_TYPE.GM_SUB_JOIN_QUEUE);
                    break;
                case GAME_MSG_TYPE.GM_SUB_JOIN_QUEUE:
                    ui.ShowShelter(true);
                    break;
                case GAME_MSG_TYPE.SUB_GM_POOLDATA_FRESH:
                    if (IsMatchLength<CMD_GR_PoolData_Fresh>(dataMsg))
                    {
                        SetPool(DataParse.BytesToStruct<CMD_GR_PoolData_Fresh>(dataMsg).iPoolMoney);
                    }
                    break;
                case GAME_MSG_TYPE.SUB_GM_POOL_DISTRIBUTE:
                    // The payload is split into a list of fixed-size records; no length check is
                    // made here.
                    PoolDistribute(DataParse.ByteListToStructList<CMD_GR_PoolData_Distrubute>(dataMsg, DataParse.GetStructLength<CMD_GR_PoolData_Distrubute>()));
                    break;
                case GAME_MSG_TYPE.SUB_GM_POOL_CONFIG:
                    if (IsMatchLength<CMD_GR_PoolConfig>(dataMsg))
                    {
                        CMD_GR_PoolConfig config = DataParse.BytesToStruct<CMD_GR_PoolConfig>(dataMsg);
                        iTax = config.Tax;
                        uiJiangChi.SetPlane(config.CardTypePro);
                        // A zero pool switch hides the pool button.
                        BtnJiangChi.SetActive(config.cbPoolSwitch != 0);
                    }
                    break;
                case GAME_MSG_TYPE.SUB_GM_POOL_RECORD:
                    // The server's record list replaces the local history instead of merging with
                    // it.
                    jiangChiList.Clear();
                    foreach (SUB_GM_PoolRecord record in DataParse.ByteListToStructList<SUB_GM_PoolRecord>(dataMsg, DataParse.GetStructLength<SUB_GM_PoolRecord>()))
                    {
                        // The time arrives as an ASCII byte field padded with trailing nulls,
                        // which are trimmed.
                        jiangChiList.Add(new JiangChiInfo() { UserName = CommonManager.ByteArrayToString(record.sName), DataTime = System.Text.Encoding.ASCII.GetString(record.sTime).TrimEnd('\0'), UserImageNO = record.cbFace, WinMoney = record.iPoolMoney.ToString(), CardType = record.bCardType });
                    }
                    break;
            }
        }

        /// <summary>
        /// 进入或断线重连时的游戏状态
        /// </summary>
        private void GameStation(byte[] dataMsg)
        {
            // Phase durations are saved for StateUpdate; the clock shown here uses the remaining
            // time iLeftTick instead of a full phase length.
            CMD_GM_Station_Base station = DataParse.BytesToStruct<CMD_GM_Station_Base>(dataMsg);
            RobRankerTick = station.RobRankerTick;
            SelectPointTick = station.SelectPointTick;
            ShowCardTick = station.ShowCardTick;
            ShowCardResultTick = station.ShowCardResultTick;
            AccountTick = station.AccountTick;
            ServeTax = station.iTax;
            // Clears any earlier round before drawing the state being rejoined.
            ResetRound();
            ShowClock(station.iLeftTick);
            switch ((GAME_STATE)station.bStation)
            {
                case GAME_STATE.GAMESTATE_ROBRANKER:
                    if (IsMatchLength<CMD_GM_Station_RobRanker>(dataMsg))
                    {
                        CMD_GM_Station_RobRanker rob = DataParse.BytesToStruct<CMD_GM_Station_RobRanker>(dataMsg);
                        DealFirst(rob.bCardData);
                        ShowQiang(rob.bMaxPoint);
                    }
                    break;
                case GAME_STATE.GAMESTATE_SELECTPOINT:
                    if (IsMatchLength<CMD_GM_Station_SelectPoint>(dataMsg))
                    {
                        CMD_GM_Station_SelectPoint select = DataParse.BytesToStruct<CMD_GM_Station_SelectPoint>(dataMsg);
                        DealFirst(select.bCardData);
                        // SetNt has to run before the ntView test below, otherwise ntView would
                        // still be -1 from ResetRound and the banker would also get multiplier
                        // buttons.
                        SetNt(select.bNtStation);
                        ShowPoints(select.iPointNum);
                        if (ntView != 0)
                        {
                            ShowPointButtons(select.iBasePoint);
                        }
                    }
                    break;
                case GAME_STATE.GAMESTATE_SHOWCARD:
                    if (IsMatchLength<CMD_GM_Station_ShowCard>(dataMsg))
                    {
                        CMD_GM_Station_ShowCard show = DataParse.BytesToStruct<CMD_GM_Station_ShowCard>(dataMsg);
                        SetNt(show.bNtStation);
                        ShowPoints(show.iPointNum);
                        // Deals all five cards and turns on the show button, then closes the hands
                        // of seats whose bShowCard flag shows they have already shown.
                        DealSecond(show.bCardData);
                        for (int i = 0; i < show.bShowCard.Length; i++)
                        {
                            if (show.bShowCard[i] != 0)
                            {
                                ui.seats[View(i)].CompleteFaPaiAnimation();
                            }
                        }
                    }
                    break;
                case GAME_STATE.GAMESTATE_SHOWCARD_RESULT:
                    if (IsMatchLength<CMD_GM_Station_ShowCardResult>(dataMsg))
                    {
                        CMD_GM_Station_ShowCardResult result = DataParse.BytesToStruct<CMD_GM_Station_ShowCardResult>(dataMsg);
                        SetNt(result.bNtStation);
                        ShowPoints(result.iPointNum);
                        for (int i = 0; i < result.bCardList.Length; i++)
                        {
                            // A nonzero first card byte marks a seat that was dealt in; empty
                            // seats are skipped.
                            if (result.bCardList[i].data[0] != 0)
                            {
                                ui.seats[View(i)].PlayTanPaiAnimation(result.bCardList[i].data, result.bCardType[i]);
                            }
                        }
                    }
                    break;
                case GAME_STATE.GAMESTATE_SETTLEMENT:
                    if (IsMatchLength<CMD_GM_Station_Settlement>(dataMsg))
                    {
                        CMD_GM_Station_Settlement settlement = DataParse.BytesToStruct<CMD_GM_Station_Settlement>(dataMsg);
                        SetNt(settlement.bNtStation);
                        for (int i = 0; i < settlement.bCardList.Length; i++)
                        {
                            if (settlement.bCardList[i].data[0] != 0)
                            {
                                ui.seats[View(i)].PlayTanPaiAnimation(settlement.bCardList[i].data, settlement.bCardType[i]);
                                // On reconnect during settlement, the cards and the win or loss
                                // are drawn together from a single message.
                                ui.seats[View(i)].ShowWinLost(settlement.WinMoney[i]);
                            }
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// 游戏状态切换（抢庄、选倍、摊牌、比牌、结算）
        /// </summary>
        private void StateUpdate(GAME_STATE state, byte[] dataMsg)
        {
            switch (state)
            {
                case GAME_STATE.GAMESTATE_ROBRANKER:
                    if (IsMatchLength<CMD_GM_State_RobRanker>(dataMsg))
                    {
                        CMD_GM_State_RobRanker rob = DataParse.BytesToStruct<CMD_GM_State_RobRanker>(dataMsg);
                        // A bid phase starts a new round, so the previous round's cards, banker
                        // and buttons are cleared first.
                        ResetRound();
                        DealFirst(rob.bCardData);
                        ShowQiang(rob.bMaxPointIndex);
                        ShowClock(RobRankerTick);
                    }
                    break;
                case GAME_STATE.GAMESTATE_SELECTPOINT:
                    if (IsMatchLength<CMD_GM_State_SelectPoint>(dataMsg))
                    {
                        CMD_GM_State_SelectPoint select = DataParse.BytesToStruct<CMD_GM_State_SelectPoint>(dataMsg);
                        // The banker picks no multiplier, but basePoint is still filled so the
                        // chips of other players' choices can be shown.
                        if (ntView != 0)
                        {
                            ShowPointButtons(select.iBasePoint);
                        }
                        else
                        {
                            Array.Copy(select.iBasePoint, basePoint, basePoint.Length);
                        }
                        ShowClock(SelectPointTick);
                    }
                    break;
                case GAME_STATE.GAMESTATE_SHOWCARD:
                    if (IsMatchLength<CMD_GM_State_ShowCard>(dataMsg))
                    {
                        // Only the fifth card arrives here; slots 0-3 still hold the cards from
                        // DealFirst.
                        myCards[4] = DataParse.BytesToStruct<CMD_GM_State_ShowCard>(dataMsg).bCardValue;
                        DealSecond(myCards);
                        ShowClock(ShowCardTick);
                    }
                    break;
                case GAME_STATE.GAMESTATE_SHOWCARD_RESULT:
                    if (IsMatchLength<CMD_GM_State_ShowCard_Result>(dataMsg))
                    {
                        CMD_GM_State_ShowCard_Result result = DataParse.BytesToStruct<CMD_GM_State_ShowCard_Result>(dataMsg);
                        BtnTanPai.SetActive(false);
                        ui.ShowCalc(false);
                        // Counts and winnings are stored per station because the settlement state
                        // message is read without a payload and draws them from here.
                        for (int i = 0; i < result.bCardCount.Length; i++)
                        {
                            cardCount[i] = result.bCardCount[i];
                            winMoney[i] = result.iWinMoney[i];
                            // A count above zero marks a station that played this round; only
                            // those seats reveal their cards.
                            if (cardCount[i] > 0)
                            {
                                ui.seats[View(i)].PlayTanPaiAnimation(result.bCardList[i].data, result.bCardType[i]);
                            }
                        }
                        ShowClock(ShowCardResultTick);
                    }
                    break;
                case GAME_STATE.GAMESTATE_SETTLEMENT:
                    // Relies on cardCount from the result phase; after ResetRound it is all zero,
                    // and nothing is drawn.
                    for (int i = 0; i < cardCount.Length; i++)
                    {
                        if (cardCount[i] > 0)
                        {
                            ui.seats[View(i)].ShowWinLost(winMoney[i]);
                        }
                    }
                    ShowClock(AccountTick);
                    break;
            }
        }

        /// <summary>
        /// Returns the table to a no-banker, no-cards state: clears the banker, card counts and
        /// seat cards, and hides the action groups and calculator.
        /// </summary>
        private void ResetRound()
        {
            ntView = -1;
            // Only cardCount is cleared; winMoney keeps old values but is read only through a
            // nonzero count.
            Array.Clear(cardCount, 0, cardCount.Length);
            for (int i = 0; i < ui.seats.Length; i++)
            {
                ui.seats[i].ResetCardData();
            }
            UICommonHelp.SetActiveStatus(false, GoQiang, GoPoint, BtnTanPai);
            ui.ShowCalc(false);
        }

        /// <summary>
        /// 第一次发牌：自己看到4张牌，桌上其他人是牌背
        /// </summary>
        private void DealFirst(byte[] cards)
        {
            // Copies only four cards; slot 4 keeps its old value until DealSecond overwrites it.
            Array.Copy(cards, myCards, 4);
            for (int i = 0; i < ui.seats.Length; i++)
            {
                // The local seat is always dealt even if users[0] is empty; other seats only when
                // someone sits there, each getting a new blank array.
                if (i == 0 || users[i] != null)
                {
                    ui.seats[i].PlayOnesFaPaiAnimation(i == 0 ? myCards : new byte[5]);
                }
            }
        }

        /// <summary>
        /// 第二次发牌：自己的第5张牌，可抬起3张牌算牛后摊牌
        /// </summary>
        private void DealSecond(byte[] cards)
        {
            // Requires at least five bytes in cards, which also overwrites all of myCards.
            Array.Copy(cards, myCards, 5);
            for (int i = 0; i < ui.seats.Length; i++)
            {
                if (i == 0 || users[i] != null)
                {
                    ui.seats[i].PlayTwosFaPaiAnimation(i == 0 ? myCards : new byte[5]);
                }
            }
            // Lets the player lift cards on their own seat, so that GetShowCards can read the
            // chosen arrangement when the show button is pressed.
            ui.seats[0].SetIsCanHit(true);
            BtnTanPai.SetActive(true);
            ui.ShowCalc(true);
        }

        /// <summary>
        /// 抢庄按钮：倍数 0 到 maxPoint
        /// </summary>
        private void ShowQiang(int maxPoint)
        {
            // With maxPoint 2, buttons 0, 1 and 2 show and 3 and 4 hide; a negative value hides
            // them all.
            GoQiang.SetActive(true);
            for (int i = 0; i < BtnQiangs.Length; i++)
            {
                BtnQiangs[i].SetActive(i <= maxPoint);
            }
        }

        private void ShowPointButtons(int[] points)
        {
            // Stores the values so the select-result handler can turn indexes into chips; a
            // multiplier of 3 is labelled "x3".
            Array.Copy(points, basePoint, basePoint.Length);
            for (int i = 0; i < LbPoints.Length; i++)
            {
                LbPoints[i].text = "x" + basePoint[i];
            }
            GoPoint.SetActive(true);
        }

        /// <summary>
        /// pointNum is indexed by station; seats with zero have not chosen and get no chips.
        /// </summary>
        private void ShowPoints(int[] pointNum)
        {
            for (int i = 0; i < pointNum.Length; i++)
            {
                if (pointNum[i] > 0)
                {
                    ui.seats[View(i)].PlayChouMaAnimation(pointNum[i]);
                }
            }
        }

        /// <summary>
        /// The banker marker is shown on one seat only, and the bid markers are cleared from all
        /// other seats while the banker keeps its own.
        /// </summary>
        private void SetNt(int ntStation)
        {
            ntView = View(ntStation);
            for (int i = 0; i < ui.seats.Length; i++)
            {
                ui.seats[i].ShowOrHideZhuangTishi(i == ntView);
                if (i != ntView)
                {
                    ui.seats[i].ShowOrHideQiangZhuangTishi(false, 0);
                }
            }
        }

        private void SetPool(long money)
        {
            poolMoney = money;
            // The label is formatted by GameBase.ParseValue, while the open pool panel receives
            // the raw amount.
            LbJiangChi.text = GameBase.ParseValue(poolMoney);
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
                // A winner not found in the user list is skipped entirely, including the history
                // entry.
                SUserBaseInfo user = GetUserItemInfoById((int)distrubute.uUserId);
                if (user == null)
                {
                    continue;
                }
                // Only winners at this desk in one of the five seats get a seat update and a line
                // in the popup.
                if (user.iDeskNO == MyUserInfo.iDeskNO && user.iDeskStation < uDeskPeople)
                {
                    ui.seats[View(user.iDeskStation)].UpDatePool(distrubute.uPoolMoney);
                    // Only the local winner's popup shows real cards; other winners get a blank
                    // five-byte array.
                    prizeList.Add(new PoolPrizeInfo() { UserName = user.szNickName, UserImageNO = user.iImageNO, WinMoney = distrubute.uPoolMoney.ToString(), uCardType = (int)distrubute.uCardType, CardData = View(user.iDeskStation) == 0 ? myCards : new byte[5] });
                }
                // Once the history holds 10 or more entries, the oldest entry is dropped before
                // each new one is added.
                if (jiangChiList.Count >= 10)
                {
                    jiangChiList.RemoveAt(0);
                }
                // Uses the local clock, formatted HH:mm:ss, because the distribute message has no
                // time field.
                jiangChiList.Add(new JiangChiInfo() { UserName = user.szNickName, UserImageNO = user.iImageNO, WinMoney = distrubute.uPoolMoney.ToString(), CardType = (int)distrubute.uCardType, DataTime = DateTime.Now.ToString("HH:mm:ss") });
            }
            // The popup opens only when someone at this table won.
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

        /// <summary>
        /// 状态时间是毫秒
        /// </summary>
        private void ShowClock(int tick)
        {
            clock.gameObject.SetActive(true);
            // Converts milliseconds to whole seconds by integer division, e.g. 15500 becomes 15.
            clock.StartClock(tick / 1000, null);
        }

        private void OnBtnTanPai(GameObject go)
        {
            // The button is hidden before sending, so a second click cannot send another show.
            BtnTanPai.SetActive(false);
            SendGameData(new CMD_GM_ShowCard() { bDeskStation = (byte)MyStation(), bCardData = ui.GetShowCards(myCards) }, (int)GameRoomConfig.NetMsgMain.ASS_GR_GAME_BASE, (int)GAME_MSG_TYPE.GM_SUB_SHOW_CARD_RESULT);
        }

        private void OnBtnJiangChi(GameObject go)
        {
            uiJiangChi.gameObject.SetActive(true);
            // The panel opens with the last stored pool total and history, not with freshly
            // requested data.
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
            // view is a screen seat index; clicking an empty seat does nothing.
            SUserBaseInfo user = users[view];
            if (user == null)
            {
                return;
            }
            uiPlayerInfo.gameObject.SetActive(true);
            uiPlayerInfo.Show(new PlayerInfo() { UserId = user.uiUserID, UserImageNO = (int)user.iImageNO, iPhotoFrame = user.iPhotoFrame, UserName = user.szNickName, UserMoney = user.iMoney, szGameSign = user.szGameSign, iWinCount = user.iWinCount, iLostCount = user.iLostCount });
        }

        // 用户进入
        public override void Action_UserSit(SUserBaseInfo userInfo)
        {
            // Stations outside the five seats are ignored and are not passed to KeepUserSit
            // either.
            if (userInfo.iDeskStation >= uDeskPeople)
            {
                return;
            }
            KeepUserSit(userInfo);
            int view = View(userInfo.iDeskStation);
            // Stored by view seat, which is the same index that ui.seats and the head-click
            // handler use.
            users[view] = userInfo;
            ui.seats[view].gameObject.SetActive(true);
            ui.seats[view].ResetPlayerGroup(userInfo);
        }

        public override void Action_UserLeft(SUserBaseInfo userInfo)
        {
            // The base-class bookkeeping runs for every user, while seat cleanup happens only for
            // stations at this table.
            KeepUserLeft(userInfo);
            if (userInfo.iDeskStation < uDeskPeople)
            {
                users[View(userInfo.iDeskStation)] = null;
                ui.seats[View(userInfo.iDeskStation)].gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// 服务器座位号转成界面座位（0是自己）；还没坐下时按服务器座位显示
        /// </summary>
        private int View(int station)
        {
            // When the local player is seated, stations are rotated so their own seat is view 0;
            // otherwise stations are shown unchanged, e.g. station 3 stays seat 3.
            return MyStation() < uDeskPeople ? GetPlayerDirectionView(station) : station;
        }

        private int MyStation()
        {
            return MyUserInfo.iDeskStation;
        }
    }
}
