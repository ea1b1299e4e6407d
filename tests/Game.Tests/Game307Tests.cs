/*
 * Drives the betting game "307" the same way as "306", but with its own message ids and layouts.
 * `Station` enters the next-round state with six chips, no banker and one past result (7). `Bet`
 * sends a note echo that carries an error state, and `Sit` adds users directly. The tests check
 * that a note is sent only during betting. They also check the settlement totals, the result list
 * and banker queue, refused bets, cancels and chip reuse.
 */
using _307;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class Game307Tests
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
            CMD_GM_Station_Next next = new CMD_GM_Station_Next();
            next.bStation = (byte)GAME_STATE.ENUM_GAMESTATE_NEXT;
            next.bDeskStation = (byte)seat;
            next.iNtStation = -1;
            next.Chip = new[] { 100, 500, 1000, 5000, 10000, 50000 };
            next.Base = new byte[8];
            next.ResultList = new byte[20];
            // One stored result, 7, becomes the second icon in the result list once a new prize is
            // added in front of it.
            next.ResultList[0] = 7;
            next.ResultCount = 1;
            GameTable.Receive(GameManager.Instance, 1001, next);
        }

        static void Bet(int seat, int area, long money, int state)
        {
            CMD_GM_CurNoteData note = new CMD_GM_CurNoteData();
            note.nDeskStation = seat;
            note.AreaIndex = area;
            note.NoteMoney = money;
            note.State = state;
            GameTable.Receive(GameManager.Instance, 1003, note);
        }

        static void Sit(int seat, string name)
        {
            SUserBaseInfo user = new SUserBaseInfo();
            user.iDeskStation = seat;
            user.szNickName = name;
            GameManager.Instance.UserBaseInfo.Add(user);
        }

        [Fact]
        public void ABetIsSentOnlyWhileBettingAndTheRoundShowsOnTheTableWithTheTopPlayers()
        {
            using (ServerLog server = new ServerLog("307"))
            {
                CommonBase.MyUserInfo.iMoney = 100000;
                Sit(2, "me");
                Sit(6, "six");
                Station(2);
                // The 1011 message with seat 6 puts "six" in the banker queue, shown later as a
                // count of 1 and the first queue entry.
                GameTable.Receive(GameManager.Instance, 1011, new byte[] { 6 });
                UICamera.Click(Root.Find("Chip_Team/Chip_2").gameObject);
                // A click before the note state must not be sent; only the click after the 1002
                // switch is, as the count of 1 checks.
                UICamera.Click(Root.Find("Bet_Team/Bet_2").gameObject);
                CMD_GM_StateSwitch_Note note = new CMD_GM_StateSwitch_Note();
                note.iState = (byte)GAME_STATE.ENUM_GAMESTATE_NOTE;
                GameTable.Receive(GameManager.Instance, 1002, note);
                UICamera.Click(Root.Find("Bet_Team/Bet_2").gameObject);

                // seat 2, area 2, chip 2, 1000, state 0
                Assert.True(server.WaitFor("sub 1003 body 020000000200000002000000E80300000000000000000000"));
                Assert.Equal(1, server.Count("sub 1003"));

                Bet(2, 2, 1000, 0);
                Bet(6, 7, 5000, 0);
                CMD_GM_StateSwitch_Open open = new CMD_GM_StateSwitch_Open();
                open.iState = (byte)GAME_STATE.ENUM_GAMESTATE_OPENPRIZE;
                // Prize 2 is the big BMW, whose multiple is shown as "x30" on the settlement
                // panel.
                open.PrizeIndex = 2;
                open.RankingCount = 1;
                open.RankingStation = new byte[] { 2, 0, 0, 0, 0 };
                open.RankingMoney = new long[] { 29000, 0, 0, 0, 0 };
                open.BankerWinMoney = -24000;
                open.WinLoseMoney = 29000;
                open.PrizeCounts = new byte[8];
                GameTable.Receive(GameManager.Instance, 1002, open);

                Assert.Equal("1000", Text("Bet_Team/Bet_2/LbBet"));
                Assert.Equal("1000", Text("Bet_Team/Bet_2/LbAllBet"));
                Assert.Equal("5000", Text("Bet_Team/Bet_7/LbAllBet"));
                // 100000 plus the `WinLoseMoney` of 29000 gives 129000. Unlike "306", the own
                // stake is not subtracted from this label.
                Assert.Equal("129000", Text("Player/Label_Money"));
                Assert.Equal("UI_Game_JS_BMW_Big", Root.Find("Jiesuan/UIGroup/IconCarLogo").GetComponent<UISprite>().spriteName);
                Assert.Equal("x30", Text("Jiesuan/UIGroup/LbCarBet"));
                Assert.Equal("+29000", Text("Jiesuan/UIGroup/Score_Group0/IconBox_Xian/Label_Win"));
                Assert.Equal("me", Text("Jiesuan/UIGroup/ScrollView_Player/Grid/iterm0/Label_Name"));
                // a panel without an Animation closes too
                Object.DestroyImmediate(Root.Find("Jiesuan").GetComponent<Animation>());
                UICamera.Click(Root.Find("Jiesuan/UIGroup/BtnClose").gameObject);
                Engine.Step(2);
                Assert.False(Root.Find("Jiesuan").gameObject.activeSelf);
                // The new prize goes first in the result list, and the station's stored 7 moves to
                // the second slot as the small Volkswagen.
                Assert.Equal("UI_BT_BMW_Big", Root.Find("Result/Scroll View/Grid/iterm0/Icon").GetComponent<UISprite>().spriteName);
                Assert.Equal("UI_BT_Volkswagen_Small", Root.Find("Result/Scroll View/Grid/iterm1/Icon").GetComponent<UISprite>().spriteName);
                Assert.Equal("1", Text("ShangZhuang/Shanghuang_Box/IconTips/Label_Num"));
                Assert.Equal("six", Text("ShangZhuang/Shanghuang_Box/List_ScrollView/Zhuang_Grid/iterm0/Label_Name"));
            }
        }

        [Fact]
        public void ARefusedBetLeavesTheTableAndACancelTakesBackNotesChipsAndMoney()
        {
            GameTable.Enter("307");
            CommonBase.MyUserInfo.iMoney = 10000;
            Station(3);
            // A nonzero state marks the bet as refused, so area 4 gets no total and its label
            // stays hidden.
            Bet(3, 4, 1000, (int)ASS_MSG_ERROR_TYPE.NOTE_ERROR_NOTENOUNGH_MONEY);
            Bet(3, 5, 500, 0);
            Bet(1, 5, 100, 0);
            CMD_GM_CancelCurAllNote cancel = new CMD_GM_CancelCurAllNote();
            cancel.nDeskStation = 3;
            cancel.NoteMoney = new long[8];
            cancel.NoteMoney[5] = 500;
            // Cancelling seat 3's 500 on area 5 leaves only seat 1's 100 in the total, hides the
            // own bet label, and restores the starting 10000.
            GameTable.Receive(GameManager.Instance, 1006, cancel);

            Assert.False(Root.Find("Bet_Team/Bet_4/LbAllBet").gameObject.activeSelf);
            Assert.Equal("100", Text("Bet_Team/Bet_5/LbAllBet"));
            Assert.False(Root.Find("Bet_Team/Bet_5/LbBet").gameObject.activeSelf);
            Assert.Equal("10000", Text("Player/Label_Money"));
            Assert.False(Root.Find("Gold/GoldItem0").gameObject.activeSelf);
            Assert.True(Root.Find("Gold/GoldItem1").gameObject.activeSelf);
        }

        [Fact]
        public void AChipOfAnotherSeatIsNotTakenByANewBetAfterACancel()
        {
            GameTable.Enter("307");
            Station(3);
            Bet(3, 5, 500, 0);
            Bet(1, 4, 100, 0);
            CMD_GM_CancelCurAllNote cancel = new CMD_GM_CancelCurAllNote();
            cancel.nDeskStation = 3;
            cancel.NoteMoney = new long[8];
            cancel.NoteMoney[5] = 500;
            GameTable.Receive(GameManager.Instance, 1006, cancel);
            // Seat 2's bet reuses the chip freed by seat 3's cancel. Cancelling seat 1 afterward
            // must leave only that chip, showing 5000.
            Bet(2, 6, 5000, 0);
            cancel.nDeskStation = 1;
            cancel.NoteMoney = new long[8];
            cancel.NoteMoney[4] = 100;
            GameTable.Receive(GameManager.Instance, 1006, cancel);

            UIGoldAnima gold = Assert.Single(Root.Find("Gold").GetComponentsInChildren<UIGoldAnima>());
            Assert.Equal("nbr_chouma_" + GameBase.ParseValue(5000)[0], gold.GetComponentsInChildren<UISprite>()[1].spriteName);
        }
    }
}
