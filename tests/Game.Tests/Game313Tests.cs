/*
 * Exercises game 313's bonus pick game, its spin request and result, its message length check and
 * its reel stopping, using message types nested in GameDefine. Where the player's own seat or
 * money matters, static CommonBase.MyUserInfo is set and then reset in a finally block, because a
 * static value outlives each test. Station builds the bonus station from a pick count and two
 * ten-slot arrays indexed by pick: the flower chosen and the money it won. Widgets are read back
 * by name through Child and Label, and Flowers is the path prefix of the flower buttons.
 */
using System.IO;
using System.Linq;
using _313;
using Common;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class Game313Tests
    {
        const string Flowers = "PanelSecond/UIStretch/Group/Game_BonusGame/UI_Group/Flower_Team/";

        static GameObject Child(string path)
        {
            return UICommonHelp.FindChildByName(GameUIManager.Instance.gameObject, path).gameObject;
        }

        static string Label(string path)
        {
            return Child(path).GetComponent<UILabel>().text;
        }

        static GameDefine.CMD_GM_Station_Bonus Station(byte count, byte[] flowers, long[] wins)
        {
            return new GameDefine.CMD_GM_Station_Bonus { cbBonusCount = count, cbBonusIndex = flowers, iBonusWinMoney = wins };
        }

        [Fact]
        public void BonusPicksAddUpAndTheTotalIsPaidOnCollect()
        {
            CommonBase.MyUserInfo.uiUserID = 7;
            CommonBase.MyUserInfo.iMoney = 1000;
            try
            {
                GameTable.Enter("313");
                // Two picks already made: flower 3 won 200 and flower 7 won 500, so Flower_7 must
                // show 500 as soon as the station arrives.
                GameTable.Receive(GameManager.Instance, 1001, Station(2, new byte[] { 3, 7, 0, 0, 0, 0, 0, 0, 0, 0 }, new long[] { 200, 500, 0, 0, 0, 0, 0, 0, 0, 0 }));
                Assert.Equal("500", Label(Flowers + "Flower_7/BounsWin_Box/Label_Coin"));
                // A new pick (sub 1005) of flower 5 worth 300 shows its win and disables that
                // flower's collider, so the flower cannot be picked twice.
                GameTable.Receive(GameManager.Instance, 1005, new GameDefine.CMD_GM_Bonus { nPrizeIndex = 5, nWinMoney = 300 });
                Assert.Equal("300", Label(Flowers + "Flower_5/BounsWin_Box/Label_Coin"));
                Assert.False(Child(Flowers + "Flower_5").GetComponent<BoxCollider>().enabled);

                // A pick worth 0 ends the bonus. After 70 frames the pick panel is hidden, and the
                // win panel shows the total 200 + 500 + 300 = 1000.
                GameTable.Receive(GameManager.Instance, 1005, new GameDefine.CMD_GM_Bonus { nPrizeIndex = 1, nWinMoney = 0 });
                Engine.Step(70);
                Assert.False(Child("PanelSecond/UIStretch/Group/Game_BonusGame").activeSelf);
                Assert.Equal("1000", Label("PanelSecond/UIStretch/Group/Game_Bonus_Win/UI_Group/Coin_Box/Label_Coin"));

                // Collecting pays the total onto the player's own seat, Player_5: 1000 starting
                // money + 1000 = 2000.
                UICamera.Click(Child("PanelSecond/UIStretch/Group/Game_Bonus_Win/UI_Group/Button_Get"));
                Assert.Equal("2000", Label("UIStretch/Group/Game_Group/Player_Group/Player_Left/Player_5/Label_Coin"));
            }
            finally
            {
                CommonBase.MyUserInfo.uiUserID = 0;
                CommonBase.MyUserInfo.iMoney = 0;
            }
        }

        [Fact]
        public void PickedFlowerIsSentWithItsIndex()
        {
            using (ServerLog server = new ServerLog("313"))
            {
                // A station with no picks made, so every flower can still be clicked.
                GameTable.Receive(GameManager.Instance, 1001, Station(0, new byte[10], new long[10]));
                UICamera.Click(Child(Flowers + "Flower_4"));
                Assert.True(server.Received(1013));
                Assert.Contains("sub 1013 body FF00000004", server.Text);
            }
        }

        [Fact]
        public void SpinIsSentWithTheStationsBetAndItsResultShowsReelsLineMoneyAndFreeGame()
        {
            CommonBase.MyUserInfo.uiUserID = 7;
            try
            {
                using (ServerLog server = new ServerLog("313"))
                {
                    GameTable.Receive(GameManager.Instance, 1001, new GameDefine.CMD_GM_Station_Play { nBetLineCount = 9, nPlayerBet = 100, nPlayerMoney = 100000 });
                    UICamera.Click(Child("UIStretch/Group/Game_Group/Button_Team/Button_Start"));
                    // WaitFor returns the body of the first 1010 request as hex, and it is
                    // compared whole.
                    Assert.Equal("FF0000000900000064000000", server.WaitFor(GameTable.GameMain, 1010));

                    byte[] lineData = new byte[90];
                    lineData[0] = lineData[1] = lineData[2] = 1;
                    GameTable.Receive(GameManager.Instance, 1002, new GameDefine.CMD_GM_PlayRollResult
                    {
                        nPlayerMoney = 99600, nTotalWinScore = 500, iFreeCount = 5, byGameResult = new byte[] { 1, 3, 4, 5, 6, 2, 2, 2, 7, 9, 0, 8, 10, 3, 4 },
                        byWinLine = new byte[] { 1, 0, 0, 0, 0, 0, 0, 0, 0 }, byLineData = lineData, cbFree = 1,
                    });
                    const string me = "UIStretch/Group/Game_Group/Player_Group/Player_Left/Player_5/";
                    // Right after the result, before any frame, the coin label shows 100000 − 9 ×
                    // 100 = 99100 and the free-game panel is still hidden. The win money, score
                    // and free-spin count appear only after the reels have run.
                    Assert.Equal("99100", Label(me + "Label_Coin"));
                    Assert.False(Child("PanelSecond/UIStretch/Group/Game_Free").activeSelf);
                    Engine.Step(300);
                    // Icons are numbered down the columns, while result indices run across the
                    // rows. The winning cells 5, 6 and 7 therefore map to Icon_2, Icon_5 and
                    // Icon_8; for example 6 % 5 × 3 + 6 / 5 + 1 = 5.
                    Assert.Equal(new[] { 2, 5, 8 }, Enumerable.Range(1, 15).Where(n => Child("UIStretch/Group/Game_Group/Scroll View_Icon/Sprite/Icon_" + n + "/Win_Ray").activeSelf));
                    Assert.Equal(new[] { true, false }, new[] { 1, 2 }.Select(n => Child("UIStretch/Group/Game_Group/Line_Group/Line_" + n).activeSelf));
                    Assert.Equal("99600", Label(me + "Label_Coin"));
                    Assert.Equal("500", Label(me + "Player_Win/Black_Box/Label_Score"));
                    Assert.Equal("5", Label("PanelSecond/UIStretch/Group/Game_Free/UI_Group/Label_Free"));
                }
            }
            finally
            {
                CommonBase.MyUserInfo.uiUserID = 0;
            }
        }

        [Theory]
        [InlineData(1001, 90, 20)]
        [InlineData(1005, 10, 9)]
        public void BodyOfTheWrongLengthIsDroppedWithBothLengthsLogged(uint sub, int length, int expected)
        {
            GameTable.Enter("313");
            GameTable.Receive(GameManager.Instance, 1001, Station(0, new byte[10], new long[10]));
            // Console.Error is redirected to a StringWriter to capture the log, and the finally
            // block puts the original writer back so that later tests write to the real error
            // stream.
            TextWriter error = System.Console.Error;
            StringWriter log = new StringWriter();
            System.Console.SetError(log);
            try
            {
                GameTable.Receive(GameManager.Instance, GameTable.GameMain, sub, Enumerable.Repeat((byte)12, length).ToArray());
            }
            finally
            {
                System.Console.SetError(error);
            }
            Assert.Contains("len not match! clent=" + expected + " server=" + length, log.ToString());
        }

        [Theory]
        [InlineData(new byte[] { 1, 8, 2, 3, 4, 5, 6, 8, 0, 1, 2, 3, 4, 5, 6 }, true)]
        [InlineData(new byte[] { 1, 8, 2, 3, 4, 5, 6, 9, 0, 1, 2, 3, 4, 5, 6 }, false)]
        public void ReelsStopOnTheResultAndTheSameSpecialIconOnReelsTwoAndThreeHoldsReelFour(byte[] result, bool held)
        {
            GameTable.Enter("313");
            // StartRun is called directly on the reel view, with no station or result message
            // involved.
            Object.FindObjectOfType<IconScrollView>().StartRun(result);
            bool rays = false;
            // Frames are stepped one at a time and the side rays' state is ORed in, so that even a
            // brief showing is caught. After the 400 frames the rays must be hidden again.
            for (int i = 0; i < 400; i++)
            {
                Engine.Step(1);
                rays |= Child("UIStretch/Group/Game_Group/SideRay_Group").activeSelf;
            }
            Assert.Equal(held, rays);
            Assert.False(Child("UIStretch/Group/Game_Group/SideRay_Group").activeSelf);
            // Sprite names are indexed by result value, so value 8 expects "UI_Icon_Bonus".
            string[] names = { "J", "Q", "K", "A", "San", "YS", "XH", "BG", "Bonus", "LH", "TZ" };
            // Row-major result index n is mapped to the column-major icon number. For example, n =
            // 7 gives 2 × 3 + 1 + 1 = Icon_8.
            string[] shown = Enumerable.Range(0, 15).Select(n => Child("UIStretch/Group/Game_Group/Scroll View_Icon/Sprite/Icon_" + (n % 5 * 3 + n / 5 + 1) + "/Icon").GetComponent<UISprite>().spriteName).ToArray();
            Assert.Equal(result.Select(r => "UI_Icon_" + names[r]).ToArray(), shown);
        }
    }
}
