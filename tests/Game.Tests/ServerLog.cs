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
        /// Runs frames (in real time, for the socket) until the server has received main/sub, and
        /// gives that message's body in hex (null when it did not come).
        /// </summary>
        public string WaitFor(uint main, uint sub)
        {
            string received = "received main " + main + " sub " + sub + " body ";
            for (int i = 0; i < 200 && !log.ToString().Contains(received); i++)
            {
                Engine.Step(1);
                Thread.Sleep(10);
            }
            string text = log.ToString();
            int at = text.IndexOf(received);
            return at < 0 ? null : text.Substring(at + received.Length).Split('\n')[0].Trim();
        }

        public void Dispose()
        {
            Console.SetOut(console);
            LuaFramework.NetworkManager.ServerHost = null;
            LuaFramework.NetworkManager.ServerPort = 0;
        }
    }
}
