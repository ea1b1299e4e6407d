/*
 * Exercises game 401, where Enter seats three users and sends a waiting station. Each test then
 * drives the round with messages from GameTable: betting opens (1007), bets are placed (1011),
 * cards are dealt (1004), each area's hand is opened (1008) and the round is settled (1005). The
 * results are read from widgets under GameManager.Instance's transform. Two more cases cover the
 * record detail view and the handling of one-byte bodies.
 */
using System.Linq;
using _401;
using UnityEngine;
using Xunit;
using static Game.Tests.GameTable;

namespace Game.Tests
{
    public class Game401Tests
    {
        /// <summary>
        /// Twenty-five card values, five for each of the five iCountCard entries that Deal sends.
        /// </summary>
        static readonly byte[] Dealt = { 0x09, 0x1A, 0x2B, 0x32, 0x03, 0x17, 0x04, 0x21, 0x14, 0x3C, 0x01, 0x13, 0x25, 0x37, 0x0D, 0x02, 0x16, 0x29, 0x35, 0x12, 0x0A, 0x1B, 0x2C, 0x23, 0x1D };

        // Enters the game with me (1001) at station 0, the banker 1002 at 1 and 1003 at 2, as the hall
        // seats them, and hands it the station message of a free table where betting needs 1000.
        static Transform Enter(long myMoney = 50000)
        {
            GameTable.Enter("401");
            CommonBase.MyUserInfo = User(1001, 0, "Me", myMoney);
            GameManager.Instance.Action_UserSit(CommonBase.MyUserInfo);
            GameManager.Instance.Action_UserSit(User(1002, 1, "Bob", 900000));
            GameManager.Instance.Action_UserSit(User(1003, 2, "Cat", 80000));
            GameTable.Receive(GameManager.Instance, 1001, new CMD_GM_Station_Wait
            {
                bIsWin = new byte[288], bIsYaZhu = new byte[288], iXiaZhuTime = 15, iTime = 10, iShengYuTime = 3, iLeastMoney = 1000,
                iNtStation = 1, iWaitNtID = new int[180], iChouMaNum = 4, iChouMa = new[] { 100, 1000, 10000, 100000, 0, 0, 0, 0, 0, 0 }, cbLuckDeskStation = 2
            });
            return GameManager.Instance.transform;
        }

        static string[] Cards(Transform root, int area)
        {
            // Returns the sprite names of IconCard0 to IconCard4 in the given area, in widget
            // order.
            return Enumerable.Range(0, 5).Select(i => root.transform.Find("Area_Group/Area" + area + "/Cards/IconCard" + i).GetComponent<UISprite>().spriteName).ToArray();
        }

        static void Bet()
        {
            // Opens betting with the banker at station 1, the seat Enter gives to Bob.
            GameTable.Receive(GameManager.Instance, 1007, new MD_GM_State_Note { bZhuangJiaStation = 1, bUserID = new byte[5] });
        }

        static void Deal()
        {
            GameTable.Receive(GameManager.Instance, 1004, new MD_GM_State_SendCard { bCard = Dealt, iCountCard = new[] { 5, 5, 5, 5, 5 } });
        }

        static void Open(int area, byte type, byte[] hand, byte[] point)
        {
            // Opens one area's hand with its type, three-card hand and two point cards, then steps
            // five frames so the cards and type can be read.
            GameTable.Receive(GameManager.Instance, 1008, new MD_GM_State_OpenCard { bDeskStation = (byte)area, bCardType = type, bCardHand = hand, bCardPoint = point });
            Engine.Step(5);
        }

        [Fact]
        public void ARoundShowsBetsCardsTypesAndTheSettlement()
        {
            Transform root = Enter();
            Bet();
            // A 1000 bet of itype 1 from station 0, my own seat, appears as my bet in Area1. A
            // 10000 bet of itype 3 from station 2 appears as Area3's total.
            GameTable.Receive(GameManager.Instance, 1011, new MD_GM_NoteResult { itype = 1, iNum = 1000, bDeskStation = 0 });
            GameTable.Receive(GameManager.Instance, 1011, new MD_GM_NoteResult { itype = 3, iNum = 10000, bDeskStation = 2 });
            Deal();
            // Right after dealing, before its hand is opened, area 1's first card reads "0_0".
            Assert.Equal("0_0", Cards(root, 1)[0]);
            Open(0, 7, new byte[] { 0x09, 0x1A, 0x2B }, new byte[] { 0x32, 0x03 });
            Open(1, 10, new byte[] { 0x04, 0x14, 0x3C }, new byte[] { 0x17, 0x21 });
            long[] change = new long[180];
            // Slot 0 is my desk station. Its 3000 shows as "+3000", and my money becomes 50000 +
            // 3000 = 53000.
            change[0] = 3000;
            GameTable.Receive(GameManager.Instance, 1005, new CMD_GM_State_Settlement { iNtChageMoney = -23000, iDesktionChageMoney = change, bIsWin = new byte[] { 1, 0, 1, 0 }, bIsYaZhu = new byte[4] });

            Assert.Equal("1000", Text(root, "Area_Group/Area1/BtnArea/LbMyBet"));
            Assert.Equal("10000", Text(root, "Area_Group/Area3/BtnArea/LbTotalBet"));
            Assert.True(root.transform.Find("Area_Group/Area3/Icon_LuckySign").gameObject.activeSelf);
            Assert.Equal("txt_game_7", root.transform.Find("Area_Group/Area0/Cards/IconNiuNiu").GetComponent<UISprite>().spriteName);
            Assert.Equal("txt_game_10", root.transform.Find("Area_Group/Area1/Cards/IconNiuNiu").GetComponent<UISprite>().spriteName);
            Assert.True(root.transform.Find("Area_Group/Area1/Cards/Win_Flash").gameObject.activeSelf);
            Assert.Equal("-23000", Text(root, "GameJS/JS_Ani/BgPlayerZhuang/LbZhuangLose"));
            Assert.Equal("+3000", Text(root, "GameJS/JS_Ani/BgPlayer/LbWin"));
            Assert.Equal("53000", Text(root, "My_Info/LbMoney"));
        }

