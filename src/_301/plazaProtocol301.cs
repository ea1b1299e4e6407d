/*
 * Declares message codes, enums and field layouts for a betting game whose CAR_TYPE enum has
 * twelve entries, plus prize-pool messages. The CMD_GM_Station_* structs each begin with the same
 * 12-byte head of bStation, two version bytes, bDeskStation, iLeftTick and iTick. The
 * CMD_GM_StateSwitch* structs carry a state byte and a tick, and the note structs cover placing,
 * repeating and cancelling bets. Most layout structs are Sequential with Pack = 1, so fields sit
 * back to back. JiangChiInfo, PoolPrizeInfo and PlayerInfo hold managed strings and so have no
 * fixed byte size.
 */
using System;
using System.Runtime.InteropServices;
using _302;
namespace _301
{
    #region 公共协议

    /// <summary>
    /// Three string fields, so this record has no fixed size.
    /// </summary>
    public struct JiangChiInfo
    {
        public string WinMoney;
        public string UserName;
        public string DataTime;
        public uint     UserImageNO;
        public int CardType;
    }
    /// <summary>
    /// The _302 namespace declares a SupperTag with the same fields but no StructLayout attribute.
    /// Only this copy is packed to 1.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct SupperTag
    {
       public ControlInfo Control;
       public int mDeskStation;
       public int mRet;
    }
    public struct PoolPrizeInfo
    {
        public string UserName;
        public string WinMoney;
        public uint   UserImageNO;
        public int uCardType;
        /// <summary>
        /// CardData is a byte[] with no MyTypeAttribute mark, unlike the pool record arrays below.
        /// </summary>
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


    /// <summary>
    /// RRP_MAX is 3, the count of the three types before it.
    /// </summary>
    public enum RRP_TYPE
    {
        RRP_RANKER = 0,	//富豪榜
        RRP_PEACE,		//场上战绩
        RRP_PLAYER,		//个人记录
        RRP_MAX,
    }
    /// <summary>
    /// ENUM_CAR_MAX is 4, after four special prize kinds.
    /// </summary>
    public enum PRIZE_SPECIAL_TYPE
    {
        ENUM_CAR_DOUBLE = 0,//双保时捷
        ENUM_CAR_PRIZE,     //送彩金
        ENUM_CAR_AIRPLANE,  //空降兵
        ENUM_CAR_BOMB,      //炸弹人
        ENUM_CAR_MAX,
    }
    /// <summary>
    /// Values are explicit, 0 to 4, so ENUM_GAMESTATE_MAX takes 5.
    /// </summary>
    public enum GAME_STATE
    {
        ENUM_GAMESTATE_NONE = 0,//无效状态
        ENUM_GAMESTATE_NOTE = 1,//玩家下注阶段
        ENUM_GAMESTATE_OPENPRIZE = 2,//开奖阶段
        ENUM_GAMESTATE_SETTLEMENT = 3,//结算阶段
        ENUM_GAMESTATE_NEXT = 4,//下一局开始
        ENUM_GAMESTATE_MAX,
    }

    /// <summary>
    /// Values run 0 to 6 implicitly, from NOTE_ERROR_NONE to NOTE_ERROR_UNKNOWN.
    /// </summary>
    public enum ASS_MSG_ERROR_TYPE
    {
        NOTE_ERROR_NONE = 0,		//无错误
        NOTE_ERROR_KIND,			//无效下注项
        NOTE_ERROR_DESKSTATION,		//无效玩家ID
        NOTE_ERROR_ACTIVE,			//非下注状态
        NOTE_ERROR_NOTENOUNGH_MONEY, //余额不足
        NOTE_ERROR_NOTELIMIT,		//额度超限
        NOTE_ERROR_UNKNOWN,
    }
    /// <summary>
    /// 保时捷游戏协议
    /// </summary>


    public enum ASS_GAME_MSG_TYPE
    {

        GM_SUB_STATION = 1001,      //当前游戏场景
        GM_SUB_STATE_SWITCH = 1002, //场景切换
        GM_SUB_NOTE = 1003,    //玩家下注
        GM_SUB_CONTINUE_NOTE = 1004,    //玩家续押
        GM_SUB_CANCEL_NOTE = 1005,     //玩家取消押注
        GM_SUB_CANCEL_ALLNOTE = 1006,   //玩家取消所有押注
        GM_SUB_NOTEDATA = 1007,			//压分情况
        
        /// <summary>
        /// This jumps from 1007 to 1010; 1008 and 1009 are not used in this enum.
        /// </summary>
        GM_SUB_STATISTICS = 1010,		//统计数据

        /// <summary>
        /// Pool codes restart at 2 to 5 inside the same enum, far below the 1001 to 1010 game
        /// codes, so the two groups never share a number.
        /// </summary>
        SUB_GM_POOLDATA_FRESH = 2,		//更新奖池数据
        SUB_GM_POOL_DISTRIBUTE = 3,		//发送奖池奖励
        SUB_GM_POOL_CONFIG = 4,			//奖池配置

