using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;
using UnityEngine;

namespace Start
{
    /// <summary>
    /// Does the host's part: makes the scene root with LuaFramework.Main, runs the frame loop until
    /// Application.Quit or for the seconds given, then prints the scene as a screen would show it.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            int code = Run(args, Console.Out);
            Environment.Exit(code);
            return code;
        }

        public static int Run(string[] args, TextWriter output)
        {
            Dictionary<string, string> settings = Settings(args);
            if (settings == null)
            {
                output.WriteLine("usage: Start [--data DIR] [--lua DIR] [--seconds N] [--server HOST:PORT | --messages FILE]");
                return 2;
            }
            string value;
            if (settings.TryGetValue("data", out value))
            {
                Application.DataFolder = value;
            }
            if (settings.TryGetValue("lua", out value))
            {
                LuaInterface.LuaFileUtils.LuaRoot = value;
            }
            float seconds = settings.TryGetValue("seconds", out value) ? float.Parse(value, System.Globalization.CultureInfo.InvariantCulture) : 3f;
            if (settings.TryGetValue("server", out value))
            {
                string[] server = value.Split(':');
                LuaFramework.NetworkManager.ServerHost = server[0];
                LuaFramework.NetworkManager.ServerPort = int.Parse(server[1]);
            }
            else if (settings.TryGetValue("messages", out value))
            {
                LuaFramework.NetworkManager.ServerHost = "127.0.0.1";
                LuaFramework.NetworkManager.ServerPort = GameServer.Start(0, value, (int)seconds + 5);
            }

            Engine.Reset();
            GameObject root = new GameObject("GameManager");
            root.AddComponent<LuaFramework.Main>();
            Stopwatch clock = Stopwatch.StartNew();
            int frames = (int)Math.Ceiling(seconds / Engine.FrameTime);
            for (int i = 0; i < frames && !Engine.QuitRequested; i++)
            {
                Engine.Step(1);
                int wait = (int)((i + 1) * Engine.FrameTime * 1000 - clock.ElapsedMilliseconds);
                if (wait > 0)
                {
                    Thread.Sleep(wait);
                }
            }
            output.Write(ScenePrinter.Print());
            Engine.Shutdown();
            return 0;
        }

        static Dictionary<string, string> Settings(string[] args)
        {
            Dictionary<string, string> settings = new Dictionary<string, string>();
            for (int i = 0; i < args.Length; i += 2)
            {
                if (!args[i].StartsWith("--") || i + 1 >= args.Length)
                {
                    return null;
                }
                settings[args[i].Substring(2)] = args[i + 1];
            }
            return settings;
        }
    }
}
