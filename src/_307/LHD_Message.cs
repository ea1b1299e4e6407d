/*
 * Message codes, error and car enums and wire structs for a game with eight note areas and a
 * three-way Prize result. Entry data comes in two forms: CMD_GM_Station_Note carries this seat's
 * area bets and CMD_GM_Station_Next omits them, while both begin with the fields of
 * CMD_GM_Station_Base. Action structs cover a single bet, repeating the last bets and cancelling,
 * and the CMD_GM_StateSwitch_ structs announce phase changes. Most structs pin their layout with
 * StructLayout: some use Pack = 1 so fields follow with no padding, and others use default packing
 * so multi-byte fields stay aligned.
 */
using System;
using System.Runtime.InteropServices;

namespace _307
{
    #region 命令码
    //主命令码
    public enum ASS_GAME_MSG_TYPE
    {
        /// <summary>
        /// Game codes 1001 to 1006 and 1010 to 1013 leave 1007 to 1009 unassigned, and the pool
        /// codes at the end use 2 to 5.
        /// </summary>
        GM_SUB_STATION = 1001,     //打开游戏

        GM_SUB_STATE_SWITCH = 1002,   //切换状态

        GM_SUB_NOTE =1003,	//下注
        
        GM_SUB_CONTINUE_NOTE =1004,//续押
        GM_SUB_CANCEL_NOTE = 1005,//取消单笔下注
        GM_SUB_CANCEL_ALLNOTE = 1006,//取消下注

        GM_SUB_STATISTICS = 1010,//统计
        GM_SUB_NT_LIST = 1011, //申请庄家列表

        GM_SUB_NT_INFO = 1012,//申请、下庄
        GM_SUB_USERATTRI=1013,//玩家属性
        SUB_GM_POOLDATA_FRESH = 2,//奖池信息
        SUB_GM_POOL_DISTRIBUTE = 3,//玩家中奖
        SUB_GM_POOL_CONFIG = 4,//抽水数据配置
        SUB_GM_POOL_RECORD = 5,
    }

    #endregion


    #region 游戏内通用结构体

    /// <summary>
    /// Values 0 to 6 in declaration order, with NOTE_ERROR_NONE as 0.
    /// </summary>
    public enum ASS_MSG_ERROR_TYPE
    {
        NOTE_ERROR_NONE = 0,
        NOTE_ERROR_KIND,
        NOTE_ERROR_DESKSTATION,
        NOTE_ERROR_ACTIVE,
        NOTE_ERROR_NOTENOUNGH_MONEY,
        NOTE_ERROR_NOTELIMIT,
        NOTE_ERROR_UNKNOWN,
    }

    /// <summary>
    /// Twelve values, 0x0 to 11, in four named groups of three, with ENUM_CAR_MAX equal to 12, one
    /// past the last.
    /// </summary>
    public enum CAR_TYPE
    {
        ENUM_CAR_BENZ_1 = 0x0,       //宝马1
        ENUM_CAR_BENZ_2,        //宝马2
        ENUM_CAR_BENZ_3,        //宝马3
        ENUM_CAR_TREASURE_1,    // 奔驰1
        ENUM_CAR_TREASURE_2,    // 奔驰2
        ENUM_CAR_TREASURE_3,    // 奔驰3
        ENUM_CAR_AUDI_1,        //    大众1
        ENUM_CAR_AUDI_2,        //    大众2
        ENUM_CAR_AUDI_3,        //    大众3
        ENUM_CAR_VOLKSWAGEN_1,  //    奥迪1
        ENUM_CAR_VOLKSWAGEN_2,  //    奥迪2
        ENUM_CAR_VOLKSWAGEN_3,  //    奥迪3
        ENUM_CAR_MAX,
    }

    //进入游戏基础数据
    // 没有 Pack = 1：Int64 不按 8 字节对齐时，DataParse 的反射写入在 arm64 上会总线错误
    [StructLayout(LayoutKind.Sequential)]
    public struct CMD_GM_Station_Base
    {
        /// <summary>
        /// These nine fields, through iNtStation, also open CMD_GM_Station_Note and
        /// CMD_GM_Station_Next in the same order.
        /// </summary>
        public byte bStation;
        public byte iVersion;
        public byte iVersion2;
        public byte bDeskStation;
        public int iLeftTick;
        public int iTick;

        public Int64 iNtLeastMoney; //当庄最小金额条件
        public int NtLeastGames;   //当庄最小次数条件
        public int iNtStation;     //当前庄家位置,-1表示系统
    }

