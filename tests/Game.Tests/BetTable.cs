using System;
using System.IO;
using System.Threading;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// For the betting games: blank message structs, the widgets below a game's root, and a game
    /// entered with the server stand-in, whose log shows what the client sends.
    /// </summary>
    public sealed class BetTable : IDisposable
    {
        readonly StringWriter log = new StringWriter();
        readonly TextWriter console = Console.Out;

        /// <summary>
        /// A struct of zeros with its arrays at their wire length.
        /// </summary>
        public static T Blank<T>() where T : struct
        {
            return DataParse.BytesToStruct<T>(new byte[DataParse.GetStructLength<T>()]);
        }

        public static T Find<T>(Component root, string path) where T : Component
        {
            Transform child = root.transform.Find(path);
            Assert.NotNull(child);
            return child.GetComponent<T>();
        }

        public static string Text(Component root, string path)
        {
            return Find<UILabel>(root, path).text;
        }

        public static bool Shown(Component root, string path)
        {
            return root.transform.Find(path).gameObject.activeInHierarchy;
        }

        /// <summary>
        /// Enters the game connected to the server stand-in (which sends nothing).
        /// </summary>
        public BetTable(string game)
        {
            Console.SetOut(TextWriter.Synchronized(log));
            LuaFramework.NetworkManager.ServerHost = "127.0.0.1";
            LuaFramework.NetworkManager.ServerPort = GameServer.Start(0, Path.GetTempFileName(), 30);
            GameTable.Enter(game);
            if (!Sent("main 1 sub 1 "))
            {
                Dispose();
                Assert.Fail("no connection: " + Log);
            }
        }

        /// <summary>
        /// Runs frames until the stand-in logs the frame (at most two seconds).
        /// </summary>
        public bool Sent(string frame)
        {
            for (int i = 0; i < 100 && !log.ToString().Contains("received " + frame); i++)
            {
                Engine.Step(1);
                Thread.Sleep(20);
            }
            return log.ToString().Contains("received " + frame);
        }

        public string Log
        {
            get { return log.ToString(); }
        }

        public void Dispose()
        {
            Console.SetOut(console);
            LuaFramework.NetworkManager.ServerHost = null;
            LuaFramework.NetworkManager.ServerPort = 0;
        }
    }
}
