/*
 * Declares the messages of a line-based slot game with a bonus round, an energy meter and a
 * jackpot. It covers counts, icon ids, game states, pool structs, command codes, and
 * sequential-layout structs for the play and bonus snapshots, the spin and bonus requests, the
 * bonus and spin results, and big-win, balance and error notices. The bonus request carries a seat
 * and a selection index, and the bonus result returns cbSelectIndex with a five-entry nBonusPoint
 * array, the same count as in the bonus snapshot. Spin results add energy values and red-point
 * markers over the 15 grid cells to the per-line arrays.
 */
using System;
using System.Runtime.InteropServices;
namespace solrenex
{
    #region 公共常量
    /// <summary>
    /// 公共常量
    /// </summary>
    public enum CommonVar
    {
        ANIMATION_COUNT = 12,
        LINE_COUNT_MAX = 9,
        NOTE_MONEY_COUNT = 10,
        HELE_PAGE_COUNT = 3,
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
        GAMBLE_HISTORY_COUNT = 30,
    }
    public enum EIconName : byte
    {
        /// <summary>
        /// Ids run from 1 to 12, so Max is 13 and ANIMATION_COUNT equals the 12 named icons.
        /// </summary>
        UI_Icon_J = 1,
        UI_Icon_Q,
        UI_Icon_K,
        UI_Icon_A,
        UI_Icon_YB,
        UI_Icon_JZ,
        UI_Icon_YP,
        UI_Icon_YRY,
        UI_Icon_Bonus,
        UI_Icon_DL,
        UI_Icon_JY,
        UI_Icon_HB,
        Max,
    };
    public enum MainGameState
    {
        ENUM_STATE_PLAY = 1,
        /// <summary>
        /// Here 2 means the bonus state, while in namespace _311 the value 2 means the gamble
        /// state.
        /// </summary>
        ENUM_STATE_BONUS = 2,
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
        public string UserName;
        public long UserMoney;
        public string szGameSign;
    };
    #endregion
    #region 报池奖池

    //发送奖池数据
    [StructLayout(LayoutKind.Sequential)]
    public struct BigPoolData
    {
        /// <summary>
        /// uUserId is a signed int despite its prefix.
        /// </summary>
        public int uUserId;
        public long iWinMoney;
    };

    //通知报池
    [StructLayout(LayoutKind.Sequential)]
    public struct BaoChiInfo
    {
        public string WinMoney;
        public string UserName;
        public string DataTime;
    };

    [StructLayout(LayoutKind.Sequential)]
    public struct PoolRecordItem
    {
        /// <summary>
        /// Fixed 50-byte time and 80-byte name buffers, followed by a long amount.
        /// </summary>
        [MyType(50)]
        public byte[] sTime;
        [MyType(80)]
        public byte[] sNiChen;
        public long iMoney;
    };

    [StructLayout(LayoutKind.Sequential)]
    public struct PoolUpdate
    {
        public long PoolData;
    };

    [StructLayout(LayoutKind.Sequential)]
    public struct PoolWinMoney
    {
        public byte cbPoolIndex;
        public int iUserId;
        public int iMoney;
    };
    #endregion

    /// <summary>
    /// 客户端命令码
    /// </summary>
    public enum ASS_GAME_TYPE
    {
        /// <summary>
        /// Implicit numbering: GAMERESULT 1002, BONUS 1003, ERROR 1004, POOL_UPDATE 1005, WIN_POOL
        /// 1006, POOL_RECORD 1007.
        /// </summary>
        GM_SUB_GAMESTATION = 1001,  //状态数据包
        GM_SUB_GAMERESULT,          //开奖结果包
        GM_SUB_BONUS,               //奖励
        GM_SUB_ERROR,               //错误数据包
        GM_SUB_POOL_UPDATE,         //奖池更新
        GM_SUB_WIN_POOL,            //中奖信息，包括发给全局和个人
        GM_SUB_POOL_RECORD,         //玩家记录

        //客户端发送宏
        GM_SUB_C_PLAY = 1010,           //旋转
        /// <summary>
        /// Counting from 1010 makes C_BONUS 1011 and HAND_EXITGAME 1012.
        /// </summary>
        GM_SUB_C_BONUS,
        GM_SUB_C_HAND_EXITGAME,

        //大奖奖池
        GM_SUB_BIGPOOL_RECORD = 1020,   //记录
        /// <summary>
        /// Follows the explicit 1020, so its value is 1021.
        /// </summary>
        GM_SUB_BIGWIN,              //中奖
    }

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

        [MyType((int)CommonVar.NOTE_MONEY_COUNT)]
        public int[] NoteChip;                                  //筹码
        public int NoteChipCount;                               //筹码数
        public long PoolMoney;                                  //奖池中的钱
        [MyType((int)CommonVar.OBJECT_COUNT)]
        public byte[] byGameResult;			                    //图标下标

