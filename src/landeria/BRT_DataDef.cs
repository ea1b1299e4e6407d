/*
 * Holds the data shapes of a banker-style dice betting game. It covers four state snapshots,
 * betting statistics, bet-area indices, error and phase enums with display text, UI helper
 * structs, and jackpot configuration, update and record structs. Note inserts per-area bets and
 * totals ahead of the record data found in Next. Open then appends cards, points, winning areas,
 * three dice, winnings and a five-seat ranking, and Settlement repeats Open's fields in the same
 * order. Each enum Description text can be read through System.ComponentModel to show a message
 * for its value.
 */
using System;
using System.Runtime.InteropServices;
using System.ComponentModel;
using UnityEngine;
namespace landeria
{
    /////////////////////////////////////
    /// <summary>
    /// 游戏状态数据，通用信息
    /// </summary>
    public struct CMD_GM_Station_Next
    {
        /// <summary>
        /// These snapshots have no StructLayout attribute, but C# structs default to sequential
        /// layout, so their field order still matters.
        /// </summary>
        public byte bStation;			//场景标识码 未用
        public byte iVersion;				//游戏主版本号
        public byte iVersion2;				//游戏副版本号
        public byte bDeskStation;		//游戏桌子站（位置）号
        public int iLeftTick;				//剩余时间
        public int iTick; 					//现在时刻
        public long iNtLeastMoney;				//上庄需要金额
        public int NtLeastGames;				//上庄需要局数
        public int iNtStation; 				//当前庄家	
        /// <summary>
        /// Six selectable chip values, a fixed count separate from the ten used by the slot
        /// namespaces.
        /// </summary>
        [MyType(6)]
        public int[] iCanSelectNotes;           //可以下注的筹码
        /// <summary>
        /// mRecordData has 20 slots, and mRecordCount is sent beside it.
        /// </summary>
        [MyType(20)]
        public uint[] mRecordData;			//图标记录
        public int mRecordCount;			//图标记录数
    };
    /// <summary>
    /// 游戏状态数据，通用信息
    /// </summary>
    public struct CMD_GM_Station_Note
    {
        public byte bStation;			//场景标识码 未用
        public byte iVersion;				//游戏主版本号
        public byte iVersion2;				//游戏副版本号
        public byte bDeskStation;		//游戏桌子站（位置）号
        public int iLeftTick;				//剩余时间
        public int iTick; 					//现在时刻
        public long iNtLeastMoney;				//上庄需要金额
        public int NtLeastGames;				//上庄需要局数
        public int iNtStation; 				//当前庄家	
        [MyType(6)]
        public int[] iCanSelectNotes;           //可以下注的筹码
        /// <summary>
        /// SelfAreaNotes and AreaNotes each have 12 long entries, and their totals are sent as
        /// separate fields after each array.
        /// </summary>
        [MyType(12)]
        public long[] SelfAreaNotes;				//玩家下注信息;
        public long SelfTotalNotes;					//当前总下注
        [MyType(12)]
        public long[] AreaNotes;				//各个区域总注
        public long TotalNotes;				//总注
        [MyType(20)]
        public uint[] mRecordData;			//图标记录
        public int mRecordCount;			//图标记录数
    };
    /// <summary>
    /// 游戏状态数据，通用信息
    /// </summary>
    public struct CMD_GM_Station_Open
    {
        public byte bStation;			//场景标识码 未用
        public byte iVersion;				//游戏主版本号
        public byte iVersion2;				//游戏副版本号
        public byte bDeskStation;		//游戏桌子站（位置）号
        public int iLeftTick;				//剩余时间
        public int iTick; 					//现在时刻
        public long iNtLeastMoney;				//上庄需要金额
        public int NtLeastGames;				//上庄需要局数
        public int iNtStation;				//当前庄家	
        [MyType(6)]
        public int[] iCanSelectNotes;           //可以下注的筹码
        [MyType(12)]
        public long[] SelfAreaNotes;				//玩家下注信息;
        public long SelfTotalNotes;					//当前总下注
        [MyType(12)]
        public long[] AreaNotes;				//各个区域总注
        public long TotalNotes;				//本期总注
        [MyType(20)]
        public uint[] mRecordData;			//图标记录
        public int mRecordCount;			//图标记录数
        [MyType(8)]
        public byte[] bCardData;
        [MyType(4)]
        public int[] bCardPoint;
        [MyType(12)]
        public byte[] bWinPrize;
        [MyType(3)]
        public byte[] bSice;            //骰子
        public long mWinMoney;				//玩家获得金额
        public long mBankerWinMoney;			//庄家获得金额
        /// <summary>
        /// RankingCount is a byte count sent alongside RankingStation and RankingMoney, which each
        /// have five slots.
        /// </summary>
        public byte RankingCount;           //上榜玩家数
        [MyType(5)]
        public byte[] RankingStation;       //上榜玩家
        [MyType(5)]
        public long[] RankingMoney;      //上榜玩家赢钱

    };
    /// <summary>
    /// 游戏状态数据，通用信息
    /// </summary>
    public struct CMD_GM_Station_Settlement
    {
        /// <summary>
        /// Field for field the same as CMD_GM_Station_Open, including every MyType count.
        /// </summary>
        public byte bStation;			//场景标识码 未用
        public byte iVersion;				//游戏主版本号
        public byte iVersion2;				//游戏副版本号
        public byte bDeskStation;		//游戏桌子站（位置）号
        public int iLeftTick;				//剩余时间
        public int iTick; 					//现在时刻
        public long iNtLeastMoney;				//上庄需要金额
        public int NtLeastGames;				//上庄需要局数
        public int iNtStation;				//当前庄家	
        [MyType(6)]
        public int[] iCanSelectNotes;           //可以下注的筹码
        [MyType(12)]
        public long[] SelfAreaNotes;				//玩家下注信息;
        public long SelfTotalNotes;					//当前总下注
        [MyType(12)]
        public long[] AreaNotes;				//各个区域总注
        public long TotalNotes;						//本期总注
        [MyType(20)]
        public uint[] mRecordData;			//图标记录
        public int mRecordCount;			//图标记录数
        [MyType(8)]
        public byte[] bCardData;
        [MyType(4)]
        public int[] bCardPoint;
        [MyType(12)]
        public byte[] bWinPrize;
        [MyType(3)]
        public byte[] bSice;            //骰子
        public long mWinMoney;				//玩家获得金额
        public long mBankerWinMoney;			//庄家获得金额
        public byte RankingCount;           //上榜玩家数
        [MyType(5)]
        public byte[] RankingStation;       //上榜玩家
        [MyType(5)]
        public long[] RankingMoney;      //上榜玩家赢钱

    };
    /// <summary>
    /// Uses int for the area bets and total, where the snapshots use long.
    /// </summary>
    public struct GameStateDataStatistics
    {
        [MyType(12)]
        public int[] AreaNotes;				//玩家下注信息;
        public int TotalNotes;						//当前总下注
        [MyType(12)]
        public int[] mPrizePro;
        public int mTotalGames;
    };
    /// <summary>
    /// Index layout: 0–3 are big, double, single and small; then come single faces, pairs of a
    /// face, two-face combinations and leopard entries, with SICE_MAX as the count.
    /// </summary>
    public enum DownIndex
    {
        SICE_BIG = 0,            //大
        SICE_DOUBLE = 1,    //双
        SICE_SINGLE = 2,            //单
        SICE_SMALL = 3,         //小
        /// <summary>
        /// Single faces map as face + 3: face 1 is 4 and face 6 is 9.
        /// </summary>
        SICE_ONE = 4,       //1
        SICE_TWO = 5,           //2
        SICE_THREE = 6,         //3
        SICE_FOUR = 7,       //4
        SICE_FIVE = 8,          //5
        SICE_SIX = 9,            //6

