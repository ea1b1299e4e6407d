using System;
using System.IO;
using System.Threading;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Starts the server stand-in before a game is entered, so that what the game sends can be read
    /// in the stand-in's log; it sends the messages given ("main sub body-hex") after the client's
    /// version check. Given a game, it enters it and waits for that check.
    /// </summary>
    public sealed class ServerLog : IDisposable
    {
        readonly StringWriter log = new StringWriter();
        readonly TextWriter writer;
        readonly TextWriter console = Console.Out;
        readonly string host = LuaFramework.NetworkManager.ServerHost;
        readonly int port = LuaFramework.NetworkManager.ServerPort;

        public ServerLog(string game = null, params string[] messages)
        {
            string file = Path.GetTempFileName();
            File.WriteAllLines(file, messages);
            writer = TextWriter.Synchronized(log);
            Console.SetOut(writer);
            LuaFramework.NetworkManager.ServerHost = "127.0.0.1";
            LuaFramework.NetworkManager.ServerPort = GameServer.Start(0, file, 30);
            if (game != null)
            {
                GameTable.Enter(game);
                if (!WaitFor("received main 1 sub 1 "))
                {
                    Dispose();
                    Assert.Fail("no connection: " + Text);
                }
            }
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
        /// Runs frames (10 ms apart) until done, at most the frames given (500: 5 s).
        /// </summary>
        public bool Until(Func<bool> done, int frames = 500)
        {
            for (int i = 0; i < frames && !done(); i++)
            {
                Engine.Step(1);
                Thread.Sleep(10);
            }
            return done();
        }

        /// <summary>
        /// Runs frames until the stand-in has logged the text.
        /// </summary>
        public bool WaitFor(string text, int frames = 500)
        {
            return Until(() => Text.Contains(text), frames);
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

        /// <summary>
        /// True when the stand-in has received a message of the game's main id with this sub id.
        /// </summary>
        public bool Received(int sub, int frames = 500)
        {
            return WaitFor("received main " + GameTable.GameMain + " sub " + sub + " ", frames);
        }

        public int Count(string text)
        {
            return Text.Split(text).Length - 1;
        }

        /// <summary>
        /// Clears the scene, so that the connection goes now: its socket thread unseats the player
        /// as it sees it go, which is waited for here (at most 2 s), not left to the next test.
        /// </summary>
        public void Dispose()
        {
            int gone = Count("NetworkManager: disconnected");
            Engine.Reset();
            SpinWait.SpinUntil(() => Count("NetworkManager: disconnected") > gone, 2000);
            Console.SetOut(console);
            LuaFramework.NetworkManager.ServerHost = host;
            LuaFramework.NetworkManager.ServerPort = port;
        }
    }
}
