/*
 * Declares message ids and payloads for a dice betting game. Every per-area array is sized by
 * DownIndex.SICE_MAX, 38, so an area's index into SelfAreaNotes, AreaNotes, bWinPrize, NoteMoney
 * or AreaNoteMoney is its DownIndex value. Reconnect snapshots repeat the nine fields of
 * CMD_GM_Station_Base at their front. Note adds bets, history and chip choices, and Open and
 * Settlement add dice, per-area results, totals and a five-slot ranking. The switch messages open
 * with a byte state and an int tick, and the enums name phases and the result codes for bets and
 * repeat bets.
 */
using System;
using System.ComponentModel;
using UnityEngine;
#pragma warning disable 1591

// memberSet begin
namespace _309
{
    /// <summary>
    /// Same ids and values as the enum of the same name in landeria.
    /// </summary>
    public enum ASS_GAME_MSG_TYPE : int
    {
        GM_SUB_GAMESTATION = 1001,							//得到游戏状态
        GM_SUB_STATE_SWITCH = 1002,							//状态切换
        GM_SUB_NOTE = 1003,									//当前下注
        GM_SUB_CONTINUE_NOTE = 1004,							//继续下注
        GM_SUB_CANCEL_NOTE = 1005,							//取消本局下注
        GM_SUB_CANCEL_ALLNOTE = 1006,							//取消所有下注
        GM_SUB_NOTEDATA = 1007,								//当前下注数据
        GM_SUB_MONEY_PHONE = 1008,							//玩家自己的下注数据
        GM_SUB_SETTLEMENT = 1009,								//游戏结算
        GM_SUB_STATISTICS = 1010,								//游戏本局统计
        GM_SUB_NT_LIST = 1011,								    //上庄,下庄
        GM_SUB_NT_INFO = 1012,								    //庄信息包括庄家状态,庄信息固定发在大状态包的结尾
        GM_SUB_USERATTRI = 1013,								//玩家属性
        SUB_GM_POOLDATA_FRESH = 2,							//奖池数据刷新
        SUB_GM_POOL_DISTRIBUTE = 3,							//奖池数据分发
        SUB_GM_POOL_CONFIG = 4,								//奖池控制
        SUB_GM_POOL_RECORD = 5,								//中奖记录
    };
    public struct CMD_GM_CancelCurAllNote
    {
        public byte nDeskStation;
        /// <summary>
        /// NoteMoney holds one Int64 per DownIndex area: 38 slots, indexes 0 to 37.
        /// </summary>
        public byte mIndex;// 0 - mWhoZhuang                         0：当前这句闲家所有注子全部删除1：当前这句庄家所有注子全部删除2：有这句所有闲家和庄家所有注子全部删除
        [MyTypeAttribute((int)DownIndex.SICE_MAX)]
        public Int64[] NoteMoney;
    };
    public struct CMD_GM_ContinueLastNote
    {
        public int nDeskStation;							// 玩家位子
        public int mState;// 暂时没用DownNoteState
        /// <summary>
        /// AreaNoteMoney also holds 38 slots, one per DownIndex value.
        /// </summary>
        [MyTypeAttribute((int)DownIndex.SICE_MAX)]
        public Int64[] AreaNoteMoney;			//每个区域所押注总的金币
    };
    public struct CMD_GM_CurNoteData
    {
        public int nDeskStation;					//押注玩家的位置
        public int AreaIndex;						//押注的区域
        public int NoteKind;						//押注类型
        public int NoteMoney;						//押注金额
        /// <summary>
        /// The codes 0 to 3 listed here share their numbers with the first four DownNoteState
        /// members. DownNoteState adds 4 for not enough money, 5 for the bet limit and 6 for
        /// unknown.
        /// </summary>
        public int State;							//押注结果0成功，1筹码类型不对，2服务器座位号不对，3对应的座位上没有玩家
    };
    public struct CMD_GM_NtInfo
    {
        public byte state;
        public byte bDeskStation;
    }
    public struct CMD_GM_PlayerOwnMoney
    {
        public int nDeskStation;
        public int mUserId;
        public Int64 mMoney;
    };

    /// <summary>
    /// The _Note and _Settlement variants have exactly these fields, and _Open begins with them.
    /// iState is a byte, so a phase value must stay below 256.
    /// </summary>
    public struct CMD_GM_StateSwitch
    {
        public byte iState;		// 状态
        public int Tick;		// 游戏剩余时间
    };

    public struct CMD_GM_StateSwitch_Note
    {
        public byte iState;		// 状态
        public int Tick;		// 游戏剩余时间		
    };


