using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using LuaFramework;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class NetworkTests
    {
        class Table : CommonBase
        {
            public readonly List<string> got = new List<string>();

            public override void HandleData(_Define.NetMessageHead head, byte[] body)
            {
                got.Add(head.dwMainID + "/" + head.dwAssistantID + " " + Convert.ToHexString(body));
            }
        }

        static Table Connect(int port, StringWriter log)
        {
            Console.SetOut(log);
            Console.SetError(log);
            NetworkManager.ServerHost = "127.0.0.1";
            NetworkManager.ServerPort = port;
            Start.Program.Boot(Directory.CreateTempSubdirectory("game").FullName, null);
            return new GameObject("game").AddComponent<Table>();
        }

        static void StepUntil(Func<bool> done)
        {
            Stopwatch clock = Stopwatch.StartNew();
            while (!done() && clock.ElapsedMilliseconds < 5000)
            {
                Engine.Step(1);
                Thread.Sleep(5);
            }
        }

        static void Close(TextWriter console, TextWriter error)
        {
            Engine.Reset();
            NetworkManager.ServerHost = null;
            Console.SetOut(console);
            Console.SetError(error);
        }

        [Fact]
        public void ServerMessagesReachTheOpenGameAndItsSendsReachTheServer()
        {
            string file = Path.GetTempFileName();
            File.WriteAllText(file, "2000180 1001 0A0B0C\n# header only\n2000180 1002\n");
            StringWriter log = new StringWriter();
            TextWriter console = Console.Out;
            TextWriter error = Console.Error;
            try
            {
                Table table = Connect(GameServer.Start(0, file, 10), log);
                StepUntil(() => table.got.Count == 2);
                Assert.Equal(new[] { "2000180/1001 0A0B0C", "2000180/1002 " }, table.got);
                Assert.Contains("received main 1 sub 1 body \n", log.ToString().Replace("\r", ""));

                NetworkManager.Instance.SendData(new byte[] { 1, 2 }, 2000180, 7);
                StepUntil(() => log.ToString().Contains("sub 7"));
                Assert.Contains("received main 2000180 sub 7 body 0102", log.ToString());
            }
            finally
            {
                Close(console, error);
            }
        }

        [Fact]
        public void FrameWithABadLengthIsRefused()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            StringWriter log = new StringWriter();
            TextWriter console = Console.Out;
            TextWriter error = Console.Error;
            try
            {
                Table table = Connect(((IPEndPoint)listener.LocalEndpoint).Port, log);
                StepUntil(() => listener.Pending());
                using (TcpClient client = listener.AcceptTcpClient())
                {
                    byte[] frame = new byte[28];
                    BitConverter.GetBytes(10u).CopyTo(frame, 0);
                    client.GetStream().Write(frame, 0, frame.Length);
                    StepUntil(() => log.ToString().Contains("数据异常"));
                    Engine.Step(5);
                }
                Assert.Contains("数据异常!!!", log.ToString());
                Assert.Empty(table.got);
            }
            finally
            {
                listener.Stop();
                Close(console, error);
            }
        }
    }
}
