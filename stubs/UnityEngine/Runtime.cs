// Stand-in for the Unity engine's Time, Debug, Application, Screen, Input, SystemInfo and LayerMask.
using System;
using System.Diagnostics;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        static readonly Stopwatch clock = Stopwatch.StartNew();
        static float s_time;
        static float s_delta;

        public static float timeScale = 1f;
        public static float fixedDeltaTime = Engine.FrameTime;

        internal static void Advance(float dt)
        {
            s_delta = dt * timeScale;
            s_time += s_delta;
        }

        internal static void Reset()
        {
            s_time = s_delta = 0f;
            timeScale = 1f;
        }

        public static float time
        {
            get { return s_time; }
        }

        public static float deltaTime
        {
            get { return s_delta; }
        }

        /// <summary>
        /// Always the fixed frame length in this stub, unlike Unity, which measures the real time
        /// between frames.
        /// </summary>
        public static float unscaledDeltaTime
        {
            get { return Engine.FrameTime; }
        }

        public static float realtimeSinceStartup
        {
            get { return (float)clock.Elapsed.TotalSeconds; }
        }
    }

    public enum LogType
    {
        Error,
        Assert,
        Warning,
        Log,
        Exception
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.Out.WriteLine(message);
        }

        public static void Log(object message, Object context)
        {
            Log(message);
        }

        public static void LogWarning(object message)
        {
            Console.Out.WriteLine("Warning: " + message);
        }

        public static void LogWarning(object message, Object context)
        {
            LogWarning(message);
        }

        public static void LogError(object message)
        {
            Console.Error.WriteLine("Error: " + message);
        }

        public static void LogError(object message, Object context)
        {
            LogError(message);
        }

        public static void LogException(Exception exception)
        {
            Console.Error.WriteLine("Exception: " + exception);
        }
    }

    public enum RuntimePlatform
    {
        OSXEditor = 0,
        OSXPlayer = 1,
        WindowsPlayer = 2,
        WindowsEditor = 7,
        IPhonePlayer = 8,
        Android = 11,
        LinuxPlayer = 13,
        LinuxEditor = 16,
        WebGLPlayer = 17
    }

    public static class Application
    {
        static string s_dataFolder;

        // The data folder: set by the start program or a test, else GAME_DATA_DIR, else "data" in the working folder.
        public static string DataFolder
        {
            get
            {
                if (s_dataFolder == null)
                {
                    string env = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
                    DataFolder = string.IsNullOrEmpty(env) ? Path.Combine(Directory.GetCurrentDirectory(), "data") : env;
                }
                return s_dataFolder;
            }
            set
            {
                s_dataFolder = Path.GetFullPath(value).Replace('\\', '/').TrimEnd('/');
                Directory.CreateDirectory(s_dataFolder);
            }
        }

        public static string dataPath
        {
            get { return DataFolder; }
        }

        /// <summary>
        /// This is the same folder as dataPath in this stub, unlike Unity, where the two are
        /// separate folders.
        /// </summary>
        public static string persistentDataPath
        {
            get { return DataFolder; }
        }

        /// <summary>
        /// Fixed to LinuxPlayer whatever the host system is, unlike Unity, which reports the
        /// platform it runs on.
        /// </summary>
        public static RuntimePlatform platform
        {
            get { return RuntimePlatform.LinuxPlayer; }
        }

        public static bool isPlaying
        {
            get { return true; }
        }

        public static int targetFrameRate = -1;

        public static void Quit()
        {
            Engine.QuitRequested = true;
        }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed numbers that nothing here updates, unlike Unity, where they follow the actual
        /// screen or window.
        /// </summary>
        public static int width = 1280;
        public static int height = 720;
        public static int sleepTimeout = SleepTimeout.SystemSetting;
    }

    public static class Input
    {
        public static Vector3 mousePosition;

        static bool buttonDown;
        static bool buttonUp;

        // The touch screen's stand-in: mouse button 0 goes down, up or both, for the frame that follows.
        public static void Touch(bool down, bool up)
        {
            buttonDown |= down;
            buttonUp |= up;
        }

        internal static void EndFrame()
        {
            buttonDown = false;
            buttonUp = false;
        }

        /// <summary>
        /// Only button 0 ever reports a press in this stub, while Unity also reports its other
        /// mouse buttons.
        /// </summary>
        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && buttonDown;
        }

        public static bool GetMouseButtonUp(int button)
        {
            return button == 0 && buttonUp;
        }
    }

    public static class GUIUtility
    {
        /// <summary>
        /// A plain string in this stub, unlike Unity, where it reads and writes the system
        /// clipboard.
        /// </summary>
        public static string systemCopyBuffer = "";
    }

    // The text editor that the code uses to reach the clipboard.
    public class TextEditor
    {
        public string text = "";

        public void OnFocus()
        {
        }

        public void Copy()
        {
            GUIUtility.systemCopyBuffer = text;
        }
    }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier
        {
            // The machine name in this stub, unlike Unity, which gives an identifier taken from
            // the device.
            get { return Environment.MachineName; }
        }
    }

    public struct LayerMask
    {
        // The built-in layers, then the project's own from 8 as its layer settings name them (8 the code sets by number).
        static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "", "Fish", "FishCollider" };

        public static int NameToLayer(string layerName)
        {
            int i = Array.IndexOf(names, layerName);
            return string.IsNullOrEmpty(layerName) ? -1 : i;
        }
    }
}
