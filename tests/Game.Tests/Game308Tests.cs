/*
 * Drives game 308's table screen through scripted server messages and simulated clicks, then
 * checks the labels, sprites and panels it shows. Enter opens the game and seats three named
 * users. Station sends the betting-phase snapshot with a fixed chip list, 500 already on area 2
 * and any history records. Note and Settle send a single bet and the round's settlement. Every
 * test sends Station before its other messages, so later bets on area 2 add onto that 500. The
 * sending test works inside a ServerLog instead of Enter and reads the bytes the screen sends
 * back.
 */
using _308;
using Xunit;
using static Game.Tests.GameTable;

namespace Game.Tests
{
    public class Game308Tests
    {
        /// <summary>
        /// Sets own money to 10000 and own nickname to "me", then adds me, other and banker in that
        /// order.
        /// </summary>
        static GameUIManager Enter()
        {
            GameTable.Enter("308");
            CommonBase.MyUserInfo.iMoney = 10000;
            CommonBase.MyUserInfo.szNickName = "me";
            foreach (string name in new[] { "me", "other", "banker" })
            {
                SUserBaseInfo user = new SUserBaseInfo();
                user.szNickName = name;
                // Each seat is the list count plus one, so if the list starts empty the users get
                // seats 1, 2 and 3 and ids 101, 102 and 103. The banker seat 3 and the payout id
                // 102 used below rely on this.
                user.iDeskStation = GameManager.Instance.UserBaseInfo.Count + 1;
                user.uiUserID = 100 + user.iDeskStation;
                GameManager.Instance.UserBaseInfo.Add(user);
            }
            return GameUIManager.Instance;
        }

        /// <summary>
        /// Own seat is 1 and banker is the given seat. The records are copied to the front of
        /// mRecordData and their count is stored, so Station(..., 0, 4) gives two records; CopyTo
        /// throws if mRecordData is shorter than records.
        /// </summary>
        static void Station(uint state, int banker, params byte[] records)
        {
            CMD_GM_Station_Note station = Blank<CMD_GM_Station_Note>();
            station.bStation = state;
            station.bDeskStation = 1;
            station.iNtStation = banker;
            station.iCanSelectNotes = new[] { 100, 1000, 5000, 10000, 50000, 100000 };
            records.CopyTo(station.mRecordData, 0);
            station.mCurRecordIndex = records.Length;
            // This 500 is why a later 1000 bet on area 2 shows a total of 1500 but an own bet of
            // 1000.
            station.AreaNotes[2] = 500;
            GameTable.Receive(GameManager.Instance, 1001, station);
        }

        /// <summary>
        /// kind picks the chip picture: kind 2 gives the UI_Game_CM_2 background checked in the
        /// last test.
        /// </summary>
        static void Note(int seat, int area, int kind, int money)
        {
            CMD_GM_NoteData note = new CMD_GM_NoteData();
            note.nDeskStation = seat;
            note.AreaIndex = area;
            note.NoteKind = kind;
            note.NoteMoney = money;
            GameTable.Receive(GameManager.Instance, 1004, note);
        }

        /// <summary>
        /// The ranking has two rows, seat 1 with myWin and seat 2 with -100, so ranking row iterm1
        /// names "other".
        /// </summary>
        static void Settle(long myWin, long bankerWin)
        {
            CMD_GM_StateUpdate_Settlement settlement = Blank<CMD_GM_StateUpdate_Settlement>();
            settlement.iState = (uint)GameState.GAMESTATE_SETTLEMENT;
            settlement.WinLoseMoney = myWin;
            settlement.iBankerWinLoseMoney = bankerWin;
            settlement.RankingCount = 2;
            settlement.RankingStation[0] = 1;
            settlement.RankingStation[1] = 2;
            settlement.RankingMoney[0] = myWin;
            settlement.RankingMoney[1] = -100;
            GameTable.Receive(GameManager.Instance, 1011, settlement);
        }

