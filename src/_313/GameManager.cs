using UnityEngine;
using GameRoomConfig;

namespace _313
{
    /// <summary>
    /// The game's message receiver: the bonus messages of the server go to GameUIManager, and the
    /// room's seat events to the player heads.
    /// </summary>
    public class GameManager : GameBase
    {
        private static GameManager _instance;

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
            if (headStruct.dwMainID != (uint)NetMsgMain.ASS_GR_GAME_BASE)
            {
                return;
            }
            switch ((int)headStruct.dwAssistantID)
            {
                case GameDefine.GM_SUB_GAMESTATION:
                    if (dataMsg.Length == DataParse.GetStructLength<GameDefine.CMD_GM_Station_Bonus>())
                    {
                        GameUIManager.Instance.OpenBounsGamePlane(DataParse.BytesToStruct<GameDefine.CMD_GM_Station_Bonus>(dataMsg));
                    }
                    break;
                case GameDefine.GM_SUB_BONUS:
                    GameUIManager.Instance.PlayBonus_Result(DataParse.BytesToStruct<GameDefine.CMD_GM_Bonus>(dataMsg));
                    break;
            }
        }

        public override void Action_UserSit(SUserBaseInfo userInfo)
        {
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
            int index = UserBaseInfo.FindIndex(u => u.uiUserID == userInfo.uiUserID);
            if (index >= 0)
            {
                UserBaseInfo[index] = userInfo;
            }
            GameUIManager.Instance.UpDatePlayerInfo();
        }
    }
}
