/*
 * Declares field layouts for a betting mini game and its prize pool: bet, open and settlement
 * records, message codes and a four-value status enum. SupperTag, JiangChiInfo, PoolPrizeInfo,
 * PlayerInfo, SUB_GM_PoolRecord and the CMD_GR_ pool structs repeat _301's field lists under
 * namespace _302. Code inside each namespace therefore resolves its own copy first. None of these
 * structs has a StructLayout attribute, so all follow default sequential layout.
 */
using System;
using _301;
namespace _302
{
    //小游戏 财富色子公共定义
    public struct SupperTag
    {
        public ControlInfo Control;
        public int mDeskStation;
        public int mRet;
    }

    public struct JiangChiInfo
    {
        public string WinMoney;
        public string UserName;
        public string DataTime;
        public uint UserImageNO;
        public int CardType;
    }
    public struct PoolPrizeInfo
    {
        public string UserName;
        public string WinMoney;
        public uint UserImageNO;
        public int uCardType;
        public byte[] CardData;
    }
    public struct PlayerInfo
    {
        public int UserId;
        public int UserImageNO;
        public uint iPhotoFrame;
        public string UserName;
        public Int64 UserMoney;
        public string szGameSign;
        public int iWinCount;
        public int iLostCount;
    }
    //公共协议
   public struct SUB_GM_PoolRecord
    {
        [MyTypeAttribute(80)]
        public byte[] sName;
        [MyTypeAttribute(19)]
        public byte[] sTime;
        public byte bCardType;
        public uint cbFace;
        public Int32 iPoolMoney;
    }
    public struct CMD_GR_PoolData_Fresh
    {
        public uint uRoomId;
        public Int64 iPoolMoney;
    }
    public struct CMD_GR_PoolData_Distrubute
    {
        public uint uRoomId;
        public uint uDeskId;
        public uint uUserId;
        public uint uCardType;
        public uint uPoolMoney;
    }
    public struct CMD_GR_PoolConfig
    {
        [MyTypeAttribute(10)]
        public Int32[] CardTypePro;
        public byte CardTypeProCount;
        public byte cbPoolSwitch;
        public byte TaxKind;//0:固定值,1:百分比
        public Int32 Tax;
        public Int32 iFetchPercent;
    };
    public struct CMD_GM_PlayerNote
    {
        /// <summary>
        /// Three Int32 fields, 12 bytes.
        /// </summary>
        public Int32 nDeskStation;
        public Int32 nBetIndex;
        public Int32 nMoney;
    };
    public struct CMD_GM_State_Open
    {
        public byte bStation;
        public Int32 iLeaveTime;
        public byte chZXHIndex;
        public byte chPriseIndex;
        public byte chAnimalIndex;
        public byte chColorIndex;
        public Int32 nChunYuBase; //本局该区域的总下注金额
        public Int32 nAnimalLight;
        public Int32 nColorLight; //用户区域下注金额
    };
    /// <summary>
    /// Repeats every field of CMD_GM_State_Open in order, then appends nDeskStation, nPoint,
    /// nUserMoney and nUserWinMoney.
    /// </summary>
    public struct CMD_GM_Settlement
    {
        public byte bStation;
        public Int32 iLeaveTime;
        public byte chZXHIndex;
        public byte chPriseIndex;
        public byte chAnimalIndex;
        public byte chColorIndex;
        public Int32 nChunYuBase; //本局该区域的总下注金额
        public Int32 nAnimalLight;
        public Int32 nColorLight; //用户区域下注金额
        public Int32 nDeskStation;
        public Int32 nPoint;
        public Int64 nUserMoney;
        public Int64 nUserWinMoney;
    };
    /// <summary>
    /// No access modifier, so the enum is internal. Values are explicit, 20 to 23.
    /// </summary>
    enum GAME_STATUS
    {
        GS_WAIT_BET = 20,				//等待下注
        GS_WAIT_PRISE = 21,			//等待开奖
        GS_WAIT_ACCOUNTS = 22,		//结算
        GS_WAIT_NEXT = 23,				//等待切换场景
    };
    /// <summary>
    /// Game codes run 1001 to 1011. Pool codes use 2 to 5 and 7, with 6 unassigned.
    /// </summary>
    public enum ASS_GAME_MSG_TYPE
    {
        GM_SUB_GAMESTATION = 1001,    //当前游戏场景
        GM_SUB_STATE_NOTE = 1002,    //下注状态
        GM_SUB_PLAYER_NOTE = 1003,             //玩家下注消息
        GM_SUB_CONTINUE_PRE_NOTE = 1004,  //玩家续押消息
        GM_SUB_CANCELCURNOTE = 1005,    //取消某局下的腿押注消息
        GM_SUB_CHANGE_NOTE = 1006,  //下注变化消息
        GM_SUB_STATE_OPENPRISE = 1007,       //开奖消息
        GM_SUB_STATE_SETTLEMENT = 1008,       //结算消息
        GM_SUB_STATION_STATISTICS = 1009,       //统计数据
        GM_SUB_USERS_BET = 1010,     //玩家下注列表
        GM_SUB_USER_NOTEINFO = 1011,     //玩家各个区域下注信息

        /////////以下奖池////////////////////
        SUB_GM_POOLDATA_FRESH = 2,	//更新奖池数据
        SUB_GM_POOL_DISTRIBUTE = 3,	//发送奖池奖励
        SUB_GM_POOL_CONFIG = 4,		//奖池配置
        SUB_GM_POOL_RECORD = 5,		//奖池信息协议
        SUB_GM_GAME_CONFIG = 7,		//系统维护配置
        ///////////以上为奖池/////////////////////
    }
}
