/*
 * Message codes, size constants and wire structs for a slot game with a 3-by-5 icon grid, up to 25
 * lines, three pool amounts and a big-or-small guessing game. CommonVar supplies array sizes
 * through MyType, so changing one of its values changes the count on every array tagged with it;
 * SHZ_CommonVar repeats the grid and line figures. Request structs such as CMD_GM_PlayGame and
 * CMD_GM_Client_GuessBigSmall carry a seat and the player's choice. CMD_GM_PlayRollResult,
 * CMD_GM_GuessBigSmall_Result and the station structs carry outcomes and money back.
 */
using System;
using System.Runtime.InteropServices;

namespace _304
{
    //主命令码
    public enum ASS_GAME_TYPE
    {
        /// <summary>
        /// Codes without the C_ infix run 1001 to 1008 and the GM_SUB_C_ codes run 1010 to 1013,
        /// leaving 1009 unassigned; no two values are equal.
        /// </summary>
        GM_SUB_GAMESTATION = 1001,
        GM_SUB_GAMERESULT = 1002,
        GM_SUB_GUESSBIGSMALL = 1003,	//玩家竞猜
        GM_SUB_GUESSBIGSMALL_OVER = 1004,//竞猜结束会发送给服务器
        GM_SUB_ERROR = 1005,
        GM_SUB_POOL_UPDATE = 1006,//奖池数据
        GM_SUB_WIN_POOL = 1007,
        GM_SUB_BIGWIN = 1008,//大奖播报

        GM_SUB_C_PLAY = 1010,  //玩家请求下注
        GM_SUB_C_ENTRY_GUESSBIGSMALL = 1011,  //玩家进入竞猜界面
        GM_SUB_C_GUESSBIGSMALL = 1012,  //玩家请求开始竞猜
        GM_SUB_C_HAND_EXITGAME = 1013,  //玩家请求退出游戏
    }


    //需要更改线条数量请统一修改
    public enum CommonVar
    {
        ANIMATION_COUNT = 12,
        /// <summary>
        /// Sets the slot count of nLineWinScore, byWinLine, byPrizeIndex and byPrizePoint (25 each)
        /// and, multiplied by 10, of byLineData (250 bytes).
        /// </summary>
        LINE_COUNT_MAX = 25,        //最大显示25条线		
        NOTE_MONEY_COUNT = 10,      //可选筹码数量
        /// <summary>
        /// Multiplied by 10 it gives the 30-byte byHistory arrays, the same number as
        /// SHZ_CommonVar.GAMBLE_HISTORY_COUNT.
        /// </summary>
        HELE_PAGE_COUNT = 3,        //游戏帮助页数
        /// <summary>
        /// 15 is 3 rows by 5 columns, equal to SHZ_CommonVar.POSITION_COUNT and to ANI_ROW times
        /// ANI_COL.
        /// </summary>
        OBJECT_COUNT = 15           //3X5 显示界面上的图标

    }

    #region 通用结构体

    /// <summary>
    /// 错误码
    /// </summary>
    public struct ErrorCode
    {
        public UInt32 uErrorId;
    }


    //游戏状态
    public enum MainGameState
    {
        /// <summary>
        /// Starts at 1, so 0 is not a valid MainGameState value.
        /// </summary>
        ENUM_STATE_PLAY = 1,			        //下注状态的读秒开始	主游戏
        ENUM_STATE_GAMBLE = 2,	    //下注状态的读秒结束	竞猜游戏
    }

    #endregion
    #region 自定义结构体
    //基础场景消息
    public struct CMD_GM_Station_Play
    {
        public byte bStation;
        public byte iVersion;
        public byte iVersion2;
        public byte bDeskStation;

        [MyType((int)CommonVar.NOTE_MONEY_COUNT)]       //用于客户端显示
        public int[] NoteChip;                                  //当前倍率
        public int NoteChipCount;                               //有效倍率数