        SUB_GM_POOL_RECORD = 5,			//演示奖池用
    };
    /// <summary>
    /// The first three members are explicit, 0 to 2, and the rest continue implicitly, 3 to 11.
    /// ENUM_CAR_MAX is 12, the same count as the 12-entry marks on PrizeCounts, mPrizePro and
    /// nBase.
    /// </summary>
    public enum CAR_TYPE
    {
        ENUM_CAR_BENZ_1 = 0,    //大众
        ENUM_CAR_BENZ_2 = 1,    //大众       
        ENUM_CAR_BENZ_3 = 2,    //大众
        ENUM_CAR_TREASURE_1,    //保时捷
        ENUM_CAR_TREASURE_2,    //保时捷
        ENUM_CAR_TREASURE_3,    //保时捷
        ENUM_CAR_AUDI_1,        //奥迪
        ENUM_CAR_AUDI_2,        //奥迪
        ENUM_CAR_AUDI_3,        //奥迪
        ENUM_CAR_VOLKSWAGEN_1,  //宝马
        ENUM_CAR_VOLKSWAGEN_2,  //宝马       
        ENUM_CAR_VOLKSWAGEN_3,  //宝马
        ENUM_CAR_MAX,
    }
    /// <summary>
    /// 站立协议
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct CMD_GM_Station_Base
    {
        /// <summary>
        /// With Pack = 1 the head offsets are 0, 1, 2, 3 for the bytes, 4 for iLeftTick and 8 for
        /// iTick, 12 bytes in all. The other station structs repeat this head unchanged.
        /// </summary>
        public byte bStation;
        public byte iVersion;
        public byte iVersion2;
        public byte bDeskStation;
        public int iLeftTick;
        public int iTick;
    };
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct CMD_GM_Station_Note
    {

        /// <summary>
        /// Same 12-byte head as CMD_GM_Station_Base, so the arrays start after iTick at offset 12.
        /// </summary>
        public byte bStation;
        public byte iVersion;
        public byte iVersion2;
        public byte bDeskStation;
        public int iLeftTick;
        public int iTick;
        [MyTypeAttribute(15)]
        public Int64[] SelfAreaNotes;
        public Int64 SelfTotalNotes;
        [MyTypeAttribute(6)]
        public int[] Chip; //筹码值
        [MyTypeAttribute(15)]
        public byte[] Base;
        [MyTypeAttribute(20)]
        public byte[] ResultList;
        public int ResultCount;


    };

