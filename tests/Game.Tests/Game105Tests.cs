/*
 * Drives game 105 without a server. GameTable.Enter opens the table and Action_UserSit seats
 * users. GameTable.Receive hands the game a message by sub id, as a struct or as raw bytes, and
 * Engine.Step runs frames; the UI is then read back from transforms under GameManager.Instance.
 * The round test walks the states in the order the game expects (rob, select point, show cards,
 * result) before settlement is checked. ServerLog captures what button clicks send, and each body
 * is compared with the hex of the expected struct.
 */
using System.IO;
using _105;
using UnityEngine;
using Xunit;
using static Game.Tests.GameTable;

namespace Game.Tests
{
    public class Game105Tests
    {
        /// <summary>
        /// Transform.Find returns null for a missing path, so a mistyped path makes the following
        /// GetComponent or gameObject access throw rather than fail an assert.
        /// </summary>
        static Transform Find(Transform root, string path)
        {
            return root.transform.Find(path);
        }

        [Fact]
        public void RoundRobsSelectsCountsTheBullAndSettlesSeenFromMyStation()
        {
            GameTable.Enter("105");
            GameManager game = GameManager.Instance;
            Transform root = game.transform;
            // the hall seats the player at station 3, a second player at station 0
            CommonBase.MyUserInfo = new SUserBaseInfo() { uiUserID = 7, iDeskStation = 3, szNickName = "me", iMoney = 1000 };
            // CommonBase.MyUserInfo is shared static state, so the finally puts back a blank user
            // and a later test does not inherit station 3 and user 7.
            try
            {
                game.Action_UserSit(CommonBase.MyUserInfo);
                game.Action_UserSit(new SUserBaseInfo() { uiUserID = 8, iDeskStation = 0, szNickName = "other", iMoney = 500 });

                // The station message carries my four cards and bMaxPoint 2. View slot 0 is my own
                // seat, which is why card byte 0x2A shows on Playeritems/0.
                GameTable.Receive(game, 1001, new CMD_GM_Station_RobRanker() { bStation = 0, iTax = 10, iLeftTick = 5000, bRobRankerPoint = new int[5], bCardData = new byte[] { 0x01, 0x12, 0x2A, 0x3C }, bMaxPoint = 2 });
                Assert.Equal("3_11", Find(root, "Playeritems/0/CardItems_A/IconCard2").GetComponent<UISprite>().spriteName);
                Assert.True(Find(root, "Btn_Group/Qiang_Box/BtnQiang2").gameObject.activeSelf);
                Assert.False(Find(root, "Btn_Group/Qiang_Box/BtnQiang3").gameObject.activeSelf);
                GameTable.Receive(game, 1003, new CMD_GM_RobRanker() { bDeskStation = 3, bValue = 2 });
                GameTable.Receive(game, 1004, new CMD_GM_RobRankerResult() { bDeskStation = 0, bStation = new byte[5], RobRankerCount = 1 });
                Assert.False(Find(root, "Btn_Group/Qiang_Box").gameObject.activeSelf);
                // station 0 is two seats on from my station 3
                Assert.True(Find(root, "Playeritems/2/BgPlayer/XuanZhong_Zhuang_Ani").gameObject.activeSelf);
                GameTable.Receive(game, 1002, new CMD_GM_State_SelectPoint() { bState = 1, bCardData = new byte[4], iBasePoint = new[] { 1, 2, 3, 4, 5 } });
                // bPointIndex 2 picks the third entry of iBasePoint { 1, 2, 3, 4, 5 }, which is
                // why my head box reads x3.
                GameTable.Receive(game, 1005, new CMD_GM_SelectPoint() { bDeskStation = 3, bPointIndex = 2 });
                Assert.Equal("x3", Text(root, "Playeritems/0/IconHeadBox/LbBeiLv"));
                GameTable.Receive(game, 1002, new CMD_GM_State_ShowCard() { bState = 2, bCardValue = 0x0D, bCardType = 7 });

                // 2 + 3 + J (counts 10) in the bull sum, and a fourth card cannot be raised
                foreach (int card in new[] { 2, 1, 0, 3 })
                {
                    // SendMessage calls OnClick on the card's components directly, so no collider
                    // or camera hit test is involved in raising a card.
                    Find(root, "Playeritems/0/CardItems_A/IconCard" + card).gameObject.SendMessage("OnClick");
                }
                Assert.Equal("15", Text(root, "Calc_Group/LbSum"));
                Assert.False(Find(root, "Playeritems/0/CardItems_A/IconCard3").GetComponent<UICard>().CardIsUp);

                // The result body is laid out by hand. A state byte 3 comes first, then the byte
                // fields, then five longs that BinaryWriter writes little-endian, one per station:
                // station 0 loses 200 and station 3, mine, wins 200.
                MemoryStream result = new MemoryStream();
                BinaryWriter w = new BinaryWriter(result);
                w.Write(new byte[] { 3, 0x09, 0x1A, 0x2B, 0x3C, 0x08 });
                w.Write(new byte[10]);
                w.Write(new byte[] { 0x01, 0x12, 0x2A, 0x3C, 0x0D, 0, 0, 0, 0, 0, 5, 0, 0, 5, 0, 10, 0, 0, 7, 0 });
                foreach (long money in new long[] { -200, 0, 0, 200, 0 })
                {
                    w.Write(money);
                }
                GameTable.Receive(game, 1002, result.ToArray());
                GameTable.Receive(game, 1002, new byte[] { 4 });
                Engine.Step(5);

                Assert.Equal("txt_game_10", Find(root, "Playeritems/2/CardItems/IconNiuNiu_Ani/IconNiuNiu").GetComponent<UISprite>().spriteName);
                Assert.Equal("+200", Text(root, "Playeritems/0/GoLoseOrWin/JS_Group/LbWinScore"));
                // 1190 equals my starting 1000 plus the 200 won, less the iTax of 10 from the
                // station message.
                Assert.Equal("1190", Text(root, "Playeritems/0/BgPlayer/LbMoney"));
                Assert.Equal("-200", Text(root, "Playeritems/2/GoLoseOrWin/JS_Group/LbloseScore"));
            }
            finally
            {
                CommonBase.MyUserInfo = new SUserBaseInfo();
            }
        }

