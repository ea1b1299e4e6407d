/*
 * Drives game 316's slot screen through scripted server messages, clicks and engine steps, then
 * checks its reels, money, two pools and pool-winner list. Station builds the play snapshot with
 * ten chips, level 1, a 100 bet and a 15-byte result. Child, Label and Reels read objects, label
 * text and the nine reel sprites under Group. The spin tests click start inside a ServerLog and
 * match the sent body, whose bet and level byte follow the chosen level button.
 */
using System.Linq;
using _316;
using Common;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class Game316Tests
    {
        const string Group = "UIStretch/Group/Game_Group/";

        static readonly byte[] Grid = { 1, 2, 3, 4, 5, 6, 7, 1, 2, 8, 8, 8, 8, 8, 8 };

        static CMD_GM_Station_Play Station(long money, byte[] grid)
        {
            return new CMD_GM_Station_Play
            {
                NoteChip = new[] { 10, 20, 50, 100, 200, 500, 1000, 2000, 5000, 10000 }, NoteChipCount = 10, PoolMoney = new long[] { 500000, 20000 },
                byGameResult = grid, nLevel = 1, nPlayerBet = 100, nPlayerMoney = money,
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

        static string[] Reels()
        {
            return Enumerable.Range(1, 9).Select(n => Child(Group + "Scroll View_Icon/Sprite/Icon_" + n + "/Icon").GetComponent<UISprite>().spriteName).ToArray();
        }

        [Fact]
        public void StationAndWinningSpinLeaveReelsWinMoneyAndPoolsOnScreen()
        {
            // The own user id is shared state, so it is set to 7 here and put back to 0 in finally
            // even when an assertion fails.
            CommonBase.MyUserInfo.uiUserID = 7;
            try
            {
                GameTable.Enter("316");
                GameTable.Receive(GameManager.Instance, 1001, Station(100000, Grid));
                GameTable.Receive(GameManager.Instance, 1002, new CMD_GM_PlayRollResult
                {
                    nPlayerMoney = 100200, nWinScore = 300, cbRollData = new byte[] { 3, 4, 5, 0, 0, 0, 6, 7, 6, 8, 8, 8, 8, 8, 8 },
                });
                GameTable.Receive(GameManager.Instance, 1004, new PoolUpdate { PoolData = new long[] { 510000, 21000 } });
                Engine.Step(1);
                // One step in, both the main label and Player_5's show 100000 less 100 × level 1,
                // which is 99900. After the reels stop, Player_5 shows the server's 100200.
                Assert.Equal("99900", Label(Group + "Label_Coin"));
                Assert.Equal("99900", Label(Group + "Player_Group/Player_Left/Player_5/Label_Coin"));

                Engine.Step(300);
                Assert.Equal(new[] { "UI_Icon_XJ", "UI_Icon_SZ3", "UI_Icon_CM", "UI_Icon_QKL", "UI_Icon_SZ3", "UI_Icon_NDS", "UI_Icon_ZH", "UI_Icon_SZ3", "UI_Icon_CM" }, Reels());
                // Only cells 2, 5 and 8 show a win ray.
                Assert.Equal(new[] { 2, 5, 8 }, Enumerable.Range(1, 9).Where(n => Child(Group + "Scroll View_Icon/Sprite/Icon_" + n + "/Win_Ray").activeSelf).ToArray());
                Assert.Equal("300", Label(Group + "Score_Box/Label_Win"));
                Assert.Equal("100200", Label(Group + "Player_Group/Player_Left/Player_5/Label_Coin"));
                Assert.Equal("510000", Label(Group + "Big_JiangChi/Label_Coin"));
                Assert.Equal("21000", Label(Group + "Small_JiangChi/Label_Coin"));
            }
            finally
            {
                CommonBase.MyUserInfo.uiUserID = 0;
            }
        }

        [Fact]
        public void AStationBetOnNoneOfItsChipsBetsTheLastChip()
        {
            using (ServerLog server = new ServerLog("316"))
            {
                CMD_GM_Station_Play station = Station(100000, Grid);
                station.NoteChip = new[] { 10, 20, 50, 100, 0, 0, 0, 0, 0, 0 };
                station.NoteChipCount = 4;
                station.nPlayerBet = 0;
                GameTable.Receive(GameManager.Instance, 1001, station);
                UICamera.Click(Child(Group + "Button_Team/Button_Start"));
                Assert.True(server.Received(1010));
                // The bet 0 matches none of the four chips, so the last chip, 100, is bet. The
                // body is 0, then 0x64 = 100, then level byte 01.
                Assert.Contains("sub 1010 body 000000006400000001", server.Text);
            }
        }

        [Theory]
        [InlineData(1, 100, true, "000000006400000001")]
        [InlineData(3, 299, false, "")]
        [InlineData(3, 300, true, "000000006400000003")]
        public void SpinIsSentOnlyWhenTheMoneyCoversChipTimesLevel(int level, long money, bool sent, string body)
        {
            using (ServerLog server = new ServerLog("316"))
            {
                // The level button multiplies the 100 bet, so level 3 needs 300. With 299 nothing
                // is sent; with 300 the level byte is 03.
                GameTable.Receive(GameManager.Instance, 1001, Station(money, Grid));
                UICamera.Click(Child(Group + "BeiLv_Team/Button_" + level));
                UICamera.Click(Child(Group + "Button_Team/Button_Start"));
                Assert.Equal(sent, server.Received(1010, sent ? 200 : 50));
                // The appended newline makes the body match up to the end of its line, not as a
                // prefix of a longer one.
                Assert.Equal(sent, server.Text.Contains("sub 1010 body " + body + System.Environment.NewLine));
            }
        }

        [Fact]
        public void BlankCellsOfTheResultAreLeftOutOfEachReel()
        {
            GameTable.Enter("316");
            // The expected sprites show the result's symbols with its blank cells dropped. A reel
            // with too few symbols therefore ends in an empty sprite name, as in the third entry
            // here.
            GameTable.Receive(GameManager.Instance, 1001, Station(100000, new byte[] { 8, 1, 5, 2, 8, 6, 8, 2, 7, 3, 8, 8, 4, 3, 8 }));
            Assert.Equal(new[] { "UI_Icon_SZ1", "UI_Icon_XJ", "", "UI_Icon_SZ2", "UI_Icon_SZ1", "UI_Icon_XJ", "UI_Icon_ZH", "UI_Icon_CM", "UI_Icon_NDS" }, Reels());
        }

        [Fact]
        public void PoolWinsOfSeatedPlayersKeepTheTenNewestFirst()
        {
            GameTable.Enter("316");
            // Only user 42 is seated. Its eleven wins of 100 to 1100 fill the list, while user
            // 43's 5000 is not shown. Ten rows remain, newest first from 1100, so the first 100 is
            // dropped, and row 0 names the seated user.
            GameManager.Instance.Action_UserSit(new SUserBaseInfo { uiUserID = 42, szNickName = "lucky" });
            for (int i = 1; i <= 11; i++)
            {
                GameTable.Receive(GameManager.Instance, 1005, new BigPoolData { uUserId = 42, iWinMoney = i * 100 });
            }
            GameTable.Receive(GameManager.Instance, 1005, new BigPoolData { uUserId = 43, iWinMoney = 5000 });
            UICamera.Click(Child(Group + "Button_Team/Button_BaoChi"));

            Transform grid = Child("PanelSecond/UIStretch/Group/Game_BaoChiList/UI_Group/BaoChi_Box/Scroll View/Grid_Items").transform;
            string[] rows = grid.Cast<Transform>().Where(t => t.gameObject.activeSelf).Select(t => t.Find("Label_Coin").GetComponent<UILabel>().text).ToArray();
            Assert.Equal(new[] { "1100", "1000", "900", "800", "700", "600", "500", "400", "300", "200" }, rows);
            Assert.Equal("lucky", grid.GetChild(0).Find("Label_Name").GetComponent<UILabel>().text);
        }
    }
}