    /// <summary>
    /// 更新场景状态
    /// </summary>
    // 没有 Pack = 1：Tick 不按 4 字节对齐时，DataParse 的反射读写在 arm64 上会总线错误
    [StructLayout(LayoutKind.Sequential)]
    public struct CMD_GM_StateSwitch
    {
        /// <summary>
        /// Under default packing Tick lands at offset 4 after three padding bytes, giving 8 bytes.
        /// The packed CMD_GM_StateSwitch_Note puts its Tick at offset 1.
        /// </summary>
        public byte iState;
        public int Tick;
    };

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct CMD_GM_StateSwitch_Note
    {
        public byte iState;
        public int Tick;
        [MyTypeAttribute(15)]
        public byte[] Base;
    };
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct CMD_GM_Station_Open
    {
        public byte bStation;
        public byte iVersion;
        public byte iVersion2;
        public byte bDeskStation;
        public int iLeftTick;
        public int iTick;
        [MyTypeAttribute(15)]
        public Int64[] SelfAreaNotes;
        public Int64 SelfTotalNotes; //总的押注
        [MyTypeAttribute(6)]
        public int[] Chip;           //筹码
        [MyTypeAttribute(15)]
        public byte[] Base;          //过来一局各个区域押注分布
      [MyTypeAttribute(20)]
        public byte[] ResultList;
        public int ResultCount;
        /// <summary>
        /// Four prize bytes follow ResultCount in the order PrizeIndex, PrizeZXH, PrizeSpecial,
        /// PrizeRoadIndex. WinMoney here is Int64.
        /// </summary>
        public byte PrizeIndex;
        public byte PrizeZXH;
        public byte PrizeSpecial;
        public byte PrizeRoadIndex;
        public Int64 WinMoney;
    };
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct CMD_GM_StateSwitch_Open
    {
        public byte iState;
        public int Tick;
        /// <summary>
        /// The order is PrizeIndex, PrizeSpecial, PrizeZXH, the reverse of CMD_GM_Station_Open for
        /// the last two. Match these fields by name, not by position.
        /// </summary>
        public byte PrizeIndex;
        public byte PrizeSpecial;
        public byte PrizeZXH;
        public int PrizePoint;
        public Int64 WinLoseMoney;

        /// <summary>
        /// Marked for 12 entries, the same count as ENUM_CAR_MAX.
        /// </summary>
        [MyTypeAttribute(12)]
        public byte[] PrizeCounts;
        public int iCurGameCount;
    };
    //开奖统计
    internal struct CMD_GM_Station_PrizeCounter
    {
        [MyTypeAttribute(15)]
        public Int64[] AreaNotes;
        public Int64 TotalNotes;
        [MyTypeAttribute(12)]
        public byte[] mPrizePro;
        public byte mTotalGames;
    };
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct CMD_GM_Station__Next
    {

        /// <summary>
        /// Same head as the other station structs, but there is no SelfAreaNotes or SelfTotalNotes,
        /// so Chip follows iTick directly.
        /// </summary>
        public byte bStation;
        public byte iVersion;
        public byte iVersion2;
        public byte bDeskStation;
        public int iLeftTick;
        public int iTick;
        [MyTypeAttribute(6)]
        public int[] Chip;
        [MyTypeAttribute(15)]
        public byte[] Base;
        [MyTypeAttribute(20)]
        public byte[] ResultList;
        public int ResultCount;
    };
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct CMD_GM_Station_Settlement
    {

        public byte bStation;
        public byte iVersion;
        public byte iVersion2;
        public byte bDeskStation;
        public int iLeftTick;
        public int iTick;
        [MyTypeAttribute(15)]
        public Int64[] SelfAreaNotes;
        public Int64 SelfTotalNotes;
        [MyTypeAttribute(6)]
        public int[] Chip;
        [MyTypeAttribute(15)]
        public byte[] Base;
        [MyTypeAttribute(20)]
        public byte[] ResultList;
        public int ResultCount;
        public byte PrizeIndex;
        public byte PrizeZXH;
        public byte PrizeSpecial;
        public byte PrizeRoadIndex;
        /// <summary>
        /// WinMoney is Int32 here but Int64 in CMD_GM_Station_Open. PrizeSelect then adds one more
        /// byte at the end.
        /// </summary>
        public Int32 WinMoney;
        public byte PrizeSelect;
    };
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct NoteMoneyDataTag
    {
        /// <summary>
        /// Five packed ints, 20 bytes, the same fields and order as CMD_GM_CurNoteData.
        /// </summary>
        public int nDeskStation;
        public int AreaIndex;
        public int NoteKind;
        public int NoteMoney;
        public int State;
    };
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct CMD_GM_CurNoteData
    {
        public int nDeskStation;
        public int AreaIndex;
        public int NoteKind;
        public int NoteMoney;
        public int State;
    };
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct CMD_GM_ContinueLastNote
    {
        /// <summary>
        /// The desk station is an int here but a byte in CMD_GM_CancelCurAllNote.
        /// </summary>
        public int nDeskStation;
        public int mState;
        [MyTypeAttribute(15)]
        public Int64[] AreaNoteMoney;
    };
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct CMD_GM_CancelCurAllNote
    {
        public byte nDeskStation;
        public byte mIndex;
        [MyTypeAttribute(15)]
        public Int64[] NoteMoney;
    };
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    internal struct CMD_GM_UserBetList
    {
        /// <summary>
        /// A count only, with no list field.
        /// </summary>
        public int nCount;
    };
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct SelectPrizeResult
    {
        public byte nDeskStation;
        public byte mIndex;
    };
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct SelectPrizeResultTag
    {
        public byte nDeskStation;
        /// <summary>
        /// With Pack = 1 the Int32 sits at offset 1, straight after the byte desk station.
        /// </summary>
        public Int32 winLoseMoney;
        [MyTypeAttribute(12)]
        public Int32[] nBase;
    };
    //// 奖类别特效
    public struct SpecialEffect
    {
       /// <summary>
       /// Four ints with no StructLayout attribute.
       /// </summary>
       public int SpecialIndex;
       public int CarIndex;
       public int SpecialBase;
       public int CarBase;
    }
    /// <summary>
    /// 客户端协议
    /// </summary>

    public struct SUB_GM_PoolRecord
    {
        /// <summary>
        /// Name and time are fixed byte arrays marked 80 and 19, not strings, unlike JiangChiInfo.
        /// </summary>
        [MyTypeAttribute(80)]
        public byte[] sName;
        [MyTypeAttribute(19)]
        public byte[] sTime;
        public byte bCardType;
        public uint cbFace;
        public Int32 iPoolMoney;
    }
    public struct FlashUserInfo
    {
        public int dwUserID;
    }
    public struct CMD_GR_PoolData_Fresh
    {
        public uint uRoomId;
        /// <summary>
        /// Pool money is Int64 here, uint in CMD_GR_PoolData_Distrubute and Int32 in
        /// SUB_GM_PoolRecord.
        /// </summary>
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
        /// <summary>
        /// A byte count kept beside the array marked for 10 entries.
        /// </summary>
        public byte CardTypeProCount;
        public byte cbPoolSwitch;
        public byte TaxKind;//0:固定值,1:百分比
        public Int32 Tax;
        public Int32 iFetchPercent;
    };
    #endregion
}
