using System;
using System.Runtime.InteropServices;
using UnityEngine;
namespace _312
{
    #region 公共常量
    /// <summary>
    /// 公共常量
    /// </summary>
    public enum CommonVar
    {
        /// <summary>
        /// ANIMATION_COUNT is 11 here, and the other counts match _311.
        /// </summary>
        ANIMATION_COUNT = 11,
        LINE_COUNT_MAX = 9,
        NOTE_MONEY_COUNT = 10,
        HELE_PAGE_COUNT = 3,
        OBJECT_COUNT = 15,      //图标的数目
    }
    /// <summary>
    /// 5 × 3 = 15 grid positions, equal to OBJECT_COUNT.
    /// </summary>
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
    /// <summary>
    /// Byte-backed and starting at 1. Max equals 12.
    /// </summary>
    public enum EIconName : byte
    {   
        UI_Icon_PG = 1,
        UI_Icon_CZ,
        UI_Icon_NM,
        UI_Icon_PT,
        UI_Icon_YT,
        UI_Icon_XG,
        UI_Icon_SJ,
        UI_Icon_GL,
        UI_Icon_Bonus,
        UI_Icon_7,
        UI_Icon_HZ,
        Max,
    };
    public enum MainGameState
    {
        ENUM_STATE_PLAY = 1,
        ENUM_STATE_GAMBLE = 2,
        /// <summary>
        /// A third state, bonus, is added to the play and gamble states.
        /// </summary>
        ENUM_STATE_BONUS = 3,
    }

    /// <summary>
    /// 猜大小的结果   
    /// </summary>
    public enum GuessBigSmallResult
    {
        GUESSBIGSMALL_RESULT_FANG = 0,  //方
        GUESSBIGSMALL_RESULT_MEI = 1,   //梅
        GUESSBIGSMALL_RESULT_HONG = 2,  //红
        GUESSBIGSMALL_RESULT_HEI = 3,  //黑
    }
    #endregion
    #region 客户端通用信息数据

    //客户端通用信息数据
    /// <summary>
    /// PlayerInfo：玩家信息
    /// </summary>
    /// <param name="UserId">用户id</param>>
    /// <param name="UserImageNO">头像编号</param>
    /// <param name="iPhotoFrame">头像边框</param>
    /// <param name="UserName">用户名</param>
    /// <param name="UserMoney">用户金钱</param>
    /// <param name="szGameSign">用户个性签名</param>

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
    #region 报池奖池（2结构）0-1

    //发送奖池数据
    /// <summary>
    /// BigPoolData：服务器发送的，保存在该程序中的大奖奖金数据结构
    /// </summary>
    /// <param name="uUserId">用户UserId</param>
    /// <param name="iWinMoney">赢取奖金数</param>>
    [StructLayout(LayoutKind.Sequential)]
    public struct BigPoolData
    {
        public int uUserId;
        public long iWinMoney;
    };

