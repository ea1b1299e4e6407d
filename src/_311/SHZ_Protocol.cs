/*
 * Declares the message vocabulary of a line-based slot game with a card-guessing side game. It
 * covers count constants, icon ids, game states, command codes, and sequential-layout structs for
 * the play and guess snapshots, the spin and guess requests, the spin and guess results, and
 * big-win, balance and error notices. Several array fields take their MyType count from CommonVar,
 * so changing a CommonVar value changes every array declared with it. Command codes, error values
 * and each struct's field order and types are fixed integers and shapes that other code compares
 * against, so they must be kept in step.
 */
using System;
using System.Runtime.InteropServices;
namespace _311
{
    #region 公共常量
    /// <summary>
    /// 公共常量
    /// </summary>
    public enum CommonVar
    {
        /// <summary>
        /// ANIMATION_COUNT is 11 here but 12 in solrenex and _316, so these enums must not be treated
        /// as interchangeable.
        /// </summary>
        ANIMATION_COUNT = 11,
        /// <summary>
        /// Nine slots, one per line: LINE_COUNT_MAX sizes nLineWinScore and byWinLine in
        /// CMD_GM_PlayRollResult and has the same value as SHZ_CommonVar.LINE_COUNT.
        /// </summary>
        LINE_COUNT_MAX = 9,
        /// <summary>
        /// NOTE_MONEY_COUNT gives NoteChip its ten slots in both snapshot structs, while
        /// NoteChipCount is sent as a separate field beside the array.
        /// </summary>
        NOTE_MONEY_COUNT = 10,
        HELE_PAGE_COUNT = 3,
        /// <summary>
        /// 15 equals ANI_COL × ANI_ROW (5 × 3) and sizes every byGameResult array here.
        /// </summary>
        OBJECT_COUNT = 15,      //图标的数目
    }
    public enum SHZ_CommonVar
    {
        ANI_COL = 5,
        ANI_ROW = 3,
        LINE_COUNT = 9,
        POSITION_COUNT = 15,
        ITEM_COUNT = 9,
        BONUS_COUNT = 24,
        /// <summary>
        /// GAMBLE_HISTORY_COUNT and the literal 30 on byHistory hold the same value but are not
        /// linked, so editing one leaves the other unchanged.
        /// </summary>
        GAMBLE_HISTORY_COUNT = 30,
    }
    /// <summary>
    /// Byte-backed ids start at 1, so a zero byte matches no named icon; Max comes out as 12, one
    /// past the 11 named icons, the same count as ANIMATION_COUNT.
    /// </summary>
    public enum EIconName : byte
    {
        UI_Icon_TongQian = 1,
        UI_Icon_BianPao,
        UI_Icon_YuPei,
        UI_Icon_Gu,
        UI_Icon_YuNv,
        UI_Icon_JinTong,
        UI_Icon_FuShen,
        UI_Icon_CaiShen,
        UI_Icon_ShiZi,
        UI_Icon_YinFa,
        UI_Icon_JinFa,
        Max,
    };
    public enum MainGameState
    {
        ENUM_STATE_PLAY = 1,
        ENUM_STATE_GAMBLE = 2,
    }
    #endregion
    #region 客户端通用信息数据

    //客户端通用信息数据
    [StructLayout(LayoutKind.Sequential)]
    public struct PlayerInfo
    {
        public int UserId;
        public uint UserImageNO;
        public uint iPhotoFrame;
        /// <summary>
        /// UserName and szGameSign are managed strings with no MyType length, unlike the
        /// fixed-count arrays in the packet structs below.
        /// </summary>
        public string UserName;
        public long UserMoney;
        public string szGameSign;
    };
    #endregion

    /// <summary>
    /// 客户端命令码
    /// </summary>
    public enum ASS_GAME_TYPE
    {
        /// <summary>
        /// Implicit numbering runs on from 1001: GAMERESULT is 1002, GUESSBIGSMALL 1003,
        /// GUESSBIGSMALL_OVER 1004 and ERROR 1005, so inserting a member above ERROR would move its
        /// value.
        /// </summary>
        GM_SUB_GAMESTATION = 1001,	//状态数据包
        GM_SUB_GAMERESULT,			//开奖结果包
        GM_SUB_GUESSBIGSMALL,		//猜大小状态数据包
        GM_SUB_GUESSBIGSMALL_OVER,	//猜大小退出包
        GM_SUB_ERROR,				//错误数据包

