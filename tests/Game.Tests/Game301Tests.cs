/*
 * Tests game 301, a car betting table, by feeding GameManager server messages and clicking the
 * GameUIManager view. Station puts the table in the note state for desk 2, with six chips and one
 * earlier result. Bet sends the 1003 notice of a seat's bet with an area, an amount and a state.
 * Open builds an open-prize switch whose PrizeCounts record how often each car index was passed.
 * Text and Sprite read a label or sprite found by path under the UI root.
 */
using _301;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class Game301Tests
    {
        static Transform Root
        {
            get { return GameUIManager.Instance.transform; }
        }

        static string Text(string path)
        {
            return Root.Find(path).GetComponent<UILabel>().text;
        }

        static string Sprite(string path)
        {
            return Root.Find(path).GetComponent<UISprite>().spriteName;
        }

        static void Station()
        {
            CMD_GM_Station_Note note = new CMD_GM_Station_Note();
            note.bStation = (byte)GAME_STATE.ENUM_GAMESTATE_NOTE;
            note.bDeskStation = 2;
            note.SelfAreaNotes = new long[15];
            note.Chip = new[] { 100, 500, 1000, 5000, 10000, 50000 };
            note.Base = new byte[15];
            note.ResultList = new byte[20];
            // This gives the record row one earlier result, which the first test later finds in
            // Record_1.
            note.ResultList[0] = 9;
            note.ResultCount = 1;
            GameTable.Receive(GameManager.Instance, 1001, note);
        }

        static void Bet(int seat, int area, int money, int state)
        {
            CMD_GM_CurNoteData note = new CMD_GM_CurNoteData();
            note.nDeskStation = seat;
            note.AreaIndex = area;
            note.NoteMoney = money;
            note.State = state;
            GameTable.Receive(GameManager.Instance, 1003, note);
        }

        static CMD_GM_StateSwitch_Open Open(int prize, params int[] cars)
        {
            CMD_GM_StateSwitch_Open open = new CMD_GM_StateSwitch_Open();
            open.iState = (byte)GAME_STATE.ENUM_GAMESTATE_OPENPRIZE;
            open.PrizeIndex = (byte)prize;
            open.PrizeSpecial = (byte)PRIZE_SPECIAL_TYPE.ENUM_CAR_MAX;
            open.PrizeCounts = new byte[12];
            // Each listed car adds one to its count, so passing 5 twice leaves PrizeCounts[5] at
            // 2.
            foreach (int car in cars)
            {
                open.PrizeCounts[car]++;
            }
            return open;
        }

        [Fact]
        public void ABetIsSentOnlyWhileBettingAndTheRoundShowsOnTheTable()
        {
            using (ServerLog server = new ServerLog("301"))
            {
                CommonBase.MyUserInfo.iMoney = 100000;
                Station();
                CMD_GM_StateSwitch next = new CMD_GM_StateSwitch();
                next.iState = (byte)GAME_STATE.ENUM_GAMESTATE_NEXT;
                // In the next state a click on a bet area must send nothing. The single 1003
                // counted below shows that the click before the note state was dropped.
                GameTable.Receive(GameManager.Instance, 1002, next);
                UICamera.Click(Root.Find("Chip_Team/Chip_2").gameObject);
                UICamera.Click(Root.Find("Bet_Team/Bet_3").gameObject);
                CMD_GM_StateSwitch_Note note = new CMD_GM_StateSwitch_Note();
                note.iState = (byte)GAME_STATE.ENUM_GAMESTATE_NOTE;
                note.Base = new byte[15];
                // Area 3 shows this base as x40.
                note.Base[3] = 40;
                GameTable.Receive(GameManager.Instance, 1002, note);
                UICamera.Click(Root.Find("Bet_Team/Bet_3").gameObject);

                // seat 2, area 3, chip 2, 1000, state 0
                Assert.True(server.WaitFor("sub 1003 body 020000000300000002000000E803000000000000"));
                Assert.Equal(1, server.Count("sub 1003"));

                // Area 3 gets the own 1000 and seat 6's 500, 1500 in all. Seat 6's 5000 sits alone
                // on area 12.
                Bet(2, 3, 1000, 0);
                Bet(6, 12, 5000, 0);
                Bet(6, 3, 500, 0);
                CMD_GM_StateSwitch_Open open = Open(3, 3);
                open.WinLoseMoney = 39000;
                GameTable.Receive(GameManager.Instance, 1002, open);
                CMD_GM_StateSwitch settlement = new CMD_GM_StateSwitch();
                settlement.iState = (byte)GAME_STATE.ENUM_GAMESTATE_SETTLEMENT;
                GameTable.Receive(GameManager.Instance, 1002, settlement);
                Engine.Step(120);

                Assert.Equal("1500", Text("Bet_Team/Bet_3/Label_All"));
                Assert.Equal("1000", Text("Bet_Team/Bet_3/Label_Self"));
                Assert.Equal("x40", Text("Bet_Team/Bet_3/Label_Base"));
                Assert.Equal("5000", Text("Bet_Team/Bet_12/Label_All"));
                // 139000 is the 100000 set above plus the WinLoseMoney of 39000.
                Assert.Equal("139000", Text("Player/Label_Money"));
                Assert.Equal("UI_JS_Z", Sprite("Sprize/JS_Ani/2/Icon0"));
                Assert.Equal("UI_JS_BMW_R", Sprite("Sprize/JS_Ani/2/Icon1"));
                Assert.Equal("+39000", Text("Sprize/JS_Ani/LbWinScore"));
                // The round just opened takes Record_0, and the station's earlier result moves to
                // Record_1.
                Assert.Equal("UI_JS_BMW_R", Sprite("Record_Team/Record_0"));
                Assert.Equal("UI_JS_Volkswagen_R", Sprite("Record_Team/Record_1"));
            }
        }

        [Fact]
        public void ARefusedBetLeavesTheTableAndACancelTakesTheBetBack()
        {
            GameTable.Enter("301");
            CommonBase.MyUserInfo.iMoney = 10000;
            Station();
            // A bet echoed with the NOTE_ERROR_ACTIVE state adds nothing, so area 5 stays at 0.
            Bet(2, 5, 1000, (int)ASS_MSG_ERROR_TYPE.NOTE_ERROR_ACTIVE);
            Bet(2, 6, 500, 0);
            CMD_GM_CancelCurAllNote cancel = new CMD_GM_CancelCurAllNote();
            cancel.nDeskStation = 2;
            cancel.NoteMoney = new long[15];
            cancel.NoteMoney[6] = 500;
            // The cancel names the seat's 500 on area 6. Afterwards area 6 and the money read as
            // they did before the bet: 0 and 10000.
            GameTable.Receive(GameManager.Instance, 1006, cancel);

            Assert.Equal("0", Text("Bet_Team/Bet_5/Label_All"));
            Assert.Equal("0", Text("Bet_Team/Bet_6/Label_Self"));
            Assert.Equal("10000", Text("Player/Label_Money"));
        }

        [Fact]
        public void TheResultPanelsSoundPlaysOnTheGamesAudioManager()
        {
            GameTable.Enter("301");
            Station();
            GameTable.Receive(GameManager.Instance, 1002, Open(3, 3));
            CMD_GM_StateSwitch settlement = new CMD_GM_StateSwitch();
            settlement.iState = (byte)GAME_STATE.ENUM_GAMESTATE_SETTLEMENT;
            GameTable.Receive(GameManager.Instance, 1002, settlement);
            Engine.Step(2);

            // The clip is searched for among the AudioSources under the game's own AudioManager
            // node.
            Assert.Contains(Root.Find("AudioManager").GetComponentsInChildren<AudioSource>(), s => s.clip != null && s.clip.name == "CAIJIN_BG");
        }

        [Theory]
        [InlineData(3, new[] { 3 }, CAR_TYPE.ENUM_CAR_TREASURE_1, CAR_TYPE.ENUM_CAR_MAX, CAR_TYPE.ENUM_CAR_MAX)]
        [InlineData(1, new[] { 9, 1, 5, 5 }, CAR_TYPE.ENUM_CAR_BENZ_2, CAR_TYPE.ENUM_CAR_TREASURE_3, CAR_TYPE.ENUM_CAR_TREASURE_3)]
        [InlineData(7, new int[0], CAR_TYPE.ENUM_CAR_AUDI_2, CAR_TYPE.ENUM_CAR_MAX, CAR_TYPE.ENUM_CAR_MAX)]
        public void TheResultPanelTakesTheCarsInTheOrderOfTheirType(int prize, int[] cars, CAR_TYPE type1, CAR_TYPE type2, CAR_TYPE type3)
        {
            // Slots left unfilled come back as ENUM_CAR_MAX. In the second row, four cars come
            // back as only three types, two of them equal.
            SprizeResult result = GameUIManager.MakeSprize(Open(prize, cars));

            Assert.Equal(new[] { type1, type2, type3 }, new[] { result.type1, result.type2, result.type3 });
        }
    }
}