        /// <summary>
        /// Three 64-bit pool amounts; bPoolIndex in the roll result, 0 to 2, picks one of these
        /// slots, and PoolUpdate.PoolData has the same three-slot shape.
        /// </summary>
        [MyType(3)]
        public Int64[] PoolMoney;

        [MyType((int)CommonVar.OBJECT_COUNT)]
        public byte[] byGameResult;

        [MyType((int)CommonVar.HELE_PAGE_COUNT * 10)]
        public byte[] byHistory;

        public int nBetLineCount;

        public int nPlayerBet;
        public int nPlayerPoint;
    
        public Int64 nPlayerMoney;
        public Int64 nWinScore;

        public int nFreeCount;
        public Int64 nFreeMoney;
    }

    public struct CMD_GM_PlayGame
    {
        public int nDeskStation;
        public int nLineCount;
        public int nPlayerBet;
        /// <summary>
        /// nPlayerPoint is a byte in this request but an int in the station structs, so only values
        /// 0 to 255 fit here.
        /// </summary>
        public byte nPlayerPoint;
    }

    public struct CMD_GM_PlayRollResult
    {
        /// <summary>
        /// Carries the outcome of one spin: per-line arrays sized by LINE_COUNT_MAX, the fifteen
        /// result icons, the pool win and the free-count totals.
        /// </summary>
        public int nDeskStation;

        [MyType(3)]
        public Int64[] PoolMoney;

        public Int64 nPlayerMoney;
        public Int64 nTotalWinScore;

        public int iFreeCount;
        public Int64 iFreeWinMoney;

        [MyType((int)CommonVar.LINE_COUNT_MAX)]
        public int[] nLineWinScore;

        public Int64 iPoolWinMoney;
        public byte bPoolIndex;     //中奖的奖池索引 0~2

        [MyType((int)CommonVar.OBJECT_COUNT)]
        public byte[] byGameResult;

        [MyType((int)CommonVar.LINE_COUNT_MAX)]
        public byte[] byWinLine;

        [MyType((int)CommonVar.LINE_COUNT_MAX * 10)]
        public byte[] byLineData;

        [MyType((int)CommonVar.LINE_COUNT_MAX)]
        public byte[] byPrizeIndex;

        [MyType((int)CommonVar.LINE_COUNT_MAX)]
        public byte[] byPrizePoint;

        public byte cbFree;
        public byte cbTongQianCount;
    }

    public struct CMD_GM_Update_PlayerMoney
    {
        public int nDeskStation;
        public Int64 nMoney;
    }

    //竞猜开始
    public struct CMD_GM_Station_GuessBigSmall
    {
        public byte bStation;
        public byte iVersion;
        public byte iVersion2;

        [MyType((int)CommonVar.HELE_PAGE_COUNT * 10)]
        public byte[] byHistory;

        [MyType((int)CommonVar.OBJECT_COUNT)]
        public byte[] byGameResult;

        [MyType(3)]
        public Int64[] PoolMoney;

        [MyType((int)CommonVar.NOTE_MONEY_COUNT)]       //用于客户端显示
        public int[] NoteChip;                                  //当前倍率
        public int NoteChipCount;                               //有效倍率数

        public int nBetLineCount;

        public int nPlayerBet;
        public int nPlayerPoint;
        public Int64 nPlayerMoney;
        public Int64 nWinScore;
    }
    //竞猜结束
    public struct CMD_GM_GuessBigSmall_Over
    {
        public int nDeskStation;
        public Int64 nPlayerMoney;
        public Int64 nPlayerWinScore;
    }
    //玩家竞猜
    public struct CMD_GM_Client_GuessBigSmall
    {
        public int nDeskStation;
        public byte byPlayerChoose;     //竞猜位置
    }
    //玩家竞猜结果
    public struct CMD_GM_GuessBigSmall_Result
    {
        public int nDeskStation;
        public Int64 nPlayerMoney;
        public Int64 nPlayerWinMoney;
        public byte bCard;
    }