        public int nBetLineCount;				                //下注线数
        public int nPlayerBet;					                //下注额
        public long nPlayerMoney;				                //玩家金额 分
        /// <summary>
        /// The snapshot carries ten energy values and a separate maximum, while the spin result
        /// carries a single iEnergyValue and a total.
        /// </summary>
        [MyType(10)]
        public int[] iEnergyValue;
        public int iMaxEnergyValue;

        public long nWinScore;				                    //赢取得金额 分

        public int nFreeCount;					                //免费次数
        public long nFreeMoney;					                //免费次数中赢的钱数
    };

    /// <summary>
    /// 奖励状态数据
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct CMD_GM_Station_Bonus
    {
        public byte bStation;			//场景标识码 未用
        public byte iVersion;				//游戏主版本号
        public byte iVersion2;				//游戏副版本号
        public byte bDeskStation;		//游戏桌子站（位置）号

        [MyType((int)CommonVar.NOTE_MONEY_COUNT)]
        public int[] NoteChip;                                  //筹码
        public int NoteChipCount;                               //筹码数
        public long PoolMoney;                                  //奖池中的钱
        [MyType((int)CommonVar.OBJECT_COUNT)]
        public byte[] byGameResult;			                    //图标下标

        public int nBetLineCount;				                //下注线数
        public int nPlayerBet;					                //下注额
        public long nPlayerMoney;				                //玩家金额 分
        [MyType(10)]
        public int[] iEnergyValue;
        public int iMaxEnergyValue;
        public long nPlayerBonusScore;
        public int nCurBonusCount;
        /// <summary>
        /// Five entries, the same MyType count as nBonusPoint in CMD_GM_Bonus.
        /// </summary>
        [MyType(5)]
        public int[] nBonusPoint;

        public int nFreeCount;					                //免费次数
        public long nFreeMoney;					                //免费次数中赢的钱数
    };

    /// <summary>
    /// 发送旋转
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct CMD_GM_PlayGame
    {
        public int nDeskStation;
        public int nLineCount;				                    //线数
        public int nPlayerBet;					                //筹码
    };

    /// <summary>
    /// 请求退出
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct CMD_GM_Client_Exit
    {
        public int nUSerID;//用户id
        public int nDeskStation;				                //用户椅子位置
    };

    /// <summary>
    /// 请求奖励
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct CMD_GM_Client_Bonus
    {
        public int nDeskStation;				                //用户椅子位置
        /// <summary>
        /// A byte index, so a selection is limited to 0–255.
        /// </summary>
        public byte nSelectIndex;
    };

    /// <summary>
    /// 奖励结果数据包
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct CMD_GM_Bonus
    {
        public int nDeskStation;				      //座位号
        public long nWinMoney;				          //赢钱数
        public int nBonusCount;
        [MyType(5)]
        public int[] nBonusPoint;
        /// <summary>
        /// The result sends the selection back as cbSelectIndex after the five bonus points.
        /// </summary>
        public byte cbSelectIndex;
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

        public int iFreeCount;                      //免费次数
        public long iFreeWinMoney;                  //免费次数赢取得钱

        [MyType((int)CommonVar.LINE_COUNT_MAX)]
        public int[] nLineWinScore;		            //赢取的线数对应的钱
        /// <summary>
        /// iPoolWinMoney is long, while iEnergyValue and iTotalEnergyValue are single ints, not the
        /// ten-entry array of the snapshots.
        /// </summary>
        public long iPoolWinMoney;                  //奖池赢得钱数
        public int iEnergyValue;
        public int iTotalEnergyValue;

        [MyType((int)CommonVar.OBJECT_COUNT)]
        public byte[] byGameResult;			        //每一个图片的下标

        [MyType((int)CommonVar.LINE_COUNT_MAX)]
        public byte[] byWinLine;			        //线是否获胜
        /// <summary>
        /// The literal 90 is not derived from CommonVar, unlike the neighbouring arrays.
        /// </summary>
        [MyType(90)]
        public byte[] byLineData;			        //每条线位置对应图片
        /// <summary>
        /// byPrizeIndex and byPrizePoint share LINE_COUNT_MAX with byWinLine, giving nine entries
        /// each.
        /// </summary>
        [MyType((int)CommonVar.LINE_COUNT_MAX)]
        public byte[] byPrizeIndex;
        [MyType((int)CommonVar.LINE_COUNT_MAX)]
        public byte[] byPrizePoint;
        public byte cbFree;                         //免费1，非2
        public byte cbBonus;
        public byte cbGoldMedel;
        public byte cbBigPool;
        /// <summary>
        /// One slot per grid cell, 15 in all, with cbRedCount sent as a separate byte.
        /// </summary>
        [MyType((int)CommonVar.OBJECT_COUNT)]
        public byte[] cbRedPoint;
        public byte cbRedCount;
    };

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
        /// int here, unlike the long nMoney in namespaces _312 and _316.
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
        public UInt32 uErrorId;
    }
    public enum ErrorInfo
    {
        /// <summary>
        /// Implicit numbering gives SIZE 1 through MONEY 6; uErrorId is UInt32, so comparisons need
        /// a cast.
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
