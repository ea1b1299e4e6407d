/*
 * Plain data shapes for a betting game on twelve areas: GameState orders the round phases,
 * KindAnimal numbers the twelve areas, and the CMD_ structs lay out the messages for each phase.
 * All four CMD_GM_Station_ structs open with the same fields, iCanSelectNotes through iTick, so
 * those sit at the same positions whichever phase is sent. Note, OpenPrize and Settlement then add
 * one shared block of bets, records and red-packet data, and the last two append mSpecialPrize.
 * The CMD_GM_StateUpdate_ structs are the shorter phase-change messages. Array fields carry MyType
 * counts, such as 12 on per-area arrays, and field order plus those counts make up the layout.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace _303
{
    #region 游戏结构体
    /// <summary>
    /// Phases are numbered 0 to 4 in declaration order, STATE_NONE through STATE_WAIT; the
    /// Description attribute only attaches a label and does not change the numeric value.
    /// </summary>
    public enum GameState
    {
        [Description("闲置")]
        STATE_NONE = 0,
        [Description("下注")]
        STATE_NOTE,
        [Description("开奖")]
        STATE_OPENPRIZE,
        [Description("结算")]
        STATE_ACCONT,
        [Description("等待")]
        STATE_WAIT ,
 
        /// <summary>
        /// STATE_MAX takes the next number, 5, one past the last real phase, so it can serve as a
        /// count or upper bound for phase values.
        /// </summary>
        STATE_MAX,
    }

    /// <summary>
    /// Twelve areas numbered 0 to 11 with no gaps, the same count as the MyType(12) arrays below;
    /// FeiQin, JS, YS and ZouShou take 0 to 3 and the eight single animals take 4 to 11.
    /// </summary>
    public enum KindAnimal
    {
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

    /// <summary>
    /// Holds string references for the name and sign, so unlike the MyType-tagged structs it has no
    /// fixed byte size; UserMoney is 64-bit, and wins and losses are kept as separate ints.
    /// </summary>
    public struct PlayerInfo
    {
        public int UserId;                   ///用户ID
        public int UserImageNO;                ///用户头像
        public uint iPhotoFrame;            //头像框
        public string UserName;               //用户姓名
        public long UserMoney;                ///用户名下上注

        public string szGameSign;             //游戏签名
        public int iWinCount;
        public int iLostCount;
    }

    /// <summary>
    /// The amount and the time are kept as strings rather than numbers, while the avatar and the
    /// card type stay numeric.
    /// </summary>
    public struct JiangChiInfo
    {
        public string WinMoney;          //中奖金币

        public string UserName;    //用户昵称
        public string DataTime;    //时间
        public uint UserImageNO;            //用户头像
        public int CardType;        //牌型
    }

    /// <summary>
    /// AreaNotes and mPrizePro are both twelve-entry arrays with one slot per area, and each is
    /// followed by its own total field, TotalNotes and mTotalGames.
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
    /// Sequential layout keeps declaration order: an 80-byte name buffer, a 19-byte time buffer,
    /// then bCardType, cbFace and iPoolMoney; name and time are raw bytes, so any text has to be
    /// decoded from them by the reader.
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
    /// Holds the same kind of facts as SUB_GM_PoolRecord, but with name and amount as strings and a
    /// CardData array that has no MyType count, so its length is whatever the code that fills it
    /// chooses.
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

    public struct Suppertag
    {
        public byte nDeskStation;
        public byte Prize;
        public byte State;
    }
    #endregion


    #region 通用结构体
    /// <summary>
    /// 奖池信息
    /// </summary>
    public struct CMD_GR_PoolData_Fresh
    {
        public UInt32 uRoomId;     //房间Id

        /// <summary>
        /// The pool total is a signed 64-bit value here, while the payout in
        /// CMD_GR_PoolData_Distrubute is an unsigned 32-bit one.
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
    //奖池信息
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
    }
    #endregion
    #region 自定义结构体
    //基础场景消息(暂无)
    public struct CMD_GM_Station_Head
    {
        /// <summary>
        /// iCanSelectNotes has six slots and iNotePoint twelve, one per KindAnimal value;
        /// everything from here through iTick is repeated in the same order at the start of every
        /// other CMD_GM_Station_ struct, and CMD_GM_Station_Wait contains nothing else.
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

        /// <summary>
        /// After the shared head come three twelve-slot arrays, each with its total: this seat's
        /// bets, the whole table's bets and the PreNote set, followed by PrePrizeIndex.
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
        /// Eighteen slots, one for each value 0 to 17 that mCurRecordIndex may take.
        /// </summary>
        [MyType(18)]
        public byte[] mRecordData;
        public int mCurRecordIndex;        //当前奖励0~17
        public byte mConrolPrize;          //控制结果 ，暂时未用 
        public Int64 mNoteLimit;              //每小时的最大限额

               
        //红包数据信息
        [MyType(20)]
        public long[] mHandselData;
        /// <summary>
        /// mHandselData above is declared long[] while the other structs use Int64[]; long is the
        /// C# alias of Int64, so the element type and size are the same.
        /// </summary>
        public int mHandselCount;          //剩余红包总数，-1 时代表为达到送红包时间
        public Int64 mLastHandsel;
    }

    //开将
    public struct CMD_GM_Station_OpenPrize
    {

        /// <summary>
        /// Same fields as CMD_GM_Station_Note in the same order, with mSpecialPrize added at the
        /// end.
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

               
        //红包数据信息
        [MyType(20)]
        public Int64[] mHandselData;
        public int mHandselCount;          //剩余红包总数，-1 时代表为达到送红包时间
        public Int64 mLastHandsel;

        public byte mSpecialPrize;         //特殊奖项
    }

    //结算
    public struct CMD_GM_Station_Settlement
    {
        /// <summary>
        /// Field for field identical to CMD_GM_Station_OpenPrize, so code that fills or reads one
        /// can handle the other the same way; only the type tells the two phases apart.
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

               
        //红包数据信息
        [MyType(20)]
        public Int64[] mHandselData;
        public int mHandselCount;          //剩余红包总数，-1 时代表为达到送红包时间
        public Int64 mLastHandsel;

        public byte mSpecialPrize;         //特殊奖项
    }

    //休整阶段
    public struct CMD_GM_Station_Wait
    {
        /// <summary>
        /// Consists of the shared head alone, so its layout equals CMD_GM_Station_Head.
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
    }
    //开将
    public struct CMD_GM_StateUpdate_OpenPrize
    {
        public UInt32 iState;          //需服务端修改
        public int Tick;
        /// <summary>
        /// Two prize indices are carried per opening, and WinLoseMoney and SecondWinLoseMoney
        /// arrive as separate 64-bit amounts.
        /// </summary>
        [MyType(2)]
        public int[] PrizeIndex;
        public int StartIndex;         //==开将开始静止的时间，需服务端修改
        public Int64 WinLoseMoney;
        public Int64 SecondWinLoseMoney;//==小玛丽的钱

        public int mCaiJinPoint;       //==彩金解锁进度 
        public Int64 mHandselMoney;     //本次开将送出的红包总额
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

        //红包数据信息
        [MyType(20)]
        public Int64[] mHandselData;
        public int mHandselCount;          //剩余红包总数，-1 时代表为达到送红包时间
        public Int64 mLastHandsel;
    }
    #endregion
}
