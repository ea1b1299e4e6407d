using System;
using System.IO;
using System.Threading;
using UnityEngine;

namespace Game.Tests
{
    /// <summary>
    /// Points the client at the server stand-in (with no messages to send) and keeps what it logs,
    /// so that a test can see what the game sent.
    /// </summary>
    public sealed class ServerLog : IDisposable
    {
        readonly StringWriter log = new StringWriter();
        readonly TextWriter console = Console.Out;

        public ServerLog()
        {
            string file = Path.GetTempFileName();
            Console.SetOut(TextWriter.Synchronized(log));
            LuaFramework.NetworkManager.ServerHost = "127.0.0.1";
            LuaFramework.NetworkManager.ServerPort = GameServer.Start(0, file, 10);
        }

        /// <summary>
        /// Runs frames (in real time, for the socket) until the server has received main/sub.
        /// </summary>
        public bool WaitFor(uint main, uint sub)
        {
            for (int i = 0; i < 200 && !log.ToString().Contains("received main " + main + " sub " + sub + " "); i++)
            {
                Engine.Step(1);
                Thread.Sleep(10);
            }
            return log.ToString().Contains("received main " + main + " sub " + sub + " ");
        }

        public void Dispose()
        {
            Console.SetOut(console);
            LuaFramework.NetworkManager.ServerHost = null;
            LuaFramework.NetworkManager.ServerPort = 0;
        }
    }
}
