/*
 * Holds the game-server connection and passes each received message to the open game on the main
 * thread. The static constructor reads GAME_SERVER. Awake then publishes Instance and creates the
 * socket, and Start connects only when a host and a positive port are set. Socket threads call
 * AddEvent, which moves the enqueue onto the main thread through ThreadManager. Update then drains
 * the queue into the CommonBase found in the scene.
 */
using System;
using System.Collections.Generic;

namespace LuaFramework
{
    /// <summary>
    /// The connection to the game's server, registered on AppFacade. It connects to ServerHost and
    /// ServerPort (the start sets them; GAME_SERVER=host:port gives them by default) and hands each
    /// message, on the main thread, to the CommonBase of the game that is open.
    /// </summary>
    public class NetworkManager : Manager
    {
        public static string MyPass = string.Empty;
        public static uint MyIp;

        public static string ServerHost;
        public static int ServerPort;

        public static NetworkManager Instance { get; private set; }

        NetSocket socket;

        /// <summary>
        /// 收到的消息，等待打开的游戏接收（只在主线程使用）
        /// </summary>
        Queue<netdata> events = new Queue<netdata>();

        static NetworkManager()
        {
            string[] server = (Environment.GetEnvironmentVariable("GAME_SERVER") ?? string.Empty).Split(':');
            if (server.Length == 2)
            {
                ServerHost = server[0];
                // If the port does not parse, ServerPort stays 0, which Start treats as no server.
                int.TryParse(server[1], out ServerPort);
            }
        }

        void Awake()
        {
            // AddEvent reaches the queue through Instance, so messages need this to have run.
            Instance = this;
            socket = new NetSocket();
        }

        void Start()
        {
            if (string.IsNullOrEmpty(ServerHost) || ServerPort <= 0)
            {
                LogUtility.Log(false, "NetworkManager: no game server set (GAME_SERVER=host:port), not connecting");
                return;
            }
            LogUtility.Log(false, "NetworkManager: connecting to {0}:{1}", ServerHost, ServerPort);
            socket.Async_Connect(ServerHost, ServerPort);
        }

        void Update()
        {
            // Returning early skips the scene search on frames with nothing queued.
            if (events.Count == 0)
            {
                return;
            }
            CommonBase game = FindObjectOfType<CommonBase>();
            // With no game open, messages stay queued and are delivered once a CommonBase exists.
            if (game == null)
            {
                return;
            }
            // All waiting messages are handed over in one frame, in arrival order.
            while (events.Count > 0)
            {
                netdata data = events.Dequeue();
                game.HandleData(data.headStruct, data.mainMsg);
            }
        }

        void OnDestroy()
        {
            socket.CloseSocket();
        }

        public static void ConnectSuccess()
        {
            LogUtility.Log(false, "NetworkManager: connected to {0}:{1}", ServerHost, ServerPort);
        }

        public static void ConnectErro()
        {
            LogUtility.LogError(false, "NetworkManager: could not connect to {0}:{1}", ServerHost, ServerPort);
        }

        public static void DissConnect()
        {
            LogUtility.Log(false, "NetworkManager: disconnected");
        }

        /// <summary>
        /// Called on a socket thread: the message goes to the main thread.
        /// </summary>
        public static void AddEvent(netdata data)
        {
            ThreadManager.RunByMainThread(() =>
            {
                // The enqueue itself runs on the main thread, the same thread Update drains from,
                // so the queue needs no lock.
                Instance.events.Enqueue(data);
            });
        }

        public void SendData(int mainId, int assistantID)
        {
            socket.SendData(mainId, assistantID);
        }

        public void SendData(byte[] mainMsg, int mainId, int assistantID)
        {
            socket.SendData(mainMsg, mainId, assistantID);
        }

        public void SendData<T>(T t, int mainId, int assistantID) where T : struct
        {
            socket.SendData<T>(t, mainId, assistantID);
        }
    }
}
