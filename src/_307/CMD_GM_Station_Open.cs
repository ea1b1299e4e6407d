/*
 * Declares the data carried for one betting game's reconnect snapshots, jackpot pool, bets and
 * display records. CMD_GM_Station_Open holds the same fields in the same order as
 * CMD_GM_Station_Settlement below: timers, banker limits, the player's eight per-area bets, six
 * chip values, eight multipliers, a 20-entry result list with its count, and the prize index. It
 * also holds win totals and a ranking of up to five seats and amounts. None of the structs has
 * behaviour; each is a plain value container. The enums give names to phase, special-prize and
 * comparison codes. Array fields carry their element count in a MyTypeAttribute next to them.
 */
using System;
using System.Runtime.InteropServices;
using _302;
#pragma warning disable 1591

// memberSet begin
namespace _307
{
    /// <summary>
    /// 正常开始(根据GameState来),由于断线重连状态包
    /// 游戏正在结算的过程中
    /// </summary>
    public struct CMD_GM_Station_Open
    {
        //游戏状态数值
        public byte bStation;
        //游戏版本号
        public byte iVersion;
        //游戏版本号
        public byte iVersion2;
        //桌子上的位置号
        public byte bDeskStation;
        //剩余秒数
        public int iLeftTick;
        //单个状态总共的秒数
        public int iTick;


        //当前状态保留字段2(上庄限制)
        public long iNtLeastMoney;
        //当前状态保留字段3(上庄限制)
        public int NtLeastGames;
        //庄家的位置
        public int iNtStation;

        //自己在各个区域下注的数额
        [MyTypeAttribute(8)]
        public long[] SelfAreaNotes;
        //自己一共下注的数额
        public long SelfTotalNotes;


        //押分值的筹码
        [MyTypeAttribute(6)]
        public int[] Chip;


        //倍数
        [MyTypeAttribute(8)]
        public byte[] Base;

        //输赢结果列表
        [MyTypeAttribute(20)]
        public byte[] ResultList;
        //结果个数
        public int ResultCount;


        /// <summary>
        /// 本局游戏开牌序号(由于断线重连显示中奖区域)
        /// </summary>
        public byte PrizeIndex;
        /// <summary>
        /// 本局开到的路子(由于断线重连显示中奖区域)
        /// </summary>
        public byte PrizeRoadIndex;


        /// <summary>
        /// 输赢积分(用于断线重连再结算阶段下一局的前面提示结算有用)
        /// </summary>
        public long WinMoney;
        /// <summary>
        /// 庄家总获利(用于断线重连再结算阶段下一局的前面提示结算有用)
        /// </summary>
        public long mBankerWinMoney;


        //排名的数目
        public byte RankingCount;
        //排名玩家的位置
        [MyTypeAttribute(5)]
        public byte[] RankingStation;
        //排名玩家赢的钱
        [MyTypeAttribute(5)]
        public long[] RankingMoney;
    };
    struct CMD_GM_Station_PrizeCounter
    {
        //8路里面每路闲家庄家的局数
        [MyTypeAttribute(8)]
        public long[] AreaNotes;
        //游戏里面闲家和庄家的局数总和
        public int TotalNotes;
    }
    /// <summary>
    /// Same fields as CMD_GM_Station_Open, but with sequential Pack = 1 layout, so nothing is
    /// padded: the four leading bytes put iLeftTick at offset 4, iTick at 8 and iNtLeastMoney at
    /// 12. If a field changes in either struct without the other, the two no longer line up.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct CMD_GM_Station_Settlement
    {
        //游戏状态数值
        public byte bStation;
        //游戏版本号
        public byte iVersion;
        //游戏版本号
        public byte iVersion2;
        //桌子上的位置号
        public byte bDeskStation;
        //剩余秒数
        public int iLeftTick;
        //单个状态总共的秒数
        public int iTick;


        //当前状态保留字段2(上庄限制)
        public long iNtLeastMoney;
        //当前状态保留字段3(上庄限制)
        public int NtLeastGames;
        //庄家的位置
        public int iNtStation;

        //自己在各个区域下注的数额
        [MyTypeAttribute(8)]
        public long[] SelfAreaNotes;
        //自己一共下注的数额
        public long SelfTotalNotes;


        //押分值的筹码
        [MyTypeAttribute(6)]
        public int[] Chip;


        //倍数
        [MyTypeAttribute(8)]
        public byte[] Base;

        //输赢结果列表
        [MyTypeAttribute(20)]
        public byte[] ResultList;
        //结果个数
        public int ResultCount;


        /// <summary>
        /// 本局游戏开牌序号(由于断线重连显示中奖区域)
        /// </summary>
        public byte PrizeIndex;
        /// <summary>
        /// 本局开到的路子(由于断线重连显示中奖区域)
        /// </summary>
        public byte PrizeRoadIndex;


        /// <summary>
        /// 输赢积分(用于断线重连再结算阶段下一局的前面提示结算有用)
        /// </summary>
        public long WinMoney;
        /// <summary>
        /// 庄家总获利(用于断线重连再结算阶段下一局的前面提示结算有用)
        /// </summary>
        public long mBankerWinMoney;


        //排名的数目
        public byte RankingCount;
        //排名玩家的位置
        [MyTypeAttribute(5)]
        public byte[] RankingStation;
        //排名玩家赢的钱
        [MyTypeAttribute(5)]
        public long[] RankingMoney;
    };
    /// <summary>
    /// Sequential layout with no padding around a single int, four bytes in all.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    struct CMD_GM_UserBetList
    {
        //用户数
        public int nCount;
    };
    /// <summary>
    /// CardTypeProCount is a byte kept beside the 10-slot CardTypePro array.
    /// </summary>
    public struct CMD_GR_PoolConfig
    {
        /// <summary>
        /// 奖池概率
        /// </summary>
        [MyTypeAttribute(10)]
        public int[] CardTypePro;
        public byte CardTypeProCount;
        /// <summary>
        /// 奖池开关
        /// </summary>
        public byte cbPoolSwitch;
        /// <summary>
        /// 1系统抽水，2玩家抽水（为保证前端现实，固定为1）
        /// </summary>
        public byte TaxKind;
        /// <summary>
        /// 玩家抽水比例
        /// </summary>
        public int Tax;

