/*
 * Drives game 309's dice table screen through scripted server messages and simulated clicks, then
 * checks what it shows. Enter seats me, other and banker, and Roll packs three dice into one
 * record value. Station sends the betting-phase snapshot with 500 already on area 0 and those
 * records, and Note sends one seat's bet together with a result state. Open sends the reveal with
 * dice 4, 5 and 6, the winning areas and a two-row ranking. It both settles the round and appends
 * a record, so record checks that follow it see one more roll. The sending test works inside a
 * ServerLog and reads the bytes sent back.
 */
using _309;
using UnityEngine;
using Xunit;
using static Game.Tests.GameTable;

namespace Game.Tests
{
    public class Game309Tests
    {
        /// <summary>
        /// Seats me, other and banker with no preset money. If the list starts empty they get seats
        /// 1 to 3 and ids 101 to 103; banker seat 3 and payout id 102 depend on this.
        /// </summary>
        static GameUIManager Enter()
        {
            GameTable.Enter("309");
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

        /// <summary>
        /// Die a goes in the low byte, b in the next and c in the third. For example, Roll(1, 2, 3)
        /// = 1 + 2 × 256 + 3 × 65536 = 197121. A value above 255 would spill into the next die.
        /// </summary>
        static uint Roll(int a, int b, int c)
        {
            return (uint)(a | b << 8 | c << 16);
        }

        /// <summary>
        /// Own seat is 1. The records go to the front of mRecordData with their count in
        /// mRecordCount.
        /// </summary>
        static void Station(GameState state, int banker, params uint[] records)
        {
            CMD_GM_Station_Note station = Blank<CMD_GM_Station_Note>();
            station.bStation = (byte)state;
            station.bDeskStation = 1;
            station.iNtStation = banker;
            station.iCanSelectNotes = new[] { 100, 1000, 5000, 10000, 50000, 100000 };
            records.CopyTo(station.mRecordData, 0);
            station.mRecordCount = records.Length;
            station.AreaNotes[0] = 500;
            GameTable.Receive(GameManager.Instance, 1001, station);
        }

        /// <summary>
        /// state is the result code attached to the bet. A bet carrying NOTE_ERROR_NOTENOUNGH_MONEY
        /// adds nothing to its area.
        /// </summary>
        static void Note(int seat, int area, int money, int state)
        {
            CMD_GM_CurNoteData note = new CMD_GM_CurNoteData();
            note.nDeskStation = seat;
            note.AreaIndex = area;
            note.NoteMoney = money;
            note.State = state;
            GameTable.Receive(GameManager.Instance, 1003, note);
        }

        /// <summary>
        /// winAreas set bWinPrize flags. The ranking puts seat 2 first with 4900 and own seat 1
        /// second with myWin, so player row iterm0 names "other".
        /// </summary>
        static void Open(long myWin, long bankerWin, params int[] winAreas)
        {
            CMD_GM_StateSwitch_Open open = Blank<CMD_GM_StateSwitch_Open>();
            open.iState = (byte)GameState.ENUM_GAMESTATE_OPENPRIZE;
            open.Tick = 1;
            open.bSicePoint = new byte[] { 4, 5, 6 };
            foreach (int area in winAreas)
            {
                open.bWinPrize[area] = 1;
            }
            open.RankingCount = 2;
            open.RankingStation[0] = 2;
            open.RankingStation[1] = 1;
            open.RankingMoney[0] = 4900;
            open.RankingMoney[1] = myWin;
            open.iBankerWinMoney = bankerWin;
            open.WinLoseMoney = myWin;
            GameTable.Receive(GameManager.Instance, 1002, open);
        }

        [Fact]
        public void ARoundShowsTheBetsTheWinningAreasTheDiceTheRecordAndTheMoney()
        {
            GameUIManager ui = Enter();
            Station(GameState.ENUM_GAMESTATE_NOTE, 3, Roll(1, 2, 3));
            // Seat 1's 1000 on area 0 joins the station's 500 for 1500. Seat 2's 100 on area 7
            // counts, but its 100 on area 5 is refused for lack of money and leaves area 5 at 0.
            Note(1, 0, 1000, 0);
            Note(2, 7, 100, 0);
            Note(2, 5, 100, (int)DownNoteState.NOTE_ERROR_NOTENOUNGH_MONEY);
            // Own money comes from this message, 8900, rather than from subtracting the bets.
            CMD_GM_PlayerOwnMoney money = new CMD_GM_PlayerOwnMoney();
            money.nDeskStation = 1;
            money.mMoney = 8900;
            GameTable.Receive(GameManager.Instance, 1008, money);

            Assert.Equal("1500", Text(ui, "Areas/Area_0/LbAllBet"));
            Assert.Equal("1000", Text(ui, "Areas/Area_0/LbBet"));
            Assert.Equal("100", Text(ui, "Areas/Area_7/LbAllBet"));
            Assert.Equal("0", Text(ui, "Areas/Area_5/LbAllBet"));
            Assert.Equal("8900", Text(ui, "LbMoney"));

            // Areas 0 and 7 win. The third die 6 shows as icon_shaizi_6, with own win +1100 and
            // banker -6000.
            Open(1100, -6000, 0, 7);
            Assert.True(Shown(ui, "Areas/Area_0/Win"));
            Assert.True(Shown(ui, "Areas/Area_7/Win"));
            Assert.False(Shown(ui, "Areas/Area_5/Win"));
            Assert.Equal("icon_shaizi_6", Find<UISprite>(ui, "UIJiesuan/UIGroup/Score_Group/Icon_ShaiZi_Target2").spriteName);
            Assert.Equal("+1100", Text(ui, "UIJiesuan/UIGroup/Score_Group/IconBox_Xian/Label_Win"));
            Assert.Equal("banker", Text(ui, "UIJiesuan/UIGroup/Score_Group/IconBox_Zhuang/Label_Name"));
            Assert.Equal("-6000", Text(ui, "UIJiesuan/UIGroup/Score_Group/IconBox_Zhuang/Label_Lose"));
            Assert.Equal("other", Text(ui, "UIJiesuan/UIGroup/ScrollView_Player/Grid/iterm0/Label_Name"));
            // a panel without an Animation closes too
            Object.DestroyImmediate(Find<Animation>(ui, "UIJiesuan"));
            UICamera.Click(Find<UIButton>(ui, "UIJiesuan/UIGroup/BtnClose").gameObject);
            Engine.Step(2);
            Assert.False(Shown(ui, "UIJiesuan"));
            // After the close, the station's roll is at iterm0 and the new roll at iterm1. iterm1
            // has third die 6 and the newest marker, so this list runs oldest first.
            Assert.Equal("LD_6", Find<UISprite>(ui, "UIRecord/LZ_ScrollView/UITable_First/iterm1/Icon_ShaiZi_Target2").spriteName);
            Assert.True(Shown(ui, "UIRecord/LZ_ScrollView/UITable_First/iterm1/IsFirst_Ray"));
            Assert.False(Shown(ui, "UIRecord/LZ_ScrollView/UITable_First/iterm0/IsFirst_Ray"));

            // Sixty more steps turn the winning-area highlight off.
            Engine.Step(60);
            Assert.False(Shown(ui, "Areas/Area_0/Win"));
        }

        [Theory]
        [InlineData(1005)]
        [InlineData(1006)]
        public void ACancelTakesBackTheSeatsBetsARepeatAddsAndAPoolPayoutOpensThePanel(uint cancelSub)
        {
            GameUIManager ui = Enter();
            Station(GameState.ENUM_GAMESTATE_NOTE, 3);
            Note(2, 5, 5000, 0);
            CMD_GM_CancelCurAllNote cancel = Blank<CMD_GM_CancelCurAllNote>();
            cancel.nDeskStation = 2;
            cancel.NoteMoney[5] = 5000;
            // Sub 1005 and sub 1006 get the same cancel body, and each must take back seat 2's
            // 5000.
            GameTable.Receive(GameManager.Instance, cancelSub, cancel);
            Assert.Equal("0", Text(ui, "Areas/Area_5/LbAllBet"));
            Assert.False(Shown(ui, "UIGoldManager/GoldItem0"));

            CMD_GM_ContinueLastNote repeat = Blank<CMD_GM_ContinueLastNote>();
            repeat.nDeskStation = 1;
            repeat.AreaNoteMoney[0] = 1000;
            // The repeat for own seat 1 adds 1000 to area 0 on top of its 500.
            GameTable.Receive(GameManager.Instance, 1004, repeat);
            Assert.Equal("1500", Text(ui, "Areas/Area_0/LbAllBet"));
            Assert.Equal("1000", Text(ui, "Areas/Area_0/LbBet"));

            // A pool payout for the own desk to user id 102 opens the pool panel naming "other".
            GameTable.Receive(GameManager.Instance, 3, new CMD_GR_PoolData_Distrubute { uDeskId = (uint)CommonBase.MyUserInfo.iDeskNO, uUserId = 102, uPoolMoney = 20000 });
            Assert.True(Shown(ui, "GameUIWinPool"));
            Assert.Equal("other", Text(ui, "GameUIWinPool/UI_Group/Grid/iterm0/Label_Name"));
        }

        [Fact]
        public void TheOwnBetIsSentOnlyInTheBettingPhaseAndNotByTheBankerAndTheQueueRequestIsSent()
        {
            using (ServerLog server = new ServerLog("309"))
            {
                GameUIManager ui = GameUIManager.Instance;
                // The first area click is in the open-prize phase and the second comes while own
                // seat 1 is banker, so neither may send. Only the click after choosing Chip_1 with
                // banker seat 3 sends.
                Station(GameState.ENUM_GAMESTATE_OPENPRIZE, 3);
                EventDelegate.Execute(Find<UIButton>(ui, "Areas/Area_4").onClick);
                Station(GameState.ENUM_GAMESTATE_NOTE, 1);
                EventDelegate.Execute(Find<UIButton>(ui, "Areas/Area_5").onClick);
                Station(GameState.ENUM_GAMESTATE_NOTE, 3);
                EventDelegate.Execute(Find<UIButton>(ui, "Chips/Chip_1").onClick);
                EventDelegate.Execute(Find<UIButton>(ui, "Areas/Area_2").onClick);
                EventDelegate.Execute(Find<UIButton>(ui, "UIShangZhuangList/Shanghuang_Box/Button_ShangZhuang").onClick);

                // The queue button's request has sub 1012 and body 0001.
                Assert.True(server.WaitFor("received main 2000180 sub 1012 body 0001"));
                // The two literals join into five little-endian ints: 1, 2, 1, 0x3E8 = 1000 and 0.
                // A single sub 1003 line proves the first two clicks sent nothing.
                Assert.Contains("received main 2000180 sub 1003 body 01000000020000000100000" + "0E803000000000000", server.Text);
                Assert.Equal(1, server.Count("sub 1003"));
            }
        }

        [Theory]
        [InlineData(1, 2, 3, "LD_Xiao", "LD_Shuang")]
        [InlineData(4, 3, 3, "LD_Xiao", "LD_Shuang")]
        [InlineData(5, 5, 1, "LD_Da", "LD_Dan")]
        [InlineData(6, 6, 6, "LD_Da", "LD_Shuang")]
        public void ARecordShowsItsDiceWithBigAboveTenAndOddOrEven(int a, int b, int c, string bigOrSmall, string oddOrEven)
        {
            GameUIManager ui = Enter();
            // Sums 1+2+3 = 6 and 4+3+3 = 10 show small, while 5+5+1 = 11 and 6+6+6 = 18 show big,
            // so 10 counts as small. Only 11 is odd. The first die shows as LD_ followed by its
            // value.
            Station(GameState.ENUM_GAMESTATE_NOTE, 3, Roll(a, b, c));
            Assert.Equal("LD_" + a, Find<UISprite>(ui, "UIRecord/LZ_ScrollView/UITable_First/iterm0/Icon_ShaiZi_Target0").spriteName);
            Assert.Equal(bigOrSmall, Find<UISprite>(ui, "UIRecord/LZ_ScrollView/UITable_First/iterm0/Icon_DX_Target").spriteName);
            Assert.Equal(oddOrEven, Find<UISprite>(ui, "UIRecord/LZ_ScrollView/UITable_First/iterm0/Icon_DS_Target").spriteName);
        }

        [Fact]
        public void TheRecordKeepsTheLastTwentyRolls()
        {
            GameUIManager ui = Enter();
            // Record i has third die 1 + i % 6, so record 0 has 1 and record 1 has 2.
            uint[] records = new uint[20];
            for (int i = 0; i < records.Length; i++)
            {
                records[i] = Roll(1, 1, 1 + i % 6);
            }
            Station(GameState.ENUM_GAMESTATE_NOTE, 3, records);
            // Open appends a twenty-first roll, yet the list stays at 20 rows. iterm0 now shows
            // record 1, with third die 2, because record 0 was dropped, and iterm19 shows the new
            // roll with first die 4.
            Open(0, 0);
            Transform table = ui.transform.Find("UIRecord/LZ_ScrollView/UITable_First");
            Assert.Equal("LD_2", table.Find("iterm0/Icon_ShaiZi_Target2").GetComponent<UISprite>().spriteName);
            Assert.Equal("LD_4", table.Find("iterm19/Icon_ShaiZi_Target0").GetComponent<UISprite>().spriteName);
            Assert.Equal(20, table.childCount);
        }

        [Fact]
        public void ACancelLeavesTheOtherSeatsChipAndTheNextBetTakesAFreeOne()
        {
            GameUIManager ui = Enter();
            Station(GameState.ENUM_GAMESTATE_NOTE, 3);
            // Seat 1's 1000 survives seat 2's cancel. Seat 2's 100000 must then show on a chip
            // object that is not still carrying seat 1's amount.
            Note(2, 5, 5000, 0);
            Note(1, 0, 1000, 0);
            CMD_GM_CancelCurAllNote cancel = Blank<CMD_GM_CancelCurAllNote>();
            cancel.nDeskStation = 2;
            cancel.NoteMoney[5] = 5000;
            GameTable.Receive(GameManager.Instance, 1005, cancel);
            Note(2, 7, 100000, 0);

            System.Collections.Generic.List<string> chips = new System.Collections.Generic.List<string>();
            // Each active chip's amount is its active IconNum sprite names joined after removing
            // the prefix; sorting ignores which chip object each amount used.
            foreach (Transform chip in ui.transform.Find("UIGoldManager"))
            {
                if (chip.name.StartsWith("GoldItem") && chip.gameObject.activeSelf)
                {
                    string digits = string.Empty;
                    foreach (Transform digit in chip)
                    {
                        if (digit.name == "IconNum" && digit.gameObject.activeSelf)
                        {
                            digits += digit.GetComponent<UISprite>().spriteName.Substring("nub_chouma_".Length);
                        }
                    }
                    chips.Add(digits);
                }
            }
            chips.Sort();
            Assert.Equal(new[] { "1000", "100000" }, chips);
        }

        [Fact]
        public void WhenThePlayerIsTheBankerOnlyTheBankerBoxShows()
        {
            GameUIManager ui = Enter();
            // Own seat 1 is the banker. The player box hides, and the banker box names "me" with
            // +0; a zero result shows no big-win effect.
            Station(GameState.ENUM_GAMESTATE_NOTE, 1);
            Open(0, 0);
            Assert.False(Shown(ui, "UIJiesuan/UIGroup/Score_Group/IconBox_Xian"));
            Assert.Equal("me", Text(ui, "UIJiesuan/UIGroup/Score_Group/IconBox_Zhuang/Label_Name"));
            Assert.Equal("+0", Text(ui, "UIJiesuan/UIGroup/Score_Group/IconBox_Zhuang/Label_Win"));
            Assert.False(Shown(ui, "UIJiesuan/Big_Win"));
        }
    }
}
