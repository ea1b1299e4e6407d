/*
 * Declares the message ids and payloads for a betting game. Game-flow ids run from 1001 to 1013
 * and pool ids from 2 to 5, so one switch can handle both ranges without a clash. The reconnect
 * snapshots build on each other: CMD_GM_Station_Head's 14 fields open every CMD_GM_Station_*
 * struct. Note adds three 11-slot bet arrays, OpenPrize and AddNote add a prize block, and
 * Settlement adds win, banker and ranking totals. The CMD_GM_StateUpdate_* structs all start with
 * a uint state and an int tick; the open-prize and settlement ones append result data in the same
 * order the snapshots use.
 */
using System;
using System.ComponentModel;
#pragma warning disable 1591

// memberSet begin
namespace _308
{
    /// <summary>
    /// A new game id placed after 1013 keeps that block consecutive and stays clear of the pool ids
    /// 2 to 5.
    /// </summary>
    public enum ASS_GAME_MSG_TYPE : int
    {
        GM_SUB_GAMESTATION = 1001,						// 游戏状态
        GM_SUB_STATEUPDATE = 1002,						// 状态更新
        GM_SUB_NT_LIST = 1003,						    // 申请/下庄
        GM_SUB_NOTE = 1004,								// 下注
        GM_SUB_ADDNOTE = 1005,							// 加注
        GM_SUB_KEYNOTE = 1006,							//一键续压
        GM_SUB_CONTINUEPRENOTE = 1007,					// 继续上一局下注
        GM_SUB_CANCELCURNOTE = 1008,					// 取消本局下注
        GM_SUB_NT_INFO = 1009,							// 庄家信息 包括庄家游戏状态
        GM_SUB_PLAYER_NOTEINFO = 1010,					// 玩家下注信息
        GM_SUB_SETTLEMENT = 1011,						// 结算信息
        GM_SUB_TRUSTEESHIP = 1012,						// 暂时忽略
        GM_SUB_USERATTRI = 1013,						// 本地玩家自身属性
        SUB_GM_POOLDATA_FRESH = 2,						//奖池数据刷新
        SUB_GM_POOL_DISTRIBUTE = 3,						//奖池数据分发
        SUB_GM_POOL_CONFIG = 4,							//奖池控制
        SUB_GM_POOL_RECORD = 5,							//中奖记录
    };
    /// <summary>
    /// iAddMoney is a signed 32-bit int, so it can carry at most 2,147,483,647.
    /// </summary>
    public struct CMD_GM_AddNote
    {
        public byte bDeskStation;           // 玩家位子
        //用于加注的钱数
        public int iAddMoney;
    };
    //取消本局下注
    public struct CMD_GM_CancelCurrentNote
    {
        /// <summary>
        /// 本局各个区域下注的金额
        /// </summary>
        [MyTypeAttribute(11)]
        public Int64[] NoteMoney;
        /// <summary>
        /// The 11 per-area slots match the 11 slots of AreaNotes, SelfAreaNotes and PreNote in the
        /// station snapshots.
        /// </summary>
        public int nDeskStation;
    }
    /// <summary>
    /// Here the seat comes before the 11-slot array, the reverse of the order in
    /// CMD_GM_CancelCurrentNote.
    /// </summary>
    public struct CMD_GM_ContinuePreNote
    {
        public int nDeskStation;							// 玩家位子
        [MyTypeAttribute(11)]
        public Int64[] AreaNoteMoney;
    };
    /// <summary>
    /// Four ints with no result field, unlike the bet replies that append a State code.
    /// </summary>
    public struct CMD_GM_NoteData
    {
        public int nDeskStation;				//押注玩家的位置
        public int AreaIndex;					//押注的区域
        public int NoteKind;					//押注类型
        public int NoteMoney;					//押注金额		
    };
    public struct CMD_GM_NtInfo
    {
        public byte state;
        public byte bDeskStation;
    }
    /// <summary>
    /// Declared without an access modifier, so it is internal to its assembly.
    /// </summary>
    struct CMD_GM_NtList
    {
        //上庄人数
        public byte bNtCount;
        //庄家位置
        public byte bStation;
    }
    /// <summary>
    /// The _AddNote and _Note variants have exactly these two fields, and _OpenPrize and
    /// _Settlement begin with them.
    /// </summary>
    public struct CMD_GM_StateUpdate
    {
        public uint iState;
        public int Tick;		// 状态剩余时间
    };

