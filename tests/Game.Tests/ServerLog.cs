using System;
using System.IO;
using System.Threading;
using UnityEngine;

namespace Game.Tests
{
    /// <summary>
    /// Starts the server stand-in (with no messages of its own) before a game is entered, so that
    /// what the game sends can be read in the stand-in's log.
    /// </summary>
    public sealed class ServerLog : IDisposable
    {
        readonly StringWriter log = new StringWriter();
        readonly TextWriter writer;
        readonly TextWriter console = Console.Out;

        public ServerLog()
        {
            string file = Path.GetTempFileName();
            writer = TextWriter.Synchronized(log);
            Console.SetOut(writer);
            LuaFramework.NetworkManager.ServerHost = "127.0.0.1";
            LuaFramework.NetworkManager.ServerPort = GameServer.Start(0, file, 30);
        }

        public string Text
        {
            get
            {
                // The synchronized writer locks itself while the stand-in's threads write.
                lock (writer)
                {
                    return log.ToString();
                }
            }
        }

        /// <summary>
        /// Runs frames until the stand-in has logged the text (at most 5 s).
        /// </summary>
        public bool WaitFor(string text)
        {
            for (int i = 0; i < 500 && !Text.Contains(text); i++)
            {
                Engine.Step(1);
                Thread.Sleep(10);
            }
            return Text.Contains(text);
        }

        /// <summary>
        /// Runs frames until the stand-in has received main/sub, and gives that message's body in
        /// hex (null when it did not come).
        /// </summary>
        public string WaitFor(uint main, uint sub)
        {
            string received = "received main " + main + " sub " + sub + " body ";
            WaitFor(received);
            string text = Text;
            int at = text.IndexOf(received);
            return at < 0 ? null : text.Substring(at + received.Length).Split('\n')[0].Trim();
        }

        public int Count(string text)
        {
            return Text.Split(text).Length - 1;
        }

        public void Dispose()
        {
            Console.SetOut(console);
            LuaFramework.NetworkManager.ServerHost = null;
            LuaFramework.NetworkManager.ServerPort = 0;
        }
    }
}
