/*
 * Message codes, enums and wire structs for a twelve-area betting game in which a seat can apply
 * to be banker. Game messages use codes from 1001 up, and pool messages use 2 to 5 in the same
 * enum. Every CMD_GM_Station_ struct opens with the same head followed by the banker fields
 * iNtLeastMoney, NtLeastGames and iNtStation. Note adds the betting, record and red-packet block,
 * and OpenPrize and Settlement extend that with mSpecialPrize, iBankerWinMoney and a five-place
 * ranking. The StateUpdate structs carry phase changes, and small structs cover a bet, repeating
 * and cancelling bets, the player list and banker requests.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace _306
{
    #region 命令码

    /// <summary>
    /// Game codes run 1001 to 1016 in order, while the pool codes at the end restart at 2 to 5; all
    /// values are distinct, so the two ranges cannot be confused.
    /// </summary>
    public enum ASS_GAME_MSG_TYPE
    {
        GM_SUB_GAMESTATION = 1001,
        GM_SUB_BEGIN = 1002,        //游戏开始

        GM_SUB_START = 1003,   //游戏开始
        GM_SUB_STATEUPDATE = 1004,//切换状态

        GM_SUB_NT_LIST = 1005,  //庄家列表
        GM_SUB_NOTE = 1006,	    //玩家下注
        GM_SUB_KEYNOTE =1007,//下注快捷键
        GM_SUB_CONTINUEPRENOTE = 1008,//续押
        GM_SUB_CANCELCURNOTE = 1009,     //取消押注
        GM_SUB_NT_INFO = 1010,	//申请、下庄
        GM_SUB_PLAYER_NOTEINFO = 1011,	//玩家列表
        GM_SUB_SETTLEMENT = 1012,       //结算
        GM_SUB_TRUSTEESHIP = 1013,       //托管
        GM_SUB_CHIPUPDATE = 1014,      //筹码大小和选择配置更新

        GM_SUB_STATISTICS = 1015,  //统计
        GM_SUB_USERATTRI=1016,//玩家属性
        SUB_GM_POOLDATA_FRESH = 2,//奖池信息
        SUB_GM_POOL_DISTRIBUTE = 3,
        SUB_GM_POOL_CONFIG = 4,//抽水数据配置
        SUB_GM_POOL_RECORD = 5,

    }
    #endregion

    #region 游戏结构体
    /// <summary>
    /// Phases 0 to 4 in declaration order, with GAMESTATE_MAX = 5 one past the last; the
    /// Description attributes add labels only.
    /// </summary>
    public enum GameState
    {
        [Description("闲置")]
        GAMESTATE_NONE = 0,
        [Description("下注")]
        GAMESTATE_NOTE,
        [Description("开奖")]
        GAMESTATE_OPENPRIZE,
        [Description("结算")]
        GAMESTATE_SETTLEMENT,
        [Description("等待")]
        GAMESTATE_WAITNEXT,
        GAMESTATE_MAX,
    }

    //动物种类
    public enum KindAnimal
    {
        /// <summary>
        /// Twelve areas numbered 0 to 11 without gaps, the same count as every MyType(12) per-area
        /// array in this namespace.
        /// </summary>
        [Description("飞禽")]
        FeiQin = 0,
        [Description("金鲨")]
        JS = 1,
        [Description("银鲨")]
        YS = 2,
        [Description("走兽")]
        ZouShou = 3,
        [Description("燕子")]
        Yan = 4,
        [Description("鸽子")]
        Ge = 5,
        [Description("孔雀")]
        Kongque = 6,
        [Description("老鹰")]
        Ying = 7,
        [Description("狮子")]
        Lion = 8,
        [Description("熊猫")]
        Panda = 9,
        [Description("猴子")]
        Monkey = 10,
        [Description("兔子")]
        Rabit = 11,
    }
    #endregion

    #region 自定义结构体

    /// <summary>
    /// String fields make this a record that holds references and has no fixed byte size, unlike
    /// the MyType-tagged message structs.
    /// </summary>
    public struct PlayerInfo
    {
        public int UserId;                ///用户ID
        public uint UserImageNO;                ///用户头像
        public uint iPhotoFrame;            //头像框
        public string UserName;               //用户姓名
        public Int64 UserMoney;                ///用户名下上注

        public string szGameSign;

        public int iWinCount;
        public int iLostCount;
    }

    public struct JiangChiInfo
    {
        public string WinMoney;          //中奖金币

        public string UserName;    //用户昵称
        public string DataTime;    //时间
        public uint UserImageNO;            //用户头像
        public int CardType;        //牌型
    }

    /// <summary>
    /// Two twelve-slot arrays with one slot per area, each paired with a total: TotalNotes for the
    /// bets and mTotalGames for the percentages.
    /// </summary>
    public struct GameStateDataStatistics
    {
        [MyType(12)]
        public int[]AreaNotes;                  //==每一个奖项的下注
        public int TotalNotes;

        [MyType(12)]
        public int[] mPrizePro;                  //==每一个奖项的百分比

        public int mTotalGames;
    }

    /// <summary>
    /// Sequential layout in declaration order: 80 name bytes, 19 time bytes, then the card type
    /// byte, the uint avatar and the int pool amount; any text has to be decoded from the raw byte
    /// buffers.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct SUB_GM_PoolRecord
    {
        [MyType(80)]
        public byte[] sName;		                //玩家名称
        [MyType(19)]
        public byte[] sTime;		                //获奖时间

        public byte bCardType;	                //牌型

        public uint cbFace;		                //玩家头像
        public int iPoolMoney;	                   //奖池金币
    }

    /// <summary>
    /// CardData has no MyType count, so its length is set by whoever fills it.
    /// </summary>
    public struct PoolPrizeInfo
    {
        public string UserName;
        public string WinMoney;
        public uint UserImageNO;
        public int uCardType;
        public byte[] CardData;
    }

    public struct SecondPrizeData
    {
        public byte nDeskStation;
        public int mPrize;
        public int WinLoseMoney;
    }

    /// <summary>
    /// time is a float, unlike the integer Tick fields of the message structs.
    /// </summary>
    public struct AudioInfo
    {
        public string strAudio;
        public float time;
    }
    #endregion

    #region 自定义结构体
    //基础场景消息(暂无)
    public struct CMD_GM_Station_Head
    {
        /// <summary>
        /// The first nine fields match the head of every CMD_GM_Station_ struct here, the three
        /// banker fields after iTick are also repeated in all of them, and CMD_GM_Station_Wait has
        /// exactly this field list.
        /// </summary>
        [MyType(6)]       //用于客户端显示
        public int[] iCanSelectNotes;

        [MyType(12)]
        public byte[] iNotePoint;

        public Int64 iWinLose;
        public UInt32 bStation;
        public byte iVersion;
        public byte iVersion2;
        public byte bDeskStation;
        public int iLeftTick;
        public int iTick;


        public Int64 iNtLeastMoney; //当庄最小金额条件
        public int NtLeastGames;   //当庄最小次数条件
        public int iNtStation;     //当前庄家位置,-1表示系统
    }
    //下注阶段
    public struct CMD_GM_Station_Note
    {
        [MyType(6)]       //用于客户端显示
        public int[] iCanSelectNotes;

        [MyType(12)]
        public byte[] iNotePoint;

        public Int64 iWinLose;
        public UInt32 bStation;
        public byte iVersion;
        public byte iVersion2;
        public byte bDeskStation;
        public int iLeftTick;
        public int iTick;

        public Int64 iNtLeastMoney; //当庄最小金额条件
        public int NtLeastGames;   //当庄最小次数条件
        public int iNtStation;     //当前庄家位置,-1表示系统


        /// <summary>
        /// After the head and banker fields come three twelve-slot arrays with totals: this seat's
        /// bets, the table's bets and the PreNote set, then PrePrizeIndex.
        /// </summary>
        [MyType(12)]
        public int[] SelfAreaNotes;
        public int SelfTotalNotes;

        [MyType(12)]
        public int[] AreaNotes;
        public int TotalNotes;
        [MyType(12)]
        public int[] PreNote;
        public int PreTotalNote;
        public int PrePrizeIndex;

        /// <summary>
        /// Eighteen record slots, one for each value 0 to 17 of mCurRecordIndex.
        /// </summary>
        [MyType(18)]
        public byte[] mRecordData;
        public int mCurRecordIndex;        //当前奖励0~17
        public byte mConrolPrize;          //控制结果 ，暂时未用 
        public Int64 mNoteLimit;              //每小时的最大限额

        /// <summary>
        /// Twenty 64-bit red-packet slots, followed by the remaining count and the last amount.
        /// </summary>
        [MyType(20)]
        public Int64[] mHandselData;
        public int mHandselCount;          //剩余红包总数，-1 时代表为达到送红包时间
        public Int64 mLastHandsel;
    }

    //开将
    public struct CMD_GM_Station_OpenPrize
    {
        /// <summary>
        /// Same fields as CMD_GM_Station_Note in the same order, then mSpecialPrize,
        /// iBankerWinMoney and the ranking block.
        /// </summary>
        [MyType(6)]       //用于客户端显示
        public int[] iCanSelectNotes;

        [MyType(12)]
        public byte[] iNotePoint;

        public Int64 iWinLose;
        public UInt32 bStation;
        public byte iVersion;
        public byte iVersion2;
        public byte bDeskStation;
        public int iLeftTick;
        public int iTick;

        public Int64 iNtLeastMoney; //当庄最小金额条件
        public int NtLeastGames;   //当庄最小次数条件
        public int iNtStation;     //当前庄家位置,-1表示系统

        [MyType(12)]
        public int[] SelfAreaNotes;
        public int SelfTotalNotes;
        [MyType(12)]
        public int[] AreaNotes;
        public int TotalNotes;
        [MyType(12)]
        public int[] PreNote;
        public int PreTotalNote;
        public int PrePrizeIndex;

        [MyType(18)]
        public byte[] mRecordData;
        public int mCurRecordIndex;        //当前奖励0~17
        public byte mConrolPrize;          //控制结果 ，暂时未用 
        public Int64 mNoteLimit;              //每小时的最大限额

        [MyType(20)]
        public Int64[] mHandselData;
        public int mHandselCount;          //剩余红包总数，-1 时代表为达到送红包时间
        public Int64 mLastHandsel;

        public byte mSpecialPrize;         //特殊奖项 :0:无， 1： 进入小玛丽 
        public Int64 iBankerWinMoney;

        /// <summary>
        /// RankingCount is one byte followed by two five-slot arrays, seats as bytes and amounts as
        /// Int64, so no more than five entries can be carried.
        /// </summary>
        public byte RankingCount;
        [MyType(5)]
        public byte[] RankingStation;
        [MyType(5)]
        public Int64[] RankingMoney;

    }

    //结算
    public struct CMD_GM_Station_Settlement
    {
        /// <summary>
        /// Field for field identical to CMD_GM_Station_OpenPrize, so the two can be filled and read
        /// the same way.
        /// </summary>
        [MyType(6)]       //用于客户端显示
        public int[] iCanSelectNotes;

        [MyType(12)]
        public byte[] iNotePoint;

        public Int64 iWinLose;
        public UInt32 bStation;
        public byte iVersion;
        public byte iVersion2;
        public byte bDeskStation;
        public int iLeftTick;
        public int iTick;

        public Int64 iNtLeastMoney; //当庄最小金额条件
        public int NtLeastGames;   //当庄最小次数条件
        public int iNtStation;     //当前庄家位置,-1表示系统

        [MyType(12)]
        public int[] SelfAreaNotes;
        public int SelfTotalNotes;
        [MyType(12)]
        public int[] AreaNotes;
        public int TotalNotes;
        [MyType(12)]
        public int[] PreNote;
        public int PreTotalNote;
        public int PrePrizeIndex;

        [MyType(18)]
        public byte[] mRecordData;
        public int mCurRecordIndex;        //当前奖励0~17
        public byte mConrolPrize;          //控制结果 ，暂时未用 
        public Int64 mNoteLimit;              //每小时的最大限额

        [MyType(20)]
        public Int64[] mHandselData;
        public int mHandselCount;          //剩余红包总数，-1 时代表为达到送红包时间
        public Int64 mLastHandsel;

        public byte mSpecialPrize;         //特殊奖项 :0:无， 1： 进入小玛丽 
        public Int64 iBankerWinMoney;

        public byte RankingCount;
        [MyType(5)]
        public byte[] RankingStation;
        [MyType(5)]
        public Int64[] RankingMoney;

    }

    //休整阶段
    public struct CMD_GM_Station_Wait
    {
        [MyType(6)]       //用于客户端显示
        public int[] iCanSelectNotes;

        [MyType(12)]
        public byte[] iNotePoint;

        public Int64 iWinLose;
        public UInt32 bStation;
        public byte iVersion;
        public byte iVersion2;
        public byte bDeskStation;
        public int iLeftTick;
        public int iTick;

        public Int64 iNtLeastMoney; //当庄最小金额条件
        public int NtLeastGames;   //当庄最小次数条件
        public int iNtStation;     //当前庄家位置,-1表示系统

    }

    //切换状态
    public struct CMD_GM_StateUpdate
    {
        /// <summary>
        /// Just a state and a tick, the same two fields that open CMD_GM_StateUpdate_OpenPrize,
        /// _Settlement and _Note.
        /// </summary>
        public UInt32 iState;
        public int Tick;
    }

    //开将
    public struct CMD_GM_StateUpdate_OpenPrize
    {
        public UInt32 iState;          //需服务端修改
        public int Tick;
        /// <summary>
        /// Two prize indices per opening; WinLoseMoney, iBankerWinMoney and SecondWinLoseMoney are
        /// separate 64-bit amounts, and the ranking block matches the one in the station structs.
        /// </summary>
        [MyType(2)]
        public int[] PrizeIndex;
        public int StartIndex;         //==开将开始静止的时间，需服务端修改
        public Int64 WinLoseMoney;
        public Int64 iBankerWinMoney;
        public Int64 SecondWinLoseMoney;//==小玛丽的钱

        public int mCaiJinPoint;       //==彩金解锁进度 
        public Int64 mHandselMoney;     //本次开将送出的红包总额

        public byte RankingCount;
        [MyType(5)]
        public byte[] RankingStation;
        [MyType(5)]
        public Int64[] RankingMoney;
    }

    //玩家下注结算
    public struct CMD_GM_StateUpdate_Settlement
    {
        public UInt32 iState;
        public int Tick;
    }

    //更新玩家下注
    public struct CMD_GM_StateUpdate_Note
    {
        public UInt32 iState;
        public int Tick;
        /// <summary>
        /// BasePoint, RecordData and mCurRecord have the same counts and types as iNotePoint,
        /// mRecordData and mCurRecordIndex in the station structs.
        /// </summary>
        [MyType(12)]
        public byte[] BasePoint;

        [MyType(18)]
        public byte[] RecordData;
        public int mCurRecord;          //本轮第几次广播 0 - 17
        public byte mControlPrize;      //控制结果
        public Int64 mNoteLimit;
        [MyType(20)]
        public Int64[] mHandselData;
        public int mHandselCount;          //剩余红包总数，-1 时代表为达到送红包时间
        public Int64 mLastHandsel;
    }

    //玩家下注
    public struct CMD_GM_NoteData
    {
        /// <summary>
        /// One bet given as an area, a kind and a 32-bit amount, whereas the repeat and cancel
        /// messages below carry one 64-bit amount for each of twelve areas.
        /// </summary>
        public int nDeskStation;
        public int AreaIndex;
        public int NoteKind;
        public int NoteMoney;
    }

    //续押
    public struct CMD_GM_ContinuePreNote
    {
        public int nDeskStation;
        [MyType(12)]
        public Int64[] AreaNoteMoney;
    }

    //取消押注
    public struct CMD_GM_CancelCurrentNote
    {
        /// <summary>
        /// NoteMoney comes before nDeskStation here, the reverse of CMD_GM_ContinuePreNote; since
        /// field order is the layout, the two cannot be read with the same offsets.
        /// </summary>
        [MyType(12)]
        public Int64[] NoteMoney;
        public int nDeskStation;
    }

    //玩家列表
    public struct CMD_GM_PlayerNoteInfo
    {
        /// <summary>
        /// One player's row: ids as ints, money and win as 64-bit values, and twelve 64-bit area
        /// bets.
        /// </summary>
        public int mUserID;
        public int mDeskStation;
        public Int64 mUserMoney;
        public Int64 mWinMoney;
        [MyType(12)]
        public Int64[] mNote;
    }

    /// <summary>
    /// Carries only the player count; no entry array is declared in it.
    /// </summary>
    public struct CMD_GM_PlayerNoteInfoList
    {
        public int mUserCount;
    }

    //申请、下庄
    public struct CMD_GM_NtInfo
    {
        /// <summary>
        /// Both fields are single bytes, so seat numbers above 255 cannot be sent.
        /// </summary>
        public byte state;
        public byte bDeskStation;
    }


    public struct CMD_GR_PoolConfig
    {
        /// <summary>
        /// 12种牌型对应的出奖概率（注意：D为基础牌型没有概率）
        /// </summary>
        [MyType(10)]
        public int[] CardTypePro;

        public byte CardTypeProCount;

        public byte cbPoolSwitch;  //奖池开关

        public byte TaxKind;       //抽水种类

        public int Tax;

        public int iFetchPercent;   //奖池百分比抽取
    }

    /// <summary>
    /// 奖池信息
    /// </summary>
    public struct CMD_GR_PoolData_Fresh
    {
        public UInt32 uRoomId;     //房间Id

        /// <summary>
        /// Signed 64-bit pool total, while the payout below is an unsigned 32-bit value.
        /// </summary>
        public Int64 iPoolMoney;    //奖池金币
    }

    /// <summary>
    /// 玩家中大奖
    /// </summary>
    public struct CMD_GR_PoolData_Distrubute
    {
        public UInt32 uRoomId;        //房间Id

        public UInt32 uDeskId;        //中大奖桌子

        public UInt32 uUserId;        //中大奖用户

        public UInt32 uCardType;      //牌型

        public UInt32 uPoolMoney;     //中的奖池金币
    }
    #endregion 


}