    // 空闲时间
    public struct CMD_GM_StateUpdate_AddNote
    {
        public uint iState;
        public int Tick;		// 状态剩余时间
    };

    // 空闲时间
    public struct CMD_GM_StateUpdate_Note
    {
        public uint iState;
        public int Tick;		// 状态剩余时间
    };

    // 开牌时间
    public struct CMD_GM_StateUpdate_OpenPrize
    {
        public uint iState;
        public int Tick;		// 状态剩余时间
        /// <summary>
        /// The prize block runs from here to Handsel: type, sub-type, prize and index, then two
        /// 9-slot arrays with bSubPrizeCount after them. CMD_GM_Station_AddNote, _OpenPrize and
        /// _Settlement repeat the block in the same order.
        /// </summary>
        public byte bPrizeType;
        public byte bSubPrizeType;
        public byte bPrize;
        public byte bPrizeIndex;
        [MyTypeAttribute(9)]
        public byte[] bSubPrize;
        [MyTypeAttribute(9)]
        public byte[] bSubPrizeIndex;
        public byte bSubPrizeCount;
        public byte BPS;
        public int Handsel;
    };

    // 结算时间
    public struct CMD_GM_StateUpdate_Settlement
    {
        public uint iState;
        public int Tick;		// 状态剩余时间
        /// <summary>
        /// Two 64-bit totals are followed by RankingCount and two 5-slot arrays.
        /// CMD_GM_Station_Settlement ends with the same data under different field names.
        /// </summary>
        public Int64 WinLoseMoney;
        public Int64 iBankerWinLoseMoney;
        /// <summary>
        /// 排行榜数目
        /// </summary>
        public byte RankingCount;
        /// <summary>
        /// 排行榜玩家位置
        /// </summary>
        [MyTypeAttribute(5)]
        public byte[] RankingStation;
        /// <summary>
        /// 位置玩家的输赢积分
        /// </summary>
        [MyTypeAttribute(5)]
        public Int64[] RankingMoney;
    };


    // 加注
    public struct CMD_GM_Station_AddNote
    {
        /// <summary>
        /// Same fields, in the same order, as CMD_GM_Station_OpenPrize.
        /// </summary>
        public UInt32 bStation;
        public byte iVersion;
        public byte iVersion2;
        public byte bDeskStation;
        public Int32 iLeftTick;
        public Int32 iTick;
        public Int64 iNtLeastMoney;
        public Int32 iNtLeastGames;
        public Int32 iNtMaxGames;
        public Int32 iNtStation;
        [MyTypeAttribute(6)]
        public Int32[] iCanSelectNotes;
        public Int64 iNoteLimit;
        [MyTypeAttribute(18)]
        public byte[] mRecordData;
        public Int32 mCurRecordIndex;

        [MyTypeAttribute(11)]
        public Int64[] AreaNotes;
        [MyTypeAttribute(11)]
        public Int64[] SelfAreaNotes;//玩家自身的数据
        //上一局下注数据
        [MyTypeAttribute(11)]
        public Int64[] PreNote;


