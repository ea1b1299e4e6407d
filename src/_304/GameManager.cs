/*
 * Sends game-base messages to GameUIManager.Instance according to the assistant ID, and forwards
 * seat and refresh events to it. Messages with any other main ID, and assistant IDs that match no
 * case, are dropped. Instance is set in Awake before base.Awake runs.
 */
using UnityEngine;

namespace _304
{
    /// <summary>
    /// 游戏消息接收：把 2000180 的消息交给 GameUIManager 的对应方法，玩家进出和刷新也交给它
    /// </summary>
    public class GameManager : GameBase
    {
        public static GameManager Instance;

        /// <summary>
        /// 房间在钱不够时把玩家请出（房间通过 Action_NoMoneyTickRoom 告知）
        /// </summary>
        public bool IsTickRoom;

        void Awake()
        {
            Instance = this;
            base.Awake();
        }

        public override void HandleData(_Define.NetMessageHead headStruct, byte[] dataMsg)
        {
            if (headStruct.dwMainID != (uint)GameRoomConfig.NetMsgMain.ASS_GR_GAME_BASE)
            {
                return;
            }
            GameUIManager ui = GameUIManager.Instance;
            switch ((ASS_GAME_TYPE)headStruct.dwAssistantID)
            {
                case ASS_GAME_TYPE.GM_SUB_GAMESTATION:
                    // 两种场景包都以 bStation 开头
                    if (dataMsg[0] == (byte)MainGameState.ENUM_STATE_GAMBLE)
                    {
                        // When the first byte equals the gamble state, the bet-rate screen is
                        // restored. Any other state restores the play screen.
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
                    // The over message closes the bet-rate plane first and then exits it.
                    ui.CloseBetRatePlane();
                    ui.ExitBetRatePlane();
                    break;
                case ASS_GAME_TYPE.GM_SUB_ERROR:
                    // 服务器拒绝了这次下注：按钮恢复，可以再开始
                    Debug.LogError("game error " + (ErrorInfo)DataParse.BytesToStruct<ErrorCode>(dataMsg).uErrorId);
                    ui.GameUIResetGame();
                    break;
                case ASS_GAME_TYPE.GM_SUB_POOL_UPDATE:
                    // Only the PoolData field of the parsed PoolUpdate reaches the UI.
                    ui.PoolPlaneRefresh(DataParse.BytesToStruct<PoolUpdate>(dataMsg).PoolData);
                    break;
                case ASS_GAME_TYPE.GM_SUB_BIGWIN:
                    ui.AllUserOpen(dataMsg);
                    break;
            }
        }

        public override void Action_UserSit(SUserBaseInfo userInfo)
        {
            // The base class keeps the seat before the UI inserts the player, and on leaving it
            // drops the user before the UI removes the player.
            KeepUserSit(userInfo);
            GameUIManager.Instance.InsertPlayer(userInfo);
        }

        public override void Action_UserLeft(SUserBaseInfo userInfo)
        {
            KeepUserLeft(userInfo);
            GameUIManager.Instance.RemovePlayer(userInfo);
        }

        public override void Action_RefleshUserInfo(SUserBaseInfo userInfo)
        {
            // The whole player display is refreshed rather than only the user passed in.
            GameUIManager.Instance.UpDatePlayerInfo();
        }

        public override void Action_NoMoneyTickRoom()
        {
            // This only sets the flag. GameManager itself takes no further action on it.
            IsTickRoom = true;
        }
    }
}
