using System;
using System.IO;
using System.Threading;
using UnityEngine;

namespace Game.Tests
{
    /// <summary>
    /// Enters a game as GameTable does, connected to the server stand-in, and reads what the
    /// stand-in logs of the frames that the client sends.
    /// </summary>
    public sealed class ServerTable : IDisposable
    {
        readonly StringWriter log = new StringWriter();
        readonly TextWriter console = Console.Out;

        public ServerTable(string game)
        {
            string file = Path.GetTempFileName();
            Console.SetOut(log);
            LuaFramework.NetworkManager.ServerHost = "127.0.0.1";
            LuaFramework.NetworkManager.ServerPort = GameServer.Start(0, file, 30);
            GameTable.Enter(game);
            Until(() => Log.Contains("sent 0 messages"));
        }

        public string Log
        {
            get
            {
                lock (Console.Out)
                {
                    return log.ToString();
                }
            }
        }

        /// <summary>
        /// True when the stand-in has logged a frame of the game's main id with this sub id.
        /// </summary>
        public bool Received(int sub, int frames = 200)
        {
            return Until(() => Log.Contains("received main " + GameTable.GameMain + " sub " + sub + " "), frames);
        }

        public bool Until(Func<bool> done, int frames = 200)
        {
            for (int i = 0; i < frames && !done(); i++)
            {
                Engine.Step(1);
                Thread.Sleep(5);
            }
            return done();
        }

        public void Dispose()
        {
            LuaFramework.NetworkManager.ServerHost = null;
            Engine.Reset();
            Console.SetOut(console);
        }
    }
}
