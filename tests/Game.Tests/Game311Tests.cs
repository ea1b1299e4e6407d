/*
 * Exercises game 311 with messages built by object initialisers. Station and Result build a play
 * station and a spin result, both on a fixed 15-value grid, and GameTable.Receive delivers them to
 * GameManager.Instance. Engine.Step then runs frames until the reels and labels settle. Child,
 * Label, Cells and Symbols read widgets back from GameUIManager by name; Symbols lists the sprite
 * of each cell in the order PrefabTable.Cells returns them. The gamble tests send a gamble station
 * (1001), a guess result (1003) and a close message (1004) in turn, and the request tests check
 * the hex bodies that a ServerLog records after UI clicks.
 */
using System.Linq;
using _311;
using Common;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class Game311Tests
    {
        const string Reels = "UIStretch/Group/Game_Group/Scroll View Icon";
        static readonly int[] Chips = { 10, 20, 50, 100, 200, 500, 1000, 2000, 5000, 10000 };
        /// <summary>
        /// Grid values are laid out row by row, five to a row, so indices 0, 5 and 10 are the top,
        /// middle and bottom of the first reel.
        /// </summary>
        static readonly byte[] Grid = { 1, 3, 4, 5, 6, 2, 2, 2, 7, 9, 0, 8, 10, 3, 4 };

        /// <summary>
        /// A spin here costs 9 lines × bet 10 = 90. That is the threshold the spin-sending test
        /// probes with 90 and 89. freeCount and freeTotal preset the free-game counters the client
        /// starts from.
        /// </summary>
        static CMD_GM_Station_Play Station(long money, int freeCount = 0, int freeTotal = 0)
        {
            return new CMD_GM_Station_Play
            {
                byHistory = new byte[30], byGameResult = Grid, nBetLineCount = 9, NoteChip = Chips, NoteChipCount = 10, nPlayerBet = 10,
                nPlayerMoney = money, nFreeCount = freeCount, nTotalFreeCount = freeTotal,
            };
        }

        static CMD_GM_PlayRollResult Result(byte[] grid, byte changeGold = 0, byte free = 0, int freeCount = 0)
        {
            byte[] lineData = new byte[90];
            lineData[0] = lineData[1] = lineData[2] = 1;
            return new CMD_GM_PlayRollResult
            {
                nPlayerMoney = 99960, nTotalWinScore = 50, nLineCount = 9, nPlayerBet = 10, iFreeCount = freeCount,
                nLineWinScore = new[] { 5, 0, 0, 0, 0, 0, 0, 0, 0 }, bAllSameObject = 12, bChangeGold = changeGold, byGameResult = grid,
                byWinLine = new byte[] { 1, 0, 0, 0, 0, 0, 0, 0, 0 }, byLineData = lineData, cbFree = free,
            };
        }

        static GameObject Child(string path)
        {
            return UICommonHelp.FindChildByName(GameUIManager.Instance.gameObject, path).gameObject;
        }

        static string Label(string path)
        {
            return Child(path).GetComponent<UILabel>().text;
        }

        static Transform[] Cells()
        {
            return PrefabTable.Cells(Child(Reels).transform);
        }

        static string[] Symbols()
        {
            // Substring(8) drops the first eight characters of each sprite name so that only the
            // symbol part is compared. A name shorter than eight characters would throw.
            return Cells().Select(t => t.Find("Icon").GetComponent<UISprite>().spriteName.Substring(8)).ToArray();
        }

        [Fact]
        public void StationAndWinningSpinLeaveReelsWinAndMoneyOnScreen()
        {
            GameTable.Enter("311");
            GameTable.Receive(GameManager.Instance, 1001, Station(100000));
            GameTable.Receive(GameManager.Instance, 1002, Result(Grid));
            // One frame after the result, the coin label already shows 100000 − 90 = 99910. The
            // stake comes off before the reels stop, and the final 99960 appears only after the
            // longer run.
            Engine.Step(1);
            Assert.Equal("99910", Label("UIStretch/Group/Game_Group/Lable_Team/Label_Coin"));

            Engine.Step(400);
            Assert.Equal(new[] { "BianPao", "Gu", "YuNv", "JinTong", "FuShen", "YuPei", "YuPei", "YuPei", "CaiShen", "YinFa",
                "TongQian", "ShiZi", "JinFa", "Gu", "YuNv" }, Symbols());
            // A cell counts as lit only if it has an Icon_Win child and that child is active,
            // because the lookup can return null.
            Assert.Equal(new[] { 5, 6, 7 }, Enumerable.Range(0, 15).Where(i => Cells()[i].Find("Icon_Win") != null && Cells()[i].Find("Icon_Win").gameObject.activeSelf).ToArray());
            Assert.Equal("99960", Label("UIStretch/Group/Game_Group/Lable_Team/Label_Coin"));
            Assert.Equal("50", Label("UIStretch/Group/Game_Group/Lable_Team/Label_Win"));
            Assert.Equal("50", Label("UIStretch/Group/Game_Group/Lianxian_Team/Lian_1/Box/Label_Win"));
        }

        [Theory]
        [InlineData(90, true)]
        [InlineData(89, false)]
        public void SpinIsSentOnlyWhenTheMoneyCoversLinesTimesBet(long money, bool sent)
        {
            using (ServerLog server = new ServerLog("311"))
            {
                // 90 exactly covers 9 × 10 and must send a spin; 89 must not. The second argument
                // to Received gives a longer wait when the request is expected and a shorter one
                // when nothing should arrive.
                GameTable.Receive(GameManager.Instance, 1001, Station(money));
                UICamera.Click(Child("UIStretch/Group/Game_Group/Button_Team/Button_Start"));
                Assert.Equal(sent, server.Received(1010, sent ? 200 : 50));
                Assert.Equal(sent, server.Text.Contains("sub 1010 body 00000000090000000A000000"));
            }
        }

        [Fact]
        public void GoldenLionInTheTopRowFillsItsReel()
        {
            GameTable.Enter("311");
            GameTable.Receive(GameManager.Instance, 1001, Station(100000));
            // The value 10 sits at index 2, the top row of the third reel, and with bChangeGold
            // set it fills cells 2, 7 and 12. The same value at index 9, the middle of the fifth
            // reel, leaves that reel's cells 4, 9 and 14 unchanged. This run uses more frames than
            // the other spins.
            GameTable.Receive(GameManager.Instance, 1002, Result(new byte[] { 1, 3, 10, 5, 6, 2, 2, 2, 7, 10, 0, 8, 4, 3, 4 }, 1));
            Engine.Step(700);
            string[] symbols = Symbols();
            Assert.Equal(new[] { "JinFa", "JinFa", "JinFa" }, new[] { symbols[2], symbols[7], symbols[12] });
            Assert.Equal(new[] { "FuShen", "JinFa", "YuNv" }, new[] { symbols[4], symbols[9], symbols[14] });
        }

        [Theory]
        [InlineData(0, 0, 10, "10")]
        [InlineData(3, 10, 7, "15")]
        public void FreeSpinsWonAddToTheTotal(int left, int total, int serverLeft, string shownTotal)
        {
            GameTable.Enter("311");
            GameTable.Receive(GameManager.Instance, 1001, Station(100000, left, total));
            GameTable.Receive(GameManager.Instance, 1002, Result(Grid, 0, 1, serverLeft));
            Engine.Step(400);
            Assert.Equal(shownTotal, Label("UIStretch/Group/Game_Group/Free_Game/Label_All"));
            Assert.Equal(serverLeft.ToString(), Label("UIStretch/Group/Game_Group/Free_Game/Label_Rank"));
        }

        [Theory]
        [InlineData(100, true)]
        [InlineData(0, false)]
        public void GambleWinIsTheNextStakeAndALossClosesIt(long win, bool open)
        {
            GameTable.Enter("311");
            GameTable.Receive(GameManager.Instance, 1001, new CMD_GM_Station_GuessBigSmall
            {
                byHistory = new byte[30], byGameResult = Grid, nBetLineCount = 9, NoteChip = Chips, NoteChipCount = 10, nPlayerBet = 10,
                nPlayerMoney = 100050, nWinScore = 50,
            });
            // Label_Fen starts at nWinScore, 50.
            Assert.Equal("50", Label("PanelSecond/UIStretch/Group/Game_XuWan/UI_Group/Label_Fen"));
            // A win of 100 keeps the gamble panel open and shows 100 as the next stake. A win of 0
            // closes the panel and leaves the label at 50.
            GameTable.Receive(GameManager.Instance, 1003, new CMD_GM_GuessBigSmall_Result { nPlayerMoney = 100000 + win, nPlayerWinMoney = win, bCard = 0x0B });
            Engine.Step(30);
            Assert.Equal("1_11", Child("PanelSecond/UIStretch/Group/Game_XuWan/UI_Group/KaiPai/Card").GetComponent<UISprite>().spriteName);
            Engine.Step(120);
            Assert.Equal(open, Child("PanelSecond/UIStretch/Group/Game_XuWan").activeSelf);
            Assert.Equal(open ? "100" : "50", Label("PanelSecond/UIStretch/Group/Game_XuWan/UI_Group/Label_Fen"));

            // The close message hides the panel whatever the outcome, and the main coin label
            // takes the guess result's money, 100000 + win.
            GameTable.Receive(GameManager.Instance, 1004, new CMD_GM_GuessBigSmall_Over());
            Assert.False(Child("PanelSecond/UIStretch/Group/Game_XuWan").activeSelf);
            Assert.Equal((100000 + win).ToString(), Label("UIStretch/Group/Game_Group/Lable_Team/Label_Coin"));
        }

        [Fact]
        public void GambleCardsOfEachSuitShowTheirSuitAndPoint()
        {
            GameTable.Enter("311");
            byte[] history = new byte[30];
            // Only the last three of the 30 history slots are filled. The grid is then read for
            // four labels, one more than the filled slots, after the guess result has been
            // received.
            history[27] = 0x01;
            history[28] = 0x1A;
            history[29] = 0x2C;
            GameTable.Receive(GameManager.Instance, 1001, new CMD_GM_Station_GuessBigSmall
            {
                byHistory = history, byGameResult = Grid, NoteChip = Chips, NoteChipCount = 10, nPlayerMoney = 100050, nWinScore = 50,
            });
            GameTable.Receive(GameManager.Instance, 1003, new CMD_GM_GuessBigSmall_Result { nPlayerMoney = 100100, nPlayerWinMoney = 100, bCard = 0x3D });
            Engine.Step(30);
            GameObject panel = Child("PanelSecond/UIStretch/Group/Game_XuWan/UI_Group");
            Assert.Equal("4_13", UICommonHelp.FindChildByName<UISprite>(panel, "KaiPai/Card").spriteName);
            Engine.Step(120);
            Transform grid = panel.transform.Find("Scroll View_History/Grid");
            Assert.Equal(new[] { "k", "q", "i", "1" }, Enumerable.Range(0, 4).Select(i => grid.GetChild(i).GetComponent<UILabel>().text));
        }

        [Fact]
        public void GuessBigIsSentWithItsChoice()
        {
            using (ServerLog server = new ServerLog("311"))
            {
                GameTable.Receive(GameManager.Instance, 1001, new CMD_GM_Station_GuessBigSmall
                {
                    byHistory = new byte[30], byGameResult = Grid, NoteChip = Chips, NoteChipCount = 10, nPlayerMoney = 100050, nWinScore = 50,
                });
                // Clicking Toggle_Da must send sub 1012, and the recorded body is compared as hex.
                UICamera.Click(Child("PanelSecond/UIStretch/Group/Game_XuWan/UI_Group/Toggle_Da"));
                Assert.True(server.Received(1012));
                Assert.Contains("sub 1012 body FF00000001", server.Text);
            }
        }
    }
}