        [Fact]
        public void ARoundShowsTheBetsTheResultTheRecordAndTheSettlement()
        {
            GameUIManager ui = Enter();
            // Banker seat 3, with history records 0 then 4.
            Station((uint)GameState.GAMESTATE_NOTE, 3, 0, 4);
            // Own 1000 on area 2 joins the station's 500 for 1500. The other seat's 100 on area 7
            // raises only that area's total, and own money drops from 10000 to 9000.
            Note(1, 2, 1, 1000);
            Note(2, 7, 0, 100);

            Assert.Equal("1500", Text(ui, "Areas/Area_2/LbAllBet"));
            Assert.Equal("1000", Text(ui, "Areas/Area_2/LbBet"));
            Assert.Equal("100", Text(ui, "Areas/Area_7/LbAllBet"));
            Assert.Equal("0", Text(ui, "Areas/Area_7/LbBet"));
            Assert.Equal("9000", Text(ui, "LbMoney"));
            Assert.Equal("banker", Text(ui, "Zhuang/LbName"));

            // The reveal adds a third record. The expected sprites put it at iterm0 and history
            // record 0 at iterm2, so the list runs newest first.
            CMD_GM_StateUpdate_OpenPrize prize = Blank<CMD_GM_StateUpdate_OpenPrize>();
            prize.iState = (uint)GameState.GAMESTATE_OPENPRIZE;
            prize.bPrize = 7;
            prize.bPrizeIndex = 5;
            GameTable.Receive(GameManager.Instance, 1002, prize);
            Assert.Equal("LD_Bar", Find<UISprite>(ui, "UIRecord/UITable_First/iterm0/LZIcon").spriteName);
            Assert.Equal("LD_YTl", Find<UISprite>(ui, "UIRecord/UITable_First/iterm2/LZIcon").spriteName);

            // After settling, own money reads 13900, the starting 10000 plus the 3900 win, and the
            // own area bet stays on screen at 1000.
            Settle(3900, -3800);
            Assert.True(Shown(ui, "UIJiesuan"));
            Assert.Equal("+3900", Text(ui, "UIJiesuan/UIGroup/Score_Group0/IconBox_Xian/Label_Win"));
            Assert.Equal("banker", Text(ui, "UIJiesuan/UIGroup/Score_Group0/IconBox_Zhuang/Label_Name"));
            Assert.Equal("-3800", Text(ui, "UIJiesuan/UIGroup/Score_Group0/IconBox_Zhuang/Label_Lose"));
            Assert.Equal("other", Text(ui, "UIJiesuan/UIGroup/ScrollView_Player/Grid/iterm1/Label_Name"));
            Assert.Equal("13900", Text(ui, "LbMoney"));
            Assert.Equal("1000", Text(ui, "Areas/Area_2/LbBet"));
            // a panel without an Animation closes too
            UnityEngine.Object.DestroyImmediate(Find<UnityEngine.Animation>(ui, "UIJiesuan"));
            // The panel is checked only after two engine steps following the close click.
            UICamera.Click(Find<UIButton>(ui, "UIJiesuan/UIGroup/BtnClose").gameObject);
            UnityEngine.Engine.Step(2);
            Assert.False(Shown(ui, "UIJiesuan"));
        }

        [Fact]
        public void ACancelTakesBackTheSeatsBetsRepeatsAndARaiseAddAndAPoolPayoutOpensThePanel()
        {
            GameUIManager ui = Enter();
            // No history records here.
            Station((uint)GameState.GAMESTATE_NOTE, 3);
            // Seat 2 bets 5000 on area 5. The cancel lists that 5000 for seat 2, leaving area 5 at
            // 0 and hiding the first chip object.
            Note(2, 5, 2, 5000);
            CMD_GM_CancelCurrentNote cancel = Blank<CMD_GM_CancelCurrentNote>();
            cancel.nDeskStation = 2;
            cancel.NoteMoney[5] = 5000;
            GameTable.Receive(GameManager.Instance, 1008, cancel);
            Assert.Equal("0", Text(ui, "Areas/Area_5/LbAllBet"));
            Assert.False(Shown(ui, "UIGoldManager/GoldItem0"));

            // The same repeat body, 1000 on area 2, is sent for seat 1 under sub 1006 and for seat
            // 2 under sub 1007.
            CMD_GM_ContinuePreNote repeat = Blank<CMD_GM_ContinuePreNote>();
            repeat.nDeskStation = 1;
            repeat.AreaNoteMoney[2] = 1000;
            GameTable.Receive(GameManager.Instance, 1006, repeat);
            repeat.nDeskStation = 2;
            GameTable.Receive(GameManager.Instance, 1007, repeat);
            GameTable.Receive(GameManager.Instance, 1005, new CMD_GM_AddNote { bDeskStation = 1, iAddMoney = 500 });
            // 2500 is the station's 500 plus the two 1000 repeats, so the 500 raise is not on area
            // 2's total. Own money 8500 is 10000 less the own 1000 repeat and the 500 raise.
            Assert.Equal("2500", Text(ui, "Areas/Area_2/LbAllBet"));
            Assert.Equal("1000", Text(ui, "Areas/Area_2/LbBet"));
            Assert.Equal("8500", Text(ui, "LbMoney"));

            // A pool payout for the own desk to user id 102 opens the pool panel with that user's
            // name, "other".
            GameTable.Receive(GameManager.Instance, 3, new CMD_GR_PoolData_Distrubute { uDeskId = (uint)CommonBase.MyUserInfo.iDeskNO, uUserId = 102, uPoolMoney = 20000 });
            Assert.True(Shown(ui, "GameUIWinPool"));
            Assert.Equal("other", Text(ui, "GameUIWinPool/UI_Group/Grid/iterm0/Label_Name"));
        }

