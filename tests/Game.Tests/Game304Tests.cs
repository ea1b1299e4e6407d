/*
 * Drives game 304 through GameTable. Each test enters the game or opens a ServerLog, builds server
 * messages here and feeds them to GameManager.Instance under sub ids 1001 to 1005, then advances
 * frames with Engine.Step and reads the resulting widgets back from GameUIManager by path. A play
 * station has to arrive before any spin or button press, because it supplies the chips, lines,
 * points and money that the stake and the spin check are worked out from. In the double-up test
 * the messages follow a fixed order: spin result, gamble station, guess result (1003), then the
 * close message (1004). Outgoing requests are checked as hex bodies in the server log.
 */
using _304;
using UnityEngine;
using Xunit;
using static Game.Tests.GameTable;

namespace Game.Tests
{
    public class Game304Tests
    {
        const string Group = "UIStretch/Group/Game_Group/";
        /// <summary>
        /// Widget names count cells from 1, while the helpers count from 0, so cell n lives under
        /// Icon_(n+1).
        /// </summary>
        const string Reels = Group + "Scroll View Icon/Icon_";
        /// <summary>
        /// Fifteen reel values used as byGameResult by both the spin result and the gamble station.
        /// Clone gives each message its own array, so nothing written into a message can change
        /// this shared table.
        /// </summary>
        static readonly byte[] Kings = { 8, 2, 3, 5, 1, 4, 8, 0, 6, 7, 3, 1, 8, 2, 9 };

        static GameUIManager Enter()
        {
            GameTable.Enter("304");
            return GameUIManager.Instance;
        }

        /// <summary>
        /// Sends a play station (sub 1001). With these values the shown stake is 2500, which
        /// matches 10 points × 25 lines × first chip 10. The spin-check test sends money just below
        /// that figure and then exactly at it.
        /// </summary>
        static void Station(long money)
        {
            CMD_GM_Station_Play station = Blank<CMD_GM_Station_Play>();
            station.bStation = (byte)MainGameState.ENUM_STATE_PLAY;
            // The values are copied into the NoteChip array that Blank already holds, so that
            // array needs at least four slots.
            new[] { 10, 20, 50, 100 }.CopyTo(station.NoteChip, 0);
            station.NoteChipCount = 4;
            station.nBetLineCount = 25;
            station.nPlayerPoint = 10;
            station.nPlayerMoney = money;
            GameTable.Receive(GameManager.Instance, 1001, station);
        }

        static void Result(int line, params byte[] flags)
        {
            CMD_GM_PlayRollResult result = Blank<CMD_GM_PlayRollResult>();
            result.nPlayerMoney = 102500;
            result.nTotalWinScore = 5000;
            result.nLineWinScore[line] = 5000;
            result.bPoolIndex = 255;
            result.byGameResult = (byte[])Kings.Clone();
            result.byWinLine[line] = 1;
            flags.CopyTo(result.byLineData, line * 10);
            GameTable.Receive(GameManager.Instance, 1002, result);
        }

        static string Icon(GameUIManager ui, int cell)
        {
            // For example, cell 0 reads Icon_1/Icon and cell 14 reads Icon_15/Icon.
            return Find<UISprite>(ui, Reels + (cell + 1) + "/Icon").spriteName;
        }

