/*
 * Drives the betting game "306" through its message handlers and checks its labels, chips, record
 * and settlement panel. The helpers share one root transform. `Station` puts the table in the wait
 * state with six chip values and no banker (`iNtStation` -1). `Bet` plays a server-confirmed note,
 * and `Sit` adds a user to `UserBaseInfo` directly. The static tests at the end call `WinAreas`
 * and `RecordList` without any scene.
 */
using _306;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class Game306Tests
    {
        static Transform Root
        {
            get { return GameUIManager.Instance.transform; }
        }

        static string Text(string path)
        {
            return Root.Find(path).GetComponent<UILabel>().text;
        }

        static void Station(int seat)
        {
            CMD_GM_Station_Wait wait = new CMD_GM_Station_Wait();
            wait.iCanSelectNotes = new[] { 100, 500, 1000, 5000, 10000, 50000 };
            wait.iNotePoint = new byte[12];
            // With the wait state set, any area click is kept local until a 1004 note state
            // arrives.
            wait.bStation = (uint)GameState.GAMESTATE_WAITNEXT;
            wait.bDeskStation = (byte)seat;
            // A banker station of -1 is what makes the banker label show the system-banker text
            // asserted in the tests.
            wait.iNtStation = -1;
            GameTable.Receive(GameManager.Instance, 1001, wait);
        }

        static void Bet(int seat, int area, int money)
        {
            CMD_GM_NoteData note = new CMD_GM_NoteData();
            note.nDeskStation = seat;
            note.AreaIndex = area;
            note.NoteMoney = money;
            GameTable.Receive(GameManager.Instance, 1006, note);
        }

        static void Sit(int seat, string name)
        {
            SUserBaseInfo user = new SUserBaseInfo();
            user.iDeskStation = seat;
            user.szNickName = name;
            // Users are added straight to the list, so no sit handler runs; only name lookups by
            // seat see them.
            GameManager.Instance.UserBaseInfo.Add(user);
        }

        [Fact]
        public void ABetIsSentOnlyWhileBettingAndTheRoundShowsOnTheTableWithTheTopPlayers()
        {
            using (ServerLog server = new ServerLog("306"))
            {
                CommonBase.MyUserInfo.iMoney = 100000;
                Sit(2, "me");
                Sit(5, "five");
                Station(2);
                // The first click on area 9 comes while the table is still waiting, so it must not
                // send a note. The click after the 1004 note state is the only one sent, which the
                // count of 1 confirms.
                UICamera.Click(Root.Find("Chip_Team/Chip_2").gameObject);
                UICamera.Click(Root.Find("Area_Team/Area_9").gameObject);
                CMD_GM_StateUpdate_Note note = new CMD_GM_StateUpdate_Note();
                note.iState = (uint)GameState.GAMESTATE_NOTE;
                note.BasePoint = new byte[12];
                note.RecordData = new byte[18];
                // The arrays are sized as the handler reads them: 12 base points, 18 record bytes
                // and 20 handsel values.
                note.mHandselData = new long[20];
                GameTable.Receive(GameManager.Instance, 1004, note);
                UICamera.Click(Root.Find("Area_Team/Area_9").gameObject);

                // seat 2, area 9, chip 2, 1000
                Assert.True(server.WaitFor("sub 1006 body 020000000900000002000000E8030000"));
                Assert.Equal(1, server.Count("sub 1006"));

                // The server echoes the own bet, and seat 5 adds 5000 on area 3. The area labels
                // below come from these echoes, not from the click.
                Bet(2, 9, 1000);
                Bet(5, 3, 5000);
                CMD_GM_StateUpdate_OpenPrize open = new CMD_GM_StateUpdate_OpenPrize();
                open.iState = (uint)GameState.GAMESTATE_OPENPRIZE;
                // Panda is the prize here; it shows up later as the newest record icon.
                open.PrizeIndex = new[] { (int)KindAnimal.Panda, 0 };
                open.WinLoseMoney = 7000;
                open.iBankerWinMoney = -12000;
                open.RankingCount = 2;
                // Ranking order follows `RankingStation`, so seat 5 ("five") is listed first and
                // seat 2 ("me") second, up to `RankingCount`.
                open.RankingStation = new byte[] { 5, 2, 0, 0, 0 };
                open.RankingMoney = new long[] { 5000, 7000, 0, 0, 0 };
                GameTable.Receive(GameManager.Instance, 1004, open);
                CMD_GM_StateUpdate_Settlement settlement = new CMD_GM_StateUpdate_Settlement();
                settlement.iState = (uint)GameState.GAMESTATE_SETTLEMENT;
                GameTable.Receive(GameManager.Instance, 1004, settlement);
                Engine.Step(50);

                Assert.Equal("1000", Text("Area_Team/Area_9/Label_All"));
                Assert.Equal("1000", Text("Area_Team/Area_9/Label_Self"));
                Assert.Equal("5000", Text("Area_Team/Area_3/Label_All"));
                // 100000 minus the own 1000 note gives 99000. The win of 7000 shows on the
                // settlement panel, not in this label.
                Assert.Equal("99000", Text("Player/Label_Money"));
                Assert.Equal("系统坐庄", Text("Banker/Label_Name"));
                Assert.Equal("+7000", Text("Jiesuan/UIGroup/Score_Group0/IconBox_Xian/Label_Win"));
                Assert.Equal("-12000", Text("Jiesuan/UIGroup/Score_Group0/IconBox_Zhuang/Label_Lose"));
                Assert.Equal("five", Text("Jiesuan/UIGroup/ScrollView_Player/Grid/iterm0/Label_Name"));
                Assert.Equal("me", Text("Jiesuan/UIGroup/ScrollView_Player/Grid/iterm1/Label_Name"));
                // a panel without an Animation closes too
                Object.DestroyImmediate(Root.Find("Jiesuan").GetComponent<Animation>());
                UICamera.Click(Root.Find("Jiesuan/UIGroup/BtnClose").gameObject);
                Engine.Step(2);
                Assert.False(Root.Find("Jiesuan").gameObject.activeSelf);
                // The newest record entry is the opened prize, drawn with the "LD_" sprite prefix.
                Assert.Equal("LD_Panda", Root.Find("Record/UITable_First/iterm0/LZIcon").GetComponent<UISprite>().spriteName);
                // Settlement has cleared the chips from the table.
                Assert.False(Root.Find("Gold/GoldItem0").gameObject.activeSelf);
            }
        }

        [Fact]
        public void ACancelTakesBackTheSeatsNotesChipsAndMoney()
        {
            GameTable.Enter("306");
            CommonBase.MyUserInfo.iMoney = 10000;
            Station(3);
            // Seat 3 is the local seat, so its 500 counts as Self and is taken from the money;
            // seat 4's 100 adds only to the All total.
            Bet(3, 1, 500);
            Bet(4, 1, 100);
            CMD_GM_CancelCurrentNote cancel = new CMD_GM_CancelCurrentNote();
            cancel.nDeskStation = 3;
            cancel.NoteMoney = new long[12];
            cancel.NoteMoney[1] = 500;
            // The cancel lists per-area amounts, and only area 1's 500 is returned.
            GameTable.Receive(GameManager.Instance, 1009, cancel);

            Assert.Equal("100", Text("Area_Team/Area_1/Label_All"));
            Assert.Equal("0", Text("Area_Team/Area_1/Label_Self"));
            // Returning the 500 brings the label back to the 10000 the test started with.
            Assert.Equal("10000", Text("Player/Label_Money"));
            // The chips are indexed in bet order: item 0 was seat 3's and is hidden, while item 1
            // (seat 4's) stays visible.
            Assert.False(Root.Find("Gold/GoldItem0").gameObject.activeSelf);
            Assert.True(Root.Find("Gold/GoldItem1").gameObject.activeSelf);
        }

        [Fact]
        public void AChipOfAnotherSeatIsNotTakenByANewBetAfterACancel()
        {
            GameTable.Enter("306");
            Station(3);
            Bet(3, 1, 500);
            Bet(4, 2, 100);
            CMD_GM_CancelCurrentNote cancel = new CMD_GM_CancelCurrentNote();
            cancel.nDeskStation = 3;
            cancel.NoteMoney = new long[12];
            cancel.NoteMoney[1] = 500;
            GameTable.Receive(GameManager.Instance, 1009, cancel);
            // Seat 5 bets after seat 3's chip was freed, so it is the first chip object to be
            // reused.
            Bet(5, 3, 5000);
            cancel.nDeskStation = 4;
            cancel.NoteMoney = new long[12];
            cancel.NoteMoney[2] = 100;
            // Cancelling seat 4 must remove only seat 4's chip, not the reused one now holding
            // seat 5's bet.
            GameTable.Receive(GameManager.Instance, 1009, cancel);

            // One chip must remain, and its second sprite shows seat 5's 5000, named from the
            // first value `ParseValue` returns.
            UIGoldAnima gold = Assert.Single(Root.Find("Gold").GetComponentsInChildren<UIGoldAnima>());
            Assert.Equal("nbr_chouma_" + GameBase.ParseValue(5000)[0], gold.GetComponentsInChildren<UISprite>()[1].spriteName);
        }

        [Fact]
        public void TheBankerLabelFollowsAnApplyOrStepDown()
        {
            GameTable.Enter("306");
            Sit(5, "five");
            Station(2);
            Assert.Equal("系统坐庄", Text("Banker/Label_Name"));
            // A state 1 `NtInfo` for seat 5 makes that seat's user banker, and the label switches
            // from the system text to its name.
            GameTable.Receive(GameManager.Instance, 1010, new CMD_GM_NtInfo { state = 1, bDeskStation = 5 });
            Assert.Equal("five", Text("Banker/Label_Name"));
        }

        [Theory]
        [InlineData(KindAnimal.Ge, new[] { 5, 0 })]
        [InlineData(KindAnimal.Rabit, new[] { 11, 3 })]
        [InlineData(KindAnimal.JS, new[] { 1 })]
        [InlineData(KindAnimal.ZouShou, new int[0])]
        public void AnAnimalWinsItsAreaAndItsKind(KindAnimal prize, int[] areas)
        {
            // Each animal maps to a list of winning areas: Ge gives 5 and 0, Rabit gives 11 and 3,
            // JS gives only 1, and ZouShou gives none.
            Assert.Equal(areas, GameUIManager.WinAreas((int)prize));
        }

        [Fact]
        public void TheRecordRingStartsAtItsWritePositionAndSkipsEmptySlots()
        {
            byte[] record = new byte[18];
            record[17] = 9;
            record[0] = 2;

            // With write position 5, reading runs 5..17 and wraps through 0..4. It meets 9 at slot
            // 17 and then 2 at slot 0, and skips the zero slots.
            Assert.Equal(new byte[] { 9, 2 }, GameUIManager.RecordList(record, 5));
        }
    }
}