    //下注状态下的数据
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct CMD_GM_Station_Note             //下注状态下进入游戏的数据结构
    {
        public byte bStation;
        public byte iVersion;
        public byte iVersion2;
        public byte bDeskStation;
        public int iLeftTick;
        public int iTick;

        public Int64 iNtLeastMoney; //当庄最小金额条件
        public int NtLeastGames;   //当庄最小次数条件
        public int iNtStation;     //当前庄家位置,-1表示系统

        /// <summary>
        /// Eight 64-bit area bets for this seat with their total; the Chip, Base and ResultList
        /// arrays after them are the same as in CMD_GM_Station_Next.
        /// </summary>
        [MyType(8)]
        public Int64[] SelfAreaNotes;
        public Int64 SelfTotalNotes;

        [MyType(6)]
        public int[] Chip;
        [MyType(8)]
        public byte[] Base;
        [MyType(20)]
        public byte[] ResultList;
        public int ResultCount;
    }

    //非下注状态下的数据
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct CMD_GM_Station_Next
    {
        /// <summary>
        /// Same as CMD_GM_Station_Note without SelfAreaNotes and SelfTotalNotes, and likewise
        /// packed with Pack = 1.
        /// </summary>
        public byte bStation;
        public byte iVersion;
        public byte iVersion2;
        public byte bDeskStation;
        public int iLeftTick;
        public int iTick;

        public Int64 iNtLeastMoney; //当庄最小金额条件
        public int NtLeastGames;   //当庄最小次数条件
        public int iNtStation;     //当前庄家位置,-1表示系统

        [MyType(6)]
        public int[] Chip;
        [MyType(8)]
        public byte[] Base;
        [MyType(20)]
        public byte[] ResultList;
        public int ResultCount;
    }

    //下注
    // 没有 Pack = 1：Int64 不按 8 字节对齐时，DataParse 的反射写入在 arm64 上会总线错误
    [StructLayout(LayoutKind.Sequential)]
    public struct CMD_GM_CurNoteData
    {
        /// <summary>
        /// One bet: seat, area, kind, a 64-bit amount and a State int.
        /// </summary>
        public int nDeskStation;
        public int AreaIndex;
        public int NoteKind;
        public Int64 NoteMoney;
        public int State;
    }

    //续押
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct CMD_GM_ContinueLastNote
    {
        /// <summary>
        /// Eight 64-bit amounts, one per note area, after the seat and state ints.
        /// </summary>
        public int nDeskStation;
        public int mState;
        [MyType(8)]
        public Int64[] AreaNoteMoney;
    }

    //取消下注
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct CMD_GM_CancelCurAllNote
    {
        /// <summary>
        /// Seat and mIndex are single bytes here, unlike the int seat in the note messages, and are
        /// followed by eight 64-bit amounts.
        /// </summary>
        public byte nDeskStation;
        public byte mIndex;
        [MyType(8)]
        public Int64[] NoteMoney;
    }

    //申请、下庄
    public struct CMD_GM_NtInfo
    {
        public byte state;
        public byte bDeskStation;
    }

    //切换状态返回数据
    // 没有 Pack = 1：Tick 不按 4 字节对齐时，DataParse 的反射读写在 arm64 上会总线错误
    [StructLayout(LayoutKind.Sequential)]
    public struct CMD_GM_StateSwitch
    {
        /// <summary>
        /// Same two fields as CMD_GM_StateSwitch_Note, a byte state then an int tick, with default
        /// packing.
        /// </summary>
        public byte iState;          //最大状态枚举为 2，开牌阶段发送替代
        public int Tick;
    }
    //切换下注阶段特有结构体属性
    // 没有 Pack = 1：Tick 不按 4 字节对齐时，DataParse 的反射读写在 arm64 上会总线错误
    [StructLayout(LayoutKind.Sequential)]
    public struct CMD_GM_StateSwitch_Note
    {
        public byte iState;          //最大状态枚举为 2，开牌阶段发送替代
        public int Tick;
    }
    //切换开奖阶段特有结构体属性
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct CMD_GM_StateSwitch_Open
    {
        public byte iState;          //开牌阶段
        public int Tick;             //时间
        public byte Prize;           //龙赢为0，虎赢为1，和约为2
        public byte PrizeIndex;      //奖名索引
        /// <summary>
        /// RankingCount precedes two five-slot arrays, seats as bytes and amounts as Int64, so at
        /// most five entries fit.
        /// </summary>
        public byte RankingCount;    //此处为玩家排名
        [MyType(5)]
        public byte[] RankingStation;//玩家座位号
        [MyType(5)]
        public Int64[] RankingMoney; //玩家赢取金额
        public Int64 BankerWinMoney; //系统庄家赢取金额
        public Int64 WinLoseMoney;   //我赢取金额,服务器计算

        /// <summary>
        /// Eight bytes, the same count as the area arrays in the station and note structs, so each
        /// per-area count must stay within 0 to 255.
        /// </summary>
        [MyType(8)]
        public byte[] PrizeCounts;   //下注区域中奖次数

        public int iCurGameCount;    //当前局数
    }

    #endregion
}
