/*
 * Runs game 106 through its server messages and reads the outcome from GameUIManager's view slots.
 * Enter seats me and two others on table 3 and sends a station made of only the base struct. Deal
 * sends the deal with station 1 as banker and runs 60 frames, and Settle sends the account for all
 * five stations. Tests call these in that order and put note, pool or compare messages between
 * Deal and Settle. Sends are checked through ServerLog's text or hex bodies for sub 1004, and
 * short bodies must leave the seats untouched.
 */
using System.IO;
using System.Linq;
using _106;
using UnityEngine;
using Xunit;
using D = _106.GameDefine;

namespace Game.Tests
{
    public class Game106Tests
    {
        // Enters the game with me (1001) at station 0 and two players at 1 and 2 of table 3, as the
        // hall seats them, and hands it the station message.
        static GameUIManager Enter(int myStation = 0)
        {
            CommonBase.szGameRoomName = "106普通场";
            GameTable.Enter("106");
            CommonBase.MyUserInfo = User(1001, myStation, "Me", 10000);
            GameManager.Instance.Action_UserSit(CommonBase.MyUserInfo);
            // Stations wrap at five, so with myStation 4 Bob sits at 0 and Cat at 1.
            GameManager.Instance.Action_UserSit(User(1002, (myStation + 1) % 5, "Bob", 5000));
            GameManager.Instance.Action_UserSit(User(1003, (myStation + 2) % 5, "Cat", 3000));
            // iAddNote gives the raise steps 20, 50, 100 and 200 above the base note 10; the chip
            // art test below picks its sprites from these steps.
            D.CMD_GM_Station_Base station = new D.CMD_GM_Station_Base { bStation = 3, iThinkOperateTick = 15000, iNextGameTick = 10000, iStuffyCardCount = 1, iMaxGameCount = 10, iBaseNote = 10, iAddNote = new[] { 20, 50, 100, 200 }, bEnableLookCard = new byte[5], cbActive = new byte[5] };
            GameTable.Receive(GameManager.Instance, 1001, station);
            return GameUIManager.Instance;
        }

        static SUserBaseInfo User(int id, int station, string name, long money)
        {
            // Every user is on desk 3, which is the desk the pool test's winner record names.
            return new SUserBaseInfo { uiUserID = id, iDeskNO = 3, iDeskStation = station, szNickName = name, iMoney = money };
        }

        static void Deal()
        {
            // cbActive marks stations 0 to 2 as playing, and the 60 frames let the deal finish
            // before hands are read.
            GameTable.Receive(GameManager.Instance, 1002, new D.CMD_GM_SendCard { cbNtDeskStation = 1, cbActive = new byte[] { 1, 1, 1, 0, 0 } });
            Engine.Step(60);
        }

        // Me three aces, Bob a straight, Cat a pair of threes.
        static void Settle()
        {
            // bCardData holds three bytes per station in station order. The first three are mine,
            // and the trailing six zeros belong to the empty stations 3 and 4.
            GameTable.Receive(GameManager.Instance, 1007, new D.CMD_GM_Account
            {
                bCardData = new byte[] { 0x0D, 0x1D, 0x2D, 0x05, 0x06, 0x07, 0x12, 0x22, 0x08, 0, 0, 0, 0, 0, 0 },
                bCardType = new byte[] { 7, 4, 3, 0, 0 },
                WinMoney = new long[] { 70, -60, -10, 0, 0 },
                PlayerMoney = new long[] { 10070, 4940, 2990, 0, 0 }
            });
        }

        static string[] Cards(PlayData seat)
        {
            return seat.HandCard.Select(c => c.GetComponent<UISprite>().spriteName).ToArray();
        }

        [Fact]
        public void ARoundDealsBetsAndSettlesOnTheSeats()
        {
            GameUIManager ui = Enter();
            Deal();
            // After Bob's note of 50 the pool reads 80, which equals three antes of the base note
            // 10 plus the 50.
            GameTable.Receive(GameManager.Instance, 1004, new D.CMD_GM_NoteResult { cbDeskStation = 1, cbOperateKind = 0, cbNoteIndex = 2, cbNoteMoney = 50 });
            Settle();

            Assert.Equal("Bob", ui.plays[1].UserNameLb.text);
            Assert.True(ui.plays[1].zhuangjiaobj.activeSelf);
            Assert.Equal("80", ui.Label_ZongZhu.text);
            Assert.Equal(new[] { "1_1", "2_1", "3_1" }, Cards(ui.plays[0]));
            Assert.Equal(new[] { "1_6", "1_7", "1_8" }, Cards(ui.plays[1]));
            Assert.Equal("+70", ui.plays[0].WinLb.text);
            Assert.Equal("-60", ui.plays[1].LoseLb.text);
            Assert.Equal("4940", ui.plays[1].MoneyLb.text);
            // In both cases the sprite number is one less than bCardType: type 7 shows txt_game_6
            // and type 4 shows txt_game_3.
            Assert.Equal("txt_game_6", ui.plays[0].IconPaiXing.spriteName);
            Assert.Equal("txt_game_3", ui.plays[1].IconPaiXing.spriteName);
        }