    public struct PoolUpdate
    {//定义了结构体的类型，网络传输的数据流必须与之对应
        [MyType(3)]
        public Int64[] PoolData;
    }

    /// <summary>
    /// 玩家接收到的进入竞猜界面的玩家数据
    /// </summary>
    public struct PlayerInfo
    {//定义了结构体的类型，网络传输的数据流必须与之对应

        public int UserId;                   ///用户ID
        public uint UserImageNO;                ///用户头像
        public uint iPhotoFrame;            //头像框
        public string UserName;               //用户姓名
        public Int64 UserMoney;                ///用户名下上注

        public string szGameSign;             //游戏签名
    }
    /// <summary>
    /// 大奖信息
    /// </summary>
    public struct CMD_GM_BigWin_Board
    {
        public UInt32 uUserId;
        public Int64 iPlayerMoney;
        public Int64 iWinMoney;
        public byte cbBigPrize;
    }


    #endregion

    #region 游戏状态枚举
    [StructLayout(LayoutKind.Sequential)]
    public struct PoolWinMoney
    {
        public byte cbPoolIndex;
        public int iUserId;
        public Int64 iMoney;
    }

    //玩家主动退出游戏
    [StructLayout(LayoutKind.Sequential)]
    public struct CMD_GM_Client_Exit
    {
        public int nUSerID;//玩家ID
        public int nDeskStation;//玩家座位
    }
    #endregion


    #region SELF
    /// <summary>
    /// ANI_COL times ANI_ROW, 5 × 3, gives POSITION_COUNT 15, and LINE_COUNT 25 matches
    /// CommonVar.LINE_COUNT_MAX, so the two enums agree on the grid and the line count.
    /// </summary>
    public enum SHZ_CommonVar
    {
        ANI_COL = 5,                //图标宽度个数
        ANI_ROW = 3,                //图标高度个数
        LINE_COUNT = 25,            //最大显示25条线		
        POSITION_COUNT = 15,        //3X5 显示界面上的图标
        ITEM_COUNT = 9,             //水果的种类个数
        BONUS_COUNT = 24,            //中奖共24种组合方法
        GAMBLE_HISTORY_COUNT = 30
    }


    /// <summary>
    /// Backed by byte and starting at 0x1, so 0 names no icon; the icons run 1 to 12 (UI_Icon_FH),
    /// and Max is 13, one past the last, which still fits in byte arrays such as byGameResult.
    /// </summary>
    public enum EIconName : byte
    {
        UI_Icon_10 = 0x1,  /// 10
        UI_Icon_J,      /// J
        UI_Icon_Q,      /// Q
        UI_Icon_K,      /// K
        UI_Icon_A,      /// A
        UI_Icon_Fu,     ///福
        UI_Icon_Fish,   ///鱼
        UI_Icon_BX,     ///宝箱
        UI_Icon_King,   ///国王
        UI_Icon_Dragon, ///新龙
        UI_Icon_Coin,   ///财神
        UI_Icon_FH,     //福虎
        Max
    }
    #endregion

    /// <summary>
    ///玩家错误消息返回
    /// </summary>
    public enum ErrorInfo
    {
        /// <summary>
        /// Numbered 0 to 6 in declaration order, with GAME_ERROR_NULL as 0 and GAME_ERROR_MONEY as
        /// 6.
        /// </summary>
        GAME_ERROR_NULL = 0,
        //图标数过多
        GAME_ERROR_SIZE,
        //座位错误
        GAME_ERROR_DESTATION,
        //线数错
        GAME_ERROR_LINECOUNT,
        //下注错误
        GAME_ERROR_CHIP,
        //状态错误
        GAME_ERROR_STATE,
        //金额不足
        GAME_ERROR_MONEY,
    }
}
