/*
 * Data shapes for a card game's messages and UI: per-phase station structs, pool messages, player
 * records, and enums naming states and message codes. Every type holds only fields. Arrays tagged
 * with MyType counts are managed arrays, so they stay null until something allocates them. Pool
 * message codes 2 to 5 sit apart from the game codes, which start at 1001.
 */
using System;

namespace _102
{
    public struct CMD_GM_Start
    {
        /// <summary>
        /// 局数或者剩余时间
        /// </summary>
        public long iMoney;
        public int iShowType;
    }

    public struct CMD_GM_State_Note
    {
        public int uNtStation;					// NT位置
        /// <summary>
        /// Tagged with count 4, one less than the count-5 arrays in the station structs below.
        /// </summary>
        [MyType(4)]
        public long[] iMaxXiaZhu;
    }

    public struct CMD_GM_RobNt_Result
    {
        public int uDeskStation;			// 抢庄位置
        public byte bIsQiang;			// 是否抢庄
    }

    public struct CMD_GM_NoteResult
    {
        // 下注位置
        public int uDeskStation;
        // 下注数量
        public long iMoney;
        public int iChouMaIndex;
    }

    public struct CMD_GM_Begin_OpenCard
    {
        public byte cbDeskStation;
    }

    public struct CMD_GM_OpenCard_Result
    {
        public int uDeskStation;	//亮牌位置
        public byte cbOpenCardIndex;
        /// <summary>
        /// The three card arrays carry different tags, 2, 3 and 5, so their lengths are not
        /// interchangeable.
        /// </summary>
        [MyType(2)]
        public byte[] iCardPoint;	//牌点数
        [MyType(3)]
        public byte[] iCardNt;		//牌的数量
        [MyType(5)]
        public byte[] bCard;		//该玩家的牌
        public int iCardType;	//牌的类型
    }

    public struct CMD_GM_Station_Agree
    {
        public byte bStation;
        public byte iVersion;
        public byte iVersion2;
        public byte iBeginTime;
        public byte iThinkTime;
        public byte iNtTime;
        public byte iShowCardTime;
        public int iActiveRewardVaul;
        public int iShowNNType;
    }

    /// <summary>
    /// Has the same leading fields as CMD_GM_Station_Agree, but iKaiPaiMode is inserted before
    /// iShowNNType, so the two cannot share one field order.
    /// </summary>
    public struct CMD_GM_Station_Next
    {
        public byte bStation;
        public byte iVersion;
        public byte iVersion2;
        public byte iBeginTime;
        public byte iThinkTime;
        public byte iNtTime;
        public byte iShowCardTime;
        public int iActiveRewardVaul;
        public int iKaiPaiMode;
        public int iShowNNType;
    }

    /// <summary>
    /// Unlike Agree and Next, this station puts iLeaveTime right after the time bytes and adds
    /// per-entry arrays tagged with count 5.
    /// </summary>
    public struct CMD_GM_Station_OpenCard
    {
        public byte bStation;
        public byte iVersion;
        public byte iVersion2;
        public byte iBeginTime;
        public byte iThinkTime;
        public byte iNtTime;
        public byte iShowCardTime;
        public int iLeaveTime;
        [MyType(5)]
        public long[] iXiaZhuNum;		//下注金额
        public int iNtStation;			//庄家位置
        [MyType(5)]
        public byte[] bIsDo;
        [MyType(5)]
        public int[] iCardType;
        [MyType(5)]
        public BYTE_5[] CardNN;
        [MyType(5)]
        public BYTE_5[] CardPoint;
        public int iActiveRewardVaul;
        public int iKaiPaiMode;
        [MyType(5)]
        public byte[] iDoShowCard;
        public int iShowNNType;
        [MyType(5)]
        public BYTE_5[] iUserCardList;
        [MyType(5)]
        public byte[] iUserCardCount;
        public byte cbCurSelectCarder;
        [MyType(5)]
        public byte[] cbOpenCardState;
    }

    public struct GameStation_1
    {
        public byte iVersion;
        public byte iVersion2;
    }

    /// <summary>
    /// CardTypeProCount is a byte beside a ten-slot array, and nothing here keeps it at or below
    /// 10.
    /// </summary>
    public struct CMD_GR_PoolConfig
    {
        [MyType(10)]
        public int[] CardTypePro;
        public byte CardTypeProCount;
        public byte cbPoolSwitch;
        public byte TaxKind;
        public int Tax;
    }

