using System;
using System.IO;
using Xunit;

namespace Game.Tests
{
    public class StartTests
    {
        [Fact]
        public void MainStartsTheManagersAndRunsTheLuaEntryScript()
        {
            string data = Directory.CreateTempSubdirectory("game").FullName;
            Directory.CreateDirectory(Path.Combine(data, "lua"));
            // Backslashes become forward slashes so a Windows path stays a valid Lua string; the
            // file written shows Main ran and the wrapped struct kept its value.
            File.WriteAllText(Path.Combine(data, "lua", "Main.lua"),
                "function Main()\n" +
                "  local u = SUserBaseInfo.New()\n" +
                "  u.uiUserID = 42\n" +
                "  local f = io.open('" + data.Replace('\\', '/') + "/result.txt', 'w')\n" +
                "  f:write('user ' .. u.uiUserID)\n" +
                "  f:close()\n" +
                "end\n");
            StringWriter log = new StringWriter();
            TextWriter console = Console.Out;
            Console.SetOut(log);
            try
            {
                // --seconds 0.2 bounds the run; the log writer gets the started lines and the
                // scene dump.
                Start.Program.Run(new[] { "--data", data, "--seconds", "0.2" }, log);
            }
            finally
            {
                Console.SetOut(console);
            }

            string text = log.ToString();
            foreach (string manager in new[] { "LuaScriptMgr", "SoundManager", "ThreadManager", "NetworkManager", "ResourceManager", "GameResourceManager", "GameManager" })
            {
                Assert.Contains("started " + manager, text);
            }
            Assert.Equal("user 42", File.ReadAllText(Path.Combine(data, "result.txt")));
            Assert.Contains("== scene ==", text);
        }

        [Fact]
        public void ThePlayersSitAndTheInputsBetReachesTheServer()
        {
            string dir = Directory.CreateTempSubdirectory("try").FullName;
            // Message lines are main, sub and body hex, as ServerLog takes them; player lines give
            // id, station, money and name, and the input line clicks a button path 1.5 s in.
            File.WriteAllText(Path.Combine(dir, "m.txt"), "2000180 1001 010000050a050840e2010000000000\n" +
                "2000180 1007 030000006400000000000000c800000000000000f401000000000000e803000000000000\n");
            File.WriteAllText(Path.Combine(dir, "p.txt"), "1001 0 500000 Me\n1002 3 300000 Alice\n");
            File.WriteAllText(Path.Combine(dir, "i.txt"), "1.5 click gamegroup(Clone)/Btn_Group/Note_Box/BtnNote1\n");
            StringWriter log = new StringWriter();
            TextWriter console = Console.Out;
            string host = LuaFramework.NetworkManager.ServerHost;
            int port = LuaFramework.NetworkManager.ServerPort;
            Console.SetOut(TextWriter.Synchronized(log));
            try
            {
                Start.Program.Run(new[] { "--data", dir, "--seconds", "2.5", "--messages", Path.Combine(dir, "m.txt"), "--game", "102",
                    "--players", Path.Combine(dir, "p.txt"), "--input", Path.Combine(dir, "i.txt") }, Console.Out);
            }
            finally
            {
                // The start's settings stay in the statics: later tests must not reach its server or its touch.
                Console.SetOut(console);
                LuaFramework.NetworkManager.ServerHost = host;
                LuaFramework.NetworkManager.ServerPort = port;
                CommonBase.MyUserInfo = new SUserBaseInfo();
                UICamera.lastEventPosition = UnityEngine.Vector2.zero;
            }

            string text = log.ToString();
            Assert.Contains("received main 2000180 sub 1008 body 00000000C80000000000000001000000", text);
            Assert.Contains("LbName [label \"Alice\"]", text);
        }

        [Fact]
        public void ABadMessageLineEndsTheStartWithCodeTwo()
        {
            string file = Path.GetTempFileName();
            // A line with only a main id has no sub or body, so Run reports it and returns 2.
            File.WriteAllText(file, "2000180\n");
            StringWriter output = new StringWriter();

            Assert.Equal(2, Start.Program.Run(new[] { "--messages", file }, output));
            Assert.Contains("\"2000180\" is not \"main sub body-hex\"", output.ToString());
        }
    }
}
