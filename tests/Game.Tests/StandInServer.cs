using System;
using System.IO;
using System.Threading;
using UnityEngine;

namespace Game.Tests
{
    /// <summary>
    /// The server stand-in with no messages, for a test that checks what a game sends: made before
    /// GameTable.Enter, so the game connects to it; its log is read from the console.
    /// </summary>
    public sealed class StandInServer : IDisposable
    {
        readonly StringWriter log = new StringWriter();
        readonly TextWriter console = Console.Out;

        public StandInServer()
        {
            Console.SetOut(TextWriter.Synchronized(log));
            LuaFramework.NetworkManager.ServerHost = "127.0.0.1";
            LuaFramework.NetworkManager.ServerPort = GameServer.Start(0, Path.GetTempFileName(), 10);
        }

        /// <summary>
        /// Runs frames until the log holds the text, for a second at most.
        /// </summary>
        public bool Saw(string text)
        {
            for (int i = 0; i < 100 && !log.ToString().Contains(text); i++)
            {
                Engine.Step(1);
                Thread.Sleep(10);
            }
            return log.ToString().Contains(text);
        }

        public void Dispose()
        {
            Console.SetOut(console);
            LuaFramework.NetworkManager.ServerHost = null;
            LuaFramework.NetworkManager.ServerPort = 0;
        }
    }
}