    /// <summary>
    /// The fields after the three dice are a 38-slot per-area result, the ranking, and then banker
    /// and player totals. That is the reverse of CMD_GM_Station_Open, where mWinMoney comes before
    /// mBankerWinMoney.
    /// </summary>
    public struct CMD_GM_StateSwitch_Open
    {
        public byte iState;		// 状态
        public int Tick;		// 游戏剩余时间
        /// <summary>
        /// 开奖的骰子点数
        /// </summary>
        [MyTypeAttribute(3)]
        public byte[] bSicePoint;

        /// <summary>
        /// 开奖结果,对应下注详细
        /// </summary>
        [MyTypeAttribute((int)DownIndex.SICE_MAX)]
        public byte[] bWinPrize;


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
        /// <summary>
        /// 庄家本次的输赢积分当庄为正
        /// </summary>
        public Int64 iBankerWinMoney;
        /// <summary>
        /// 玩家本次的输赢积分
        /// </summary>
        public Int64 WinLoseMoney;
    };

    public struct CMD_GM_StateSwitch_Settlement
    {
        public byte iState;		// 状态
        public int Tick;		// 游戏剩余时间	
    }


    /// <summary>
    /// CMD_GM_Station_Next, Note, Open and Settlement all repeat these nine fields, names and order
    /// alike.
    /// </summary>
    public struct CMD_GM_Station_Base
    {
        public byte bStation;	// 彩池状态数据
        public byte iVersion;	//  主版本号
        public byte iVersion2;	//  副版本号
        public byte bDeskStation;	// 该玩家的桌位号
        public int iLeftTick;	// 彩池状态剩余时间
        public int iTick;		// 彩池状态总时间
        public long iNtLeastMoney;
        public int NtLeastGames;
        public int iNtStation;	// 当前庄家
    };


    /// <summary>
    /// The base fields are followed by 20 uint history slots with mRecordCount after them, then six
    /// int chip values.
    /// </summary>
    public struct CMD_GM_Station_Next
    {
        public byte bStation;	// 彩池状态数据
        public byte iVersion;	//  主版本号
        public byte iVersion2;	//  副版本号
        public byte bDeskStation;	// 该玩家的桌位号
        public int iLeftTick;	// 彩池状态剩余时间
        public int iTick;		// 彩池状态总时间
        /// <summary>
        /// iNtLeastMoney is an int here but Int64 in the base, note, open and settlement snapshots,
        /// so code handling several of them must read this field at its own width.
        /// </summary>
        public int iNtLeastMoney;
        public int NtLeastGames;
        public int iNtStation;	// 当前庄家

        [MyTypeAttribute(20)]
        public UInt32[] mRecordData;
        public int mRecordCount;

        [MyTypeAttribute(6)]
        public int[] iCanSelectNotes;
    };

    /// <summary>
    /// 游戏下注彩池状态
    /// </summary>
    public struct CMD_GM_Station_Note
    {
        /// <summary>
        /// The player's and the table's 38-slot per-area bets are each followed by a 64-bit total,
        /// then come the 20-entry history and the chip values.
        /// </summary>
        public byte bStation;	// 彩池状态数据
        public byte iVersion;	//  主版本号
        public byte iVersion2;	//  副版本号
        public byte bDeskStation;	// 该玩家的桌位号
        public int iLeftTick;	// 彩池状态剩余时间
        public int iTick;		// 彩池状态总时间
        public Int64 iNtLeastMoney;
        public int NtLeastGames;
        public int iNtStation;	// 当前庄家

        [MyTypeAttribute((int)DownIndex.SICE_MAX)]
        public Int64[] SelfAreaNotes;//玩家自身的数据
        public Int64 SelfTotalNotes;

        [MyTypeAttribute((int)DownIndex.SICE_MAX)]
        public Int64[] AreaNotes;
        public Int64 TotalNotes;

        [MyTypeAttribute(20)]
        public UInt32[] mRecordData;
        public int mRecordCount;

        [MyTypeAttribute(6)]
        public int[] iCanSelectNotes;
    };

    /// <summary>
    /// 游戏空闲彩池状态
    /// </summary>
    public struct CMD_GM_Station_Open
    {
        /// <summary>
        /// The 16 fields of the Note snapshot come first in the same order, so that prefix reads
        /// the same in both. The round outcome follows them.
        /// </summary>
        public byte bStation;	// 彩池状态数据
        public byte iVersion;	//  主版本号
        public byte iVersion2;	//  副版本号
        public byte bDeskStation;	// 该玩家的桌位号
        public int iLeftTick;	// 彩池状态剩余时间
        public int iTick;		// 彩池状态总时间
        public Int64 iNtLeastMoney;
        public int NtLeastGames;
        public int iNtStation;	// 当前庄家

        [MyTypeAttribute((int)DownIndex.SICE_MAX)]
        public Int64[] SelfAreaNotes;//玩家自身的数据
        public Int64 SelfTotalNotes;

        [MyTypeAttribute((int)DownIndex.SICE_MAX)]
        public Int64[] AreaNotes;
        public Int64 TotalNotes;

