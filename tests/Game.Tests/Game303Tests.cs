/*
 * Tests game 303, a betting table of animal areas. It works through GameManager messages, clicks
 * on the GameUIManager view, the view's static helpers and, for the record panel, a local HTTP
 * listener that answers the game's web service call. Station puts a seat in the wait state with
 * six chips and the twelve base points from Points. StartNote switches to betting with one earlier
 * record, and Bet sends a seat's bet notice.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using _303;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class Game303Tests
    {
        /// <summary>
        /// These are the base points, one per area; area 8's 12 shows as x12.
        /// </summary>
        static readonly byte[] Points = { 2, 24, 12, 2, 6, 8, 8, 12, 12, 8, 8, 6 };

        static Transform Root
        {
            get { return GameUIManager.Instance.transform; }
        }

        static string Text(string path)
        {
            return Root.Find(path).GetComponent<UILabel>().text;
        }

        static void Station(int seat)
        {
            CMD_GM_Station_Wait wait = new CMD_GM_Station_Wait();
            wait.iCanSelectNotes = new[] { 100, 500, 1000, 5000, 10000, 50000 };
            wait.iNotePoint = Points;
            wait.bStation = (uint)GameState.STATE_WAIT;
            wait.bDeskStation = (byte)seat;
            GameTable.Receive(GameManager.Instance, 1001, wait);
        }

        static void StartNote()
        {
            CMD_GM_StateUpdate_Note note = new CMD_GM_StateUpdate_Note();
            note.iState = (uint)GameState.STATE_NOTE;
            note.Tick = 15000;
            note.BasePoint = Points;
            note.RecordData = new byte[18];
            note.RecordData[0] = (byte)KindAnimal.Yan;
            // With the write position at 1, slot 0's Yan is read as the only earlier result.
            note.mCurRecord = 1;
            note.mHandselData = new long[20];
            GameTable.Receive(GameManager.Instance, 1002, note);
        }

        static void Bet(int seat, int area, int money)
        {
            CMD_GM_NoteData note = new CMD_GM_NoteData();
            note.nDeskStation = seat;
            note.AreaIndex = area;
            note.NoteMoney = money;
            GameTable.Receive(GameManager.Instance, 1003, note);
        }

        [Fact]
        public void ABetIsSentOnlyWhileBettingAndTheRoundShowsOnTheTable()
        {
            using (ServerLog server = new ServerLog("303"))
            {
                CommonBase.MyUserInfo.iMoney = 100000;
                Station(2);
                UICamera.Click(Root.Find("Chip_Team/Chip_2").gameObject);
                // This click comes in the wait state and must send nothing; only the click after
                // StartNote reaches the server, as the count of one shows.
                UICamera.Click(Root.Find("Area_Team/Area_8").gameObject);
                StartNote();
                UICamera.Click(Root.Find("Area_Team/Area_8").gameObject);

                // seat 2, area 8, chip 2, 1000
                Assert.True(server.WaitFor("sub 1003 body 020000000800000002000000E8030000"));
                Assert.Equal(1, server.Count("sub 1003"));

                Bet(2, 8, 1000);
                Bet(5, 0, 5000);
                // Area 8 gets the own 1000 and seat 5's 500, 1500 in all, and area 0 gets seat 5's
                // 5000.
                Bet(5, 8, 500);
                CMD_GM_StateUpdate_OpenPrize open = new CMD_GM_StateUpdate_OpenPrize();
                open.iState = (uint)GameState.STATE_OPENPRIZE;
                open.Tick = 10000;
                open.PrizeIndex = new[] { (int)KindAnimal.Lion, 0 };
                open.WinLoseMoney = 11000;
                GameTable.Receive(GameManager.Instance, 1002, open);
                CMD_GM_StateUpdate_Settlement settlement = new CMD_GM_StateUpdate_Settlement();
                settlement.iState = (uint)GameState.STATE_ACCONT;
                GameTable.Receive(GameManager.Instance, 1002, settlement);

                Assert.Equal("1500", Text("Area_Team/Area_8/Label_All"));
                Assert.Equal("1000", Text("Area_Team/Area_8/Label_Self"));
                Assert.Equal("5000", Text("Area_Team/Area_0/Label_All"));
                Assert.Equal("x12", Text("Area_Team/Area_8/Label_Point"));
                // 99000 is the starting 100000 less the own 1000. The WinLoseMoney of 11000 shows
                // on the result panel as +11000.
                Assert.Equal("99000", Text("Player/Label_Money"));
                Assert.Equal("Lion", Root.Find("Jiesuan/Icon").GetComponent<UISprite>().spriteName);
                Assert.Equal("+11000", Text("Jiesuan/LbScoreWin"));
                // The opened Lion goes in front of the Yan from StartNote's record.
                Assert.Equal("LD_Lion", Root.Find("Record/UIGird_1/iterm0/UISprite_Icon").GetComponent<UISprite>().spriteName);
                Assert.Equal("LD_Yan", Root.Find("Record/UIGird_1/iterm1/UISprite_Icon").GetComponent<UISprite>().spriteName);
            }
        }

        [Fact]
        public void AContinuedBetAddsAndACancelTakesBackTheSeatsNotesAndMoney()
        {
            GameTable.Enter("303");
            CommonBase.MyUserInfo.iMoney = 10000;
            Station(3);
            CMD_GM_ContinuePreNote pre = new CMD_GM_ContinuePreNote();
            pre.nDeskStation = 3;
            pre.AreaNoteMoney = new long[12];
            pre.AreaNoteMoney[1] = 300;
            pre.AreaNoteMoney[8] = 200;
            // The continued bet puts 300 on area 1 and 200 on area 8, taking 500. The cancel on
            // area 8 returns 200, leaving the money at 9700 and area 8 at 0.
            GameTable.Receive(GameManager.Instance, 1005, pre);
            CMD_GM_CancelCurrentNote cancel = new CMD_GM_CancelCurrentNote();
            cancel.nDeskStation = 3;
            cancel.NoteMoney = new long[12];
            cancel.NoteMoney[8] = 200;
            GameTable.Receive(GameManager.Instance, 1006, cancel);

            Assert.Equal("300", Text("Area_Team/Area_1/Label_Self"));
            Assert.Equal("0", Text("Area_Team/Area_8/Label_All"));
            Assert.Equal("9700", Text("Player/Label_Money"));
        }

        [Theory]
        [InlineData(KindAnimal.Kongque, new[] { 6, 0 })]
        [InlineData(KindAnimal.Monkey, new[] { 10, 3 })]
        [InlineData(KindAnimal.YS, new[] { 2 })]
        [InlineData(KindAnimal.FeiQin, new int[0])]
        public void AnAnimalWinsItsAreaAndItsKind(KindAnimal prize, int[] areas)
        {
            // Kongque wins areas 6 and 0, Monkey wins 10 and 3, YS wins only 2, and FeiQin wins no
            // area.
            Assert.Equal(areas, GameUIManager.WinAreas((int)prize));
        }

        [Fact]
        public void TheRecordRingStartsAtItsWritePositionAndSkipsEmptySlots()
        {
            byte[] record = new byte[18];
            record[16] = 4;
            record[17] = 5;
            record[0] = 8;
            record[1] = 1;

            // Reading starts at write position 2 and wraps round. Slots 2 to 15 are zero and
            // skipped, 16 and 17 give 4 and 5, and then 0 and 1 give 8 and 1.
            Assert.Equal(new byte[] { 4, 5, 8, 1 }, GameUIManager.RecordList(record, 2));
        }

        [Fact]
        public void TheRecordPanelFetchesTheRoundsFromTheWebService()
        {
            HttpListener web = new HttpListener();
            // Binding to port 0 lets the system pick a free port. The listener is stopped at once
            // so HttpListener can take that port number.
            System.Net.Sockets.TcpListener free = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            web.Prefixes.Add("http://127.0.0.1:" + port + "/");
            web.Start();
            string query = null;
            // The continuation runs only when a request completed, so stopping the listener with
            // no request pending never reaches task.Result.
            web.GetContextAsync().ContinueWith(task =>
            {
                HttpListenerContext context = task.Result;
                query = context.Request.Url.PathAndQuery;
                // Description is itself a JSON string inside the JSON reply, so its quotes are
                // escaped twice.
                byte[] reply = Encoding.UTF8.GetBytes("{\"code\":0,\"data\":[{\"RoomName\":\"Room A\",\"Description\":" +
                    "\"{\\\"Prize\\\":\\\"Lion\\\",\\\"Note\\\":1000,\\\"Win\\\":12000,\\\"Real\\\":11000,\\\"Money\\\":111000}\"}]}");
                context.Response.OutputStream.Write(reply, 0, reply.Length);
                context.Response.Close();
            }, System.Threading.Tasks.TaskContinuationOptions.OnlyOnRanToCompletion);
            // This points the game's web service calls at the listener. The finally block clears
            // the variable and stops the listener so later tests inherit neither.
            Environment.SetEnvironmentVariable("GAME_SERVICE_HOST", "http://127.0.0.1:" + port);
            try
            {
                GameTable.Enter("303");
                UICamera.Click(Root.Find("Btn_Record").gameObject);
                // The loop runs up to 300 rounds of one engine step and a 10 ms sleep, ending once
                // a row label reads Room A. The request itself is served on another thread.
                for (int i = 0; i < 300 && !Root.Find("GameRecord/UI_Group/Record_ScrollView/Grid").GetComponentsInChildren<UILabel>().Any(l => l.text == "Room A"); i++)
                {
                    Engine.Step(1);
                    Thread.Sleep(10);
                }
            }
            finally
            {
                Environment.SetEnvironmentVariable("GAME_SERVICE_HOST", null);
                web.Stop();
            }

            // query is set before the reply is written, so it is in place by the time the row
            // appears.
            Assert.StartsWith("/GameService/User/GameRecordLogs.ws?agentId=0&gameId=303&userId=", query);
            Assert.Contains("&sign=", query);
            Transform row = Root.Find("GameRecord/UI_Group/Record_ScrollView/Grid").GetChild(0);
            Assert.Equal("Room A", row.Find("Label_GameName").GetComponent<UILabel>().text);
            Assert.Equal("Lion", row.Find("Label_GameIcon").GetComponent<UILabel>().text);
            // The row shows 11000, the reply's Real, not its Win of 12000.
            Assert.Equal("11000", row.Find("Label_Win").GetComponent<UILabel>().text);
        }
    }
}
