/*
 * Runs the landeria betting table through its message handlers with three seated players and
 * checks bets, chips, the settlement panel, the record, server requests and hand comparison. Enter
 * seats the users, Station sets the phase and banker, Note and Open feed bets and the reveal, and
 * the tests read widgets through GameTable's Find, Text and Shown. The own seat is always desk
 * station 1, so own-bet labels and the rule that the banker cannot bet depend on that choice in
 * Station. Tests that check requests run inside a ServerLog.
 */
using landeria;
using Xunit;
using static Game.Tests.GameTable;

namespace Game.Tests
{
    public class GameLanderiaTests
    {
        /// <summary>
        /// The local player is "me". Each added user takes the next seat after the list's current
        /// count, so on an empty list me, other and banker sit at 1, 2 and 3 with user ids 101 to
        /// 103.
        /// </summary>
        static GameUIManager Enter()
        {
            GameTable.Enter("landeria");
            CommonBase.MyUserInfo.szNickName = "me";
            foreach (string name in new[] { "me", "other", "banker" })
            {
                SUserBaseInfo user = new SUserBaseInfo();
                user.szNickName = name;
                user.iDeskStation = GameManager.Instance.UserBaseInfo.Count + 1;
                user.uiUserID = 100 + user.iDeskStation;
                GameManager.Instance.UserBaseInfo.Add(user);
            }
            return GameUIManager.Instance;
        }

        static void Station(GameState state, int banker)
        {
            // Blank gives a zeroed struct whose arrays already have their wire length. AreaNotes
            // and the other arrays can then be indexed without being allocated here.
            CMD_GM_Station_Note station = Blank<CMD_GM_Station_Note>();
            station.bStation = (byte)state;
            station.bDeskStation = 1;
            station.iNtStation = banker;
            station.iCanSelectNotes = new[] { 100, 1000, 5000, 10000, 50000, 100000 };
            // Area 0 starts with 500 from the station, so later own bets there show totals 500
            // higher.
            station.AreaNotes[0] = 500;
            GameTable.Receive(GameManager.Instance, 1001, station);
        }

        static void Note(int seat, int area, int money)
        {
            CMD_GM_CurNoteData note = new CMD_GM_CurNoteData();
            note.nDeskStation = seat;
            note.AreaIndex = area;
            note.NoteMoney = money;
            GameTable.Receive(GameManager.Instance, 1003, note);
        }

        /// <summary>
        /// Marks each listed area as a winning area. The ranking lists seat 2, "other", with 5000.
        /// The banker loses 5900, and myWin is the own seat's result.
        /// </summary>
        static void Open(byte[] cards, int[] points, long myWin, params int[] winAreas)
        {
            CMD_GM_StateSwitch_Open open = Blank<CMD_GM_StateSwitch_Open>();
            open.iState = (byte)GameState.ENUM_GAMESTATE_OPENPRIZE;
            open.Tick = 10;
            open.bCardData = cards;
            open.bCardPoint = points;
            foreach (int area in winAreas)
            {
                open.bWinPrize[area] = 1;
            }
            open.RankingCount = 1;
            open.RankingStation[0] = 2;
            open.RankingMoney[0] = 5000;
            // The banker's loss is shown as is, and is expected as "-5900" on the banker box.
            open.iBankerWinMoney = -5900;
            open.WinLoseMoney = myWin;
            GameTable.Receive(GameManager.Instance, 1002, open);
        }

