/*
 * A persistent Unity manager: Awake keeps it across scene loads, stops the screen from sleeping
 * and caps the frame rate at 40, and Start then initializes Lua through LuaManager. It tracks
 * per-game downloads in a dictionary keyed by game id. DownLoadFile creates or reuses an entry and
 * wraps the Lua progress callback so that finished or failed downloads drop out of the dictionary.
 * The stop methods halt downloads and remove their entries. Archives live at
 * Util.DataPath/download/<gameid>.zip with a sibling .info file; UnZipFile extracts the archive
 * and ReleaseZipFileById deletes both files.
 */
using LuaInterface;
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
namespace LuaFramework {
    /// <summary>
    /// c#写的游戏管理器
    /// </summary>
    public class GameManager : Manager {
        /// <summary>
        /// 所有在下载中的文件，因为相应的游戏游戏现在只能下载一个，下载完才能下次，所以这个做没多大的用处
        /// </summary>
        Dictionary<ushort, MyHttp.DownLoad> downloadFiles = new Dictionary<ushort, MyHttp.DownLoad> ();

        /// <summary>
        /// Static, so shared by all instances; it stays false until OnResourceInited has run
        /// LuaManager.InitStart.
        /// </summary>
        protected static bool initialize = false;

        void Awake() {
            Init();
        }

        void Init() {
            DontDestroyOnLoad(gameObject);

            Screen.sleepTimeout = SleepTimeout.NeverSleep;
            Application.targetFrameRate = 40;
        }

        void Start() {
            OnResourceInited();
        }

        /// <summary>
        /// 把指定的游戏的压缩文件解压到指定目录
        /// </summary>
        /// <param name="gameid">压缩包</param>
        /// <param name="JinDu">c#  传进来，进度条</param>
        public void UnZipFile(ushort gameid, LuaFunction JinDu = null) {
            // For gameid 7 this is Util.DataPath + "/download/7.zip".
            string toFilePath = Util.DataPath + "/download/" + gameid + ".zip";
            ZipFileManager.UnZipFileAny (toFilePath,
                    (press) => {
                        if (JinDu != null) {
                            // Progress is handed to Lua as a long; with no callback the unzip
                            // still runs silently.
                            JinDu.Call<long>(press);
                        }
                    }
            );
        }

        /// <summary>
        /// 获取指定的游戏的下载管理器
        /// </summary>
        MyHttp.DownLoad GetDownLoadInfo(ushort gameid) {
            MyHttp.DownLoad downLoad;
            // TryGetValue leaves downLoad null for an unknown id, so callers must test for null.
            downloadFiles.TryGetValue (gameid, out downLoad);
            return downLoad;
        }

        /// <summary>
        /// 开始下载指定的游戏 上次的信息由文件保存，不用站存
        /// </summary>
        public void DownLoadFile(string url, ushort gameid, ushort version, LuaFunction JinDu = null) {
            MyHttp.DownLoad down = GetDownLoadInfo (gameid);
            if (down == null) {
                down = new MyHttp.DownLoad (url, gameid, version);
                // A later call with the same id reuses this object, and the url and version given
                // then are ignored.
                downloadFiles[gameid] = down;
            }

            // Assigning replaces any earlier callback, so only the most recent Lua callback
            // receives progress.
            down.JinDu = (press) => {
                // 100 means finished and a negative value means failed; both detach the callback
                // and drop the entry first, and the final value is still forwarded to Lua below.
                if (press == 100) {
                    // 先板砖，还是先执行下面的函数，
                    // 万一用户希望解压完就删除文件信息所用的资源呢

                    down.JinDu = null;
                    if (downloadFiles.ContainsKey (gameid)) {
                        downloadFiles.Remove (gameid);
                    }
                } else if (press < 0) {
                    down.JinDu = null;
                    if (downloadFiles.ContainsKey (gameid)) {
                        downloadFiles.Remove (gameid);
                    }
                }

                if (JinDu != null) {
                    JinDu.Call<int> (press);
                }
            };

        }

        /// <summary>
        /// 停止指定游戏的下载
        /// </summary>
        public void StopDownLoad(ushort gameid) {
            MyHttp.DownLoad down = GetDownLoadInfo (gameid);
            if(down!=null){
                down.Stop ();
                downloadFiles.Remove (gameid);
            }
        }

        /// <summary>
        /// 停止所有下载
        /// </summary>
        public void StopAllDownLoad() {
            if (downloadFiles == null || downloadFiles.Count <= 0)
                return;

            // Every download is stopped during the loop and the dictionary is cleared only
            // afterwards, because removing entries while enumerating Values would throw
            // InvalidOperationException.
            var downs = downloadFiles.Values;

            foreach (var down in downs) {
                down.Stop ();
            }

            downloadFiles.Clear ();
        }

        /// <summary>
        /// 删除指定数据（zip文件和文件信息）
        /// </summary>
        /// <param name="gameid">Gameid.</param>
        public void ReleaseZipFileById(ushort gameid) {
            string filePath = Util.DataPath + "/download/" + gameid + ".zip";

            if (File.Exists (filePath)) {
                File.Delete (filePath);
            }

            // For gameid 7 this is ".../download/7.zip.info", deleted even when the zip itself is
            // missing.
            string infoPath = filePath + ".info";
            if (File.Exists (infoPath)) {
                File.Delete (infoPath);
            }
        }

        /// <summary>
        /// 资源初始化结束
        /// </summary>
        public void OnResourceInited() {
            LuaManager.InitStart();
            // The flag is set only after InitStart returns.
            initialize = true;
        }

        public void ReStartGame() {
            StartCoroutine(LuaManager.ReStart());
        }

        void OnDestroy() {
            StopAllDownLoad ();
            // The null check lets destruction proceed when no LuaManager was found.
            if (LuaManager != null) LuaManager.Close();
            LogUtility.Log(false, "~GameManager was destroyed");
        }
    }

}
