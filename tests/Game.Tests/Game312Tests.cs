/*
 * Drives game 312's slot screen through scripted server messages, clicks and engine steps, then
 * checks the reels, money, pool and bonus panels. Station builds the play snapshot with ten chips,
 * nine lines and a 100 bet. Child and Label find objects and label text under the screen, and
 * LitIcons returns which of the 15 cells show their win ray. Icon n sits in column (n - 1) / 3 and
 * row (n - 1) % 3, so a middle-row line lights cells 2, 5, 8, 11 and 14.
 */
using System.Linq;
using _312;
using Common;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class Game312Tests
    {
        static readonly int[] Chips = { 10, 20, 50, 100, 200, 500, 1000, 2000, 5000, 10000 };
        /// <summary>
        /// With a 100 bet, point 2 at index 0 shows 200 and point 200 at index 6 shows 20000 in the
        /// bonus test.
        /// </summary>
        static readonly int[] Points = { 2, 5, 10, 20, 50, 100, 200, 5, 3, 2, 1 };

        static CMD_GM_Station_Play Station(long money)
        {
            return new CMD_GM_Station_Play
            {
                NoteChip = Chips, NoteChipCount = 10, PoolMoney = 888888, byGameResult = new byte[15], byHistory = new byte[30],
                nBetLineCount = 9, nPlayerBet = 100, nPlayerMoney = money, nBonusCount = 3, nBounsPoint = Points,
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

        static int[] LitIcons()
        {
            // Cells are numbered 1 to 15, and the result comes back in ascending order.
            return Enumerable.Range(1, 15).Where(n => Child("UIStretch/Group/Game_Group/Scroll View_Icon/Sprite/Icon_" + n + "/Win_Ray").activeSelf).ToArray();
        }

        [Fact]
        public void StationAndWinningSpinLeaveReelsWinMoneyAndPoolOnScreen()
        {
            GameTable.Enter("312");
            GameTable.Receive(GameManager.Instance, 1001, Station(100000));
            byte[] lineData = new byte[90];
            lineData[0] = lineData[1] = lineData[2] = 1;
            GameTable.Receive(GameManager.Instance, 1002, new CMD_GM_PlayRollResult
            {
                nPlayerMoney = 99600, nTotalWinScore = 500, iFreeCount = 5, nLineWinScore = new[] { 500, 0, 0, 0, 0, 0, 0, 0, 0 },
                byGameResult = new byte[] { 1, 3, 4, 5, 6, 2, 2, 2, 7, 9, 0, 8, 10, 3, 4 }, byWinLine = new byte[] { 1, 0, 0, 0, 0, 0, 0, 0, 0 },
                byLineData = lineData, byPrizeIndex = new byte[9], byPrizePoint = new byte[9], cbFree = 1,
            });
            GameTable.Receive(GameManager.Instance, 1007, new PoolUpdate { PoolData = 900000 });
            // One step in, the money shows 100000 less 100 × 9 lines, which is 99100. After the
            // reels stop it shows the server's 99600.
            Engine.Step(1);
            Assert.Equal("99100", Label("UIStretch/Group/Game_Group/Label_Coin"));

            Engine.Step(250);
            // byGameResult runs in rows of five while cells run down columns of three. Cell n
            // shows result[(n - 1) % 3 × 5 + (n - 1) / 3]; for example, cell 2 shows result[5].
            string[] icons = Enumerable.Range(1, 15).Select(n => Child("UIStretch/Group/Game_Group/Scroll View_Icon/Sprite/Icon_" + n + "/Icon").GetComponent<UISprite>().spriteName).ToArray();
            Assert.Equal(new[] { "UI_Icon_CZ", "UI_Icon_NM", "UI_Icon_PG", "UI_Icon_PT", "UI_Icon_NM", "UI_Icon_Bonus", "UI_Icon_YT", "UI_Icon_NM", "UI_Icon_HZ",
                "UI_Icon_XG", "UI_Icon_GL", "UI_Icon_PT", "UI_Icon_SJ", "UI_Icon_7", "UI_Icon_YT" }, icons);
            Assert.Equal(new[] { 2, 5, 8 }, LitIcons());
            Assert.Equal("99600", Label("UIStretch/Group/Game_Group/Label_Coin"));
            Assert.Equal("500", Label("UIStretch/Group/Game_Group/Score_Box/Label_Win"));
            Assert.Equal("900000", Label("UIStretch/Group/Game_Group/Big_JiangChi/Label_Coin"));
            Assert.Equal("5", Label("UIStretch/Group/Game_Group/FreeGame_Group/Free_Box/Label_Free"));
        }

        [Fact]
        public void AStationOfOneLineBetOnNoneOfItsChipsLetsTheLinesGrowAndBetsTheLastChip()
        {
            using (ServerLog server = new ServerLog("312"))
            {
                CMD_GM_Station_Play station = Station(100000);
                // Only four chips are set and the bet 0 matches none of them, so the last chip,
                // 100, is bet. One line plus one click gives two lines.
                station.NoteChip = new[] { 10, 20, 50, 100, 0, 0, 0, 0, 0, 0 };
                station.NoteChipCount = 4;
                station.nPlayerBet = 0;
                station.nBetLineCount = 1;
                GameTable.Receive(GameManager.Instance, 1001, station);
                UICamera.Click(Child("UIStretch/Group/Game_Group/Button_Team/Button_Line_+"));
                UICamera.Click(Child("UIStretch/Group/Game_Group/Button_Team/Button_Start"));
                Assert.True(server.Received(1010));
                // The body is little-endian 0, 2 and 0x64 = 100.
                Assert.Contains("sub 1010 body 000000000200000064000000", server.Text);
            }
        }

        [Theory]
        [InlineData(900, true)]
        [InlineData(899, false)]
        public void SpinIsSentOnlyWhenTheMoneyCoversChipTimesLines(long money, bool sent)
        {
            using (ServerLog server = new ServerLog("312"))
            {
                // A 100 bet on nine lines needs 900. With 900 the body 0, 9, 100 is sent; with 899
                // nothing is sent.
                GameTable.Receive(GameManager.Instance, 1001, Station(money));
                UICamera.Click(Child("UIStretch/Group/Game_Group/Button_Team/Button_Start"));
                Assert.Equal(sent, server.Received(1010, sent ? 200 : 50));
                Assert.Equal(sent, server.Text.Contains("sub 1010 body 000000000900000064000000"));
            }
        }

        [Theory]
        [InlineData(0, new byte[] { 1, 1, 1, 1, 1 }, new[] { 2, 5, 8, 11, 14 })]
        [InlineData(3, new byte[] { 1, 1, 1, 1, 1 }, new[] { 1, 5, 9, 11, 13 })]
        [InlineData(4, new byte[] { 1, 1, 1, 0, 0 }, new[] { 3, 5, 7 })]
        [InlineData(9, new byte[] { 1, 1, 1, 1, 1 }, new int[0])]
        public void WinLineLightsTheCellsOfItsPath(int line, byte[] mask, int[] lit)
        {
            GameTable.Enter("312");
            Object.FindObjectOfType<IconScrollView>().ShowWinAni(line, mask);
            Assert.Equal(lit, LitIcons());
        }

        [Fact]
        public void BonusRoundsShowChipTimesPointsAndAddTheirWinsToTheMoney()
        {
            GameTable.Enter("312");
            // The snapshot starts with two bonus rounds left, which the count label shows.
            GameTable.Receive(GameManager.Instance, 1001, new CMD_GM_Station_Bonus
            {
                NoteChip = Chips, NoteChipCount = 10, byGameResult = new byte[15], byHistory = new byte[30], nBetLineCount = 9,
                nPlayerBet = 100, nPlayerMoney = 100000, nBonusCount = 3, nBounsPoint = Points, nCurBonusCount = 2,
            });
            Engine.Step(2);
            Assert.Equal("200", Label("PanelSecond/UIStretch/Group/Game_BonusGame/UI_Group/Slots_Game/BeiLv_Team/Icon_0/Label"));
            Assert.Equal("20000", Label("PanelSecond/UIStretch/Group/Game_BonusGame/UI_Group/Slots_Game/BeiLv_Team/Icon_6/Label"));
            Assert.Equal("2", Label("PanelSecond/UIStretch/Group/Game_BonusGame/UI_Group/Slots_Game/LaGan_Team/Slots_Ani/CS_Box/Label_CS"));

            // Bonus results of 500 and then 1000 follow. After the second, with count 0, the bonus
            // game closes and the win panel shows their sum, 1500. Button_Get then adds it to
            // 100000 for 101500.
            GameTable.Receive(GameManager.Instance, 1005, new CMD_GM_Bonus { nWinMoney = 500, nBonusCount = 1 });
            Engine.Step(600);
            Assert.Equal("500", Label("PanelSecond/UIStretch/Group/Game_BonusGame/UI_Group/Slots_Game/Win_Coin/Label_Coin"));
            GameTable.Receive(GameManager.Instance, 1005, new CMD_GM_Bonus { nWinMoney = 1000, nBonusCount = 0, nPrizeIndex = 7 });
            Engine.Step(600);
            Assert.False(Child("PanelSecond/UIStretch/Group/Game_BonusGame").activeSelf);
            Assert.Equal("1500", Label("PanelSecond/UIStretch/Group/Game_Bonus_Win/UI_Group/Coin_Box/Label_Coin"));

            UICamera.Click(Child("PanelSecond/UIStretch/Group/Game_Bonus_Win/UI_Group/Button_Get"));
            Assert.Equal("101500", Label("UIStretch/Group/Game_Group/Label_Coin"));
        }
    }
}
