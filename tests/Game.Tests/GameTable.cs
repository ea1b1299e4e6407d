using System.IO;
using UnityEngine;

namespace Game.Tests
{
    /// <summary>
    /// Enters a game the way the start program does (no Lua scripts, no server) and hands it
    /// messages the way NetworkManager does.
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
    }
}