        [MyTypeAttribute(20)]
        public UInt32[] mRecordData;
        public int mRecordCount;

        [MyTypeAttribute(6)]
        public int[] iCanSelectNotes;

        /// <summary>
        /// 开奖的骰子点数
        /// </summary>
        [MyTypeAttribute(3)]
        public byte[] bSicePoint;

        /// <summary>
        /// 开奖结果,对应下注详细
        /// </summary>
        [MyTypeAttribute((int)DownIndex.SICE_MAX)]
        public byte[] bWinPrize;
        /// <summary>
        /// 玩家本次的输赢积分
        /// </summary>
        public Int64 mWinMoney;
        /// <summary>
        /// 庄家本次的输赢积分当庄为正
        /// </summary>
        public Int64 mBankerWinMoney;
        /// <summary>
        /// 排名榜数目
        /// </summary>
        public byte RankingCount;
        /// <summary>
        /// 排名榜玩家位置
        /// </summary>
        [MyTypeAttribute(5)]
        public byte[] RankingStation;
        /// <summary>
        /// 位置的积分
        /// </summary>
        [MyTypeAttribute(5)]
        public Int64[] RankingMoney;
    };
    /// <summary>
    /// 游戏结算彩池状态
    /// </summary>

    public struct CMD_GM_Station_Settlement
    {

        /// <summary>
        /// Same names, types and order as CMD_GM_Station_Open.
        /// </summary>
        public byte bStation;	// 彩池状态数据
        public byte iVersion;	//  主版本号
        public byte iVersion2;	//  副版本号
        public byte bDeskStation;	// 该玩家的桌位号
        public int iLeftTick;	// 彩池状态剩余时间
        public int iTick;		// 彩池状态总时间
        public Int64 iNtLeastMoney;
        public int NtLeastGames;
        public int iNtStation;	// 当前庄家

        [MyTypeAttribute((int)DownIndex.SICE_MAX)]
        public Int64[] SelfAreaNotes;//玩家自身的数据
        public Int64 SelfTotalNotes;

        [MyTypeAttribute((int)DownIndex.SICE_MAX)]
        public Int64[] AreaNotes;
        public Int64 TotalNotes;

        [MyTypeAttribute(20)]
        public UInt32[] mRecordData;
        public int mRecordCount;

        [MyTypeAttribute(6)]
        public int[] iCanSelectNotes;

        /// <summary>
        /// 开奖的骰子点数
        /// </summary>
        [MyTypeAttribute(3)]
        public byte[] bSicePoint;