        /// <summary>
        /// Pairs of a face map as face + 9: face 1 is 10 and face 6 is 15.
        /// </summary>
        SICE_SAME_ONE = 10,     //对于1点
        SICE_SAME_TWO = 11,             //对于2点
        SICE_SAME_THREE = 12,           //对于3点
        SICE_SAME_FOUR = 13,            //对于4点
        SICE_SAME_FIVE = 14,            //对于5点
        SICE_SAME_SIX = 15,             //对于六点

        /// <summary>
        /// The 15 unordered pairs of distinct faces, ordered by lower face then higher: 1-2 is 16,
        /// 1-6 is 20, 2-3 is 21, and 5-6 is 30.
        /// </summary>
        SICE_ONE_TWO = 16,              //组合大、组合小、组合1, 2
        SICE_ONE_THREE = 17,
        SICE_ONE_FOUR = 18,
        SICE_ONE_FIVE = 19,
        SICE_ONE_SIX = 20,

        SICE_TWO_THREE = 21,
        SICE_TWO_FOUR = 22,
        SICE_TWO_FIVE = 23,
        SICE_TWO_SIX = 24,

        SICE_THREE__FOUR = 25,
        SICE_THREE__FIVE = 26,
        SICE_THREE__SIX = 27,

        SICE_FOUR_FIVE = 28,
        SICE_FOUR_SIX = 29,
        SICE_FIVE_SIX = 30,