        [Fact]
        public void ASpinStopsOnItsSymbolsShowsTheLineAndTheDoubleUpPaysOut()
        {
            GameUIManager ui = Enter();
            Station(100000);
            Assert.Equal("2500", Text(ui, Group + "Label_TZ"));
            Result(3, 1, 1, 1, 0, 0);
            // 150 frames is the run this test uses for every reel to stop and the win to be shown.
            Engine.Step(150);

            Assert.Equal("UI_Icon_King", Icon(ui, 0));
            Assert.Equal("UI_Icon_Dragon", Icon(ui, 14));
            Assert.True(Shown(ui, Reels + "7/Icon_Win"));
            Assert.False(Shown(ui, Reels + "8/Icon_Win"));
            // Money after the spin is 100000 − 2500 + 5000 = 102500, matching the result message.
            Assert.Equal("102500", Text(ui, Group + "Label_Coin"));
            Assert.Equal("5000", Text(ui, Group + "Label_Win"));

            // The gamble state uses the same sub 1001 as the play station. Only bStation differs,
            // and it switches the client to the double-up panel, whose score label then shows
            // nWinScore.
            CMD_GM_Station_GuessBigSmall gamble = Blank<CMD_GM_Station_GuessBigSmall>();
            gamble.bStation = (byte)MainGameState.ENUM_STATE_GAMBLE;
            gamble.byGameResult = (byte[])Kings.Clone();
            gamble.NoteChip[0] = 10;
            gamble.NoteChipCount = 1;
            gamble.nBetLineCount = 25;
            gamble.nPlayerPoint = 10;
            gamble.nPlayerMoney = 102500;
            gamble.nWinScore = 5000;
            GameTable.Receive(GameManager.Instance, 1001, gamble);
            Assert.Equal("5000", Text(ui, "PanelSecond/UIStretch/Group/Game_DaXiao/UI_Group/Label_Fen"));

            CMD_GM_GuessBigSmall_Result guess = new CMD_GM_GuessBigSmall_Result();
            guess.nPlayerMoney = 107500;
            guess.nPlayerWinMoney = 10000;
            guess.bCard = 0x2b;
            // The guess result is revealed in stages. After 30 frames the drawn card's sprite is
            // set. After 100 more, the score label shows nPlayerWinMoney and the first history
            // entry is filled.
            GameTable.Receive(GameManager.Instance, 1003, guess);
            Engine.Step(30);
            Assert.Equal("3_11", Find<UISprite>(ui, "PanelSecond/UIStretch/Group/Game_DaXiao/UI_Group/KaiPai/Card").spriteName);
            Engine.Step(100);
            Assert.Equal("10000", Text(ui, "PanelSecond/UIStretch/Group/Game_DaXiao/UI_Group/Label_Fen"));
            Assert.Equal("j", Text(ui, "PanelSecond/UIStretch/Group/Game_DaXiao/UI_Group/Scroll View_History/Grid/iterm0"));

            // The close message hides the double-up panel within two frames and puts the guess
            // result's money on the main coin label.
            GameTable.Receive(GameManager.Instance, 1004, new CMD_GM_GuessBigSmall_Over());
            Engine.Step(2);
            Assert.False(Shown(ui, "PanelSecond/UIStretch/Group/Game_DaXiao"));
            Assert.Equal("107500", Text(ui, Group + "Label_Coin"));
        }

        [Fact]
        public void ASpinIsSentOnlyWhenTheMoneyCoversTheStakeAndTheDoubleUpIsAskedFor()
        {
            // This test never calls Enter: the ServerLog for "304" is the only setup before the
            // station messages.
            using (ServerLog server = new ServerLog("304"))
            {
                GameUIManager ui = GameUIManager.Instance;
                // 2499 is one short of the 2500 stake, so this click must send nothing. The next
                // station brings exactly 2500, which covers the stake.
                Station(2499);
                EventDelegate.Execute(Find<UIButton>(ui, Group + "Button_Team/Button_Start").onClick);
                Station(2500);
                EventDelegate.Execute(Find<UIButton>(ui, Group + "Button_Team/Button_Start").onClick);
                // Button_Bocai asks for the double-up and is the last request sent.
                EventDelegate.Execute(Find<UIButton>(ui, Group + "Button_Team/Button_Bocai").onClick);

                // Waiting for the 1011 request lets the earlier 1010 request be read from the log
                // before its body and count are checked.
                Assert.True(server.WaitFor("received main 2000180 sub 1011 body "));
                Assert.Contains("received main 2000180 sub 1010 body 00000000190000000A0000000A", server.Text);
                // A count of exactly one shows that the click made with 2499 sent no spin.
                Assert.Equal(1, server.Count("sub 1010"));
            }
        }

        [Fact]
        public void ARefusedSpinGivesTheStartButtonBack()
        {
            GameUIManager ui = Enter();
            Station(100000);
            Collider start = Find<Collider>(ui, Group + "Button_Team/Button_Start");
            EventDelegate.Execute(start.GetComponent<UIButton>().onClick);
            Engine.Step(5);
            // Five frames after the click the start collider is off, so a second press cannot send
            // another spin.
            Assert.False(start.enabled);
            GameTable.Receive(GameManager.Instance, 1005, new ErrorCode { uErrorId = (uint)ErrorInfo.GAME_ERROR_CHIP });
            // The GAME_ERROR_CHIP error (sub 1005) re-enables start at once, with no frame stepped
            // in between.
            Assert.True(start.enabled);
        }