    public struct GameCutStruct
    {
        [MyType(5)]
        public long[] iTurePoint;
        [MyType(5)]
        public int[] llXiaZhuCount;
        [MyType(5)]
        public BYTE_5[] bCard;
        [MyType(5)]
        public int[] iCountCard;
        public int iFuWuFeiMoney;
        [MyType(5)]
        public int[] iCardType;
        [MyType(5)]
        public byte[] bLimit;
        public int iEndTimes;
    }

    public struct CMD_GR_PoolData_Fresh
    {
        public uint uRoomId;
        /// <summary>
        /// Pool money is 64-bit here, while the record and distribute structs below carry it as int
        /// and uint.
        /// </summary>
        public Int64 iPoolMoney;
    }

    public struct SUB_GM_PoolRecord
    {
        [MyType(80)]
        public byte[] sName;		//玩家昵称
        [MyType(19)]
        public byte[] sTime;		//时间
        /// <summary>
        /// Card type is a byte here, but uint in the distribute message and int in PoolPrizeInfo.
        /// </summary>
        public byte bCardType;				//牌型
        public uint cbFace;
        public int iPoolMoney;
    }

    public struct CMD_GR_PoolData_Distrubute
    {
        public uint uRoomId;		//房间ID
        public uint uDeskId;		//桌子ID
        public uint uUserId;		//获取奖金UserId
        public uint uCardType;		//获奖牌型
        public uint uPoolMoney;		//奖池金额
    }

    /// <summary>
    /// Money is held as a string, so any formatting of the amount happens before it is stored here.
    /// </summary>
    public struct PoolPrizeInfo
    {
        public string UserName;
        public string WinMoney;
        public uint UserImageNO;
        public int uCardType;
        public byte[] CardData;
    }

    /// <summary>
    /// 玩家信息
    /// </summary>
    public struct PlayerInfo
    {
        public int UserId;			//玩家ID
        /// <summary>
        /// UserImageNO is uint in this namespace's PlayerInfo, while the _103 and _105 versions use
        /// int.
        /// </summary>
        public uint UserImageNO;     //玩家头像
        public uint iPhotoFrame;     // 相框
        public string UserName;		//玩家昵称

        public Int64 UserMoney;      //玩家金币
        public string szGameSign;     //个人签名
        public int iWinCount;        //胜利次数
        public int iLostCount;       //失败次数

    }
public struct JiangChiInfo
{
    public string WinMoney;//奖池金额
    public string UserName;//玩家昵称
    public string DataTime;//时间
    public uint UserImageNO; //玩家头像  
    public int CardType;//牌型值
}

/// <summary>
/// Explicit values jump from 1 to 20, so the play phases run 20 to 24, and a state is identified by
/// its value, not its declaration order.
/// </summary>
public enum GAME_STATE
{
    GS_WAIT_SETGAME = 0,	//等待东家设置状态
	GS_WAIT_ARGEE = 1,		//等待同意设置状态
	GS_XUANZHUANG = 20,	//等待牌
	GS_XIAZHU		= 21,	//等待牌
	GS_FAPAI		= 22,	//等待牌
	GS_BIPAI		= 23,	//等待游戏开始
	GS_WAIT_NEXT	= 24,	//等待下一盘
}

public enum GAME_MSG_TYPE
{
    GM_SUB_GAMESTATION = 1001,
    GM_SUB_BEGIN = 1002,
    GM_SUB_ROBNT_NOTICE = 1004,
    GM_SUB_ROBNT_RESULT = 1005,
    GM_SUB_NTRESULT = 1006,
    GM_SUB_STATE_NOTE = 1007,
    GM_SUB_NOTERESULT = 1008,
    GM_SUB_SENDCARD = 1009,
    GM_SUB_OPENCARD = 1010,
    GM_SUB_OPENCARD_RESULT = 1011,
    GM_SUB_CONTINUE_SETTLEMENT = 1012,
    /// <summary>
    /// Pool codes use the small values 2 to 5, apart from the game codes of 1001 and up, so two
    /// ranges share one enum.
    /// </summary>
    SUB_GM_POOLDATA_FRESH = 2,

    SUB_GM_POOL_DISTRIBUTE = 3,
    SUB_GM_POOL_CONFIG = 4,
    SUB_GM_POOL_RECORD = 5,
}

public enum CardControl
{
    UiToLogicTypeCard = 10102001
}

/// <summary>
/// Members count up 0 to 5 with explicit values, so reordering them does not change their numbers.
/// </summary>
public enum CardUIControl
{
    GMTOUIGM_STATUS = 0,
    GMTOUIGM_BEGIN = 1,
    GMTOUIGM_REFLESHMYMONEY = 2,
    GMTOUIGM_USERDOWN = 3,
    GMTOUIGM_USERAGREE = 4,
    GMTOUIGM_QIANGZHUANGRSP = 5
}
}