        /// <summary>
        /// 31 covers any leopard; a specific face maps as face + 31, so face 1 is 32 and face 6 is
        /// 37.
        /// </summary>
        SICE_LEOPARD_ALL = 31,         //豹子通杀
        SICE_LEOPARD_ONE = 32,         //豹子DUI 1
        SICE_LEOPARD_TWO = 33,         //豹子DUI 2
        SICE_LEOPARD_THREE = 34,       //豹子DUI 3
        SICE_LEOPARD_FOUR = 35,         //豹子DUI 4
        SICE_LEOPARD_FIVE = 36,         //豹子DUI 5
        SICE_LEOPARD_SIX = 37,          //豹子DUI 6

        /// <summary>
        /// 38 equals the number of indices 0–37, so it can size a per-index array.
        /// </summary>
        SICE_MAX = 38,                  //最大
    };
    public enum ContinueNoteState
    {
        /// <summary>
        /// The Description attributes are metadata only; the values stay 0, 1 and 2 by implicit
        /// numbering.
        /// </summary>
        [Description("可以续压")]
        CN_ERROR_NONE,          //可以续压
        [Description("之前没有下注")]
        CN_ERROR_NOT_NOTE,      //之前没有下注
        [Description("身上的钱不足")]
        CN_ERROR_NOT_MONEY,     //身上的钱不足

    };
    /// <summary>
    /// Implicit numbering gives NONE 0, NOTE 1, OPENPRIZE 2, SETTLEMENT 3 and NEXT 4, so MAX is 5,
    /// the number of phases.
    /// </summary>
    public enum GameState
    {
        [Description("闲置")]
        ENUM_GAMESTATE_NONE,                //初始化用
        [Description("下注")]
        ENUM_GAMESTATE_NOTE,             //续压用
        [Description("开奖")]
        ENUM_GAMESTATE_OPENPRIZE,           //开奖
        [Description("结算")]
        ENUM_GAMESTATE_SETTLEMENT,          //结算
        [Description("等待")]
        ENUM_GAMESTATE_NEXT,            //清理用

        ENUM_GAMESTATE_MAX,
    }
    public enum DownNoteState
    {
        /// <summary>
        /// Implicit numbering gives NONE 0 through UNKNOWN 6; UNKNOWN has no per-value comment,
        /// only its Description.
        /// </summary>
        [Description("无错误")]
        NOTE_ERROR_NONE,        //无错误
        [Description("下注筹码类型不对")]
        NOTE_ERROR_KIND,        //下注筹码类型不对
        [Description("座位号不对")]
        NOTE_ERROR_DESKSTATION, //座位号不对
        [Description("对应座位上没有玩家")]
        NOTE_ERROR_ACTIVE,      //对应座位上没有玩家
        [Description("钱不足")]
        NOTE_ERROR_NOTENOUNGH_MONEY,    //钱不足
        [Description("下注限红")]
        NOTE_ERROR_NOTELIMIT,   //下注限红
        [Description("未知错误")]
        NOTE_ERROR_UNKNOWN,

    };