        [Theory]
        [InlineData(0, new byte[] { 1, 1, 1, 0, 0, 0, 0, 0, 0, 0 }, new[] { 5, 6, 7 })]
        [InlineData(4, new byte[] { 1, 1, 1, 1, 1, 0, 0, 0, 0, 0 }, new[] { 10, 6, 2, 8, 14 })]
        [InlineData(7, new byte[] { 0, 0, 0, 0, 0, 0, 0, 1, 1, 1 }, new[] { 2, 3, 9 })]
        public void ALineLightsTheCellsOfItsWinningColumnsAndDimsTheOthers(int line, byte[] flags, int[] cells)
        {
            GameUIManager ui = Enter();
            Station(100000);
            Result(line, flags);
            Engine.Step(150);
            for (int cell = 0; cell < 15; cell++)
            {
                bool lit = System.Array.IndexOf(cells, cell) >= 0;
                Assert.Equal(lit, Shown(ui, Reels + (cell + 1) + "/Icon_Win"));
                Assert.Equal(lit ? 1f : 0.4f, Find<UISprite>(ui, Reels + (cell + 1) + "/Icon").color.r, 3);
            }
        }

        [Fact]
        public void TheReelsStopLeftToRightAndTheStopButtonStopsTheRestAtOnce()
        {
            GameUIManager ui = Enter();
            Station(100000);
            Result(3, 1, 1, 1, 0, 0);
            // After 55 frames, cells 0 and 5 already show their final symbols while the roll is
            // still running. Both cells lie in the first column, since cell numbers run along the
            // rows, five to a row.
            Engine.Step(55);
            Assert.Equal("UI_Icon_King", Icon(ui, 0));
            Assert.Equal("UI_Icon_A", Icon(ui, 5));
            Assert.True(Find<AnimationRollLogic>(ui, Group + "Scroll View Icon").IsRunning());

            // Stop halts the remaining reels: 26 frames later nothing is running and the last
            // cell, 14, shows its final symbol.
            EventDelegate.Execute(Find<UIButton>(ui, Group + "Button_Team/Button_Stop").onClick);
            Engine.Step(26);
            Assert.False(Find<AnimationRollLogic>(ui, Group + "Scroll View Icon").IsRunning());
            Assert.Equal("UI_Icon_Dragon", Icon(ui, 14));
        }

        [Fact]
        public void PointsAndLinesWrapAroundAtTheirLimitsAndTheStakeFollows()
        {
            GameUIManager ui = Enter();
            Station(100000);
            // From 10 points and 25 lines, each "+" wraps back to 1, so the stake becomes 1 × 1 ×
            // 10 = 10. The line "−" then wraps from 1 to 25, giving 1 × 25 × 10 = 250.
            EventDelegate.Execute(Find<UIButton>(ui, Group + "Button_Team/Button_Note_+").onClick);
            EventDelegate.Execute(Find<UIButton>(ui, Group + "Button_Team/Button_Line_+").onClick);
            Assert.Equal("1", Text(ui, Group + "Label_Base"));
            Assert.Equal("1", Text(ui, Group + "Label_Line"));
            Assert.Equal("10", Text(ui, Group + "Label_TZ"));
            EventDelegate.Execute(Find<UIButton>(ui, Group + "Button_Team/Button_Line_-").onClick);
            Assert.Equal("250", Text(ui, Group + "Label_TZ"));
        }

        [Fact]
        public void UsersSitInTheFirstFreeSeatOnlyOnceAndLeaveIt()
        {
            GameUIManager ui = Enter();
            SUserBaseInfo user = new SUserBaseInfo();
            user.uiUserID = 7;
            user.szNickName = "seven";
            // The same user sits twice on purpose. Only Player_0 may take the name, and Player_1
            // must stay free.
            GameManager.Instance.Action_UserSit(user);
            GameManager.Instance.Action_UserSit(user);
            Assert.Equal("seven", Text(ui, Group + "Player_Group/Player_Right/Player_0/Label_Name"));
            Assert.NotEqual("seven", Text(ui, Group + "Player_Group/Player_Right/Player_1/Label_Name"));

            // Leaving hides the seat's name label.
            GameManager.Instance.Action_UserLeft(user);
            Assert.False(Shown(ui, Group + "Player_Group/Player_Right/Player_0/Label_Name"));
        }
    }
}