        //客户端发送宏
        GM_SUB_C_PLAY = 1010,           //旋转
        /// <summary>
        /// Counting restarts at 1010, so ENTRY_GUESSBIGSMALL is 1011, GUESSBIGSMALL 1012 and
        /// HAND_EXITGAME 1013.
        /// </summary>
        GM_SUB_C_ENTRY_GUESSBIGSMALL,   //玩家进入猜大小
        GM_SUB_C_GUESSBIGSMALL,         //猜大小
        GM_SUB_C_HAND_EXITGAME,

        /// <summary>
        /// Pinned to 1021 explicitly, so it does not depend on how many client codes come before
        /// it.
        /// </summary>
        GM_SUB_BIGWIN = 1021,           //中奖
    }

    /// <summary>
    /// 猜大小状态数据
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct CMD_GM_Station_GuessBigSmall
    {
        /// <summary>
        /// This snapshot has no bDeskStation after the two version bytes, unlike
        /// CMD_GM_Station_Play, so the field order differs from there on and one struct cannot be
        /// read as the other.
        /// </summary>
        public byte bStation;			//场景标识码 未用
        public byte iVersion;				//游戏主版本号
        public byte iVersion2;				//游戏副版本号

        [MyType(30)]
        public byte[] byHistory;                                //历史记录
        [MyType((int)CommonVar.OBJECT_COUNT)]
        public byte[] byGameResult;			                    //图标下标

        /// <summary>
        /// nBetLineCount and nPlayerBet are int while the money fields below are long.
        /// </summary>
        public int nBetLineCount;				                //下注线数

        [MyType((int)CommonVar.NOTE_MONEY_COUNT)]
        public int[] NoteChip;                                  //筹码下注数
        public int NoteChipCount;                               //筹码数
        public int nPlayerBet;					                //下注额
        public long nPlayerMoney;				                //玩家金额 分

        public long nWinScore;				                    //赢取得金额 分
    };

    /// <summary>
    /// 游戏状态数据，通用信息
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct CMD_GM_Station_Play
    {
        public byte bStation;			//场景标识码 未用
        public byte iVersion;				//游戏主版本号
        public byte iVersion2;				//游戏副版本号
        public byte bDeskStation;		//游戏桌子站（位置）号

        [MyType(30)]
        public byte[] byHistory;                                //历史记录
        [MyType((int)CommonVar.OBJECT_COUNT)]
        public byte[] byGameResult;			                    //图标下标

        public int nBetLineCount;				                //下注线数

        [MyType((int)CommonVar.NOTE_MONEY_COUNT)]
        public int[] NoteChip;                                  //筹码下注数
        public int NoteChipCount;                               //筹码数
        public int nPlayerBet;					                //下注额
        public long nPlayerMoney;				                //玩家金额 分

        public long nWinScore;				                    //赢取得金额 分

        public int nFreeCount;					                //免费次数
        public int nTotalFreeCount;				                //免费总次数
        public long nFreeMoney;					                //免费次数中赢的钱数 
    };

    /// <summary>
    /// 发送旋转
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct CMD_GM_PlayGame
    {
        /// <summary>
        /// The request is three ints in order: seat, line count, bet.
        /// </summary>
        public int nDeskStation;
        public int nLineCount;				                    //线数
        public int nPlayerBet;					                //筹码
    };

    /// <summary>
    /// 请求退出猜大小
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct CMD_GM_Client_Exit
    {
        public int nUSerID;//用户id
        public int nDeskStation;				                //用户椅子位置
    };

    /// <summary>
    /// 猜大小
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct CMD_GM_Client_GuessBigSmall
    {
        /// <summary>
        /// An int seat followed by a single byte choice, so the choice is limited to 0–255.
        /// </summary>
        public int nDeskStation;				                //用户椅子位置
        public byte byPlayerChoose;				                //玩家猜大小索引
    };

