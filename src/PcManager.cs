/*
 * Provides desktop versions of device services: a lazily created singleton component, a clipboard
 * setter, fixed version and Wi-Fi answers, and an installer launcher. InstallApk renames a
 * downloaded .zip to .exe, starts it, then quits the application.
 */
using UnityEngine;
using System;
using System.IO;
using System.Diagnostics;
using LitJson;
using System.Security.Policy;
using System.Net.Mime;
public class PcManager : MonoBehaviour {

    //---------------- 单例 ----------------
    static PcManager instance;

    public static PcManager Instance {
        get {
            if (instance == null) {
                // The first access creates a GameObject holding the component, and later calls
                // return that same instance while it exists.
                instance = new GameObject ("PcManager").AddComponent<PcManager> ();
            }
            return instance;
        }
    }

    public static PcManager StartUp () {
        return Instance;
    }

    public bool IsWiFiConnect {
        get {
            return true;
        }
    }
    /// <summary>
    /// 复制板
    /// </summary>
    /// <param name="data"></param>
    public void SetClipboardData (string data) {
        TextEditor te = new TextEditor ();
        te.text = data;
        // OnFocus selects the whole text, so Copy puts all of data on the system clipboard.
        te.OnFocus ();
        te.Copy ();
    }

    public string GetAppVersion () {
        string version = "1";
        return version;
    }

    public void InstallApk (string apkpath) {
        if (File.Exists (apkpath)) {
            string applyPath = apkpath;
            if (apkpath.EndsWith (".zip")) {
                // For example, "dl/setup.zip" becomes "dl/setup.exe". Replace changes every ".zip"
                // in the path, not only the ending.
                applyPath = apkpath.Replace (".zip", ".exe");
                if (File.Exists (applyPath)) {
                    // An existing target is removed first because File.Move throws when the
                    // destination exists.
                    File.Delete (applyPath);
                }
                File.Move (apkpath, applyPath);
            }
            Process.Start (applyPath);
            Application.Quit ();
        } else {
            CshapTolLua.ShowMessageBox ("安装失败！", null, null);
        }

    }
}
