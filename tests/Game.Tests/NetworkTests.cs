using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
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

        static Table Boot()
        {
            Start.Program.Boot(Directory.CreateTempSubdirectory("game").FullName, null);
            return new GameObject("game").AddComponent<Table>();
        }

        [Fact]
        public void ServerMessagesReachTheOpenGameAndItsSendsReachTheServer()
        {
            using (ServerLog server = new ServerLog(null, "2000180 1001 0A0B0C", "# header only", "2000180 1002"))
            {
                Table table = Boot();
                server.Until(() => table.got.Count == 2);
                // Only the two id lines reach Table, the second with an empty body.
                Assert.Equal(new[] { "2000180/1001 0A0B0C", "2000180/1002 " }, table.got);
                // The version check, main 1 sub 1, arrives with an empty body.
                Assert.Equal("", server.WaitFor(1, 1));

                NetworkManager.Instance.SendData(new byte[] { 1, 2 }, 2000180, 7);
                Assert.Equal("0102", server.WaitFor(2000180, 7));
            }
        }

        [Fact]
        public void AFrameWithABadLengthIsRefusedAndEndsTheConnection()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            // ServerLog serves here for its console capture; it keeps the port from before
            // ServerPort is pointed at this listener and puts it back on Dispose.
            using (ServerLog log = new ServerLog())
            {
                TextWriter error = Console.Error;
                // Error lines go to standard output so that the ServerLog capture sees them.
                Console.SetError(Console.Out);
                try
                {
                    NetworkManager.ServerPort = port;
                    Table table = Boot();
                    log.Until(() => listener.Pending());
                    using (TcpClient client = listener.AcceptTcpClient())
                    {
                        // A 28-byte frame whose first four bytes hold 10 and the rest zero.
                        byte[] frame = new byte[28];
                        BitConverter.GetBytes(10u).CopyTo(frame, 0);
                        client.GetStream().Write(frame, 0, frame.Length);
                        Assert.True(log.WaitFor("数据异常!!!"));
                        Assert.True(log.WaitFor("NetworkManager: disconnected"));
                        client.ReceiveTimeout = 2000;
                        // Reads until the client closes its side and Read gives 0, with a 2 s
                        // limit on each read.
                        while (client.GetStream().Read(frame, 0, frame.Length) > 0)
                        {
                        }
                        // Five more frames pass so that anything still queued would reach Table
                        // before it is checked empty.
                        log.Until(() => false, 5);
                    }
                    Assert.Empty(table.got);
                }
                finally
                {
                    Console.SetError(error);
                    listener.Stop();
                }
            }
        }
    }
}
