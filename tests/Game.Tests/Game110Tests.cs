/*
 * Plays game 110, where areas bet against a banker, by feeding server messages and reading labels
 * and sprites under GameManager.Instance. Enter seats me at station 0, with Bob at station 1 as
 * banker, and sends a waiting-state station with four chip values. Open sends one area's opened
 * hand and runs 20 frames. Area 0 holds the banker's hand, and area n shows under
 * Area_Group/Area{n}. Bets going out are checked through ServerLog, and short bodies must not undo
 * what the full station set.
 */
using _110;
using UnityEngine;
using Xunit;
using static Game.Tests.GameTable;

namespace Game.Tests
{
    public class Game110Tests
    {
        // Enters the game with me (1001) at station 0, the banker 1002 at 1 and 1003 at 2, as the hall
        // seats them, and hands it the station message of a table waiting for the next round.
        static Transform Enter()
        {
            GameTable.Enter("110");
            CommonBase.MyUserInfo = User(1001, 0, "Me", 50000);
            GameManager.Instance.Action_UserSit(CommonBase.MyUserInfo);
            GameManager.Instance.Action_UserSit(User(1002, 1, "Bob", 900000));
            GameManager.Instance.Action_UserSit(User(1003, 2, "Cat", 80000));
            // Only the first iChouMaNum entries of iChouMa, here 4, are chips; the remaining six
            // entries are zero.
            GameTable.Receive(GameManager.Instance, 1001, new CMD_GM_Station_Next
            {
                bStation = (byte)GAME_STATE.GS_WAIT_NEXT, bIsWin = new byte[288], bIsYaZhu = new byte[288], iXiaZhuTime = 15, iTime = 10, iShengYuTime = 3,
                iNoteNum = new long[5], iNtStation = 1, iWaitNtID = new int[180], iChouMaNum = 4, iChouMa = new[] { 100, 1000, 10000, 100000, 0, 0, 0, 0, 0, 0 }
            });
            return GameManager.Instance.transform;
        }

        static string Sprite(Transform root, string path)
        {
            return root.transform.Find(path).GetComponent<UISprite>().spriteName;
        }

        static void Open(int area, byte type, byte result, byte[] cards)
        {
            GameTable.Receive(GameManager.Instance, 1008, new MD_GM_State_OpenCard { bDeskStation = (byte)area, bCardType = type, bCardHand = cards, bCardPoint = new byte[2], bResult = result });
            // The 20 frames let the opening play before the caller reads cards or multiples.
            Engine.Step(20);
        }

        [Fact]
        public void ARoundShowsBetsCardsTypesAndTheSettlement()
        {
            Transform root = Enter();
            GameTable.Receive(GameManager.Instance, 1002, new CMD_GM_Begin { iNtStation = 1, iWaitNtID = new int[180], iChouMaNum = 4, iChouMa = new[] { 100, 1000, 10000, 100000, 0, 0, 0, 0, 0, 0 } });
            GameTable.Receive(GameManager.Instance, 1007, new MD_GM_State_Note { bZhuangJiaStation = 1, bUserID = new byte[5] });
            // My 1000 and Cat's 10000 both go on area 1 (itype 1), which gives the total of 11000
            // and my own 1000 asserted below.
            GameTable.Receive(GameManager.Instance, 1011, new MD_GM_NoteResult { itype = 1, iNum = 1000, bDeskStation = 0 });
            GameTable.Receive(GameManager.Instance, 1011, new MD_GM_NoteResult { itype = 1, iNum = 10000, bDeskStation = 2 });
            // Dealt cards stay face down until opened: area 1 reads 0_0 here and 4_2, 4_6, 4_9
            // after Open.
            GameTable.Receive(GameManager.Instance, 1004, new MD_GM_State_SendCard { bCard = new byte[] { 0x04, 0x14, 0x29, 0x31, 0x35, 0x38, 0, 0, 0, 0, 0, 0, 0, 0, 0 }, iCountCard = new int[5] });
            Assert.Equal("0_0", Sprite(root, "Area_Group/Area1/Cards/IconCard0"));
            Open(0, 3, 0, new byte[] { 0x04, 0x14, 0x29 });
            Open(1, 5, 1, new byte[] { 0x31, 0x35, 0x38 });
            long[] change = new long[180];
            change[0] = 3000;
            // iDesktionChageMoney is indexed by station, so change[0] is mine, and 50000 + 3000
            // gives the 53000 shown. The banker's -33000 is shown as sent.
            GameTable.Receive(GameManager.Instance, 1005, new CMD_GM_State_Settlement { iNtChageMoney = -33000, iDesktionChageMoney = change, bIsWin = new byte[] { 1, 0, 0, 0 }, bIsYaZhu = new byte[4] });

            Assert.Equal("Bob", Text(root, "Zhuang_Info/LbName"));
            Assert.Equal("11000", Text(root, "Area_Group/Area1/BtnArea/LbTotalBet"));
            Assert.Equal("1000", Text(root, "Area_Group/Area1/BtnArea/LbMyBet"));
            Assert.Equal(new[] { "4_2", "4_6", "4_9" }, new[] { Sprite(root, "Area_Group/Area1/Cards/IconCard0"), Sprite(root, "Area_Group/Area1/Cards/IconCard1"), Sprite(root, "Area_Group/Area1/Cards/IconCard2") });
            Assert.Equal("txt_game_3", Sprite(root, "Area_Group/Area1/Cards/IconBox/IconNiuNiu"));
            Assert.Equal("txt_Game_sheng", Sprite(root, "Area_Group/Area1/Cards/Font_Target"));
            Assert.Equal("-33000", Text(root, "GameJS/JS_Ani/BgPlayer_Zhuang/Lb_Zhuang_Lose"));
            Assert.Equal("+3000", Text(root, "GameJS/JS_Ani/BgPlayer_Me/Lb_Me_Win"));
            Assert.Equal("53000", Text(root, "My_Info/LbMoney"));
        }

