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
    }
}
