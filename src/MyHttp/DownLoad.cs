/*
 * Downloads one game's zip and can resume it. The constructor starts the work at once on the
 * thread pool, chained behind any earlier task for the same file in running, so two downloads
 * never write one file at the same time. Run resumes from the size saved in the .info file when
 * the game id and version match. It asks the server for the rest with a Range header, restarts
 * from zero when the server sends the whole body, and saves the size again on each new percent and
 * at the end. Report hands progress to the main thread and drops callbacks once Stop has run.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;
using LuaFramework;

namespace MyHttp
{
    /// <summary>
    /// 下载一个游戏的压缩包到 Util.DataPath + "download/游戏ID.zip"，旁边的 .info 文件记着已下载的大小，
    /// 同一游戏同一版本再下载时从那里续传
    /// </summary>
    public class DownLoad
    {
        /// <summary>
        /// A single static client is shared by every download.
        /// </summary>
        static readonly HttpClient client = new HttpClient();
        //同一个文件的下载一个接一个，停止后马上再下载时等上一个写完
        static readonly Dictionary<string, Task> running = new Dictionary<string, Task>();

        /// <summary>
        /// 进度 0..100，100 下载完成，负数失败；在主线程回调
        /// </summary>
        public Action<int> JinDu;

        string url;
        MyDownloadFileInfo fileInfo;
        string filePath;
        string infoPath;
        /// <summary>
        /// Starting at -1 makes the first percent, even 0, count as a change and be reported.
        /// </summary>
        int lastPress = -1;
        /// <summary>
        /// Stop writes this on the caller's thread while Run and the main-thread callbacks read it,
        /// so it is volatile.
        /// </summary>
        volatile bool stopped;
        CancellationTokenSource cancel = new CancellationTokenSource();

        public DownLoad(string url, ushort gameid, ushort version)
        {
            this.url = url;
            fileInfo.gameid = gameid;
            fileInfo.version = version;
            // For example, gameid 208 gives "download/208.zip", with "download/208.zip.info"
            // beside it.
            fileInfo.downloadpath = "download/" + gameid + ".zip";
            filePath = Util.DataPath + fileInfo.downloadpath;
            infoPath = filePath + ".info";
            lock (running)
            {
                Task last;
                running.TryGetValue(filePath, out last);
                // The first download of a path runs at once. A later one waits for the previous
                // task, and Unwrap makes the stored task finish when the new Run finishes rather
                // than when it starts.
                running[filePath] = last == null ? Task.Run(Run) : last.ContinueWith((t) => Run()).Unwrap();
            }
        }

        /// <summary>
        /// 停止下载，已下载的部分留着下次续传，之后不再回调
        /// </summary>
        public void Stop()
        {
            stopped = true;
            // Cancelling aborts the pending send or read; the exception this causes is then
            // silenced because stopped is already set.
            cancel.Cancel();
        }

        async Task Run()
        {
            try
            {
                Directory.CreateDirectory(Path.GetDirectoryName(filePath));

                // 上次同一游戏同一版本没下完的，从记下的大小续传
                long start = 0;
                MyDownloadFileInfo last;
                if (ReadInfo(out last) && last.gameid == fileInfo.gameid && last.version == fileInfo.version && File.Exists(filePath))
                {
                    // Taking the smaller value keeps the resume point on disk; info saying 5000
                    // with a 4096-byte file resumes at 4096.
                    start = Math.Min(last.size, new System.IO.FileInfo(filePath).Length);
                }

                using (FileStream fs = new FileStream(filePath, FileMode.OpenOrCreate, FileAccess.Write, FileShare.Read))
                {
                    // Bytes past the recorded size are cut off, so the file length matches the
                    // Range offset that is sent.
                    fs.SetLength(start);
                    fileInfo.size = start;
                    // The info is saved before the request, so an early failure still leaves a
                    // matching record.
                    WriteInfo();

                    HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Get, url);
                    if (start > 0)
                    {
                        // This is an open-ended range, asking for every byte from start to the
                        // end.
                        request.Headers.Range = new RangeHeaderValue(start, null);
                    }
                    // ResponseHeadersRead lets the body be streamed to disk instead of buffered
                    // whole in memory.
                    using (HttpResponseMessage response = await client.SendAsync(request, HttpCompletionOption.ResponseHeadersRead, cancel.Token))
                    {
                        // 上次已经下完
                        if (response.StatusCode == HttpStatusCode.RequestedRangeNotSatisfiable && start > 0)
                        {
                            // A 416 answer to a resume request is taken to mean the file was
                            // already complete.
                            Report(100);
                            return;
                        }
                        // Any other error status throws, which the catch turns into a -1 report.
                        response.EnsureSuccessStatusCode();

                        // 服务器不支持续传就从头下
                        if (response.StatusCode != HttpStatusCode.PartialContent)
                        {
                            // A plain 200 carries the whole file, so the kept part is dropped and
                            // writing starts over.
                            start = 0;
                            fs.SetLength(0);
                        }
                        fs.Position = start;
                        fileInfo.size = start;

                        long total = -1;
                        if (response.Content.Headers.ContentLength.HasValue)
                        {
                            // For a 206, ContentLength counts only the remaining bytes; start 4096
                            // with 6000 more gives a total of 10096.
                            total = start + response.Content.Headers.ContentLength.Value;
                        }

                        using (Stream input = await response.Content.ReadAsStreamAsync(cancel.Token))
                        {
                            byte[] buffer = new byte[64 * 1024];
                            int read;
                            try
                            {
                                while ((read = await input.ReadAsync(buffer, 0, buffer.Length, cancel.Token)) > 0)
                                {
                                    fs.Write(buffer, 0, read);
                                    fileInfo.size += read;
                                    if (total > 0)
                                    {
                                        // For example, 5048 of 10096 bytes gives 50.
                                        int press = (int)(fileInfo.size * 100 / total);
                                        if (press >= 100)
                                        {
                                            // The percent is capped at 99 so that 100 is sent only
                                            // after the length check below.
                                            press = 99;
                                        }
                                        // Flushing and saving the info happen only when the
                                        // percent changes, about a hundred times per file.
                                        if (press != lastPress)
                                        {
                                            fs.Flush();
                                            WriteInfo();
                                            Report(press);
                                        }
                                    }
                                }
                            }
                            finally
                            {
                                // This runs on cancel and on error as well, so Stop leaves a saved
                                // size to resume from.
                                fs.Flush();
                                WriteInfo();
                            }
                        }

                        // A body that ends short throws and reports -1, with its size already
                        // saved for resuming; when the length is unknown, the check is skipped.
                        if (total > 0 && fileInfo.size != total)
                        {
                            throw new IOException("download incomplete " + fileInfo.size + "/" + total);
                        }
                    }
                }
                Report(100);
            }
            catch (Exception ex)
            {
                // After Stop, the failure is neither logged nor reported.
                if (!stopped)
                {
                    UnityEngine.Debug.LogError("DownLoad " + url + ": " + ex.Message);
                    Report(-1);
                }
            }
        }

        bool ReadInfo(out MyDownloadFileInfo info)
        {
            info = new MyDownloadFileInfo();
            if (!File.Exists(infoPath))
            {
                return false;
            }
            try
            {
                using (BinaryReader reader = new BinaryReader(File.OpenRead(infoPath)))
                {
                    info.size = reader.ReadInt64();
                    info.gameid = reader.ReadUInt16();
                    info.version = reader.ReadUInt16();
                    info.downloadpath = reader.ReadString();
                }
                return true;
            }
            catch (Exception)
            {
                // An unreadable or truncated info file counts as absent, so the download starts
                // from zero.
                return false;
            }
        }

        void WriteInfo()
        {
            // The write order (long, ushort, ushort, string) must match the read order in
            // ReadInfo.
            using (BinaryWriter writer = new BinaryWriter(File.Create(infoPath)))
            {
                writer.Write(fileInfo.size);
                writer.Write(fileInfo.gameid);
                writer.Write(fileInfo.version);
                writer.Write(fileInfo.downloadpath);
            }
        }

        void Report(int press)
        {
            lastPress = press;
            ThreadManager.RunByMainThread(() =>
            {
                // stopped is checked again when the callback runs on the main thread, so progress
                // posted just before Stop is dropped too.
                if (!stopped && JinDu != null)
                {
                    JinDu(press);
                }
            });
        }
    }
}