        public byte bPrizeType;
        public byte bSubPrizeType;
        public byte bPrize;
        public byte bPrizeIndex;
        [MyTypeAttribute(9)]
        public byte[] bSubPrize;
        [MyTypeAttribute(9)]
        public byte[] bSubPrizeIndex;
        public byte bSubPrizeCount;
        public byte BPS;
        public Int32 Handsel;
    };
    //断线重连
    public struct CMD_GM_Station_Head
    {
        /// <summary>
        /// Every CMD_GM_Station_* struct in this namespace opens with these 14 fields in this
        /// order, so a change here has to be repeated in the five longer snapshots.
        /// </summary>
        public UInt32 bStation;
        public byte iVersion;
        public byte iVersion2;
        public byte bDeskStation;
        public Int32 iLeftTick;
        public Int32 iTick;
        public Int64 iNtLeastMoney;
        public Int32 iNtLeastGames;
        public Int32 iNtMaxGames;
        public Int32 iNtStation;
        [MyTypeAttribute(6)]
        public Int32[] iCanSelectNotes;
        public Int64 iNoteLimit;
        [MyTypeAttribute(18)]
        public byte[] mRecordData;
        public Int32 mCurRecordIndex;
    };

    // 空闲
    public struct CMD_GM_Station_Note
    {
        /// <summary>
        /// This is the head plus three 11-slot arrays: AreaNotes for the table, SelfAreaNotes for
        /// the player and PreNote for the previous round.
        /// </summary>
        public UInt32 bStation;
        public byte iVersion;
        public byte iVersion2;
        public byte bDeskStation;
        public Int32 iLeftTick;
        public Int32 iTick;
        public Int64 iNtLeastMoney;
        public Int32 iNtLeastGames;
        public Int32 iNtMaxGames;
        public Int32 iNtStation;
        [MyTypeAttribute(6)]
        public Int32[] iCanSelectNotes;
        public Int64 iNoteLimit;
        [MyTypeAttribute(18)]
        public byte[] mRecordData;
        public Int32 mCurRecordIndex;

        [MyTypeAttribute(11)]
        public Int64[] AreaNotes;
        [MyTypeAttribute(11)]
        public Int64[] SelfAreaNotes;//玩家自身的数据
        //上一局下注数据
        [MyTypeAttribute(11)]
        public Int64[] PreNote;
    };

    /// <summary>
    /// The Note snapshot's fields come first, followed by the prize block of
    /// CMD_GM_StateUpdate_OpenPrize in the same order.
    /// </summary>
    public struct CMD_GM_Station_OpenPrize
    {
        public UInt32 bStation;
        public byte iVersion;
        public byte iVersion2;
        public byte bDeskStation;
        public Int32 iLeftTick;
        public Int32 iTick;
        public Int64 iNtLeastMoney;
        public Int32 iNtLeastGames;
        public Int32 iNtMaxGames;
        public Int32 iNtStation;
        [MyTypeAttribute(6)]
        public Int32[] iCanSelectNotes;
        public Int64 iNoteLimit;
        [MyTypeAttribute(18)]
        public byte[] mRecordData;
        public Int32 mCurRecordIndex;

        [MyTypeAttribute(11)]
        public Int64[] AreaNotes;
        [MyTypeAttribute(11)]
        public Int64[] SelfAreaNotes;//玩家自身的数据
        //上一局下注数据
        [MyTypeAttribute(11)]
        public Int64[] PreNote;

        public byte bPrizeType;
        public byte bSubPrizeType;
        public byte bPrize;
        public byte bPrizeIndex;
        [MyTypeAttribute(9)]
        public byte[] bSubPrize;
        [MyTypeAttribute(9)]
        public byte[] bSubPrizeIndex;
        public byte bSubPrizeCount;
        public byte BPS;
        public Int32 Handsel;
    };

    // 结算
    public struct CMD_GM_Station_Settlement
    {
        /// <summary>
        /// All OpenPrize fields come first, followed by iWinLose, iBankerWinMoney and the five-slot
        /// ranking.
        /// </summary>
        public UInt32 bStation;
        public byte iVersion;
        public byte iVersion2;
        public byte bDeskStation;
        public Int32 iLeftTick;
        public Int32 iTick;
        public Int64 iNtLeastMoney;
        public Int32 iNtLeastGames;
        public Int32 iNtMaxGames;
        public Int32 iNtStation;
        [MyTypeAttribute(6)]
        public Int32[] iCanSelectNotes;
        public Int64 iNoteLimit;
        [MyTypeAttribute(18)]
        public byte[] mRecordData;
        public Int32 mCurRecordIndex;

