/*
 * Routes this game's server messages to GameUIManager and keeps the UserBaseInfo list in step with
 * seat, leave and refresh events. Messages with other main codes are ignored, and most payloads
 * are passed on as raw bytes for the UI side to parse. The user list holds at most one entry per
 * user id, and the player's own user gets no player head.
 */
using UnityEngine;
using GameRoomConfig;

namespace _311
{
    /// <summary>
    /// The game's message receiver: each game message of the server goes to its GameUIManager
    /// handler, and the room's seat events to the player heads.
    /// </summary>
    public class GameManager : GameBase
    {
        /// <summary>
        /// 房间踢出游戏币低于进入限制的玩家
        /// </summary>
        public bool IsTickRoom = true;

        private static GameManager _instance;

        public static GameManager Instance
        {
            get
            {
                // Found in the scene on first use and then cached; it stays null if the scene has
                // no GameManager.
                if (_instance == null)
                {
                    _instance = FindObjectOfType<GameManager>();
                }
                return _instance;
            }
        }

        public override void HandleData(_Define.NetMessageHead headStruct, byte[] dataMsg)
        {
            if (headStruct.dwMainID != (uint)NetMsgMain.ASS_GR_GAME_BASE)
            {
                return;
            }
            GameUIManager ui = GameUIManager.Instance;
            switch ((ASS_GAME_TYPE)headStruct.dwAssistantID)
            {
                case ASS_GAME_TYPE.GM_SUB_GAMESTATION:
                    // 两种状态数据包长度不同
                    if (dataMsg.Length == DataParse.GetStructLength<CMD_GM_Station_GuessBigSmall>())
                    {
                        ui.GameStation_BetRate(dataMsg);
                    }
                    else
                    {
                        ui.GameStation_Play(dataMsg);
                    }
                    break;
                case ASS_GAME_TYPE.GM_SUB_GAMERESULT:
                    ui.PlayGame_Result(dataMsg);
                    break;
                case ASS_GAME_TYPE.GM_SUB_GUESSBIGSMALL:
                    ui.PlayBetRate_Result(dataMsg);
                    break;
                case ASS_GAME_TYPE.GM_SUB_GUESSBIGSMALL_OVER:
                    // When guessing ends, the panel is first closed and then exited.
                    ui.CloseBetRatePlane();
                    ui.ExitBetRatePlane();
                    break;
                case ASS_GAME_TYPE.GM_SUB_ERROR:
                    Debug.LogError("game error " + (ErrorInfo)DataParse.BytesToStruct<ErrorCode>(dataMsg).uErrorId);
                    break;
                case ASS_GAME_TYPE.GM_SUB_BIGWIN:
                    ui.AllUserOpen(dataMsg);
                    break;
            }
        }

        public override void Action_UserSit(SUserBaseInfo userInfo)
        {
            // Removing by user id before adding keeps one entry per user when a seat event
            // repeats.
            UserBaseInfo.RemoveAll(u => u.uiUserID == userInfo.uiUserID);
            UserBaseInfo.Add(userInfo);
            // The player's own user stays in the list but is not added as a player head.
            if (userInfo.uiUserID != MyUserInfo.uiUserID)
            {
                GameUIManager.Instance.InsertPlayer(userInfo);
            }
        }

        public override void Action_UserLeft(SUserBaseInfo userInfo)
        {
            UserBaseInfo.RemoveAll(u => u.uiUserID == userInfo.uiUserID);
            GameUIManager.Instance.RemovePlayer(userInfo);
        }

        public override void Action_RefleshUserInfo(SUserBaseInfo userInfo)
        {
            int index = UserBaseInfo.FindIndex(u => u.uiUserID == userInfo.uiUserID);
            // An unknown user is not added, but the player heads are refreshed in any case.
            if (index >= 0)
            {
                UserBaseInfo[index] = userInfo;
            }
            GameUIManager.Instance.UpDatePlayerInfo();
        }
    }
}