        /// <summary>
        /// In the non-zero rows the high digit plus one gives the suit, and 0x0D's rank wraps to 1
        /// as 1_1. A zero byte gives 0_0, the same name game 110 shows for a card not yet opened.
        /// </summary>
        [Theory]
        [InlineData(0x2C, "3_13")]
        [InlineData(0x0D, "1_1")]
        [InlineData(0x31, "4_2")]
        [InlineData(0x00, "0_0")]
        public void CardByteNamesSuitAndRank(byte card, string sprite)
        {
            GameObject go = new GameObject("card");
            UICard c = go.AddComponent<UICard>();
            c.SetCardSprite(card);
            Assert.Equal(sprite, go.GetComponent<UISprite>().spriteName);
        }

        /// <summary>
        /// The UI and GameManager must map a station the same way. With me at 3, station 1 gives (1
        /// - 3 + 5) % 5 = 3 and station 4 gives (4 - 3 + 5) % 5 = 1.
        /// </summary>
        [Theory]
        [InlineData(3, 1, 3)]
        [InlineData(3, 3, 0)]
        [InlineData(3, 4, 1)]
        [InlineData(0, 4, 4)]
        public void ServerSeatMapsToTheViewWithMeInSlotZero(int myStation, int station, int slot)
        {
            GameUIManager ui = Enter(myStation);
            Assert.Equal(slot, ui.GetLogicToUISit(station));
            Assert.Equal(slot, GameManager.Instance.GetPlayerDirectionView(station));
        }

        /// <summary>
        /// Each amount picks a chip sprite against the raise steps, and 99 already uses the third
        /// art. 600 makes a Gold_Item whose sprite name is empty, hence the trailing space in the
        /// expected string.
        /// </summary>
        [Theory]
        [InlineData(10, "CM_Item(Clone) UI_Chouma_00")]
        [InlineData(20, "CM_Item(Clone) UI_Chouma_01")]
        [InlineData(99, "CM_Item(Clone) UI_Chouma_02")]
        [InlineData(200, "CM_Item(Clone) UI_Chouma_04")]
        [InlineData(400, "CM_Item(Clone) UI_Chouma_05")]
        [InlineData(600, "Gold_Item(Clone) ")]
        public void ChipArtFollowsTheRaiseSteps(long money, string chip)
        {
            GameUIManager ui = Enter();
            ui.BetCM_Item(Vector3.zero, money);
            Transform group = ui.CM_Item.transform.parent;
            // BetCM_Item adds its chip under CM_Item's parent, and the newest chip is the last
            // child.
            GameObject made = group.GetChild(group.childCount - 1).gameObject;
            Assert.Equal(chip, made.name + " " + made.GetComponent<UISprite>().spriteName);
            Assert.Equal(money.ToString(), made.transform.Find("Label").GetComponent<UILabel>().text);
        }

        [Fact]
        public void PoolPayoutSkipsAWinnerOfAnotherTableAndShowsMine()
        {
            GameUIManager ui = Enter();
            byte[] other = DataParse.StructToBytes(new D.CMD_GR_PoolData_Distrubute { uDeskId = 7, uUserId = 9999, uCardType = 7, uPoolMoney = 500 });
            byte[] mine = DataParse.StructToBytes(new D.CMD_GR_PoolData_Distrubute { uDeskId = 3, uUserId = 1001, uCardType = 7, uPoolMoney = 1000 });
            Deal();
            // Both pool records go in one body on sub 3. The record for desk 7 is skipped, and
            // only mine reaches the win pool, which Single checks.
            GameTable.Receive(GameManager.Instance, 3, other.Concat(mine).ToArray());
            Settle();

            GameUIWinPool win = GameManager.Instance.GetComponentsInChildren<GameUIWinPool>().Single();
            Transform row = win.GetComponentsInChildren<UIPrizeItem>().Single().transform;
            Assert.Equal("Me", row.Find("Label_Name").GetComponent<UILabel>().text);
            Assert.Equal("1000", row.Find("Label_Score").GetComponent<UILabel>().text);
            // The row's first card is 1_1, my first card from the account Settle sends after the
            // pool data.
            Assert.Equal("1_1", row.Find("CardItems/IconCard0").GetComponent<UISprite>().spriteName);
        }