    public struct PrizeItem
    {
        /// <summary>
        /// No MyType count is given, and a default-constructed PrizeItem has a null array that must
        /// be allocated before use.
        /// </summary>
        public byte[] MaJiangPoint;
        public int ZhuangPoint;
        public int ShangPoint;
        public int ZhongPoint;
        public int XiaPoint;
    };

    ///////////////////////////////////////////
    /// UI数据结构
    public struct GoldInfo
    {
        public int UserId;
        /// <summary>
        /// FormPos and ToPos are Unity Vector3 values, so this struct is tied to UnityEngine.
        /// </summary>
        public Vector3 FormPos;
        public Vector3 ToPos;
    };
    public struct NtListtag
    {
        public byte bNtCount;         //庄家列表中的个数
        public byte bStation;        //该座位号
    };
    public struct NtInfotag
    {
        public byte State;              //庄家请求  1 上庄  2下庄
        public byte bDeskStation;      //申请上庄的玩家的座位号
    };

    /// <summary>
    /// Adds win and loss counters to the six fields that PlayerInfo has in the other namespaces.
    /// </summary>
    public struct PlayerInfo
    {
        public int UserId;
        public uint UserImageNO;
        public uint iPhotoFrame;
        public string UserName;
        public long UserMoney;
        public string szGameSign;
        public int iWinCount;
        public int iLostCount;
    };
    public struct JiangChiInfo
    {
        public string WinMoney;

        public string UserName;

        public string DataTime;

        /// <summary>
        /// The amount and name are strings, while the avatar number is UInt32 and the card type is
        /// int.
        /// </summary>
        public UInt32 UserImageNO;

        public int CardType;
    };
    public struct PoolPrizeInfo
    {

        public string UserName;

        public string WinMoney;


        public UInt32 UserImageNO;

        public int uCardType;
       
        /// <summary>
        /// No MyType count is given; the array is null until assigned.
        /// </summary>
        public byte[] CardData;
    };
    #region 奖池内容
    [StructLayout(LayoutKind.Sequential)]
    public struct CMD_GR_PoolConfig
    {
        /// <summary>
        /// Ten CardTypePro slots, with the byte CardTypeProCount sent beside them.
        /// </summary>
        [MyType(10)]
        public int[] CardTypePro;
        public byte CardTypeProCount;                                //奖池牌型中奖几率数目
        public byte cbPoolSwitch;                                   //写0
        public byte TaxKind;                                        //写0
        public Int32 Tax;                                           //写0
        public Int32 iFetchPercent;
    };

    [StructLayout(LayoutKind.Sequential)]
    public struct CMD_GR_PoolData_Fresh
    {
        public UInt32 uRoomId;
        /// <summary>
        /// The pool amount is Int64 here, but UInt32 in CMD_GR_PoolData_Distrubute and Int32 in
        /// SUB_GM_PoolRecord.
        /// </summary>
        public Int64 iPoolMoney;
    };

    [StructLayout(LayoutKind.Sequential)]
    public struct CMD_GR_PoolData_Distrubute
    {
        public UInt32 uRoomId;
        public UInt32 uDeskId;
        public UInt32 uUserId;
        public UInt32 uCardType;
        public UInt32 uPoolMoney;
    };

    [StructLayout(LayoutKind.Sequential)]
    public struct SUB_GM_PoolRecord
    {
        /// <summary>
        /// Name and time are fixed byte buffers of 80 and 19 bytes, not strings, so turning them
        /// into text is left to the code that reads them.
        /// </summary>
        [MyType(80)]
        public Byte[] sName;
        [MyType(19)]
        public Byte[] sTime;
        public byte bCardType;
        public UInt32 cbFace;
        public Int32 iPoolMoney;
    }
    #endregion
}