        [Fact]
        public void ARoundShowsTheBetsTheHandsTheRecordAndTheMoney()
        {
            GameUIManager ui = Enter();
            Station(GameState.ENUM_GAMESTATE_NOTE, 3);
            Note(1, 0, 1000);
            Note(2, 1, 5000);
            CMD_GM_PlayerOwnMoney money = new CMD_GM_PlayerOwnMoney();
            money.nDeskStation = 1;
            money.mMoney = 9000;
            GameTable.Receive(GameManager.Instance, 1008, money);

            // 500 from the station plus seat 1's 1000 gives 1500 in total. Only seat 1's own 1000
            // appears in LbBet.
            Assert.Equal("1500", Text(ui, "Areas/Area_0/LbAllBet"));
            Assert.Equal("1000", Text(ui, "Areas/Area_0/LbBet"));
            Assert.Equal("5000", Text(ui, "Areas/Area_1/LbAllBet"));
            // Seat 2's 5000 counts toward the area total but not toward the own bet, which stays
            // 0.
            Assert.Equal("0", Text(ui, "Areas/Area_1/LbBet"));
            Assert.Equal("9000", Text(ui, "LbMoney"));

            // Areas 0 and 1 win, and the own result is +900. Points 5, 8, 150 and 3 set the hand
            // types read from the panel.
            Open(new byte[] { 2, 3, 1, 7, 5, 5, 6, 7 }, new[] { 5, 8, 150, 3 }, 900, 0, 1);
            Assert.True(Shown(ui, "Areas/Area_1/Win"));
            Assert.False(Shown(ui, "Areas/Area_2/Win"));
            Assert.Equal("txt_JSpaixing_200", Find<UISprite>(ui, "UIJiesuan/UIGroup/Score_Group/Icon_PaiXing_2").spriteName);
            Assert.Equal("+900", Text(ui, "UIJiesuan/UIGroup/Score_Group/IconBox_Xian/Label_Win"));
            Assert.Equal("banker", Text(ui, "UIJiesuan/UIGroup/Score_Group/IconBox_Zhuang/Label_Name"));
            Assert.Equal("-5900", Text(ui, "UIJiesuan/UIGroup/Score_Group/IconBox_Zhuang/Label_Lose"));
            Assert.Equal("other", Text(ui, "UIJiesuan/UIGroup/ScrollView_Player/Grid/iterm0/Label_Name"));
            // a panel without an Animation closes too
            UnityEngine.Object.DestroyImmediate(Find<UnityEngine.Animation>(ui, "UIJiesuan"));
            UICamera.Click(Find<UIButton>(ui, "UIJiesuan/UIGroup/BtnClose").gameObject);
            UnityEngine.Engine.Step(2);
            Assert.False(Shown(ui, "UIJiesuan"));
            // After the panel closes, the record's first row shows the eighth card and the third
            // hand's type. Its IsFirst_Ray is expected to be visible.
            Assert.Equal("Ico_Game_7", Find<UISprite>(ui, "UIRecord/LZ_ScrollView/UITable_First/iterm0/Icon_Card_Target7").spriteName);
            Assert.Equal("LD_200", Find<UISprite>(ui, "UIRecord/LZ_ScrollView/UITable_First/iterm0/Icon_PaiXing_2").spriteName);
            Assert.True(Shown(ui, "UIRecord/LZ_ScrollView/UITable_First/iterm0/IsFirst_Ray"));
        }

        [Theory]
        [InlineData(1005)]
        [InlineData(1006)]
        public void ACancelTakesBackTheSeatsBetsARepeatAddsAndAPoolPayoutOpensThePanel(uint cancelSub)
        {
            GameUIManager ui = Enter();
            Station(GameState.ENUM_GAMESTATE_NOTE, 3);
            Note(2, 5, 5000);
            CMD_GM_CancelCurAllNote cancel = Blank<CMD_GM_CancelCurAllNote>();
            cancel.nDeskStation = 2;
            cancel.NoteMoney[5] = 5000;
            // The cancel names seat 2 and its 5000 on area 5. The area total drops to 0, and
            // GoldItem0, the chip that bet placed, is expected to be hidden.
            GameTable.Receive(GameManager.Instance, cancelSub, cancel);
            Assert.Equal("0", Text(ui, "Areas/Area_5/LbAllBet"));
            Assert.False(Shown(ui, "UIGoldManager/GoldItem0"));

            CMD_GM_ContinueLastNote repeat = Blank<CMD_GM_ContinueLastNote>();
            repeat.nDeskStation = 1;
            repeat.AreaNoteMoney[0] = 1000;
            // Repeating the last bet for seat 1 adds 1000 to area 0 on top of the station's 500.
            GameTable.Receive(GameManager.Instance, 1004, repeat);
            Assert.Equal("1500", Text(ui, "Areas/Area_0/LbAllBet"));
            Assert.Equal("1000", Text(ui, "Areas/Area_0/LbBet"));

            // The pool payout goes to this desk and to user 102. Enter gave that id to "other" on
            // an empty list, so "other" heads the winners panel.
            GameTable.Receive(GameManager.Instance, 3, new CMD_GR_PoolData_Distrubute { uDeskId = (uint)CommonBase.MyUserInfo.iDeskNO, uUserId = 102, uPoolMoney = 20000 });
            Assert.True(Shown(ui, "GameUIWinPool"));
            Assert.Equal("other", Text(ui, "GameUIWinPool/UI_Group/Grid/iterm0/Label_Name"));
        }