        [Fact]
        public void TheFollowTheRaiseTheLookAndTheCompareGoOutFromTheirButtons()
        {
            using (ServerLog server = new ServerLog())
            {
                GameUIManager ui = Enter();
                // WaitFor with a string reports whether that text shows in the log; this first
                // wait makes sure main 1 sub 1 was seen before any click.
                Assert.True(server.WaitFor("received main 1 sub 1 "));
                Deal();
                // The notice gives station 0, mine, the turn with the current note at 10, so the
                // betting buttons respond to clicks.
                GameTable.Receive(GameManager.Instance, 1003, new D.CMD_GM_NoteNotice { bDeskStation = 0, iCurNoteMoney = 10, uCurGameCircles = 1 });
                foreach (string button in new[] { "Btn_Group/BtnGenZhu", "Btn_Group/BtnMenPaiJiaZhu", "Btn_Group/JiaZhu_Box/BtnCM1", "Playeritems/0/CardItems/BtnKanPai", "Btn_Group/BtnBiPai" })
                {
                    UICamera.Click(ui.transform.Find(button).gameObject);
                }
                // The compare only goes out when a target seat's CompareCardBtn is clicked, and it
                // carries cbNoteIndex 1, the target's slot.
                UICamera.Click(ui.plays[1].CompareCardBtn);

                string compare = GameTable.Hex(new D.CMD_GM_NoteResult { cbOperateKind = (byte)D.gametype.ENUM_OP_COMPARE, cbNoteIndex = 1 });
                Assert.True(server.WaitFor("sub 1004 body " + compare));
                string[] sent = { GameTable.Hex(new D.CMD_GM_NoteResult()), GameTable.Hex(new D.CMD_GM_NoteResult { cbNoteIndex = 2 }), GameTable.Hex(new D.CMD_GM_NoteResult { cbOperateKind = (byte)D.gametype.ENUM_OP_LOOKCARD }) };
                Assert.All(sent, body => Assert.Contains("sub 1004 body " + body, server.Text));
                // Six clicks yield exactly four 1004 bodies: the follow, the raise with index 2,
                // the look and the compare.
                Assert.Equal(4, server.Count("sub 1004 "));
            }
        }

        [Fact]
        public void AStationOfOnlyItsBasePartIsReadWithoutAnError()
        {
            // Console.Error is swapped for a StringWriter and restored in finally, so any parse
            // error printed while Enter reads the station can be searched.
            TextWriter error = System.Console.Error;
            StringWriter log = new StringWriter();
            System.Console.SetError(log);
            try
            {
                Enter();
            }
            finally
            {
                System.Console.SetError(error);
            }
            // Enter sends only CMD_GM_Station_Base. No DataParse output and a tick of 15000 show
            // that the base part alone is read.
            Assert.DoesNotContain("DataParse", log.ToString());
            Assert.Equal(15000, GameManager.Instance.iThinkOperateTick);
        }

        [Fact]
        public void ATouchOnARaiseButtonWhoseColliderIsOffSendsNothing()
        {
            using (ServerLog server = new ServerLog())
            {
                Enter();
                Assert.True(server.WaitFor("received main 1 sub 1 "));
                Deal();
                GameTable.Receive(GameManager.Instance, 1004, new D.CMD_GM_NoteResult { cbDeskStation = 1, cbNoteIndex = 2, cbNoteMoney = 50 });
                // The current note is 50 after Bob's raise. Program.Touch goes through colliders
                // as a real touch does, and the send expected is the one with cbNoteIndex 3.
                GameTable.Receive(GameManager.Instance, 1003, new D.CMD_GM_NoteNotice { bDeskStation = 0, iCurNoteMoney = 50, uCurGameCircles = 1 });
                foreach (string button in new[] { "BtnMenPaiJiaZhu", "JiaZhu_Box/BtnCM1", "JiaZhu_Box/BtnCM2" })
                {
                    Start.Program.Touch("click", "gamegroup(Clone)/Btn_Group/" + button);
                }

                Assert.Equal(GameTable.Hex(new D.CMD_GM_NoteResult { cbNoteIndex = 3 }), server.WaitFor(2000180, 1004));
            }
        }

        [Fact]
        public void ACompareOnAPanelNeverActiveBeforeShowsItsLoser()
        {
            GameUIManager ui = Enter();
            Deal();
            // the compare panel as a prefab holds it: inactive until its first compare
            GameObject panel = ui.transform.Find("BiPai_Group").gameObject;
            // DestroyImmediate removes the scene's Bipai at once. The Bipai added to the now
            // inactive panel is then the only one, and it has never run while active, as on a
            // first compare.
            Object.DestroyImmediate(panel.GetComponent<Bipai>());
            panel.SetActive(false);
            ui.BiPaiGroup = panel.AddComponent<Bipai>();

            GameTable.Receive(GameManager.Instance, D.GM_SUB_COMPARECARD, new D.CMD_GM_CompareCard { cbDeskStation = new byte[] { 0, 1 }, cbWiner = 0 });
            // The 200 frames let the whole compare play out before the loser's sprite and the
            // panel state are read.
            Engine.Step(200);

            Assert.Equal("ico_game_lose", ui.plays[1].State_Target.spriteName);
            Assert.False(panel.activeSelf);
        }

        [Fact]
        public void BodiesTooShortForTheirStructsAreDropped()
        {
            GameUIManager ui = Enter();
            // One-byte bodies for the deal and sub 1005 are shorter than their structs. No banker
            // mark, look flag or dealt card may appear even after 60 frames.
            GameTable.Receive(GameManager.Instance, 1002, new byte[] { 1 });
            GameTable.Receive(GameManager.Instance, 1005, new byte[] { 1 });
            Engine.Step(60);
            Assert.False(ui.plays[1].zhuangjiaobj.activeSelf);
            Assert.False(ui.plays[1].IsLook);
            Assert.False(ui.plays[0].HandCard[0].gameObject.activeSelf);
        }
    }
}