        [MyTypeAttribute(11)]
        public Int64[] AreaNotes;
        [MyTypeAttribute(11)]
        public Int64[] SelfAreaNotes;//玩家自身的数据
        //上局下注数据
        [MyTypeAttribute(11)]
        public Int64[] PreNote;


        //上局结果
        public byte bPrizeType;
        public byte bSubPrizeType;
        public byte bPrize;
        public byte bPrizeIndex;
        [MyTypeAttribute(9)]
        public byte[] bSubPrize;
        [MyTypeAttribute(9)]
        public byte[] bSubPrizeIndex;
        public byte bSubPrizeCount;
        public byte BPS;
        public Int32 Handsel;

        //结算

        /// <summary>
        /// 赢得钱
        /// </summary>
        public Int64 iWinLose;
        /// <summary>
        /// 庄家获得库存
        /// </summary>
        public Int64 iBankerWinMoney;


        /// <summary>
        /// 排行榜数目
        /// </summary>
        public byte RankingCount;
        /// <summary>
        /// 排行榜玩家的位置
        /// </summary>
        [MyTypeAttribute(5)]
        public byte[] RankingStation;
        /// <summary>
        /// 排名玩家赢的钱
        /// </summary>
        [MyTypeAttribute(5)]
        public Int64[] RankingMoney;
    };

    // 等待下一盘
    public struct CMD_GM_Station_Wait
    {
        /// <summary>
        /// Identical to CMD_GM_Station_Head, with no bet or prize data.
        /// </summary>
        public UInt32 bStation;
        public byte iVersion;
        public byte iVersion2;
        public byte bDeskStation;
        public Int32 iLeftTick;
        public Int32 iTick;
        public Int64 iNtLeastMoney;
        public Int32 iNtLeastGames;
        public Int32 iNtMaxGames;
        public Int32 iNtStation;
        [MyTypeAttribute(6)]
        public Int32[] iCanSelectNotes;
        public Int64 iNoteLimit;
        [MyTypeAttribute(18)]
        public byte[] mRecordData;
        public Int32 mCurRecordIndex;
    };
    /// <summary>
    /// 奖池控制结构体
    /// </summary>
    public struct CMD_GR_PoolConfig
    {
        /// <summary>
        /// 奖池概率
        /// </summary>
        [MyTypeAttribute(10)]
        public Int32[] CardTypePro;
        /// <summary>
        /// CardTypeProCount is a byte kept beside the 10-slot CardTypePro array.
        /// </summary>
        public byte CardTypeProCount;
        /// <summary>
        /// 奖池开关
        /// </summary>
        public byte cbPoolSwitch;
        /// <summary>
        /// 1系统抽水，2玩家抽水（为保证前端现实，固定为2）
        /// </summary>
        public byte TaxKind;
        /// <summary>
        /// 玩家抽水比例
        /// </summary>
        public Int32 Tax;

