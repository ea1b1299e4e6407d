/*
 * Receives the spin game's server messages and passes them to GameUIManager as decoded structs. It
 * also mirrors seat changes into UserBaseInfo. Before BytesToStruct, each packet's length is
 * checked against DataParse's struct length. A mismatch is logged and the packet dropped, not
 * parsed. The station message is told apart by length, and every seat event ends in a full head
 * refresh.
 */
using UnityEngine;
using GameRoomConfig;

namespace _313
{
    /// <summary>
    /// The game's message receiver: the station, spin result and bonus messages of the server go to
    /// GameUIManager, and the room's seat events to the player heads.
    /// </summary>
    public class GameManager : GameBase
    {
        private static GameManager _instance;

        /// <summary>
        /// Finds the scene's GameManager on first access and caches it.
        /// </summary>
        public static GameManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = FindObjectOfType<GameManager>();
                }
                return _instance;
            }
        }

        public override void HandleData(_Define.NetMessageHead headStruct, byte[] dataMsg)
        {
            // Non-game main IDs return here unhandled.
            if (headStruct.dwMainID != (uint)NetMsgMain.ASS_GR_GAME_BASE)
            {
                return;
            }
            GameUIManager ui = GameUIManager.Instance;
            // The cast to int lets the cases use GameDefine's int constants directly.
            switch ((int)headStruct.dwAssistantID)
            {
                case GameDefine.GM_SUB_GAMESTATION:
                    // 两种状态数据包长度不同：小游戏中或普通游戏
                    if (dataMsg.Length == DataParse.GetStructLength<GameDefine.CMD_GM_Station_Bonus>())
                    {
                        // The bonus check compares lengths directly, so a packet that is not a
                        // bonus station logs nothing before the play check.
                        ui.OpenBounsGamePlane(DataParse.BytesToStruct<GameDefine.CMD_GM_Station_Bonus>(dataMsg));
                    }
                    else if (IsMatchLength<GameDefine.CMD_GM_Station_Play>(dataMsg))
                    {
                        // A play-length packet restores bet lines, bet, money and free count. A
                        // packet matching neither layout is logged by IsMatchLength and ignored.
                        ui.GameStation_Play(DataParse.BytesToStruct<GameDefine.CMD_GM_Station_Play>(dataMsg));
                    }
                    break;
                case GameDefine.GM_SUB_GAMERESULT:
                    if (IsMatchLength<GameDefine.CMD_GM_PlayRollResult>(dataMsg))
                    {
                        ui.PlayGame_Result(DataParse.BytesToStruct<GameDefine.CMD_GM_PlayRollResult>(dataMsg));
                    }
                    break;
                case GameDefine.GM_SUB_BONUS:
                    if (IsMatchLength<GameDefine.CMD_GM_Bonus>(dataMsg))
                    {
                        ui.PlayBonus_Result(DataParse.BytesToStruct<GameDefine.CMD_GM_Bonus>(dataMsg));
                    }
                    break;
            }
        }

        /// <summary>
        /// The new modifier hides the inherited member of this name. It returns false and logs the
        /// struct length and the received length when they differ.
        /// </summary>
        private new bool IsMatchLength<T>(byte[] dataMsg)
        {
            int length = DataParse.GetStructLength<T>();
            if (length != dataMsg.Length)
            {
                Debug.LogError("len not match! clent=" + length + " server=" + dataMsg.Length);
                return false;
            }
            return true;
        }

        public override void Action_UserSit(SUserBaseInfo userInfo)
        {
            // Removing first keeps one entry per user id. The local player needs no check here,
            // since UpDatePlayerInfo filters it out itself.
            UserBaseInfo.RemoveAll(u => u.uiUserID == userInfo.uiUserID);
            UserBaseInfo.Add(userInfo);
            GameUIManager.Instance.UpDatePlayerInfo();
        }

        public override void Action_UserLeft(SUserBaseInfo userInfo)
        {
            UserBaseInfo.RemoveAll(u => u.uiUserID == userInfo.uiUserID);
            GameUIManager.Instance.UpDatePlayerInfo();
        }

        public override void Action_RefleshUserInfo(SUserBaseInfo userInfo)
        {
            // An update for an unknown user is dropped, but the heads are still refreshed.
            int index = UserBaseInfo.FindIndex(u => u.uiUserID == userInfo.uiUserID);
            if (index >= 0)
            {
                UserBaseInfo[index] = userInfo;
            }
            GameUIManager.Instance.UpDatePlayerInfo();
        }
    }
}