        [Fact]
        public void ACancelLeavesTheOtherSeatsChipAndTheNextBetTakesAFreeOne()
        {
            GameUIManager ui = Enter();
            Station((uint)GameState.GAMESTATE_NOTE, 3);
            // Seat 1's 1000 stays down after the cancel removes seat 2's 5000. Seat 2's next
            // 100000 bet must show on a chip object that is not still carrying seat 1's amount.
            Note(2, 5, 2, 5000);
            Note(1, 2, 1, 1000);
            CMD_GM_CancelCurrentNote cancel = Blank<CMD_GM_CancelCurrentNote>();
            cancel.nDeskStation = 2;
            cancel.NoteMoney[5] = 5000;
            GameTable.Receive(GameManager.Instance, 1008, cancel);
            Note(2, 7, 5, 100000);

            // Each active chip's amount is rebuilt by joining its active IconNum sprite names
            // without the nbr_chouma_ prefix.
            System.Collections.Generic.List<string> chips = new System.Collections.Generic.List<string>();
            foreach (UnityEngine.Transform chip in ui.transform.Find("UIGoldManager"))
            {
                if (chip.name.StartsWith("GoldItem") && chip.gameObject.activeSelf)
                {
                    string digits = string.Empty;
                    foreach (UnityEngine.Transform digit in chip)
                    {
                        if (digit.name == "IconNum" && digit.gameObject.activeSelf)
                        {
                            digits += digit.GetComponent<UISprite>().spriteName.Substring("nbr_chouma_".Length);
                        }
                    }
                    chips.Add(digits);
                }
            }
            // Sorting makes the check ignore which chip object each amount landed in.
            chips.Sort();
            Assert.Equal(new[] { "1000", "100000" }, chips);
        }

        [Fact]
        public void TheOwnBetIsSentOnlyInTheBettingPhaseAndNotByTheBankerAndTheQueueRequestIsSent()
        {
            // No Enter here, so no users are seated; sent messages are read from the ServerLog.
            using (ServerLog server = new ServerLog("308"))
            {
                GameUIManager ui = GameUIManager.Instance;
                // This click comes in the open-prize phase, and the next one comes while own seat
                // 1 is banker, so neither may send. Only the click after choosing Chip_1, with
                // banker seat 3, sends a bet.
                Station((uint)GameState.GAMESTATE_OPENPRIZE, 3);
                EventDelegate.Execute(Find<UIButton>(ui, "Areas/Area_4").onClick);
                Station((uint)GameState.GAMESTATE_NOTE, 1);
                EventDelegate.Execute(Find<UIButton>(ui, "Areas/Area_5").onClick);
                Station((uint)GameState.GAMESTATE_NOTE, 3);
                EventDelegate.Execute(Find<UIButton>(ui, "Chips/Chip_1").onClick);
                EventDelegate.Execute(Find<UIButton>(ui, "Areas/Area_2").onClick);
                EventDelegate.Execute(Find<UIButton>(ui, "UIShangZhuangList/Shanghuang_Box/Button_ShangZhuang").onClick);

                // The queue button's request has sub 1009 and body 0001.
                Assert.True(server.WaitFor("received main 2000180 sub 1009 body 0001"));
                // The bet body is little-endian: seat 1, area 2, 1 for Chip_1, and 0x3E8 = 1000,
                // the second entry of the chip list. A single sub 1004 line proves the first two
                // clicks sent nothing.
                Assert.Contains("received main 2000180 sub 1004 body 0100000002000000" + "01000000E8030000", server.Text);
                Assert.Equal(1, server.Count("sub 1004"));
            }
        }