    /// <summary>
    /// 猜大小结果数据包
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct CMD_GM_GuessBigSmall_Result
    {
        public int nDeskStation;				      //座位号
        public long nPlayerMoney;				      //玩家金额
        public long nPlayerWinMoney;                //玩家赢钱数
        public byte bCard;                          //猜结果1-13
    };

    /// <summary>
    /// 猜大小退出
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct CMD_GM_GuessBigSmall_Over
    {
        public int nDeskStation;				      //座位号
        public long nPlayerMoney;				      //玩家金额
        /// <summary>
        /// nPlayerBet is long here but int in both snapshot structs.
        /// </summary>
        public long nPlayerBet;                       //玩家下注
        public int nPlayerLineCount;				  //玩家线数
        public int nPlayerBetPerLine;				  //玩家每线下注
    };

    /// <summary>
    /// 开奖结果数据包
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct CMD_GM_PlayRollResult
    {
        public int nDeskStation;                    //玩家座位，请不要改变此位置
        public long nPlayerMoney;                   //玩家剩余金额 
        public long nTotalWinScore;                 //玩家赢得钱数	
        public int nLineCount;				        //当前下注线数
        public long nPlayerBet;				        //当前下注钱数

        public int iFreeCount;                      //免费次数
        public long iFreeWinMoney;                  //免费次数赢取得钱

        /// <summary>
        /// nLineWinScore and byWinLine share LINE_COUNT_MAX, so index i in each refers to the same
        /// line slot.
        /// </summary>
        [MyType((int)CommonVar.LINE_COUNT_MAX)]
        public int[] nLineWinScore;		            //赢取的线数对应的钱
        public byte bAllSameObject;                 //全线同
        public byte bChangeGold;                    //能否猜大小

        [MyType((int)CommonVar.OBJECT_COUNT)]
        public byte[] byGameResult;			        //每一个图片的下标

        [MyType((int)CommonVar.LINE_COUNT_MAX)]
        public byte[] byWinLine;			        //线是否获胜
        /// <summary>
        /// The literal 90 is not derived from CommonVar, so it does not follow changes to
        /// LINE_COUNT_MAX or OBJECT_COUNT.
        /// </summary>
        [MyType(90)]
        public byte[] byLineData;			        //每条线位置对应图片
        public byte cbFree;                         //免费1，非2
    };

    /// <summary>
    /// Fixed-width UInt32 and Int64 types pin the field sizes whatever the platform.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct CMD_GM_BigWin_Board
    {
        public UInt32 uUserId;
        public Int64 iPlayerMoney;
        public Int64 iWinMoney;
        public byte cbBigPrize;
    };
    [StructLayout(LayoutKind.Sequential)]
    public struct CMD_GM_Update_PlayerMoney
    {
        public int nDeskStation;    //用户位置
        /// <summary>
        /// nMoney is int here, so this notice carries balances only within the int range, unlike
        /// the long nPlayerMoney fields.
        /// </summary>
        public int nMoney;          //钱数
    }

    #region 错误协议

    /// <summary>
    /// 错误协议
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct ErrorCode
    {
        /// <summary>
        /// uErrorId is unsigned while ErrorInfo is int-backed, so comparing the two needs a cast.
        /// </summary>
        public UInt32 uErrorId;
    }
    public enum ErrorInfo
    {
        /// <summary>
        /// Implicit numbering gives SIZE 1, DESTATION 2, LINECOUNT 3, CHIP 4, STATE 5 and MONEY 6.
        /// </summary>
        GAME_ERROR_NULL = 0,	//正常数据包，不是错误数据包
        GAME_ERROR_SIZE,		//比例错误
        GAME_ERROR_DESTATION,	//座位号错误
        GAME_ERROR_LINECOUNT,	//线数错误
        GAME_ERROR_CHIP,		//筹码错误
        GAME_ERROR_STATE,		//状态错误
        GAME_ERROR_MONEY,		//钱数错误
    }
    #endregion
}