        /// <summary>
        /// 开奖结果,对应下注详细
        /// </summary>
        [MyTypeAttribute((int)DownIndex.SICE_MAX)]
        public byte[] bWinPrize;
        /// <summary>
        /// 玩家本次的输赢积分
        /// </summary>
        public Int64 mWinMoney;
        /// <summary>
        /// 庄家本次的输赢积分当庄为正
        /// </summary>
        public Int64 mBankerWinMoney;
        /// <summary>
        /// 排名榜数目
        /// </summary>
        public byte RankingCount;
        /// <summary>
        /// 排名榜玩家位置
        /// </summary>
        [MyTypeAttribute(5)]
        public byte[] RankingStation;
        /// <summary>
        /// 位置的积分
        /// </summary>
        [MyTypeAttribute(5)]
        public Int64[] RankingMoney;

    };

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
        /// 1系统抽水，2玩家抽水（为保证前端统一，固定为2）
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
    /// Only CN_ERROR_NONE, 0, lets the repeat go ahead; the other two codes are refusals.
    /// </summary>
    public enum ContinueNoteState : int
    {
        [DescriptionAttribute("可以续压")]
        CN_ERROR_NONE = 0, //可以续压
        [DescriptionAttribute("之前没有下注")]
        CN_ERROR_NOT_NOTE = 1, //之前没有下注
        [DescriptionAttribute("身上的钱不足")]
        CN_ERROR_NOT_MONEY = 2, //身上的钱不足
    }
    /// <summary>
    /// Indexes follow from die faces. Face n's single-face area is 3 + n, so face 4 gives
    /// SICE_FOUR, 7. A pair of n is 9 + n, and a triple of n is 31 + n, so three fives give
    /// SICE_LEOPARD_FIVE, 36. The fifteen two-face pairs fill 16 to 30 in ascending order of the
    /// lower face, then the higher face.
    /// </summary>
    public enum DownIndex : int
    {
        SICE_BIG = 0, //大 
        SICE_DOUBLE = 1, //双 
        SICE_SINGLE = 2, //单 
        SICE_SMALL = 3, //小
        SICE_ONE = 4,      //单面子
        SICE_TWO = 5,//单面子
        SICE_THREE = 6,//单面子
        SICE_FOUR = 7,//单面子
        SICE_FIVE = 8,//单面子
        SICE_SIX = 9,//单面子
        SICE_SAME_ONE = 10,   //暗门 一对
        SICE_SAME_TWO = 11,  //暗门 二对
        SICE_SAME_THREE = 12,  //暗门 三对
        SICE_SAME_FOUR = 13,//暗门 四对
        SICE_SAME_FIVE = 14,//暗门 五对
        SICE_SAME_SIX = 15,//暗门 六对
        SICE_ONE_TWO = 16,  //对子 一二
        SICE_ONE_THREE = 17,  //对子 一三
        SICE_ONE_FOUR = 18,  //对子 一四
        SICE_ONE_FIVE = 19,  //对子 一五
        SICE_ONE_SIX = 20,  //对子 一六
        SICE_TWO_THREE = 21,  //对子 二三
        SICE_TWO_FOUR = 22,  //对子 二四
        SICE_TWO_FIVE = 23,  //对子 二五
        SICE_TWO_SIX = 24,  //对子 二六
        SICE_THREE__FOUR = 25, //对子三四
        SICE_THREE__FIVE = 26,  //对子三五
        SICE_THREE__SIX = 27,  //对子三六
        SICE_FOUR_FIVE = 28,//对子四五
        SICE_FOUR_SIX = 29, //对子四六
        SICE_FIVE_SIX = 30,//对子五六
        SICE_LEOPARD_ALL = 31,//豹子
        SICE_LEOPARD_ONE = 32,//豹子一
        SICE_LEOPARD_TWO = 33,//豹子二
        SICE_LEOPARD_THREE = 34,//豹子三
        SICE_LEOPARD_FOUR = 35,//豹子四
        SICE_LEOPARD_FIVE = 36,//豹子五
        SICE_LEOPARD_SIX = 37,//豹子六
        /// <summary>
        /// Every per-area array in this namespace uses this value as its MyTypeAttribute count, so
        /// an area added before it grows all of them together.
        /// </summary>
        SICE_MAX = 38,
    }
    /// <summary>
    /// Bet results are numbered 0 to 6, and only NOTE_ERROR_NONE means success.
    /// </summary>
    public enum DownNoteState : int
    {
        [DescriptionAttribute("无错误")]
        NOTE_ERROR_NONE = 0,
        [DescriptionAttribute("下注筹码类型不对")]
        NOTE_ERROR_KIND = 1,
        [DescriptionAttribute("座位号不对")]
        NOTE_ERROR_DESKSTATION = 2,
        [DescriptionAttribute("对应座位上没有玩家")]
        NOTE_ERROR_ACTIVE = 3,
        [DescriptionAttribute("钱不足")]
        NOTE_ERROR_NOTENOUNGH_MONEY = 4,
        [DescriptionAttribute("下注限红")]
        NOTE_ERROR_NOTELIMIT = 5,
        [DescriptionAttribute("未知错误")]
        NOTE_ERROR_UNKNOWN = 6,
    }
    /// <summary>
    /// Phases are numbered 0 to 4, and ENUM_GAMESTATE_MAX, 5, is their count. There is no add-bet
    /// phase, so settlement is 3 here.
    /// </summary>
    public enum GameState : int
    {
        [DescriptionAttribute("闲置")]
        ENUM_GAMESTATE_NONE = 0,
        [DescriptionAttribute("下注")]
        ENUM_GAMESTATE_NOTE = 1,
        [DescriptionAttribute("开奖")]
        ENUM_GAMESTATE_OPENPRIZE = 2,
        [DescriptionAttribute("结算")]
        ENUM_GAMESTATE_SETTLEMENT = 3,
        [DescriptionAttribute("等待")]
        ENUM_GAMESTATE_NEXT = 4,
        ENUM_GAMESTATE_MAX = 5,
    };
    /// <summary>
    /// Two 12-slot int arrays rather than the 38 DownIndex slots, each followed by an int.
    /// </summary>
    public struct GameStateDataStatistics
    {
        [MyTypeAttribute(12)]
        public int[] AreaNotes;
        public int TotalNotes;
        [MyTypeAttribute(12)]
        public int[] mPrizePro;
        public int mTotalGames;
    }
    /// <summary>
    /// Pairs a user id with two Unity Vector3 positions, FormPos and ToPos.
    /// </summary>
    public struct GoldInfo
    {
        public int UserId;
        public Vector3 FormPos;
        public Vector3 ToPos;
    }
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
    /// Same two bytes as CMD_GM_NtInfo, in the same order.
    /// </summary>
    public struct NtInfotag
    {
        public byte State;
        public byte bDeskStation;
    }
    public struct NtListtag
    {
        //上庄人数
        public byte bNtCount;
        //庄家位置
        public byte bStation;
    }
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
};
// memberSet end
#pragma warning restore 1591