        [Theory]
        [InlineData(10, "txt_game_10", "1_5 2_5 4_13 2_8 3_2")]
        [InlineData(1, "txt_game_1", "1_5 2_5 4_13 2_8 3_2")]
        [InlineData(0, "txt_game_0", "2_8 1_5 3_2 2_5 4_13")]
        public void ABullShowsItsThreeThenItsPointCardsAndNoBullTheDealtOrder(int type, string sprite, string cards)
        {
            Transform root = Enter();
            Deal();
            Open(1, (byte)type, new byte[] { 0x04, 0x14, 0x3C }, new byte[] { 0x17, 0x21 });
            Assert.Equal(sprite, root.transform.Find("Area_Group/Area1/Cards/IconNiuNiu").GetComponent<UISprite>().spriteName);
            Assert.Equal(cards, string.Join(" ", Cards(root, 1)));
        }

        [Fact]
        public void ARecordDetailUnpacksTheCardsAndSplitsWinsFromLosses()
        {
            Transform root = Enter();
            // The detail item packs the five cards into one long. The banker row shows them as
            // five sprites, and its negative Win shows only the lose label, carrying "-3000".
            GameUIManager.Instance.ShowGameDetail(new GameDetailData
            {
                Data = new[] { new DetailItem { Card = 0x0000000A0B0C0D1D, Note = 1000, Point = 3, Type = "牛牛", Win = -3000 } },
                Note = 1000, Win = 0, Real = -3000
            });
            Transform banker = root.transform.Find("GameDetail/UI_Group/Detail_Team/Zhuang_Item");
            Assert.Equal(new[] { "2_1", "1_1", "1_13", "1_12", "1_11" }, Enumerable.Range(0, 5).Select(i => banker.Find("Card_Team/Card_" + i).GetComponent<UISprite>().spriteName));
            Assert.True(banker.Find("Label_Lose").gameObject.activeSelf);
            Assert.False(banker.Find("Label_Win").gameObject.activeSelf);
            Assert.Equal("-3000", banker.Find("Label_Lose").GetComponent<UILabel>().text);
        }

        [Theory]
        [InlineData(50000, false, 1, true)]
        [InlineData(500, false, 1, false)]
        [InlineData(50000, true, 1, false)]
        [InlineData(50000, false, 0, false)]
        public void MyBetGoesOutOnlyWhileBettingWithEnoughMoneyAgainstAnotherBanker(long money, bool dealt, int banker, bool sent)
        {
            using (ServerLog server = new ServerLog())
            {
                Transform root = Enter(money);
                GameTable.Receive(GameManager.Instance, 1007, new MD_GM_State_Note { bZhuangJiaStation = banker, bUserID = new byte[5] });
                if (dealt)
                {
                    Deal();
                }
                // The test waits for the connection first, so that the bet request has a live
                // connection to go out on.
                Assert.True(server.WaitFor("NetworkManager: connected"));
                // Chooses chip button 1, then presses Area2's button. The expected body is
                // compared as hex.
                UIEventListener.Get(root.transform.Find("ChouMa_Group/BtnChouMa1").gameObject).onClick(null);
                EventDelegate.Execute(root.transform.Find("Area_Group/Area2/BtnArea").GetComponent<UIButton>().onClick);
                Assert.Equal(sent, server.WaitFor("sub 1011 body 00" + "02000000" + "0000000000000000" + "E8030000" + "00", 100));
                // The recharge panel shows only when money is below 1000 and no deal has happened
                // yet.
                Assert.Equal(money < 1000 && !dealt, root.transform.Find("GameRecharge").gameObject.activeSelf);
            }
        }

        [Fact]
        public void AShortStationKeepsTheStateAndTheLastChipsAndAShortBetIsDropped()
        {
            Transform root = Enter();
            // A one-byte station carries only the state. The state changes to GS_KAIPAI, but the
            // chips and chip labels from Enter's full station stay as they were.
            GameTable.Receive(GameManager.Instance, 1001, new byte[] { (byte)GAME_STATE.GS_KAIPAI });
            Assert.Equal(GAME_STATE.GS_KAIPAI, GameManager.Instance.CurrentGameState);
            Assert.Equal(new[] { 100, 1000, 10000, 100000 }, GameManager.Instance.ChouMa);
            Assert.Equal("1000", Text(root, "ChouMa_Group/BtnChouMa1/Label"));
            // A one-byte bet body must be dropped. The test passes as long as Receive throws
            // nothing.
            GameTable.Receive(GameManager.Instance, 1011, new byte[] { 2 });
        }
    }
}
