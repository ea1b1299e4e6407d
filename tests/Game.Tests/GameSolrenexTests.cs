/*
 * Drives the solrenex slot through its network handlers and checks the reels, red packet, pool,
 * per-stake energy bar and bonus boxes under the game UI root. Station and Result build the play
 * messages, GameTable.Receive hands them to GameManager.Instance, and Engine.Step lets the game
 * advance before the widgets are read. Tests that click buttons run inside a ServerLog and check
 * which request subs and hex bodies reach it. One test changes the static CommonBase.IsShowChat
 * flag and restores it in a finally block.
 */
using System.Linq;
using Common;
using solrenex;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class GameSolrenexTests
    {
        const string Group = "UIStretch/Group/Game_Group/";
        const string Bonus = "PanelSecond/UIStretch/Group/Game_BonusGame/UI_Group/";
        static readonly int[] Chips = { 10, 20, 50, 100, 200, 500, 1000, 2000, 5000, 10000 };

        /// <summary>
        /// There are 9 lines at a 100 bet, so a spin stakes 900. Energy is stored per chip slot.
        /// Slot 3 holds 10 and matches chip 100, so the bar starts at 10 of a maximum of 66.
        /// </summary>
        static CMD_GM_Station_Play Station(long money)
        {
            return new CMD_GM_Station_Play
            {
                NoteChip = Chips, NoteChipCount = 10, PoolMoney = 888888, byGameResult = new byte[15], nBetLineCount = 9, nPlayerBet = 100,
                nPlayerMoney = money, iEnergyValue = new[] { 0, 0, 0, 10, 0, 0, 0, 0, 0, 0 }, iMaxEnergyValue = 66,
            };
        }

        /// <summary>
        /// Pays 500 on the first line. Cell 0 carries a red packet worth 5 and the roll's energy
        /// total, and bonus set to 1 starts the box game.
        /// </summary>
        static CMD_GM_PlayRollResult Result(byte[] grid, int energy, byte bonus)
        {
            byte[] lineData = new byte[90];
            lineData[0] = lineData[1] = lineData[2] = 1;
            byte[] red = new byte[15];
            red[0] = 5;
            return new CMD_GM_PlayRollResult
            {
                nPlayerMoney = 99600, nTotalWinScore = 500, nLineWinScore = new[] { 500, 0, 0, 0, 0, 0, 0, 0, 0 }, iTotalEnergyValue = energy,
                byGameResult = grid, byWinLine = new byte[] { 1, 0, 0, 0, 0, 0, 0, 0, 0 }, byLineData = lineData, byPrizeIndex = new byte[9],
                byPrizePoint = new byte[9], cbBonus = bonus, cbRedPoint = red, cbRedCount = 1,
            };
        }

        /// <summary>
        /// The expected icons show this mapping: byte 11 is the red-packet symbol HB in the first
        /// cell, and the 1 at index 11 leaves the twelfth icon sprite empty.
        /// </summary>
        static readonly byte[] Grid = { 11, 3, 4, 5, 6, 2, 2, 2, 7, 9, 0, 1, 10, 8, 4 };

        static GameObject Child(string path)
        {
            return UICommonHelp.FindChildByName(GameUIManager.Instance.gameObject, path).gameObject;
        }

        static string Label(string path)
        {
            return Child(path).GetComponent<UILabel>().text;
        }

        static float Energy()
        {
            // Reads the energy bar as a 0-to-1 fraction, so the tests compare it against counts
            // divided by 66.
            return Child(Group + "Scroll View_Icon/Slider_BounsPower").GetComponent<UISlider>().value;
        }

        [Fact]
        public void StationAndWinningSpinLeaveReelsRedPacketEnergyMoneyAndPoolOnScreen()
        {
            GameTable.Enter("solrenex");
            GameTable.Receive(GameManager.Instance, 1001, Station(100000));
            // 10 / 66 ≈ 0.1515, checked to four decimal places.
            Assert.Equal(10f / 66, Energy(), 4);
            GameTable.Receive(GameManager.Instance, 1002, Result(Grid, 13, 0));
            // The pool update comes in after the roll and is expected to replace the station's
            // 888888 with 900000.
            GameTable.Receive(GameManager.Instance, 1005, new PoolUpdate { PoolData = 900000 });
            Engine.Step(1);
            // One step after the result, the stake is already gone: 100000 − 900 = 99100.
            Assert.Equal("99100", Label(Group + "Label_Coin"));

            Engine.Step(300);
            string[] icons = Enumerable.Range(1, 15).Select(n => Child(Group + "Scroll View_Icon/Sprite/Icon_" + n + "/Icon").GetComponent<UISprite>().spriteName).ToArray();
            Assert.Equal(new[] { "UI_Icon_HB", "UI_Icon_K", "UI_Icon_J", "UI_Icon_A", "UI_Icon_K", "UI_Icon_Q", "UI_Icon_YB", "UI_Icon_K", "UI_Icon_JY",
                "UI_Icon_JZ", "UI_Icon_YRY", "", "UI_Icon_YP", "UI_Icon_DL", "UI_Icon_YB" }, icons);
            // The red packet on the first cell is expected to show 500.
            Assert.Equal("500", Label(Group + "Scroll View_Icon/Sprite/Icon_1/FreeGame_HongBao_Ani/Black_Box/Label_Score"));
            // Unlike the 318 test, the win rays here are expected on cells named Icon_2, Icon_5
            // and Icon_8.
            Assert.Equal(new[] { 2, 5, 8 }, Enumerable.Range(1, 15).Where(n => Child(Group + "Scroll View_Icon/Sprite/Icon_" + n + "/Win_Ray").activeSelf).ToArray());
            Assert.Equal("99600", Label(Group + "Label_Coin"));
            Assert.Equal("500", Label(Group + "Score_Box/Label_Win"));
            Assert.Equal("900000", Label(Group + "Big_JiangChi/Label_Coin"));
        }

        [Fact]
        public void AStationBetOnNoneOfItsChipsBetsTheLastChip()
        {
            using (ServerLog server = new ServerLog("solrenex"))
            {
                CMD_GM_Station_Play station = Station(100000);
                // The bet of 0 below matches none of the four chips, so the spin falls back to the
                // last one, 100, with the station's 9 lines.
                station.NoteChip = new[] { 10, 20, 50, 100, 0, 0, 0, 0, 0, 0 };
                station.NoteChipCount = 4;
                station.nPlayerBet = 0;
                GameTable.Receive(GameManager.Instance, 1001, station);
                UICamera.Click(Child(Group + "Button_Team/Button_Start"));
                Assert.True(server.Received(1010));
                Assert.Contains("sub 1010 body 000000000900000064000000", server.Text);
            }
        }

        [Theory]
        [InlineData(900, true)]
        [InlineData(899, false)]
        public void SpinIsSentOnlyWhenTheMoneyCoversChipTimesLines(long money, bool sent)
        {
            using (ServerLog server = new ServerLog("solrenex"))
            {
                GameTable.Receive(GameManager.Instance, 1001, Station(money));
                UICamera.Click(Child(Group + "Button_Team/Button_Start"));
                // 899 is one short of 9 × 100, so no 1010 request is expected within 50.
                Assert.Equal(sent, server.Received(1010, sent ? 200 : 50));
                Assert.Equal(sent, server.Text.Contains("sub 1010 body 000000000900000064000000"));
            }
        }

        /// <summary>
        /// Energy is kept per stake. A total that reaches the 66 maximum during a bonus drops by
        /// one full bar, so 70 leaves 70 − 66 = 4, while 13 with no bonus stays 13.
        /// </summary>
        [Theory]
        [InlineData(0, 13, 13)]
        [InlineData(1, 70, 4)]
        public void EnergyIsKeptPerStakeAndABonusTakesAFullBar(byte bonus, int total, int shown)
        {
            GameTable.Enter("solrenex");
            GameTable.Receive(GameManager.Instance, 1001, Station(100000));
            GameTable.Receive(GameManager.Instance, 1002, Result(Grid, total, bonus));
            Engine.Step(300);
            // Raising the stake to 200 moves to a slot with no energy, so the bar reads 0.
            UICamera.Click(Child(Group + "Button_Team/Button_Note_+"));
            Assert.Equal(0f, Energy());
            // Lowering back to 100 shows the energy kept for that stake.
            UICamera.Click(Child(Group + "Button_Team/Button_Note_-"));
            Assert.Equal(shown / 66f, Energy(), 4);
        }

        [Fact]
        public void ChatRedDotEventWithChatShownLeavesTheGameRunning()
        {
            // The flag is static and shared between tests, so the finally block resets it even
            // when the assertion fails.
            CommonBase.IsShowChat = true;
            try
            {
                GameTable.Enter("solrenex");
                Assert.Null(Record.Exception(() => EventManager.Instance.Excute(HallUIMsgDefine.LogicToUiRedDotRefresh)));
            }
            finally
            {
                CommonBase.IsShowChat = false;
            }
        }

        [Fact]
        public void BonusPicksAreSentAndPaidWhenAnEmptyBoxEndsTheBonus()
        {
            using (ServerLog server = new ServerLog("solrenex"))
            {
                GameTable.Receive(GameManager.Instance, 1001, Station(100000));
                GameTable.Receive(GameManager.Instance, 1002, Result(Grid, 70, 1));
                // Waits for up to 400 until the bonus panel opens after the rolled bonus.
                Assert.True(server.Until(() => Child("PanelSecond/UIStretch/Group/Game_BonusGame").activeSelf, 400));

                UICamera.Click(Child(Bonus + "Icon_Team/Icon_2"));
                Assert.True(server.Received(1011));
                Assert.Contains("sub 1011 body FF00000002", server.Text);
                // Picking box 2 pays nBonusPoint[2] = 5 times the 100 bet, giving "500 = 100 x 5".
                // Box 1 reveals its 10. nBonusCount 1 keeps the bonus open.
                GameTable.Receive(GameManager.Instance, 1003, new CMD_GM_Bonus { nWinMoney = 500, nBonusCount = 1, nBonusPoint = new[] { 3, 10, 5, 0, 7 }, cbSelectIndex = 2 });
                Engine.Step(110);
                Assert.Equal("500 = 100 x 5", Label(Bonus + "Score_Team/Label_Score"));
                Assert.Equal("10", Label(Bonus + "Icon_Team/Icon_1/BounsWin_Box/Label_Coin"));

                // Box 0 holds 0 and the count is 0, so the bonus closes and the win panel shows
                // the 500 total.
                GameTable.Receive(GameManager.Instance, 1003, new CMD_GM_Bonus { nWinMoney = 0, nBonusCount = 0, nBonusPoint = new[] { 0, 5, 5, 5, 5 }, cbSelectIndex = 0 });
                Engine.Step(110);
                Assert.False(Child("PanelSecond/UIStretch/Group/Game_BonusGame").activeSelf);
                Assert.Equal("500", Label("PanelSecond/UIStretch/Group/Game_BonusGameWin/UI_Group/Coin_Box/Label_Coin"));
                UICamera.Click(Child("PanelSecond/UIStretch/Group/Game_BonusGameWin/UI_Group/Button_Get"));
                // Collecting adds the 500 to the roll's 99600 balance, giving 100100.
                Assert.Equal("100100", Label(Group + "Label_Coin"));
            }
        }
    }
}