        /// <summary>
        /// 抽奖的比例
        /// </summary>
        public int iFetchPercent;
    }
    /// <summary>
    /// Every field is a uint, so uPoolMoney cannot be negative and tops out at 4,294,967,295.
    /// </summary>
    public struct CMD_GR_PoolData_Distrubute
    {
        public uint uRoomId;
        public uint uDeskId;
        public uint uUserId;
        public uint uCardType;
        public uint uPoolMoney;
    }
    /// <summary>
    /// Unlike the payout notice, the pool amount here is a signed 64-bit value.
    /// </summary>
    public struct CMD_GR_PoolData_Fresh
    {
        public uint uRoomId;
        public Int64 iPoolMoney;
    }

    /// <summary>
    /// Phases are numbered 0 to 4, and ENUM_GAMESTATE_MAX equals their count of five, so a value v
    /// names a phase when 0 &lt;= v &lt; 5.
    /// </summary>
    public enum GAME_STATE : int
    {
        ENUM_GAMESTATE_NONE = 0,                                                // 闲置
        ENUM_GAMESTATE_NOTE = 1,                                                // 押注
        ENUM_GAMESTATE_OPENPRIZE = 2,                                           // 开牌
        ENUM_GAMESTATE_SETTLEMENT = 3,                                          // 结算
        ENUM_GAMESTATE_NEXT = 4,                                                // 等待
        ENUM_GAMESTATE_MAX = 5,                                         // 最大
    };
    /// <summary>
    /// Holds the amount, name and time as managed strings rather than the fixed byte arrays of
    /// SUB_GM_PoolRecord.
    /// </summary>
    public struct JiangChiInfo
    {
        /// <summary>
        /// 奖凑金额
        /// </summary>
        public string WinMoney;
        public String UserName;
        public String DataTime;
        public uint UserImageNO;
        //奖池类型
        public int CardType;
    };
    /// <summary>
    /// Five ints in a row under Pack = 1 make 20 bytes, with the result code last.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct NoteMoneyDataTag
    {
        public int nDeskStation;				//押注玩家的位置
        public int AreaIndex;					//押注的区域
        public int NoteKind;					//押注类型
        public int NoteMoney;					//押注金额	
        /// <summary>
        /// Only 0 reports success; 1 to 3 each name a separate rejection.
        /// </summary>
        public int State;						//押注结果	0成功，1筹码类型不对，2服务器座位号不对，3对应的座位上没有玩家
    };
    /// <summary>
    /// Special outcomes are numbered 0 to 3, and ENUM_CAR_MAX, 4, is their count.
    /// </summary>
    public enum PRIZE_SPECIAL_TYPE : int
    {
        ENUM_CAR_DOUBLE = 0,							// 双倍，开出双倍奖励
        ENUM_CAR_PRIZE = 1,							// 主奖，开出任意倍奖励
        ENUM_CAR_AIRPLANE = 2,							// 飞机，开出飞机奖励
        ENUM_CAR_BOMB = 3,							// 炸弹，开出炸弹奖励
        ENUM_CAR_MAX = 4,							// 最大
    };
    /// <summary>
    /// Pack = 1 keeps the ControlInfo value first, then the seat, then the int result, in that
    /// order with no padding.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct SupperTag
    {
        public ControlInfo Control;
        public int mDeskStation;
        public int mRet;		//返回值
    };

    public struct PlayerInfo
    {
        public int UserId;
        public uint UserImageNO;
        public uint iPhotoFrame;
        public String UserName;
        public Int64 UserMoney;

        public string szGameSign;
        public int iWinCount;
        public int iLostCount;
    }

    /// <summary>
    /// CardData has no declared count, so whoever fills the struct sets its length.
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
    /// Comparison codes against banker, tie and player are 0 to 2, and RRP_MAX gives their count of
    /// 3.
    /// </summary>
    public enum RRP_TYPE : int
    {
        RRP_RANKER = 0,					//与庄比较结果
        RRP_PEACE = 1,					//与和比较结果
        RRP_PLAYER = 2,					//与闲比较结果
        RRP_MAX = 3,					//最大数
    };
    /// <summary>
    /// sTime's 19 bytes fit the format in its summary exactly: 10 characters of date, one space and
    /// 8 of time.
    /// </summary>
    public struct SUB_GM_PoolRecord
    {
        /// <summary>
        /// 用户昵称
        /// </summary>
        [MyTypeAttribute(80)]
        public byte[] sName;
        /// <summary>
        /// 时间格式：2013-09-22 10:10:10
        /// </summary>
        [MyTypeAttribute(19)]
        public byte[] sTime;
        /// <summary>
        /// 奖池类型
        /// </summary>
        public byte bCardType;
        /// <summary>
        /// 头像
        /// </summary>
        public uint cbFace;
        /// <summary>
        /// 获奖金额
        /// </summary>
        public int iPoolMoney;
    };

    public struct FlashUserInfo
    {
        public int dwUserID;
    };
};
// memberSet end
#pragma warning restore 1591
