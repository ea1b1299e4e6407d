using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Text;
using System.Threading;
using LuaFramework;
using LuaInterface;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The game's package host as a local HttpListener: /12.zip (Range aware; with Stall the first
    /// whole-file answer stops halfway), /echo answers "METHOD body", anything else 404.
    /// </summary>
    public sealed class PackageHost : IDisposable
    {
        readonly HttpListener web = new HttpListener();
        readonly ManualResetEventSlim hold = new ManualResetEventSlim();
        public readonly string Url;
        public readonly byte[] Zip;
        public readonly List<string> Ranges = new List<string>();
        public bool Stall;

        public PackageHost()
        {
            System.Net.Sockets.TcpListener free = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
            free.Start();
            Url = "http://127.0.0.1:" + ((IPEndPoint)free.LocalEndpoint).Port + "/";
            free.Stop();
            byte[] bundle = new byte[300000];
            new System.Random(1).NextBytes(bundle);
            MemoryStream zip = new MemoryStream();
            using (ZipArchive archive = new ZipArchive(zip, ZipArchiveMode.Create, true))
            {
                using (Stream s = archive.CreateEntry("12/Phone/Prefab/Game/gamegroup.u3d", CompressionLevel.NoCompression).Open())
                {
                    s.Write(bundle, 0, bundle.Length);
                }
            }
            Zip = zip.ToArray();
            web.Prefixes.Add(Url);
            web.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        void Serve()
        {
            while (web.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = web.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                ThreadPool.QueueUserWorkItem(_ => Answer(context));
            }
        }

        void Answer(HttpListenerContext context)
        {
            HttpListenerResponse response = context.Response;
            try
            {
                string path = context.Request.Url.AbsolutePath;
                if (path == "/echo")
                {
                    string body = new StreamReader(context.Request.InputStream).ReadToEnd();
                    byte[] text = Encoding.UTF8.GetBytes(context.Request.HttpMethod + " " + body + context.Request.Url.Query);
                    response.OutputStream.Write(text, 0, text.Length);
                }
                else if (path != "/12.zip")
                {
                    response.StatusCode = 404;
                }
                else if (context.Request.Headers["Range"] != null)
                {
                    string range = context.Request.Headers["Range"];
                    lock (Ranges)
                    {
                        Ranges.Add(range);
                    }
                    int start = int.Parse(range.Substring(6).TrimEnd('-'));
                    response.StatusCode = 206;
                    response.Headers["Content-Range"] = "bytes " + start + "-" + (Zip.Length - 1) + "/" + Zip.Length;
                    response.ContentLength64 = Zip.Length - start;
                    response.OutputStream.Write(Zip, start, Zip.Length - start);
                }
                else
                {
                    response.ContentLength64 = Zip.Length;
                    if (Stall)
                    {
                        response.OutputStream.Write(Zip, 0, Zip.Length / 2);
                        response.OutputStream.Flush();
                        hold.Wait(10000);
                        response.Abort();
                        return;
                    }
                    response.OutputStream.Write(Zip, 0, Zip.Length);
                }
                response.Close();
            }
            catch (Exception)
            {
                response.Abort();
            }
        }

        public void Dispose()
        {
            hold.Set();
            web.Stop();
        }
    }

    public class DownloadTests
    {
        // The hall's Lua state with "games", the GameManager as Lua reaches it, and "record", a callback
        // that appends each value it gets to the global "seen".
        static LuaState Boot(string data)
        {
            Start.Program.Boot(data, null);
            Engine.Step(1);
            LuaState lua = AppFacade.Instance.GetManager<LuaManager>(ManagerName.Lua).GetLua;
            lua.DoString("seen = '' function record(...) seen = seen .. table.concat({...}, ',') .. ' ' end\n" +
                "games = LuaFramework.LuaHelper.GetGameManager()");
            return lua;
        }

        static string StepUntil(LuaState lua, Func<string, bool> done)
        {
            Stopwatch clock = Stopwatch.StartNew();
            while (!done((string)lua["seen"]) && clock.ElapsedMilliseconds < 10000)
            {
                Engine.Step(1);
                Thread.Sleep(5);
            }
            return (string)lua["seen"];
        }

        [Fact]
        public void DownLoadFileReportsProgressUpTo100AndLeavesTheZip()
        {
            string data = Directory.CreateTempSubdirectory("game").FullName;
            using (PackageHost host = new PackageHost())
            {
                LuaState lua = Boot(data);
                lua.DoString("games:DownLoadFile('" + host.Url + "12.zip', 12, 3, record)");

                string seen = StepUntil(lua, s => s.EndsWith("100 "));

                Assert.EndsWith("100 ", seen);
                Assert.Equal(host.Zip, File.ReadAllBytes(Path.Combine(data, "download", "12.zip")));
                Assert.True(File.Exists(Path.Combine(data, "download", "12.zip.info")));
            }
        }

        [Fact]
        public void StopDownLoadStopsItAndASecondCallResumesWhereItStopped()
        {
            string data = Directory.CreateTempSubdirectory("game").FullName;
            using (PackageHost host = new PackageHost { Stall = true })
            {
                LuaState lua = Boot(data);
                string download = "games:DownLoadFile('" + host.Url + "12.zip', 12, 3, record)";
                lua.DoString(download);
                string stopped = StepUntil(lua, s => s.EndsWith("50 "));

                lua.DoString("games:StopDownLoad(12) " + download);
                string seen = StepUntil(lua, s => s.EndsWith("100 "));

                Assert.Equal(new[] { "bytes=" + host.Zip.Length / 2 + "-" }, host.Ranges);
                Assert.True(int.Parse(seen.Substring(stopped.Length).Split(' ')[0]) > 50, seen);
                Assert.Equal(host.Zip, File.ReadAllBytes(Path.Combine(data, "download", "12.zip")));
            }
        }

        [Fact]
        public void ABadUrlReportsANegativeValue()
        {
            using (PackageHost host = new PackageHost())
            {
                LuaState lua = Boot(Directory.CreateTempSubdirectory("game").FullName);
                lua.DoString("games:DownLoadFile('" + host.Url + "missing.zip', 12, 3, record)");

                Assert.Equal("-1 ", StepUntil(lua, s => s != ""));
            }
        }

        [Fact]
        public void UnZipFileUnpacksTheDownloadedZipWithProgress()
        {
            string data = Directory.CreateTempSubdirectory("game").FullName;
            using (PackageHost host = new PackageHost())
            {
                LuaState lua = Boot(data);
                Directory.CreateDirectory(Path.Combine(data, "download"));
                File.WriteAllBytes(Path.Combine(data, "download", "12.zip"), host.Zip);
                lua.DoString("games:UnZipFile(12, record)");

                string seen = StepUntil(lua, s => s.EndsWith("100 "));

                Assert.StartsWith("21 ", seen);
                Assert.EndsWith(" 99 100 ", seen);
                Assert.Equal(300000, new FileInfo(Path.Combine(data, "12", "Phone", "Prefab", "Game", "gamegroup.u3d")).Length);
            }
        }

        [Fact]
        public void ReleaseZipFileByIdDeletesTheZipAndItsInfo()
        {
            string data = Directory.CreateTempSubdirectory("game").FullName;
            using (PackageHost host = new PackageHost())
            {
                LuaState lua = Boot(data);
                lua.DoString("games:DownLoadFile('" + host.Url + "12.zip', 12, 3, record)");
                StepUntil(lua, s => s.EndsWith("100 "));

                lua.DoString("games:ReleaseZipFileById(12)");

                Assert.Empty(Directory.GetFiles(Path.Combine(data, "download")));
            }
        }

        [Fact]
        public void GameResouceInfoSavesAndReadsBackVersionsThatCountOnlyWithTheBundle()
        {
            string data = Directory.CreateTempSubdirectory("game").FullName;
            Boot(data);
            GameResouceInfo.Instance.SetGameVersion(12, 3);
            GameResouceInfo.Instance.SetGameVersion(10003, 7, true);

            GameResouceInfo read = new GameResouceInfo();
            Assert.Equal(0, read.GetVersionById(12));
            Directory.CreateDirectory(Path.Combine(data, "12", "Phone", "Prefab", "Game"));
            File.WriteAllBytes(Path.Combine(data, "12", "Phone", "Prefab", "Game", "gamegroup.u3d"), new byte[0]);
            Directory.CreateDirectory(Path.Combine(data, "Hall_03", "Phone", "Prefab"));
            File.WriteAllBytes(Path.Combine(data, "Hall_03", "Phone", "Prefab", "ui.u3d"), new byte[0]);

            Assert.Equal(3, read.GetVersionById(12));
            Assert.Equal(7, read.GetVersionById(10003));
        }

        [Fact]
        public void LusWWWManagerGetCallsTheLuaCallbackWithTheTextAndUrl()
        {
            using (PackageHost host = new PackageHost())
            {
                LuaState lua = Boot(Directory.CreateTempSubdirectory("game").FullName);
                lua.DoString("LusWWWManager.Instance:RequestUrl('" + host.Url + "echo?a=1', record, record)\n" +
                    "LusWWWManager.Instance:RequestUrl('" + host.Url + "missing', nil, record)");

                string seen = StepUntil(lua, s => s.Contains("missing ") && s.Contains("a=1 "));

                Assert.Contains("GET ?a=1," + host.Url + "echo?a=1 ", seen);
                Assert.Contains("404 Not Found," + host.Url + "missing ", seen);
            }
        }

        [Fact]
        public void LusWWWManagerPostSendsTheFormAndCallsTheLuaCallback()
        {
            using (PackageHost host = new PackageHost())
            {
                LuaState lua = Boot(Directory.CreateTempSubdirectory("game").FullName);
                lua.DoString("local form = UnityEngine.WWWForm.New() form:AddField('user', 'a b') form:AddField('id', 5)\n" +
                    "LusWWWManager.Instance:RequestUrlPost('" + host.Url + "echo', form, record, nil)");

                Assert.Equal("POST user=a%20b&id=5," + host.Url + "echo ", StepUntil(lua, s => s != ""));
            }
        }
    }
}
