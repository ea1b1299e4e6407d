using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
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
                output.WriteLine("usage: Start [--data DIR] [--lua DIR] [--seconds N] [--server HOST:PORT | --messages FILE] [--service HOST:PORT | --service-data DIR] [--game ID] [--seat N] [--room NAME] [--players FILE] [--input FILE]");
                return 2;
            }
            string value;
            float seconds = settings.TryGetValue("seconds", out value) ? float.Parse(value, System.Globalization.CultureInfo.InvariantCulture) : 3f;
            List<SUserBaseInfo> players;
            List<(float at, string action, string path)> input;
            try
            {
                players = settings.TryGetValue("players", out value) ? Players(value) : null;
                input = settings.TryGetValue("input", out value) ? Touches(value) : new List<(float at, string action, string path)>();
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
            }
            catch (FormatException e)
            {
                output.WriteLine(e.Message);
                return 2;
            }
            if (settings.TryGetValue("service", out value))
            {
                Environment.SetEnvironmentVariable("GAME_SERVICE_HOST", "http://" + value);
            }
            else if (settings.TryGetValue("service-data", out value))
            {
                Environment.SetEnvironmentVariable("GAME_SERVICE_HOST", "http://127.0.0.1:" + ServiceServer.Start(value, (int)seconds + 5));
            }
            Boot(settings.TryGetValue("data", out value) ? value : null, settings.TryGetValue("lua", out value) ? value : null);
            // The hall's part, after the boot: closing a socket puts the seat back to 255.
            if (players != null)
            {
                SUserBaseInfo me = players[0];
                CommonBase.MyUserInfo.uiUserID = me.uiUserID;
                CommonBase.MyUserInfo.iDeskStation = me.iDeskStation;
                CommonBase.MyUserInfo.iMoney = me.iMoney;
                CommonBase.MyUserInfo.szNickName = me.szNickName;
                players[0] = CommonBase.MyUserInfo;
            }
            if (settings.TryGetValue("seat", out value))
            {
                CommonBase.MyUserInfo.iDeskStation = int.Parse(value);
            }
            if (settings.TryGetValue("room", out value))
            {
                CommonBase.szGameRoomName = value;
            }
            Stopwatch clock = Stopwatch.StartNew();
            int frames = (int)Math.Ceiling(seconds / Engine.FrameTime);
            for (int i = 0; i < frames && !Engine.QuitRequested; i++)
            {
                Engine.Step(1);
                if (i == 0 && settings.TryGetValue("game", out value))
                {
                    EnterGame(value, players);
                }
                while (input.Count > 0 && input[0].at <= (i + 1) * Engine.FrameTime + 0.0001f)
                {
                    Touch(input[0].action, input[0].path);
                    input.RemoveAt(0);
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
        /// game is there a frame later; the players given are then seated through its Action_UserSit.
        /// </summary>
        public static void EnterGame(string game, List<SUserBaseInfo> players = null)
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
                Component component = go.AddComponent(manager);
                go.SetActive(true);
                if (players != null)
                {
                    // Its Start runs after the game's own, in the frame where the game starts.
                    Hall hall = new GameObject("Hall").AddComponent<Hall>();
                    hall.Game = (GameBase)component;
                    hall.Players = players;
                }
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

        /// <summary>
        /// The hall seating the room's players as they sit down, once the game has started.
        /// </summary>
        sealed class Hall : MonoBehaviour
        {
            public GameBase Game;
            public List<SUserBaseInfo> Players;

            void Start()
            {
                foreach (SUserBaseInfo user in Players)
                {
                    UnityEngine.Debug.Log("Start: " + user.szNickName + " (" + user.uiUserID + ") sits at station " + user.iDeskStation);
                    Game.Action_UserSit(user);
                }
                Destroy(gameObject);
            }
        }

        /// <summary>
        /// A touch on an active object of the scene (its path from its root object, as the printed scene
        /// shows it), sent as NGUI's UICamera does; the touch position is where the UI camera shows the
        /// object, and mouse button 0 goes down (press), up (release) or both (click).
        /// </summary>
        public static void Touch(string action, string path)
        {
            string[] names = path.Split('/');
            Transform found = null;
            foreach (GameObject go in Engine.SceneObjects())
            {
                if (go.transform.parent == null && go.activeInHierarchy && go.name == names[0])
                {
                    found = go.transform;
                    break;
                }
            }
            for (int i = 1; i < names.Length && found != null; i++)
            {
                Transform parent = found;
                found = null;
                foreach (Transform child in parent)
                {
                    if (child.name == names[i] && child.gameObject.activeInHierarchy)
                    {
                        found = child;
                        break;
                    }
                }
            }
            // UICamera's ray reaches only an enabled collider; a release goes to the object pressed.
            if (found == null || action != "release" && Array.Exists(found.GetComponents<Collider>(), c => !c.enabled))
            {
                UnityEngine.Debug.LogWarning("Start: input " + action + ": no active object " + path);
                return;
            }
            UnityEngine.Debug.Log("Start: input " + action + " " + path);
            if (action != "release")
            {
                // NGUI's camera is orthographic, of size 1: a world unit is half the screen's height.
                Vector3 at = found.position * (Screen.height / 2f);
                UICamera.lastEventPosition = new Vector2(Screen.width / 2f + at.x, Screen.height / 2f + at.y);
                UnityEngine.Input.mousePosition = UICamera.lastEventPosition;
            }
            UnityEngine.Input.Touch(action != "release", action != "press");
            if (action == "click")
            {
                UICamera.Click(found.gameObject);
            }
            else
            {
                UICamera.Notify(found.gameObject, "OnPress", action == "press");
            }
        }

        /// <summary>
        /// The room's players, one a line: "userID station money nickname"; the first is the player himself.
        /// </summary>
        static List<SUserBaseInfo> Players(string file)
        {
            List<SUserBaseInfo> players = new List<SUserBaseInfo>();
            foreach (string[] words in Lines(file, 4, "userID station money nickname"))
            {
                int id, station;
                long money;
                if (!int.TryParse(words[0], out id) || !int.TryParse(words[1], out station) || !long.TryParse(words[2], out money))
                {
                    throw Bad(file, string.Join(" ", words), "userID station money nickname");
                }
                players.Add(new SUserBaseInfo { uiUserID = id, iDeskStation = station, iMoney = money, szNickName = words[3] });
            }
            if (players.Count == 0)
            {
                throw new FormatException(file + ": no players");
            }
            return players;
        }

        /// <summary>
        /// The touches, one a line: "SECONDS click|press|release PATH", in the order of their time.
        /// </summary>
        static List<(float at, string action, string path)> Touches(string file)
        {
            List<(float at, string action, string path)> input = new List<(float at, string action, string path)>();
            foreach (string[] words in Lines(file, 3, "SECONDS click|press|release PATH"))
            {
                float at;
                if (!float.TryParse(words[0], NumberStyles.Float, CultureInfo.InvariantCulture, out at) || Array.IndexOf(new[] { "click", "press", "release" }, words[1]) < 0)
                {
                    throw Bad(file, string.Join(" ", words), "SECONDS click|press|release PATH");
                }
                input.Add((at, words[1], words[2]));
            }
            input.Sort((a, b) => a.at.CompareTo(b.at));
            return input;
        }

        /// <summary>
        /// The lines of a file split into the words given (the last one takes the rest of the line); '#'
        /// starts a comment.
        /// </summary>
        static List<string[]> Lines(string file, int count, string format)
        {
            List<string[]> lines = new List<string[]>();
            foreach (string raw in File.ReadAllLines(file))
            {
                int comment = raw.IndexOf('#');
                string[] words = (comment >= 0 ? raw.Substring(0, comment) : raw).Split((char[])null, count, StringSplitOptions.RemoveEmptyEntries);
                if (words.Length == 0)
                {
                    continue;
                }
                if (words.Length < count)
                {
                    throw Bad(file, raw, format);
                }
                words[count - 1] = words[count - 1].Trim();
                lines.Add(words);
            }
            return lines;
        }

        static FormatException Bad(string file, string line, string format)
        {
            return new FormatException(file + ": \"" + line + "\" is not \"" + format + "\"");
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
