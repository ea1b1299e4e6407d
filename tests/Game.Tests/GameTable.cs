using System.IO;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Enters a game the way the start program does (no Lua scripts, no server), hands it
    /// messages the way NetworkManager does and reads the widgets below its root.
    /// </summary>
    public static class GameTable
    {
        public const uint GameMain = 2000180;

        public static void Enter(string game)
        {
            Start.Program.Boot(Directory.CreateTempSubdirectory("game").FullName, null);
            Engine.Step(1);
            Start.Program.EnterGame(game);
            Engine.Step(2);
        }

        public static void Receive(CommonBase game, uint sub, object body)
        {
            Receive(game, GameMain, sub, body == null ? new byte[0] : body as byte[] ?? DataParse.StructToBytes(body));
        }

        public static void Receive(CommonBase game, uint main, uint sub, byte[] body)
        {
            _Define.NetMessageHead head = new _Define.NetMessageHead();
            head.dwMessageSize = (uint)(28 + body.Length);
            head.dwMainID = main;
            head.dwAssistantID = sub;
            game.HandleData(head, body);
        }

        /// <summary>
        /// A struct of zeros with its arrays at their wire length.
        /// </summary>
        public static T Blank<T>() where T : struct
        {
            return DataParse.BytesToStruct<T>(new byte[DataParse.GetStructLength<T>()]);
        }

        /// <summary>
        /// A body as the server stand-in logs it.
        /// </summary>
        public static string Hex(object body)
        {
            return System.Convert.ToHexString(DataParse.StructToBytes(body));
        }

        public static SUserBaseInfo User(int id, int station, string name, long money)
        {
            return new SUserBaseInfo { uiUserID = id, iDeskStation = station, szNickName = name, iMoney = money };
        }

        public static T Find<T>(Component root, string path) where T : Component
        {
            Transform child = root.transform.Find(path);
            Assert.NotNull(child);
            return child.GetComponent<T>();
        }

        public static string Text(Component root, string path)
        {
            return Find<UILabel>(root, path).text;
        }

        public static bool Shown(Component root, string path)
        {
            return root.transform.Find(path).gameObject.activeInHierarchy;
        }
    }
}
