using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Common;
using Common_Game;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class CommonTests
    {
        enum Key : ulong
        {
            Refresh = 1,
            Close = 2,
        }

        [Fact]
        public void FindChildByNameFollowsThePathAndGivesNullForAMissingChild()
        {
            GameObject root = new GameObject("root");
            GameObject group = new GameObject("Group");
            group.transform.parent = root.transform;
            UILabel label = new GameObject("Label").AddComponent<UILabel>();
            label.transform.parent = group.transform;

            // The path is followed down from root's children: first Group, then Label.
            Assert.Same(label, UICommonHelp.FindChildByName<UILabel>(root, "Group/Label"));
            Assert.Same(label.transform, UICommonHelp.FindChildByName(root, "Group/Label"));
            Assert.Null(UICommonHelp.FindChildByName<UILabel>(root, "Group/Other", false));
            // Label sits under Group rather than directly under root, and a bare name gives null
            // here.
            Assert.Null(UICommonHelp.FindChildByName(root, "Label"));
        }

        [Fact]
        public void EventsReachTheirHandlersWithTheirParamsUntilUnregistered()
        {
            List<object> got = new List<object>();
            Action<EventParams> once = null;
            // once removes itself while its own event is being dispatched. It must run on the
            // first Excute only and must not stop the handlers after it.
            once = p =>
            {
                got.Add("once " + p[0]);
                EventManager.Instance.UnRegist(Key.Refresh, once);
            };
            Action<EventParams> each = p => got.Add(p.Args.Length);
            Action close = () => got.Add("close");
            EventManager.Instance.Regist(Key.Refresh, once);
            // The same handler registered twice with true is still called only once per Excute, as
            // the single 2 in the expected list shows.
            EventManager.Instance.Regist(Key.Refresh, each, true);
            EventManager.Instance.Regist(Key.Refresh, each, true);
            EventManager.Instance.Regist(Key.Close, close);

            EventManager.Instance.Excute(Key.Refresh, new EventParams("a", 2));
            EventManager.Instance.Excute(Key.Refresh, new EventParams("b"));
            EventManager.Instance.Excute(Key.Close);
            EventManager.Instance.UnRegist(Key.Refresh, each);
            EventManager.Instance.UnRegist(Key.Close, close);
            EventManager.Instance.Excute(Key.Refresh, new EventParams("c"));
            EventManager.Instance.Excute(Key.Close);

            // First Excute: once adds "once a" and each counts 2 args. Second: once is gone and
            // each counts 1. Then close runs. After the UnRegist calls, the last two Excute calls
            // add nothing.
            Assert.Equal(new object[] { "once a", 2, 1, "close" }, got);
        }

        /// <summary>
        /// The shown text is value × rate / 10000, cut rather than rounded. 12399 × 1 / 10000 =
        /// 1.2399 gives "1" without decimals, not "1.24". -1.2399 is cut toward zero to "-1.23".
        /// 0.5 drops its trailing zero. With rate 100, 12345 gives 123.45.
        /// </summary>
        [Theory]
        [InlineData(12345, 1, true, "1.23")]
        [InlineData(12399, 1, false, "1")]
        [InlineData(-12399, 1, true, "-1.23")]
        [InlineData(5000, 1, true, "0.5")]
        [InlineData(12345, 100, false, "123")]
        [InlineData(12345, 100, true, "123.45")]
        public void ParseDataToUiConvertsAndCutsTheDigits(double value, int rate, bool isDecimal, string shown)
        {
            Assert.Equal(shown, CommonManager.ParseDataToUi(value, rate, isDecimal));
        }

        /// <summary>
        /// Unlike ParseDataToUi, two decimals always show here: 870000 / 10000 = 87 gives "87.00",
        /// and 87.2399 is cut to "87.23".
        /// </summary>
        [Theory]
        [InlineData(908700, "90.87")]
        [InlineData(872399, "87.23")]
        [InlineData(870000, "87.00")]
        [InlineData(0, "0.00")]
        public void ParseDataAddDotAlwaysShowsTwoDecimals(double value, string shown)
        {
            Assert.Equal(shown, CommonManager.ParseDataAddDot(value, 1));
        }

        [Fact]
        public void DesRoundTripsAndTheEmptyKeyLeavesTheText()
        {
            // The round trip uses the web service's content key. The NotEqual check only proves
            // that the text changed.
            string secret = DES.DESEncrypt("{\"code\":0}", WebService.ConstDefine.CONTENT_DES_KEY);

            Assert.NotEqual("{\"code\":0}", secret);
            Assert.Equal("{\"code\":0}", DES.DESDecrypt(secret, WebService.ConstDefine.CONTENT_DES_KEY));
            // The LuaInter pair is expected to give the text back as it was.
            Assert.Equal("{\"code\":0}", LuaInter.DESEncrypt("{\"code\":0}"));
            Assert.Equal("{\"code\":0}", LuaInter.DESDecrypt("{\"code\":0}"));
        }

        [Fact]
        public void AnAudioEventLoadsItsClipAndPlaysIt()
        {
            // Boots the game on a new temporary folder, then the first Step runs a frame before
            // the audio manager is made.
            Start.Program.Boot(Directory.CreateTempSubdirectory("game").FullName, null);
            Engine.Step(1);
            AudioGameManager audio = new GameObject("AudioManager").AddComponent<AudioGameManager>();
            audio.InitUi();

            EventManager.Instance.Excute(AUDIOMANAGER.PLAYSOURCE, new EventParams("foolrun", true));
            // Two frames let the event load the clip and start it. Single fails if no source, or
            // more than one, is playing.
            Engine.Step(2);

            AudioSource playing = audio.GetComponentsInChildren<AudioSource>().Single(s => s.isPlaying);
            Assert.Equal("foolrun", playing.clip.name);
        }

        [Fact]
        public void TheRecordPanelListsTheRecordsThatTheWebServiceSends()
        {
            string answers = Directory.CreateTempSubdirectory("service").FullName;
            Directory.CreateDirectory(Path.Combine(answers, "GameService/User"));
            // The answer sits where ServiceServer looks for the record list's path, with .json
            // added. Description is itself JSON held in a string, hence the double escaping.
            File.WriteAllText(Path.Combine(answers, "GameService/User/GameRecordLogs.ws.json"),
                "{\"code\":0,\"msg\":\"\",\"data\":[{\"ID\":7,\"RoomName\":\"Room A\",\"AllBet\":500,\"Description\":" +
                "\"{\\\"Note\\\":500,\\\"Win\\\":900,\\\"Real\\\":400,\\\"Money\\\":10400,\\\"Time\\\":\\\"12:00\\\"}\"}]}");
            // Start gives the free port it listens on and closes the listener after 30 s. The
            // variable is cleared in finally so no later test sees this address.
            Environment.SetEnvironmentVariable("GAME_SERVICE_HOST", "http://127.0.0.1:" + ServiceServer.Start(answers, 30));
            try
            {
                GameTable.Enter("401");
                _401.GameUIRecord record = _401.GameManager.Instance.transform.Find("GameRecord").GetComponent<_401.GameUIRecord>();
                Transform grid = record.transform.Find("UI_Group/Record_ScrollView/Grid");
                record.Show();
                // The server answers on its own thread in real time, so frames alternate with 20
                // ms sleeps for up to 250 rounds (about 5 s), stopping once the grid has a row. If
                // no row comes, GetChild(0) throws and the test fails.
                for (int i = 0; i < 250 && grid.childCount == 0; i++)
                {
                    Engine.Step(1);
                    Thread.Sleep(20);
                }

                Transform row = grid.GetChild(0);
                Assert.Equal("Room A", row.Find("Label_GameName").GetComponent<UILabel>().text);
                Assert.Equal("下注", row.Find("Label_State").GetComponent<UILabel>().text);
                // Label_Win shows Real (400) rather than Win (900), and Label_Coin shows Money.
                // Both values come from inside Description.
                Assert.Equal("400", row.Find("Label_Win").GetComponent<UILabel>().text);
                Assert.Equal("10400", row.Find("Label_Coin").GetComponent<UILabel>().text);
            }
            finally
            {
                Environment.SetEnvironmentVariable("GAME_SERVICE_HOST", null);
            }
        }
    }
}
