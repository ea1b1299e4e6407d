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
                output.WriteLine("usage: Start [--data DIR] [--lua DIR] [--seconds N] [--server HOST:PORT | --messages FILE] [--service HOST:PORT | --service-data DIR] [--game ID] [--seat N]");
                return 2;
            }
            string value;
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
            if (settings.TryGetValue("service", out value))
            {
                Environment.SetEnvironmentVariable("GAME_SERVICE_HOST", "http://" + value);
            }
            else if (settings.TryGetValue("service-data", out value))
            {
                Environment.SetEnvironmentVariable("GAME_SERVICE_HOST", "http://127.0.0.1:" + ServiceServer.Start(value, (int)seconds + 5));
            }
            if (settings.TryGetValue("seat", out value))
            {
                CommonBase.MyUserInfo.iDeskStation = int.Parse(value);
            }
            Boot(settings.TryGetValue("data", out value) ? value : null, settings.TryGetValue("lua", out value) ? value : null);
            Stopwatch clock = Stopwatch.StartNew();
            int frames = (int)Math.Ceiling(seconds / Engine.FrameTime);
            for (int i = 0; i < frames && !Engine.QuitRequested; i++)
            {
                Engine.Step(1);
                if (i == 0 && settings.TryGetValue("game", out value))
                {
                    EnterGame(value);
                }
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

        /// <summary>
        /// Sets the folders (null keeps the default) and makes the scene root with LuaFramework.Main.
        /// </summary>
        public static GameObject Boot(string dataFolder, string luaFolder)
        {
            Engine.Reset();
            if (dataFolder != null)
            {
                Application.DataFolder = dataFolder;
            }
            LuaInterface.LuaFileUtils.LuaRoot = luaFolder;
            Ship(Path.Combine(AppContext.BaseDirectory, "data"));
            GameObject root = new GameObject("GameManager");
            root.AddComponent<LuaFramework.Main>();
            return root;
        }

        /// <summary>
        /// Enters a game as the hall would: its prefab (a blank placeholder bundle in the data folder)
        /// is loaded through GameResourceManager and its root gets the components that the game's
        /// prefab root holds: the folder's GameManager, and its GameUIManager where it has one. The
        /// game is there a frame later.
        /// </summary>
        public static void EnterGame(string game)
        {
            uint id;
            string ns = uint.TryParse(game, out id) ? (id == 208 ? "Game_208" : "_" + game) : game;
            System.Reflection.Assembly assembly = typeof(CommonBase).Assembly;
            Type manager = assembly.GetType(ns + ".GameManager");
            if (manager == null)
            {
                UnityEngine.Debug.LogError("no game " + game);
                return;
            }
            Type ui = assembly.GetType(ns + ".GameUIManager");
            string bundle = game + "/Phone/Prefab/Game/gamegroup.u3d";
            string file = LuaFramework.Util.DataPath + bundle;
            if (!File.Exists(file))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(file));
                File.WriteAllBytes(file, new byte[0]);
            }
            LuaFramework.GameResourceManager.GameId = id;
            LuaFramework.LuaHelper.GetGameResManager().LoadPrefab(bundle, "gamegroup", objs =>
            {
                GameObject go = (GameObject)UnityEngine.Object.Instantiate(objs[0]);
                go.SetActive(false);
                if (ui != null)
                {
                    go.AddComponent(ui);
                }
                go.AddComponent(manager);
                go.SetActive(true);
            });
        }

        /// <summary>
        /// Puts the blank placeholder bundles that ship with the start (a folder laid out as the data
        /// folder) into the data folder where a file is missing, as the games' downloaded packages.
        /// </summary>
        static void Ship(string shipped)
        {
            foreach (string file in Directory.GetFiles(shipped, "*", SearchOption.AllDirectories))
            {
                string to = Path.Combine(Application.DataFolder, Path.GetRelativePath(shipped, file));
                if (!File.Exists(to))
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(to));
                    File.Copy(file, to);
                }
            }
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