        /// <summary>
        /// 抽奖的比例
        /// </summary>
        public int iFetchPercent;
    }
    /// <summary>
    /// Same fields as the pool payout and refresh structs in namespaces _307 and _309.
    /// </summary>
    public struct CMD_GR_PoolData_Distrubute
    {
        public uint uRoomId;
        public uint uDeskId;
        public uint uUserId;
        public uint uCardType;
        public uint uPoolMoney;
    }
    public struct CMD_GR_PoolData_Fresh
    {
        public uint uRoomId;
        public Int64 iPoolMoney;
    }
    /// <summary>
    /// Bet kinds are numbered 0 to 7, and Enum_FruitKind_Max, 8, is their count; the enum is
    /// internal to the assembly.
    /// </summary>
    internal enum FruitKind : int
    {
        Enum_FruitKind_Cherry = 0,									// 押注樱桃
        Enum_FruitKind_Orange = 1,									// 押注橙子
        Enum_FruitKind_Grape = 2,									// 押注葡萄
        Enum_FruitKind_Admiralty = 3,									// 押注海军司令
        Enum_FruitKind_Watermelon = 4,									// 押注西瓜
        Enum_FruitKind_DoubleStar = 5,									// 押注双星
        Enum_FruitKind_DoubleSeven = 6,									// 押注双七
        Enum_FruitKind_Bar = 7,									// 押注Bar
        Enum_FruitKind_Max = 8,									// 最大
    };
    /// <summary>
    /// Phases are numbered 0 to 5, and GAMESTATE_MAX, 6, is their count. ADDNOTE sits at 3, so
    /// settlement is 4 here. DescriptionAttribute attaches a text label that System.ComponentModel
    /// can read by reflection; GAMESTATE_MAX has none.
    /// </summary>
    public enum GameState : int
    {
        [DescriptionAttribute("闲置")]
        GAMESTATE_NONE = 0,                                                // 闲置
        [DescriptionAttribute("下注")]
        GAMESTATE_NOTE = 1,                                                // 押注
        [DescriptionAttribute("开奖")]
        GAMESTATE_OPENPRIZE = 2,                                           // 开牌
        [DescriptionAttribute("加注")]
        GAMESTATE_ADDNOTE = 3,                                              //添加注
        [DescriptionAttribute("结算")]
        GAMESTATE_SETTLEMENT = 4,                                           // 结算
        [DescriptionAttribute("等待")]
        GAMESTATE_WAITNEXT = 5,                                             // 等待
        GAMESTATE_MAX = 6,                                                 // 最大
    };

    /// <summary>
    /// Same names and values as GameState without the labels, so a value cast from one enum to the
    /// other keeps its meaning.
    /// </summary>
    public enum GameState1 : int
    {
        GAMESTATE_NONE = 0,
        GAMESTATE_NOTE = 1,
        GAMESTATE_OPENPRIZE = 2,
        GAMESTATE_ADDNOTE = 3,
        GAMESTATE_SETTLEMENT = 4,
        GAMESTATE_WAITNEXT = 5,
        GAMESTATE_MAX = 6,
    };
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
    /// Main prize kinds are numbered 0 to 5, and Enum_MainPrizeType_Max, 6, is their count.
    /// </summary>
    internal enum MainPrizeType : int
    {
        Enum_MainPrizeType_Single = 0,									// 单个
        Enum_MainPrizeType_Rand = 1,									// 随机
        Enum_MainPrizeType_Lucky = 2,									// 幸运一击
        Enum_MainPrizeType_Bar30 = 3,									// Bar30
        Enum_MainPrizeType_Bar60 = 4,									// Bar60
        Enum_MainPrizeType_Diamon = 5,									// 钻石
        Enum_MainPrizeType_Max = 6,									// 最大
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

    public struct PoolPrizeInfo
    {
        public string UserName;
        public string WinMoney;
        public uint UserImageNO;
        public int uCardType;
        public byte[] CardData;
    }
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
    /// <summary>
    /// Special award kinds are numbered 0 to 7, and Enum_SpecialType_Max, 8, is their count.
    /// </summary>
    internal enum SpecialType : int
    {
        Enum_SpecialType_DSX = 0,									// 大三星
        Enum_SpecialType_XSY = 1,									// 幸运一击
        Enum_SpecialType_DSY = 2,									// 钻石一击
        Enum_SpecialType_Handsel = 3,									// 鸿运奖金
        Enum_SpecialType_Train = 4,									// 疾驰奖励
        Enum_SpecialType_StampWithRage = 5,									// 激情邮票
        Enum_SpecialType_NineLotusLamp = 6,									// 九莲宝灯
        Enum_SpecialType_GrandSlam = 7,									// 大满贯
        Enum_SpecialType_Max = 8,									// 最大
    };
};
// memberSet end
#pragma warning restore 1591
