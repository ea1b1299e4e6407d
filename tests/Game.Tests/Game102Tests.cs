using System.IO;
using _102;
using UnityEngine;
using Xunit;
using static Game.Tests.GameTable;

namespace Game.Tests
{
    public class Game102Tests
    {
        [Fact]
        public void RoundShowsBankerBetsCardsAndResultOnTheSeatsSeenFromMyStation()
        {
            GameTable.Enter("102");
            GameManager game = GameManager.Instance;
            Transform root = game.transform;
            // the hall seats the player at station 1 and tells the game
            CommonBase.MyUserInfo = new SUserBaseInfo() { uiUserID = 7, iDeskStation = 1, szNickName = "me", iMoney = 1000 };
            try
            {
                game.Action_UserSit(CommonBase.MyUserInfo);
                Assert.Equal("me", Text(root, "Playeritems/0/BgPlayer/LbName"));

                GameTable.Receive(game, 1006, new CMD_GM_NtResult() { bIsQiangZhuang = new byte[5], iNtStation = 3 });
                GameTable.Receive(game, 1007, new CMD_GM_State_Note() { uNtStation = 3, iMaxXiaZhu = new long[] { 100, 200, 500, 1000 } });
                Assert.Equal("500", Text(root, "Btn_Group/Note_Box/BtnNote2/Label"));
                GameTable.Receive(game, 1008, new CMD_GM_NoteResult() { uDeskStation = 1, iMoney = 200 });
                GameTable.Receive(game, 1011, new CMD_GM_OpenCard_Result() { uDeskStation = 1, iCardPoint = new byte[2], iCardNt = new byte[3], bCard = new byte[] { 0x01, 0x12, 0x2A, 0x3C, 0x0D }, iCardType = 5 });
                // GameCutStruct holds a BYTE_5 array, which DataParse does not pack
                MemoryStream cut = new MemoryStream();
                BinaryWriter w = new BinaryWriter(cut);
                foreach (long point in new long[] { 0, 200, 0, -200, 0 })
                {
                    w.Write(point);
                }
                w.Write(new byte[20 + 25]);
                foreach (int count in new[] { 0, 5, 0, 5, 0 })
                {
                    w.Write(count);
                }
                w.Write(10);
                w.Write(new byte[20 + 5 + 4]);
                GameTable.Receive(game, 1012, cut.ToArray());
                Engine.Step(150);

                // station 3 is two seats on from my station 1
                Assert.True(root.transform.Find("Playeritems/2/IconHeadBox/IconZhuang").gameObject.activeSelf);
                Assert.False(root.transform.Find("Btn_Group/Note_Box").gameObject.activeSelf);
                Assert.Equal("200", Text(root, "Playeritems/0/GoChouMa/Label_Coin"));
                Assert.Equal("3_11", root.transform.Find("Playeritems/0/CardItems/IconCard2").GetComponent<UISprite>().spriteName);
                Assert.Equal("txt_game_5", root.transform.Find("Playeritems/0/CardItems/IconNiuNiu").GetComponent<UISprite>().spriteName);
                Assert.Equal("+200", Text(root, "Playeritems/0/GoLossOrWin/JS_Group/LbWinScore"));
                Assert.Equal("1190", Text(root, "Playeritems/0/BgPlayer/LbMoney"));
                Assert.Equal("-200", Text(root, "Playeritems/2/GoLossOrWin/JS_Group/LbLossScore"));
            }
            finally
            {
                CommonBase.MyUserInfo = new SUserBaseInfo();
            }
        }

        [Fact]
        public void TheRobTheBetAndTheOpenGoOutFromTheirButtons()
        {
            using (ServerLog server = new ServerLog("102"))
            {
                GameManager game = GameManager.Instance;
                GameTable.Receive(game, 1004, null);
                UICamera.Click(game.transform.Find("Btn_Group/Qiang_Box/BtnQiang").gameObject);
                GameTable.Receive(game, 1007, new CMD_GM_State_Note() { uNtStation = 3, iMaxXiaZhu = new long[] { 100, 200, 500, 1000 } });
                UICamera.Click(game.transform.Find("Btn_Group/Note_Box/BtnNote2").gameObject);
                GameTable.Receive(game, 1009, new CMD_GM_SendCard() { bCard = new byte[20], iCardCount = 5 });
                UICamera.Click(game.transform.Find("Btn_Group/BtnKaiPai").gameObject);

                Assert.Equal(Hex(new CMD_GM_RobNt_Result() { uDeskStation = CommonBase.MyUserInfo.iDeskStation, bIsQiang = 1 }), server.WaitFor(GameMain, 1005));
                Assert.Equal(Hex(new CMD_GM_NoteResult() { uDeskStation = CommonBase.MyUserInfo.iDeskStation, iMoney = 500, iChouMaIndex = 2 }), server.WaitFor(GameMain, 1008));
                Assert.Equal(Hex(new CMD_GM_Begin_OpenCard() { cbDeskStation = (byte)CommonBase.MyUserInfo.iDeskStation }), server.WaitFor(GameMain, 1010));
            }
        }

        [Fact]
        public void BodyShorterThanItsStructIsDropped()
        {
            GameTable.Enter("102");
            GameManager game = GameManager.Instance;

            GameTable.Receive(game, 1008, new byte[] { 2, 0, 0 });

            Assert.False(game.transform.Find("Playeritems/0/BgPlayer/GoGodeB").gameObject.activeSelf);
        }

        [Theory]
        [InlineData(0x00, "0_0")]
        [InlineData(0x01, "1_2")]
        [InlineData(0x2A, "3_11")]
        [InlineData(0x3C, "4_13")]
        [InlineData(0x0D, "1_1")]
        public void CardByteGivesSuitAndRankSprite(byte data, string sprite)
        {
            GameObject go = new GameObject("card");
            UICard card = go.AddComponent<UICard>();
            go.AddComponent<UISprite>();
            card.CardData = data;

            card.SetCardSprite();

            Assert.Equal(sprite, go.GetComponent<UISprite>().spriteName);
        }

        [Theory]
        [InlineData(5, new[] { 0 })]
        [InlineData(95, new[] { 0, 0, 0, 0, 0, 0, 0, 0, 0 })]
        [InlineData(1000, new[] { 1, 1, 1, 1, 1, 1, 1, 1, 1, 1 })]
        [InlineData(1080, new[] { 2, 0, 0, 0, 0, 0, 0, 0, 0 })]
        [InlineData(3000, new[] { 2, 2, 2 })]
        public void AmountSplitsIntoChipIndexes(int amount, int[] chips)
        {
            Assert.Equal(chips, FunctionManager.Instance.ComparedData(amount));
        }
    }
}