        [Fact]
        public void ACancelLeavesTheOtherSeatsChipAndTheNextBetTakesAFreeOne()
        {
            GameUIManager ui = Enter();
            Station(GameState.ENUM_GAMESTATE_NOTE, 3);
            Note(2, 5, 5000);
            Note(1, 0, 1000);
            CMD_GM_CancelCurAllNote cancel = Blank<CMD_GM_CancelCurAllNote>();
            cancel.nDeskStation = 2;
            cancel.NoteMoney[5] = 5000;
            GameTable.Receive(GameManager.Instance, 1005, cancel);
            // The cancel freed seat 2's chip object. This bet must reuse a free chip and must not
            // overwrite seat 1's 1000 chip.
            Note(2, 7, 100000);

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
                            // A chip's amount is rebuilt by joining the suffixes of its active
                            // IconNum sprites in child order. For example, digits 1, 0, 0, 0 give
                            // "1000".
                            digits += digit.GetComponent<UISprite>().spriteName.Substring("nub_chouma_".Length);
                        }
                    }
                    chips.Add(digits);
                }
            }
            // Ordinal order does not matter here because "1000" sorts before "100000" either way.
            // Sorting removes any dependence on which GoldItem each chip took.
            chips.Sort();
            Assert.Equal(new[] { "1000", "100000" }, chips);
        }

        [Fact]
        public void TheOwnBetIsSentOnlyInTheBettingPhaseAndNotByTheBankerAndTheQueueRequestIsSent()
        {
            using (ServerLog server = new ServerLog("landeria"))
            {
                GameUIManager ui = GameUIManager.Instance;
                // In the open-prize phase a click on an area must not send a bet.
                Station(GameState.ENUM_GAMESTATE_OPENPRIZE, 3);
                EventDelegate.Execute(Find<UIButton>(ui, "Areas/Area_4").onClick);
                // Banker seat 1 is the own seat, so the bet click that follows must be refused as
                // well.
                Station(GameState.ENUM_GAMESTATE_NOTE, 1);
                EventDelegate.Execute(Find<UIButton>(ui, "Areas/Area_5").onClick);
                Station(GameState.ENUM_GAMESTATE_NOTE, 3);
                // Chip_1 selects the second chip, 1000, for the one bet that may be sent on area
                // 2.
                EventDelegate.Execute(Find<UIButton>(ui, "Chips/Chip_1").onClick);
                EventDelegate.Execute(Find<UIButton>(ui, "Areas/Area_2").onClick);
                EventDelegate.Execute(Find<UIButton>(ui, "UIShangZhuangList/Shanghuang_Box/Button_ShangZhuang").onClick);

                // Waiting for the queue request first means the bet click before it has also been
                // handled. The count of one 1003 then shows that the two earlier clicks sent
                // nothing.
                Assert.True(server.WaitFor("received main 2000180 sub 1012 body 0001"));
                Assert.Contains("received main 2000180 sub 1003 body 01000000020000000100000" + "0E803000000000000", server.Text);
                Assert.Equal(1, server.Count("sub 1003"));
            }
        }

        /// <summary>
        /// The rows compare the banker's hand and the hand at position 2 in cards and points. With
        /// different nonzero types the higher type wins: 5 against 8 wins and 8 against 5 loses.
        /// Equal types 7 and 7 tie even though the tiles 2, 3 and 1, 9 differ. With type 0 on both
        /// sides the higher tile decides: 3 against 7 wins, 6 against 6 ties and 9 against 6 loses.
        /// </summary>
        [Theory]
        [InlineData(5, 8, 2, 3, 1, 7, "UI_JS_win")]
        [InlineData(8, 5, 2, 3, 1, 7, "UI_JS_lose")]
        [InlineData(7, 7, 2, 3, 1, 9, "UI_JS_he")]
        [InlineData(0, 0, 2, 3, 1, 7, "UI_JS_win")]
        [InlineData(0, 0, 6, 3, 6, 1, "UI_JS_he")]
        [InlineData(0, 0, 9, 3, 6, 1, "UI_JS_lose")]
        public void AHandBeatsTheBankerByItsTypeAndWithNoTypeByItsHigherTile(int bankerType, int type, byte b1, byte b2, byte t1, byte t2, string result)
        {
            GameUIManager ui = Enter();
            Station(GameState.ENUM_GAMESTATE_NOTE, 3);
            Open(new byte[] { b1, b2, t1, t2, 1, 1, 1, 1 }, new[] { bankerType, type, 0, 0 }, 0);
            Assert.Equal(result, Find<UISprite>(ui, "UIJiesuan/UIGroup/Score_Group/Icon_WinOrLose_1").spriteName);
            // Only a win leaves the record row's win icon visible.
            Assert.Equal(result == "UI_JS_win", Shown(ui, "UIRecord/LZ_ScrollView/UITable_First/iterm0/Icon_WinOrLose_1"));
        }
    }
}