    //通知报池
    /// <summary>
    /// BaoChiInfo：要发送的服务器报池数据
    /// </summary>
    /// <param name="WinMoney">大奖奖金数</param>
    /// <param name="UserName">得奖者名字</param>>
    /// <param name="DataTime">得报奖时间</param>>
    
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
        /// Fixed 50-byte time and 80-byte nickname buffers.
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
        /// <summary>
        /// Fields are laid out in order with byte, int and long, so any padding follows the
        /// marshaller's sequential rules.
        /// </summary>
        public byte cbPoolIndex;
        public int iUserId;
        /// <summary>
        /// The money is long here but int in solrenex's PoolWinMoney.
        /// </summary>
        public long iMoney;
    };
    #endregion
    #region 10000-10036协议（61协议）0-60

    /// <summary>
    /// 客户端命令码
    /// </summary>
    public enum ASS_GAME_TYPE
    {
        GM_SUB_GAMESTATION = 1001,	//状态数据包
        GM_SUB_GAMERESULT,			//开奖结果包
        GM_SUB_GUESSBIGSMALL,		//猜大小状态数据包
        GM_SUB_GUESSBIGSMALL_OVER,	//猜大小退出包
        GM_SUB_BONUS,				//奖励结果数据包
        GM_SUB_ERROR,				//错误数据包
        GM_SUB_POOL_UPDATE,       //奖池更新
        GM_SUB_WIN_POOL,            //中奖信息，包括发给全局和个人
        GM_SUB_POOL_RECORD,         //玩家记录

        //客户端发送宏
        GM_SUB_C_PLAY = 1010,           //旋转
        GM_SUB_C_ENTRY_GUESSBIGSMALL,   //玩家进入猜大小
        GM_SUB_C_GUESSBIGSMALL,         //猜大小
        /// <summary>
        /// Implicitly 1013, which makes GM_SUB_C_HAND_EXITGAME 1014.
        /// </summary>
        GM_SUB_C_BONUS,    
        GM_SUB_C_HAND_EXITGAME,

        //大奖奖池
        // 2011-8-15
        GM_SUB_BIGPOOL_RECORD = 1020,   //记录
        /// <summary>
        /// Implicitly 1021.
        /// </summary>
        GM_SUB_BIGWIN,              //中奖

    }
    /*----------------------
     * 公共常量
    *---------------------*/

    /// <summary>
    /// 猜大小状态数据
    /// </summary>
    /// <param name="bStation">场景标识码 未用></param>
    /// <param name="iVersion">游戏主版本号</param>
    /// <param name="iVersion2">游戏副版本号</param>
    /// <param name="bDeskStation">游戏桌子站（位置）号</param>
    [StructLayout(LayoutKind.Sequential)]
    public struct CMD_GM_Station_GuessBigSmall
    {
        /// <summary>
        /// Guess, play and bonus snapshots share every field up to nBounsPoint, in this order.
        /// </summary>
        public byte bStation;			//场景标识码 未用
        public byte iVersion;				//游戏主版本号
        public byte iVersion2;				//游戏副版本号
        public byte bDeskStation;		//游戏桌子站（位置）号

        [MyType((int)CommonVar.NOTE_MONEY_COUNT)]
        public int[] NoteChip;                                  //筹码下注数
        public int NoteChipCount;                               //筹码数
        /// <summary>
        /// A single pool amount, whereas _316 sends two.
        /// </summary>
        public long PoolMoney;                                  //奖池中的钱
        [MyType((int)CommonVar.OBJECT_COUNT)]
        public byte[] byGameResult;			                    //图标下标
        [MyType(30)]
        public byte[] byHistory;                                //历史记录

        public int nBetLineCount;				                //下注线数
        public int nPlayerBet;					                //下注额
        public long nPlayerMoney;				                //玩家金额 分
        /// <summary>
        /// The bonus count sits right before the 11-entry point array.
        /// </summary>
        public int nBonusCount;
        /// <summary>
        /// Eleven bonus points, sized by a literal and not by a CommonVar member.
        /// </summary>
        [MyType(11)]
        public int[] nBounsPoint;
        /// <summary>
        /// The gamble snapshot ends with the gamble score, where the play snapshot has its win and
        /// free-spin fields.
        /// </summary>
        public long nPlayerGambleScore;                         //猜大小得分
    };

    /// <summary>
    /// 游戏状态数据，通用信息
    /// </summary>
    /// <param name="bStation">场景标识码 未用></param>
    /// <param name="iVersion">游戏主版本号</param>
    /// <param name="iVersion2">游戏副版本号</param>
    /// <param name="bDeskStation">游戏桌子站（位置）号</param>
    [StructLayout(LayoutKind.Sequential)]
    public struct CMD_GM_Station_Play
    {
        public byte bStation;			//场景标识码 未用
        public byte iVersion;				//游戏主版本号
        public byte iVersion2;				//游戏副版本号
        public byte bDeskStation;		//游戏桌子站（位置）号

        [MyType((int)CommonVar.NOTE_MONEY_COUNT)]
        public int[] NoteChip;                                  //筹码下注数
        public int NoteChipCount;                               //筹码数
        public long PoolMoney;                                  //奖池中的钱
        [MyType((int)CommonVar.OBJECT_COUNT)]
        public byte[] byGameResult;			                    //图标下标
        [MyType(30)]
        public byte[] byHistory;                                //历史记录

        public int nBetLineCount;				                //下注线数
        public int nPlayerBet;					                //下注额
        public long nPlayerMoney;				                //玩家金额 分
        public int nBonusCount;
        [MyType(11)]
        public int[] nBounsPoint;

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
        public int[] NoteChip;                                  //筹码下注数
        public int NoteChipCount;                               //筹码数
        public long PoolMoney;                                  //奖池中的钱
        [MyType((int)CommonVar.OBJECT_COUNT)]
        public byte[] byGameResult;			                    //图标下标
        [MyType(30)]
        public byte[] byHistory;                                //历史记录

        public int nBetLineCount;				                //下注线数
        public int nPlayerBet;					                //下注额
        public long nPlayerMoney;				                //玩家金额 分
        public int nBonusCount;
        [MyType(11)]
        public int[] nBounsPoint;
        /// <summary>
        /// Only the bonus snapshot carries the bonus score and the current bonus count.
        /// </summary>
        public long nPlayerBonusScore;
        public int nCurBonusCount;

        public long nWinScore;				                    //赢取得金额 分

        public int nFreeCount;					                //免费次数
        public long nFreeMoney;					                //免费次数中赢的钱数 
    };
    #region  客户端发送的数据包
    /// <summary>
    /// 发送旋转
    /// </summary>
    /// <param name="nDeskStation">玩家座位号——用于校验</param>
    /// <param name="nLineCount">下注线数</param>
    [StructLayout(LayoutKind.Sequential)]
    public struct CMD_GM_PlayGame
    {
        /// <summary>
        /// Used by the server to check the seat.
        /// </summary>
        public int nDeskStation;				                        
        public int nLineCount;				                    //线数		    
        public int nPlayerBet;					                //筹码	

    };

    /// <summary>
    /// 请求退出猜大小
    /// </summary>
    /// <param name="nDeskStation">玩家桌子号</param>
    [StructLayout(LayoutKind.Sequential)]
    public struct CMD_GM_Client_Exit
    {
        public int nUSerID;//用户id		
        public int nDeskStation;				                //用户椅子位置	
    };

    /// <summary>
    /// 猜大小
    /// </summary>
    /// <param name="nDeskStation">玩家桌子号</param>
    /// <param name="byPlayerChoose">玩家选择</param>
    [StructLayout(LayoutKind.Sequential)]
    public struct CMD_GM_Client_GuessBigSmall
    {
        public int nDeskStation;				                //用户椅子位置	
        public byte byPlayerChoose;				                //玩家猜大小索引
    };

    /// <summary>
    /// 请求奖励
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct CMD_GM_Client_Bonus
    {
        /// <summary>
        /// A bonus request carries only the seat. In solrenex it also sends a selection index.
        /// </summary>
        public int nDeskStation;				                //用户椅子位置
    };

    #endregion
    #region 服务器发送的数据包

    /// <summary>
    /// 猜大小结果数据包
    /// </summary>
    /// <param name="nDeskStation">玩家桌子号</param>
    /// <param name="nPlayerMoney">玩家金额</param>
    /// <param name="nPlayerWinMoney">玩家猜大小赢钱数</param>
    /// <param name="bCard">猜结果1-13</param>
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
    /// <param name="nDeskStation">玩家桌子号</param>
    /// <param name="nPlayerMoney">玩家金额</param>
    /// <param name="nPlayerWinScore">玩家赢钱</param>
    [StructLayout(LayoutKind.Sequential)]
    public struct CMD_GM_GuessBigSmall_Over
    {
        public int nDeskStation;				      //座位号
        public long nPlayerMoney;				      //玩家金额
        /// <summary>
        /// Reports the win, while _311's version of this packet reports the bet and lines.
        /// </summary>
        public long nPlayerWinScore;                  //玩家赢钱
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
        /// <summary>
        /// A single prize index, a byte despite the n prefix.
        /// </summary>
        public byte nPrizeIndex;
    };


    /// <summary>
    /// 开奖结果数据包
    /// </summary>
    /// <param name="nPlayerMoney">玩家金额</param>
    /// <param name="nTotalWinScore">赢得金额</param>
    /// <param name="nLineWinScore">赢得线数的钱</param>
    /// <param name="byGameResult">开奖结果，15个图片下标</param>
    [StructLayout(LayoutKind.Sequential)]
    public struct CMD_GM_PlayRollResult
    {
        /// <summary>
        /// This must stay first, as its comment says.
        /// </summary>
        public int nDeskStation;                    //玩家座位，请不要改变此位置
        public long nPlayerMoney;                   //玩家剩余金额 
        public long nTotalWinScore;                 //玩家赢得钱数	

        public int iFreeCount;                      //免费次数
        public long iFreeWinMoney;                  //免费次数赢取得钱

        [MyType((int)CommonVar.LINE_COUNT_MAX)]
        public int[] nLineWinScore;		            //赢取的线数对应的钱
        /// <summary>
        /// The pool win sits between the per-line wins and the grid, unlike in _311, so the layouts
        /// are not compatible.
        /// </summary>
        public long iPoolWinMoney;                  //奖池赢得钱数

        [MyType((int)CommonVar.OBJECT_COUNT)]
        public byte[] byGameResult;			        //每一个图片的下标

        [MyType((int)CommonVar.LINE_COUNT_MAX)]
        public byte[] byWinLine;			        //线是否获胜
        [MyType(90)]
        public byte[] byLineData;			        //每条线位置对应图片
        /// <summary>
        /// Nine entries each, one per bet line.
        /// </summary>
        [MyType((int)CommonVar.LINE_COUNT_MAX)]
        public byte[] byPrizeIndex;
        [MyType((int)CommonVar.LINE_COUNT_MAX)]
        public byte[] byPrizePoint;
        /// <summary>
        /// 1 means a free spin and 2 means not.
        /// </summary>
        public byte cbFree;                         //免费1，非2
        public byte cbBonus;
        public byte cbGoldMedel;
        public byte cbBigPool;
    };
    #endregion
    #region 传数据的结构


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
        /// <summary>
        /// The money is long here.
        /// </summary>
        public int nDeskStation;    //    ;#	 用户位置
        public long nMoney;            // ：钱数
    }
    #endregion
    #region 错误协议

    /// <summary>
    /// 错误协议
    /// </summary>
    /// 
    [StructLayout(LayoutKind.Sequential)]
    public struct ErrorCode
    {
        public UInt32 uErrorId;
    }
    /// <summary>
    /// Same 0 to 6 error numbering as the other namespaces.
    /// </summary>
    public enum ErrorInfo
    {
        GAME_ERROR_NULL = 0,	//正常数据包，不是错误数据包
        GAME_ERROR_SIZE,		//比例错误
        GAME_ERROR_DESTATION,	//座位号错误
        GAME_ERROR_LINECOUNT,	//线数错误
        GAME_ERROR_CHIP,		//筹码错误
        GAME_ERROR_STATE,		//状态错误
        GAME_ERROR_MONEY,		//钱数错误
    }
    #endregion
    #endregion
}