        [Theory]
        [InlineData(0, "Label_Win", "+0")]
        [InlineData(-100, "Label_Lose", "-100")]
        public void ASettlementOfNoGainCountsAsAWinAndALossShowsOnTheLoseLabel(long win, string label, string text)
        {
            GameUIManager ui = Enter();
            Station((uint)GameState.GAMESTATE_NOTE, 3);
            // The banker result is the negated win. A win of 0 shows "+0" on the win label, while
            // -100 shows on the lose label; the big-win effect stays hidden in both cases.
            Settle(win, -win);
            Assert.True(Shown(ui, "UIJiesuan/UIGroup/Score_Group0/IconBox_Xian/" + label));
            Assert.Equal(text, Text(ui, "UIJiesuan/UIGroup/Score_Group0/IconBox_Xian/" + label));
            Assert.False(Shown(ui, "UIJiesuan/Big_Win"));
        }

        [Fact]
        public void WhenThePlayerIsTheBankerItsOwnBankerBoxShows()
        {
            GameUIManager ui = Enter();
            // Own seat 1 is the banker here, so the second score group shows instead of the first.
            // An 800 win shows the big-win effect that the 0 and -100 cases do not.
            Station((uint)GameState.GAMESTATE_NOTE, 1);
            Settle(800, 800);
            Assert.True(Shown(ui, "UIJiesuan/UIGroup/Score_Group1"));
            Assert.False(Shown(ui, "UIJiesuan/UIGroup/Score_Group0"));
            Assert.Equal("+800", Text(ui, "UIJiesuan/UIGroup/Score_Group1/IconBox_Zhuang/Label_Win"));
            Assert.True(Shown(ui, "UIJiesuan/Big_Win"));
        }

        [Fact]
        public void TheStationShowsItsCountedRecordsNewestFirstWithTheMarkerOnTheNewest()
        {
            GameUIManager ui = Enter();
            // Records 0, 8 and 17 arrive in that order and show reversed: 17 is at iterm0 with the
            // IsFirst marker, 0 is at iterm2, and there are three rows in all.
            Station((uint)GameState.GAMESTATE_NOTE, 3, 0, 8, 17);
            Assert.Equal("LD_ZS", Find<UISprite>(ui, "UIRecord/UITable_First/iterm0/LZIcon").spriteName);
            Assert.Equal("LD_Orange_small", Find<UISprite>(ui, "UIRecord/UITable_First/iterm1/LZIcon").spriteName);
            Assert.Equal("LD_YTl", Find<UISprite>(ui, "UIRecord/UITable_First/iterm2/LZIcon").spriteName);
            Assert.Equal(3, ui.transform.Find("UIRecord/UITable_First").childCount);
            Assert.True(Shown(ui, "UIRecord/UITable_First/iterm0/IsFirst"));
            Assert.False(Shown(ui, "UIRecord/UITable_First/iterm1/IsFirst"));
        }

        [Fact]
        public void AChipShowsTheDigitsOfItsAmountCentredSixteenApart()
        {
            GameUIManager ui = Enter();
            Station((uint)GameState.GAMESTATE_NOTE, 3);
            // Seat 2 bets 500 of kind 2 on area 0. The chip background follows the kind, and its
            // three digit sprites read 5, 0 and 0.
            Note(2, 0, 2, 500);
            UnityEngine.Transform chip = ui.transform.Find("UIGoldManager/GoldItem0");
            Assert.Equal("UI_Game_CM_2", chip.Find("Background").GetComponent<UISprite>().spriteName);
            // The digits are taken from sprite indices 1 to 3. Their x positions, -20, -4 and 12,
            // step 16 apart.
            UISprite[] digits = chip.GetComponentsInChildren<UISprite>();
            Assert.Equal(new[] { "nbr_chouma_5", "nbr_chouma_0", "nbr_chouma_0" }, new[] { digits[1].spriteName, digits[2].spriteName, digits[3].spriteName });
            Assert.Equal(new[] { -20f, -4f, 12f }, new[] { digits[1].transform.localPosition.x, digits[2].transform.localPosition.x, digits[3].transform.localPosition.x });
        }
    }
}
