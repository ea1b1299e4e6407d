/*
 * Extracts a zip into Util.DataPath on a thread-pool thread, so UnZipFileAny returns at once. A
 * first pass adds up the uncompressed sizes, and a second pass copies each file in 64 KB chunks.
 * Progress goes to the main thread through Report only when the whole percent changes. It stays at
 * 99 until every entry is written, then 100; any exception reports -1.
 */
using System;
using System.IO;
using System.Threading;
using ICSharpCode.SharpZipLib.Zip;
using LuaFramework;

public class ZipFileManager
{
    /// <summary>
    /// 在后台线程把压缩包解压到 Util.DataPath，进度(0..100，100完成，负数失败)在主线程回调
    /// </summary>
    public static void UnZipFileAny(string zipPath, Action<long> progress)
    {
        ThreadPool.QueueUserWorkItem((obj) =>
        {
            long last = -1;
            try
            {
                string root = Path.GetFullPath(Util.DataPath);
                using (ZipFile zip = new ZipFile(zipPath))
                {
                    long total = 0;
                    foreach (ZipEntry entry in zip)
                    {
                        // Size is the uncompressed length, which matches the bytes counted as they
                        // are written.
                        total += entry.Size;
                    }

                    long done = 0;
                    byte[] buffer = new byte[64 * 1024];
                    foreach (ZipEntry entry in zip)
                    {
                        // Entry names are resolved relative to the data folder, keeping the zip's
                        // inner layout.
                        string path = Path.GetFullPath(Path.Combine(root, entry.Name));
                        if (entry.IsDirectory)
                        {
                            Directory.CreateDirectory(path);
                            continue;
                        }
                        if (!entry.IsFile)
                        {
                            // Entries that are neither a folder nor a file are skipped.
                            continue;
                        }

                        // The parent folder is created because an archive need not include folder
                        // entries.
                        Directory.CreateDirectory(Path.GetDirectoryName(path));
                        using (Stream input = zip.GetInputStream(entry))
                        using (FileStream output = File.Create(path))
                        {
                            int read;
                            while ((read = input.Read(buffer, 0, buffer.Length)) > 0)
                            {
                                output.Write(buffer, 0, read);
                                done += read;
                                // For example, 30000 of 120000 bytes gives 25; an empty total
                                // stays at 0.
                                long press = total > 0 ? done * 100 / total : 0;
                                if (press >= 100)
                                {
                                    press = 99;
                                }
                                // last carries across files, so a percent is reported only once
                                // however many files it spans.
                                if (press != last)
                                {
                                    last = press;
                                    Report(progress, press);
                                }
                            }
                        }
                    }
                }
                Report(progress, 100);
            }
            catch (Exception ex)
            {
                UnityEngine.Debug.LogError("UnZipFileAny " + zipPath + ": " + ex.Message);
                Report(progress, -1);
            }
        });
    }

    static void Report(Action<long> progress, long press)
    {
        if (progress != null)
        {
            // press is captured per call, so each queued callback delivers its own value.
            ThreadManager.RunByMainThread(() => progress(press));
        }
    }
}