        /// <summary>
        /// A winning area shows its own multiple, from x1 for types 2 and 3 up to x5 for type 7.
        /// The losing row shows x4, which follows the banker's type 6 rather than the area's own
        /// type 2.
        /// </summary>
        [Theory]
        [InlineData(2, 1, 3, "x1", "")]
        [InlineData(3, 1, 2, "x1", "")]
        [InlineData(4, 1, 2, "x2", "")]
        [InlineData(5, 1, 2, "x3", "")]
        [InlineData(7, 1, 2, "x5", "")]
        [InlineData(2, 0, 6, "", "x4")]
        public void AnAreaPaysByItsHandAndLosesByTheBankers(byte type, byte result, byte bankerType, string win, string lose)
        {
            Transform root = Enter();
            Open(0, bankerType, 0, new byte[] { 0x04, 0x14, 0x29 });
            Open(2, type, result, new byte[] { 0x31, 0x35, 0x38 });
            Assert.Equal(win, Text(root, "Area_Group/Area2/Cards/Label_WinBei"));
            Assert.Equal(lose, Text(root, "Area_Group/Area2/Cards/Label_LoseBei"));
        }

        /// <summary>
        /// The bet leaves only before cards are dealt and while station 1, someone other than me,
        /// is banker. With me at station 0 as banker, or station 9, nothing is sent.
        /// </summary>
        [Theory]
        [InlineData(false, 1, true)]
        [InlineData(true, 1, false)]
        [InlineData(false, 0, false)]
        [InlineData(false, 9, false)]
        public void MyBetGoesOutOnlyWhileBettingAgainstAnotherBanker(bool dealt, int banker, bool sent)
        {
            using (ServerLog server = new ServerLog())
            {
                Transform root = Enter();
                GameTable.Receive(GameManager.Instance, 1007, new MD_GM_State_Note { bZhuangJiaStation = banker, bUserID = new byte[5] });
                if (dealt)
                {
                    GameTable.Receive(GameManager.Instance, 1004, new MD_GM_State_SendCard { bCard = new byte[15], iCountCard = new int[5] });
                }
                Assert.True(server.WaitFor("NetworkManager: connected"));
                // onClick(null) picks the second chip, and the area 3 button then places it. The
                // 100 limits how long WaitFor waits, and WaitFor returns false when no matching
                // body shows.
                UIEventListener.Get(root.transform.Find("ChouMa_Group/BtnChouMa1").gameObject).onClick(null);
                EventDelegate.Execute(root.transform.Find("Area_Group/Area3/BtnArea").GetComponent<UIButton>().onClick);
                Assert.Equal(sent, server.WaitFor("sub 1011 body 03000000" + "0000000000000000" + "E8030000" + "00", 100));
            }
        }

        [Fact]
        public void AShortStationKeepsTheStateAndTheLastChipsAndAShortBetIsDropped()
        {
            Transform root = Enter();
            // A one-byte station still sets the state, while the chips and their labels stay as
            // the full station left them.
            GameTable.Receive(GameManager.Instance, 1001, new byte[] { (byte)GAME_STATE.GS_XIAZHU });
            Assert.Equal(GAME_STATE.GS_XIAZHU, GameManager.Instance.CurrentGameState);
            Assert.Equal(new[] { 100, 1000, 10000, 100000 }, GameManager.Instance.ChouMa);
            Assert.Equal("1000", Text(root, "ChouMa_Group/BtnChouMa1/Label"));
            // A one-byte bet is dropped, and this test passes as long as Receive does not throw.
            GameTable.Receive(GameManager.Instance, 1011, new byte[] { 2 });
        }
    }
}
