/*
 * Drives game 318 through its network handlers and reads back the reel, line and bonus widgets
 * under the game UI root. Each test builds station, roll and bonus messages here, hands them to
 * GameManager.Instance through GameTable.Receive, and then reads labels, sprites and active flags.
 * Engine.Step advances the game between receiving a message and checking the screen. Tests that
 * click buttons run inside a ServerLog and check which request subs and hex bodies reach it.
 */
using System.Linq;
using _318;
using Common;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class Game318Tests
    {
        const string Group = "UIStretch/Group/Game_Group/";
        const string Reels = Group + "Scroll View_Icon/Sprite";
        const string Bonus = "PanelSecond/UIStretch/Group/Game_BonusGame/UI_Group/";
        /// <summary>
        /// Ten bet chips. Station copies them into NoteChip, and tests that shorten the list zero
        /// the slots past NoteChipCount.
        /// </summary>
        static readonly int[] Chips = { 10, 20, 50, 100, 200, 500, 1000, 2000, 5000, 10000 };
        /// <summary>
        /// The default fifteen-cell reel result. The symbol assertions show byte 0 as HLB and byte
        /// 5 as QPG, so a test can read the expected symbols off the bytes.
        /// </summary>
        static readonly byte[] Grid = { 0, 1, 2, 3, 4, 5, 6, 7, 8, 0, 1, 2, 3, 4, 5 };

        /// <summary>
        /// With nBetLineCount 9 and nPlayerBet 100, one spin stakes 9 × 100 = 900. Only the balance
        /// varies between tests.
        /// </summary>
        static CMD_GM_Station_Play Station(long money)
        {
            return new CMD_GM_Station_Play { NoteChip = Chips, NoteChipCount = 10, byGameResult = Grid, nBetLineCount = 9, nPlayerBet = 100, nPlayerMoney = money };
        }

        /// <summary>
        /// Every roll result pays 500 on the first line only. byWinLine[0] and the first three
        /// lineData bytes are set, and every other entry is zero. toIcon is the icon that wild
        /// cells are expected to turn into.
        /// </summary>
        static CMD_GM_PlayRollResult Result(byte[] grid, byte toIcon = 0)
        {
            byte[] lineData = new byte[90];
            lineData[0] = lineData[1] = lineData[2] = 1;
            return new CMD_GM_PlayRollResult
            {
                nPlayerMoney = 99600, nTotalWinScore = 500, nLineWinScore = new[] { 500, 0, 0, 0, 0, 0, 0, 0, 0 }, byGameResult = grid,
                byWinLine = new byte[] { 1, 0, 0, 0, 0, 0, 0, 0, 0 }, byLineData = lineData, byPrizeIndex = new byte[9], byPrizePoint = new byte[9], cbToIconIndex = toIcon,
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

        /// <summary>
        /// Collects the reel cells under the Reels sprite through PrefabTable.Cells. The cell order
        /// is the order that Symbols and Lit index by.
        /// </summary>
        static Transform[] Cells()
        {
            return PrefabTable.Cells(Child(Reels).transform);
        }

        static string[] Symbols()
        {
            // Cuts the first eight characters off each Icon sprite name, so the assertions compare
            // only the short symbol codes.
            return Cells().Select(t => t.Find("Icon").GetComponent<UISprite>().spriteName.Substring(8)).ToArray();
        }

        static int[] Lit(string child)
        {
            // A cell counts as lit only if it has a child with that name and the child is active
            // itself. A cell without the child is skipped, not treated as an error.
            return Enumerable.Range(0, 15).Where(i => Cells()[i].Find(child) != null && Cells()[i].Find(child).gameObject.activeSelf).ToArray();
        }

        [Fact]
        public void StationAndWinningSpinLeaveReelsLineWinAndMoneyOnScreen()
        {
            GameTable.Enter("318");
            GameTable.Receive(GameManager.Instance, 1001, Station(100000));
            GameTable.Receive(GameManager.Instance, 1002, Result(new byte[] { 0, 1, 2, 3, 4, 6, 6, 6, 8, 0, 1, 2, 3, 4, 5 }));
            Engine.Step(1);
            // One step after the result arrives, the coin label already shows the stake taken:
            // 100000 − 900 = 99100.
            Assert.Equal("99100", Label(Group + "Label_Coin"));

            Engine.Step(300);
            // After 300 more steps the reels are expected to show the result bytes, for example 6
            // as YT and 8 as TZ.
            Assert.Equal(new[] { "HLB", "XHS", "YC", "PT", "CM", "YT", "YT", "YT", "TZ", "HLB", "XHS", "YC", "PT", "CM", "QPG" }, Symbols());
            // The lit cells 5, 6 and 7 are the three YT cells that make up the paid line.
            Assert.Equal(new[] { 5, 6, 7 }, Lit("Win_Ray"));
            Assert.True(Child(Group + "Line_Group/Line_1").activeSelf);
            // The final balance comes from the result's nPlayerMoney, 99600, not from a sum
            // computed here.
            Assert.Equal("99600", Label(Group + "Label_Coin"));
            Assert.Equal("500", Label(Group + "Score_Box/Label_Win"));
        }

        [Theory]
        [InlineData(900, true)]
        [InlineData(899, false)]
        public void SpinIsSentOnlyWhenTheMoneyCoversChipTimesLines(long money, bool sent)
        {
            using (ServerLog server = new ServerLog("318"))
            {
                GameTable.Receive(GameManager.Instance, 1001, Station(money));
                UICamera.Click(Child(Group + "Button_Team/Button_Start"));
                // A sent spin is awaited for up to 200 and a missing one for 50. 899 is one short
                // of 9 lines × 100, so no 1010 request is expected.
                Assert.Equal(sent, server.Received(1010, sent ? 200 : 50));
                Assert.Equal(sent, server.Text.Contains("sub 1010 body 000000000900000064000000"));
            }
        }

        [Fact]
        public void AStationOfOneLineBetOnNoneOfItsChipsLetsTheLinesGrowAndBetsTheLastChip()
        {
            using (ServerLog server = new ServerLog("318"))
            {
                CMD_GM_Station_Play station = Station(100000);
                station.NoteChip = new[] { 10, 20, 50, 100, 0, 0, 0, 0, 0, 0 };
                station.NoteChipCount = 4;
                // A bet of 0 is not one of the four chips, so the game falls back to the last of
                // them, 100.
                station.nPlayerBet = 0;
                station.nBetLineCount = 1;
                GameTable.Receive(GameManager.Instance, 1001, station);
                // Line_+ raises the single bet line to two, so the request carries 2 lines at a
                // 100 chip.
                UICamera.Click(Child(Group + "Button_Team/Button_Line_+"));
                UICamera.Click(Child(Group + "Button_Team/Button_Start"));
                Assert.True(server.Received(1010));
                Assert.Contains("sub 1010 body 000000000200000064000000", server.Text);
            }
        }

        [Fact]
        public void MaxBetTakesTheLastChipTheServerSends()
        {
            using (ServerLog server = new ServerLog("318"))
            {
                CMD_GM_Station_Play station = Station(100000);
                // Only five chips are real here. Max is expected to pick 200, the fifth, and not a
                // zero slot past NoteChipCount.
                station.NoteChip = new[] { 10, 20, 50, 100, 200, 0, 0, 0, 0, 0 };
                station.NoteChipCount = 5;
                GameTable.Receive(GameManager.Instance, 1001, station);
                UICamera.Click(Child(Group + "Button_Team/Button_Max"));
                UICamera.Click(Child(Group + "Button_Team/Button_Start"));
                Assert.True(server.Received(1010));
                Assert.Contains("sub 1010 body 0000000019000000C8000000", server.Text);
            }
        }

        [Fact]
        public void WildCellsTurnIntoTheIconTheServerNames()
        {
            GameTable.Enter("318");
            GameTable.Receive(GameManager.Instance, 1001, Station(100000));
            // Byte 9 sits at cells 1, 7 and 13, and cbToIconIndex is 6. Those cells are expected
            // to animate WH_Ani and then show YT, the symbol of byte 6.
            GameTable.Receive(GameManager.Instance, 1002, Result(new byte[] { 0, 9, 2, 3, 4, 6, 6, 9, 8, 0, 1, 2, 3, 9, 5 }, 6));
            Engine.Step(300);
            Assert.Equal(new[] { 1, 7, 13 }, Lit("WH_Ani"));
            Assert.Equal(new[] { "HLB", "YT", "YC", "PT", "CM", "YT", "YT", "YT", "TZ", "HLB", "XHS", "YC", "PT", "YT", "QPG" }, Symbols());
        }

        [Fact]
        public void BoxPickIsSentAndItsWinsArePaidWhenABombEndsTheBonus()
        {
            using (ServerLog server = new ServerLog("318"))
            {
                // The station arrives already in the bonus game, with zeroed bonus points, so the
                // box panel is up without a spin.
                GameTable.Receive(GameManager.Instance, 1001, new CMD_GM_Station_Bonus
                {
                    NoteChip = Chips, NoteChipCount = 10, byGameResult = Grid, nBetLineCount = 9, nPlayerBet = 100, nPlayerMoney = 100000, nBonusPoint = new int[20],
                });
                UICamera.Click(Child(Bonus + "Icon_Team/Icon_Team0/Icon_2"));
                Assert.True(server.Received(1011));
                Assert.Contains("sub 1011 body FF00000002", server.Text);

                // The pick pays nBonusPoint[nIndex] = 5 times the 100 bet, giving the 500 label.
                // Other boxes reveal their points: box 1 shows 10, and box 3, whose point is 0,
                // shows Icon_ZD.
                GameTable.Receive(GameManager.Instance, 1003, new CMD_GM_Bonus { nWinMoney = 500, nBonusCount = 0, nBonusPoint = new[] { 3, 10, 5, 0, 7 }, nIndex = 2 });
                Engine.Step(110);
                Assert.Equal("500 = 100 x 5", Label(Bonus + "Score_Team/Label_Score"));
                Assert.Equal("10", Label(Bonus + "Icon_Team/Icon_Team0/Icon_1/BounsWin_Box/Label_BeiLv"));
                Assert.True(Child(Bonus + "Icon_Team/Icon_Team0/Icon_3/Icon_ZD").activeSelf);

                // Picking box 0, whose point is 0, closes the bonus panel. The balance becomes
                // 100000 + 500 = 100500.
                GameTable.Receive(GameManager.Instance, 1003, new CMD_GM_Bonus { nWinMoney = 0, nBonusCount = 1, nBonusPoint = new[] { 0, 5, 5, 5, 5 }, nIndex = 0 });
                Engine.Step(110);
                Assert.False(Child("PanelSecond/UIStretch/Group/Game_BonusGame").activeSelf);
                Assert.Equal("100500", Label(Group + "Label_Coin"));
            }
        }
    }
}