        [Fact]
        public void TheRobThePointAndTheShowGoOutFromTheirButtonsAndALeaveNoticeJoinsTheQueue()
        {
            // ServerLog records what the client sends. WaitFor(GameMain, sub) gives the hex body
            // sent under that sub id, so each assert compares bytes with GameTable.Hex of the
            // struct expected.
            using (ServerLog server = new ServerLog("105"))
            {
                GameManager game = GameManager.Instance;
                // My station comes from whatever MyUserInfo the setup left, so the expected
                // structs carry it instead of a fixed number.
                byte me = (byte)CommonBase.MyUserInfo.iDeskStation;
                byte[] cards = { 0x01, 0x12, 0x2A, 0x3C };
                GameTable.Receive(game, 1002, new CMD_GM_State_RobRanker() { bState = 0, bCardData = cards, bMaxPointIndex = 2 });
                UICamera.Click(Find(game.transform, "Btn_Group/Qiang_Box/BtnQiang2").gameObject);
                GameTable.Receive(game, 1004, new CMD_GM_RobRankerResult() { bDeskStation = 1, bStation = new byte[5], RobRankerCount = 1 });
                GameTable.Receive(game, 1002, new CMD_GM_State_SelectPoint() { bState = 1, bCardData = new byte[4], iBasePoint = new[] { 1, 2, 3, 4, 5 } });
                UICamera.Click(Find(game.transform, "Btn_Group/Point_Box/BtnPoint1").gameObject);
                GameTable.Receive(game, 1002, new CMD_GM_State_ShowCard() { bState = 2, bCardValue = 0x0D, bCardType = 7 });
                UICamera.Click(Find(game.transform, "Btn_Group/BtnTanPai").gameObject);
                // Sub 1007 arrives with no body, and the client is expected to answer with a 1008
                // whose body is empty, checked last below.
                GameTable.Receive(game, 1007, null);

                Assert.Equal(Hex(new CMD_GM_RobRanker() { bDeskStation = me, bValue = 2 }), server.WaitFor(GameMain, 1003));
                Assert.Equal(Hex(new CMD_GM_SelectPoint() { bDeskStation = me, bPointIndex = 1 }), server.WaitFor(GameMain, 1005));
                Assert.Equal(Hex(new CMD_GM_ShowCard() { bDeskStation = me, bCardData = new byte[] { 0x01, 0x12, 0x2A, 0x3C, 0x0D } }), server.WaitFor(GameMain, 1006));
                Assert.Equal(string.Empty, server.WaitFor(GameMain, 1008));
            }
        }

        [Fact]
        public void BodyShorterThanItsStructIsDropped()
        {
            GameTable.Enter("105");
            GameManager game = GameManager.Instance;

            // A one-byte body is shorter than CMD_GM_SelectPoint, so it is dropped and the
            // multiple label in view slot 0 stays inactive.
            GameTable.Receive(game, 1005, new byte[] { 0 });

            Assert.False(game.transform.Find("Playeritems/0/IconHeadBox/LbBeiLv").gameObject.activeSelf);
        }

        /// <summary>
        /// The gap between the third and fourth card is 34 for the types listed with it and 45 for
        /// types 7 and 10. The extra 11 splits the hand into three and two.
        /// </summary>
        [Theory]
        [InlineData(0, 34)]
        [InlineData(11, 34)]
        [InlineData(12, 34)]
        [InlineData(13, 34)]
        [InlineData(14, 34)]
        [InlineData(7, 45)]
        [InlineData(10, 45)]
        public void ShownHandSplitsThreeAndTwoExceptNoBullAndSpecialHands(int cardType, float gap)
        {
            GameTable.Enter("105");
            UIPlayerGroup seat = GameUIManager.Instance.seats[1];
            seat.ShowOrHideAllCards(false);

            seat.PlayTanPaiAnimation(new byte[] { 0x01, 0x12, 0x2A, 0x3C, 0x0D }, cardType);

            Transform cards = seat.transform.Find("CardItems");
            Assert.Equal(gap, cards.Find("IconCard3").localPosition.x - cards.Find("IconCard2").localPosition.x, 3);
        }
    }
}
