/*
 * Declares the messages of a slot game driven by a bet and a level rather than line counts. It
 * covers icon ids, counts, command codes, and sequential-layout structs for pool data, a play
 * snapshot, the spin request and result, and big-win, balance and error notices. The spin result
 * reports one prize index and one pool index instead of per-line arrays. The snapshot carries two
 * pool amounts as a two-entry array.
 */
using System;
using System.Runtime.InteropServices;
using UnityEngine;
namespace _316
{
    /// <summary>
    /// Icon ids run from 1 to 8, so Max is 9 and a zero byte matches no named icon.
    /// </summary>
    public enum EIconName : byte
    {
        UI_Icon_SZ3 = 1,
        UI_Icon_SZ2,
        UI_Icon_SZ1,
        UI_Icon_XJ,
        UI_Icon_QKL,
        UI_Icon_ZH,
        UI_Icon_CM,
        UI_Icon_NDS,
        Max,
    };
    /// <summary>
    /// 公共常量
    /// </summary>
    public enum CommonVar
    {
        ANIMATION_COUNT = 12,
        LINE_COUNT_MAX = 9,
        NOTE_MONEY_COUNT = 10,
        HELE_PAGE_COUNT = 3,
        /// <summary>
        /// Sizes byGameResult in the snapshot and cbRollData in the spin result, 15 entries each.
        /// </summary>
        OBJECT_COUNT = 15,      //图标的数目
    }

    public enum MainGameState
    {
        /// <summary>
        /// Only one game state is declared, with the value 1.
        /// </summary>
        ENUM_STATE_PLAY = 1,
    }

    #region 报池奖池（2结构）0-1

    //发送奖池数据
    [StructLayout(LayoutKind.Sequential)]
    public struct BigPoolData
    {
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
    #endregion

    #region 10000-10036协议（61协议）0-60

    /// <summary>
    /// 客户端命令码
    /// </summary>
    public enum ASS_GAME_TYPE
    {
        GM_SUB_GAMESTATION = 1001,  //状态数据包
        GM_SUB_GAMERESULT,          //开奖结果包
        /// <summary>
        /// Implicit numbering makes ERROR 1003, POOL_UPDATE 1004 and WIN_POOL 1005 here; in
        /// namespace _311 ERROR is 1005, so codes are not portable between namespaces.
        /// </summary>
        GM_SUB_ERROR,               //错误数据包
        GM_SUB_POOL_UPDATE,         //奖池更新
        GM_SUB_WIN_POOL,            //中奖信息，包括发给全局和个人

        //客户端发送宏
        GM_SUB_C_PLAY = 1010,           //旋转
        /// <summary>
        /// Follows GM_SUB_C_PLAY directly, so its value is 1011.
        /// </summary>
        GM_SUB_C_HAND_EXITGAME,

        //大奖奖池
        // 2011-8-15
        GM_SUB_BIGPOOL_RECORD = 1020,   //记录
        /// <summary>
        /// Follows the explicit 1020, so its value is 1021.
        /// </summary>
        GM_SUB_BIGWIN,              //中奖

    }

    /*----------------------
     * 公共常量
    *---------------------*/
    /// <summary>
    /// 游戏状态数据，通用信息
    /// </summary>
    /// 
    [StructLayout(LayoutKind.Sequential)]
    public struct CMD_GM_Station_Play
    {
        public byte bStation;			//场景标识码 未用
        public byte iVersion;				//游戏主版本号
        public byte iVersion2;				//游戏副版本号
        public byte bDeskStation;		//游戏桌子站（位置）号


        [MyType((int)CommonVar.NOTE_MONEY_COUNT)]
        public int[] NoteChip;                                              //筹码
        public int NoteChipCount;                                           //筹码数
        /// <summary>
        /// Two long pool amounts here, where the other slot namespaces send a single long
        /// PoolMoney.
        /// </summary>
        [MyType(2)]
        public long[] PoolMoney;                                            //奖池中的钱

        [MyType((int)CommonVar.OBJECT_COUNT)]
        public byte[] byGameResult;			                                //图标下标

        /// <summary>
        /// The snapshot reports the level as an int, while the request sends it as the byte
        /// cbLevel, which holds only 0–255.
        /// </summary>
        public int nLevel;
        public int nPlayerBet;					                            //下注额
        public long nPlayerMoney;				                            //玩家金额 分
    };

    /// <summary>
    /// 发送旋转
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct CMD_GM_PlayGame
    {
        public int nDeskStation;
        public int nPlayerBet;					                //筹码
        public byte cbLevel;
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
    /// 开奖结果数据包
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct CMD_GM_PlayRollResult
    {
        public int nDeskStation;                    //玩家座位
        public long nPlayerMoney;                   //玩家剩余金额
        public long nWinScore;                      //玩家赢得钱数
        public long nPoolWinMoney;                  //奖池赢得钱数
        [MyType((int)CommonVar.OBJECT_COUNT)]
        public byte[] cbRollData;                   //每一个图片的下标
        /// <summary>
        /// A single prize index, pool index and big-pool flag, each one byte, in place of the
        /// per-line arrays used by the line-based games.
        /// </summary>
        public byte cbPrizeIndex;
        public byte cbPoolIndex;
        public byte cbBigPool;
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
        /// long here, unlike the int nMoney in namespaces _311 and solrenex.
        /// </summary>
        public long nMoney;         //钱数
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct ErrorCode
    {
        public UInt32 uErrorId;
    }
    public enum ErrorInfo
    {
        /// <summary>
        /// Implicit numbering gives SIZE 1 through MONEY 6.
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
