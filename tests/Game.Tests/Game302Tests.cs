/*
 * Tests game 302's betting table by sending GameManager station, note, bet-result and settlement
 * messages and reading labels and sprites under the GameUIManager root. Station writes the station
 * body byte by byte, and NoteResult sends a seat's bet result along with the table's running
 * totals per area. The theory tests call the static helpers for prize shares and chip text
 * directly.
 */
using System.IO;
using _302;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class Game302Tests
    {
        static readonly int[] Chips = { 100, 500, 1000, 5000, 10000, 50000 };

        static Transform Root
        {
            get { return GameUIManager.Instance.transform; }
        }

        static string Text(string path)
        {
            return Root.Find(path).GetComponent<UILabel>().text;
        }

        // CMD_GM_Station_Base holds an array of records, which StructToBytes does not write.
        static byte[] Station(byte state, params RecordIterm[] records)
        {
            MemoryStream bytes = new MemoryStream();
            BinaryWriter writer = new BinaryWriter(bytes);
            // The body is laid out as the state, then the bytes 1 and 0, the ints 0 and 20, and
            // zeroed blocks of 15, 24 and 24 bytes. After that come the six chips, the record
            // count, and exactly 20 four-byte records, zero-filled past those given.
            writer.Write(new byte[] { state, 1, 0 });
            writer.Write(0);
            writer.Write(20);
            writer.Write(new byte[15 + 24 + 24]);
            foreach (int chip in Chips)
            {
                writer.Write(chip);
            }
            writer.Write((byte)records.Length);
            for (int i = 0; i < 20; i++)
            {
                RecordIterm record = i < records.Length ? records[i] : new RecordIterm();
                writer.Write(new[] { record.animaltype, record.colortype, record.bettype, record.special });
            }
            return bytes.ToArray();
        }

        static void NoteResult(int seat, long change, int area, long money, long[] total)
        {
            CMD_GM_PlayerNoteResult result = new CMD_GM_PlayerNoteResult(0);
            result.nType = 1;
            result.nDeskStation = seat;
            result.nUserChangMoney = change;
            // MyBet gets only the seat's own area; TotalBet carries the running sum of every area
            // for the whole table.
            result.MyBet[area] = money;
            result.TotalBet = total;
            GameTable.Receive(GameManager.Instance, 1003, result);
        }

        [Fact]
        public void ABetIsSentOnlyWhileBettingAndTheRoundShowsOnTheTable()
        {
            using (ServerLog server = new ServerLog("302"))
            {
                CommonBase.MyUserInfo.iDeskStation = 3;
                CommonBase.MyUserInfo.iMoney = 100000;
                // State 23 comes with one record, and clicks made before the note state must not
                // send a bet.
                GameTable.Receive(GameManager.Instance, 1001, Station(23, new RecordIterm(1, 2, 0, 0)));
                UICamera.Click(Root.Find("Chip_Team/Chip_2").gameObject);
                UICamera.Click(Root.Find("Bet_Team/Bet_0").gameObject);
                CMD_GM_State_Note note = new CMD_GM_State_Note();
                note.bStation = 20;
                note.nLeave = 20;
                note.Base = new byte[15];
                // Area 0 shows this base in LbBase as 12.
                note.Base[0] = 12;
                note.Chips = Chips;
                note.byColor = new byte[24];
                note.byAnimal = new byte[24];
                GameTable.Receive(GameManager.Instance, 1002, note);
                UICamera.Click(Root.Find("Bet_Team/Bet_0").gameObject);

                // seat 3, area 0, 1000
                Assert.True(server.WaitFor("sub 1003 body 0300000000000000E8030000"));
                Assert.Equal(1, server.Count("sub 1003"));

                long[] total = new long[15];
                total[0] = 1000;
                // The first result gets a copy because arrays are passed by reference. Without it,
                // setting total[12] next would also change the array already handed over.
                NoteResult(3, -1000, 0, 1000, (long[])total.Clone());
                total[12] = 500;
                NoteResult(4, -500, 12, 500, total);
                CMD_GM_Settlement settlement = new CMD_GM_Settlement();
                settlement.bStation = 22;
                settlement.chAnimalIndex = 0;
                settlement.chColorIndex = 0;
                settlement.chZXHIndex = 2;
                settlement.nDeskStation = 3;
                settlement.nUserMoney = 111000;
                settlement.nUserWinMoney = 11000;
                GameTable.Receive(GameManager.Instance, 1008, settlement);
                Engine.Step(1);

                Assert.Equal("12", Text("Bet_Team/Bet_0/LbBase"));
                Assert.Equal("1000", Text("Bet_Team/Bet_0/LbBet"));
                Assert.Equal("1000", Text("Bet_Team/Bet_0/LbAllBet"));
                Assert.Equal("0", Text("Bet_Team/Bet_12/LbBet"));
                Assert.Equal("500", Text("Bet_Team/Bet_12/LbAllBet"));
                // Chip 2 is 1000 and shows as 1K.
                Assert.Equal("1K", Text("Chip_Team/Chip_2/Label"));
                Assert.Equal("111000", Text("Player/Label_Money"));
                Assert.Equal("11000", Text("Player/Label_Win"));
                // Record row 01 is the newest one. It is filled from the settlement's animal,
                // colour and ZXH indexes 0, 0 and 2, and its effect is shown.
                Transform newest = Root.Find("Record/Up/Scroll View/Grid/01");
                Assert.Equal("UI_Game_JS_Lion", newest.Find("IconAnimal").GetComponent<UISprite>().spriteName);
                Assert.Equal("UI_Game_JS_RedBox", newest.Find("IconColor").GetComponent<UISprite>().spriteName);
                Assert.Equal("txt_yazhu_xian", newest.Find("IconZXH").GetComponent<UISprite>().spriteName);
                Assert.True(newest.Find("GoEffect").gameObject.activeSelf);
            }
        }

        [Theory]
        [InlineData(new[] { 2, 1, 1, 0 }, new[] { 50, 25, 25, 0 })]
        [InlineData(new[] { 1, 1, 1, 0 }, new[] { 33, 33, 33, 0 })]
        [InlineData(new[] { 0, 0, 0, 0 }, new[] { 0, 0, 0, 0 })]
        public void TheChanceOfAnAreaIsItsShareOfThePrizes(int[] counts, int[] percent)
        {
            // The rows fit count * 100 / total rounded down: 2 of 4 gives 50, and 1 of 3 gives 33,
            // so the second row sums to 99. An all-zero row gives zeros rather than dividing by
            // zero.
            Assert.Equal(percent, GameUIManager.PrizePercent(counts));
        }

        [Theory]
        [InlineData(500, "500")]
        [InlineData(2500, "2.5K")]
        [InlineData(35000, "3.5W")]
        [InlineData(10000000, "")]
        public void AChipShowsInThousandsOrTenThousands(int chip, string text)
        {
            // Thousands show with K and tens of thousands with W, one decimal kept: 2500 is 2.5K
            // and 35000 is 3.5W. 10000000 gives an empty string.
            Assert.Equal(text, FunctionManager.StringFormInt(chip));
        }
    }
}
