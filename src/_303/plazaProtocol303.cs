/*
 * Declares bet, player and state shapes for another betting game, whose per-area arrays are marked
 * for 12 entries, together with its message codes and a small AudioInfo record of a string and a
 * float.
 */
using System;
namespace _303
{
    public struct CMD_GM_PlayerNoteInfo
    {
        public Int32 mUserID;
        public Int32 mDeskStation;
        public Int64 mUserMoney;
        public Int64 mWinMoney;
        /// <summary>
        /// Marked for 12 entries, the same count as the AreaNoteMoney and NoteMoney arrays below.
        /// </summary>
        [MyTypeAttribute(12)]
        public Int64[] mNote;
    }
    public struct CMD_GM_PlayerNoteInfoList
    {
        /// <summary>
        /// A user count only, with no player array.
        /// </summary>
        public Int32 mUserCount;
    }
    public struct CMD_GM_NoteData
    {
        public int nDeskStation;
        public int AreaIndex;
        public int NoteKind;
        public int NoteMoney;
    };
    public struct CMD_GM_ContinuePreNote
    {
        public int nDeskStation;
        [MyTypeAttribute(12)]
        public Int64[] AreaNoteMoney;
    };
    public struct CMD_GM_CancelCurrentNote
    {
        /// <summary>
        /// The array comes first and nDeskStation last, the reverse of CMD_GM_ContinuePreNote.
        /// </summary>
        [MyTypeAttribute(12)]
        public Int64[] NoteMoney;
        public int nDeskStation;
    };
    public struct CMD_GM_StateUpdate // 场景状态切换
    {
        /// <summary>
        /// The state is uint here, wider than the byte state in _301's switch structs.
        /// </summary>
        public uint iState;
        public Int32 Tick;
    }
    /// <summary>
    /// Game codes 1001 to 1010 and pool codes 2 to 5 plus 7, the same pool numbers as _302.
    /// </summary>
    public enum ASS_GAME_MSG_TYPE
    {
        GM_SUB_GAMESTATION = 1001,    //当前游戏场景
        GM_SUB_STATEUPDATE = 1002,    //场景状态切换
        GM_SUB_NOTE = 1003,             //玩家下注消息
        GM_SUB_KEYNOTE = 1004,          //快捷押注消息
        GM_SUB_CONTINUEPRENOTE = 1005,  //玩家续押消息
        GM_SUB_CANCELCURNOTE = 1006,    //取消某局下的腿押注消息
        GM_SUB_PLAYER_NOTEINFO = 1007,  //玩家各个区域下注总额消息
        GM_SUB_SETTLEMENT = 1008,       //结算消息
        GM_SUB_STATISTICS = 1009,       //统计数据
        GM_SUB_USERNOTEINFO = 1010,			//玩家各个区域下注信息

        /////////以下奖池////////////////////
        SUB_GM_POOLDATA_FRESH = 2,	//更新奖池数据
        SUB_GM_POOL_DISTRIBUTE = 3,	//发送奖池奖励
        SUB_GM_POOL_CONFIG = 4,		//奖池配置
        SUB_GM_POOL_RECORD = 5,		//奖池信息协议
        SUB_GM_GAME_CONFIG = 7,		//系统维护配置
        ///////////以上为奖池/////////////////////
    }

    public struct AudioInfo
    {
        public string strAudio;
        public float   time;
    }

}
