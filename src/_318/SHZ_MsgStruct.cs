namespace _318
{
    public enum CommonVar
    {
        ANIMATION_COUNT = 12,               //表现动画数量
        LINE_COUNT_MAX = 9,									//最大线数
        NOTE_MONEY_COUNT = 10,              //下注分数
        HELE_PAGE_COUNT = 3,                //帮助界面页数
        OBJECT_COUNT = 15,                  //格子数		
    }

    /// <summary>
    /// Server-to-client codes are 1001 to 1004 and 1021; client-to-server requests are the
    /// GM_SUB_C_ codes 1010 to 1012.
    /// </summary>
    public enum ASS_GAME_TYPE
    {
        GM_SUB_GAMESTATION = 1001,		    //离开房间
        GM_SUB_GAMERESULT = 1002,           //游戏结果
        GM_SUB_BONUS = 1003,                //奖励游戏
        GM_SUB_ERROR = 1004,                //错误消息
        GM_SUB_C_PLAY = 1010,               //游戏开始
        GM_SUB_C_BONUS = 1011,              //BONUS选择
        GM_SUB_C_HAND_EXITGAME = 1012,      //请求离开
        GM_SUB_BIGWIN = 1021,               //广播大奖
    };

    public enum ErrorInfo
    {
        GAME_ERROR_NULL = 0,            	//没有错误
        GAME_ERROR_SIZE = 1,     	        //数据包大小
        GAME_ERROR_DESTATION = 2,          	//索引号
        GAME_ERROR_LINECOUNT = 3,           //线条个数
        GAME_ERROR_CHIP = 4,                //筹码选择
        GAME_ERROR_STATE = 5,				//游戏状态
        GAME_ERROR_MONEY = 6,				//用户余额
    }

    public struct ErrorCode
    {
        /// <summary>
        /// Holds one of the ErrorInfo values; 0 (GAME_ERROR_NULL) means no error.
        /// </summary>
        public uint uErrorId;
    }

    /// <summary>
    /// Symbol ids start at 1, and Max (13) is one past the last id, so arrays indexed by id need 13
    /// slots. The backing type is byte to match the byte board cells in byGameResult.
    /// </summary>
    public enum EIconName : byte
    {
        UI_Icon_HLB = 1,        //花篮半
        UI_Icon_XHS = 2,        //橡胶鞋
        UI_Icon_YC = 3,         //遥控
        UI_Icon_PT = 4,       	//盘头
        UI_Icon_CM = 5,         //茶盅
        UI_Icon_QPG = 6,        //棋盘格
        UI_Icon_YT = 7,         //烟筒
        UI_Icon_NM = 8,        	//牛奶
        UI_Icon_TZ = 9,         //踢踭
        UI_Icon_WH = 10,				//万花
        UI_Icon_Bonus = 11,			//bonus
        UI_Icon_Scatter = 12,		//scatter
        Max = 13,               //最大值
    }
    //高倍广播结构体
    public struct CMD_GM_BigWin_Board
    {
        public uint uUserId;		//用户ID
        public long iPlayerMoney;			//玩家钱数
        public long iWinMoney;			//赢得金额
        public byte cbBigPrize;		//大奖标志
    };

    //玩家进入状态包结构
    public struct CMD_GM_Station_Play
    {
        public byte bStation;     //状态值	
        public byte iVersion;     //程序版本号	
        public byte iVersion2;    //程序版本号	
        public byte bDeskStation;//桌子位置
        [MyType(10)]
        public int[] NoteChip;		//筹码选择
        public int NoteChipCount;		//筹码选择数量
        /// <summary>
        /// 15 cells, which is the 5 columns x 3 rows board (OBJECT_COUNT).
        /// </summary>
        [MyType(15)]
        public byte[] byGameResult;		//盘面显示结果
        public int nBetLineCount;					//下注线数
        public int nPlayerBet;						//使用筹码
        public long nPlayerMoney;				//玩家钱数
        public long nWinScore;						//赢得总金额
        public int nFreeCount;						//免费次数
        public long nFreeMoney;					//免费次数赢钱
    };
    //玩家进入状态包结构
    public struct CMD_GM_Station_Bonus
    {
        public byte bStation;     //状态值	
        public byte iVersion;     //程序版本号	
        public byte iVersion2;    //程序版本号	
        public byte bDeskStation;//桌子位置
        [MyType(10)]
        public int[] NoteChip;		//筹码选择
        public int NoteChipCount;		//筹码选择数量
        [MyType(15)]
        public byte[] byGameResult;		//盘面显示结果
        public int nBetLineCount;					//下注线数
        public int nPlayerBet;						//使用筹码
        public long nPlayerMoney;				//玩家钱数
        public long nPlayerBonusScore;			//玩家BonusScore
        public long nPreBonusWinMoney;			//上一步选择的赢钱
        public int nCurBonusCount;				//剩余bonus次数
        /// <summary>
        /// Holds 20 bonus values here, while the bonus message CMD_GM_Bonus carries only 5.
        /// </summary>
        [MyType(20)]
        public int[] nBonusPoint;      //bonus值
        public long nWinScore;						//赢得总金额
        public int nFreeCount;						//免费次数
        public long nFreeMoney;					//免费次数赢钱
    };

    //玩家滚动消息结构
    public struct CMD_GM_PlayGame
    {
        public int nDeskStation;     //桌子游戏位置								
        public int nLineCount;						//下注线数
        public int nPlayerBet;						//使用筹码
    }

    //玩家滚动消息结构
    public struct CMD_GM_Update_PlayerMoney
    {
        public int nDeskStation;     //桌子游戏位置								
        public int nMoney;						//更改的钱数
    }

    //玩家滚动结果结构
    public struct CMD_GM_PlayRollResult
    {
        public int nDeskStation;     //桌子游戏位置					
        public long nPlayerMoney;				//玩家钱数
        public long nTotalWinScore;					//赢得总金额
        public int iFreeCount;						//剩余免费次数
        public long iFreeWinMoney;					//当前免费次数赢钱
        /// <summary>
        /// One entry per payline; 9 matches LINE_COUNT_MAX, and the nine-element arrays below
        /// follow the same rule.
        /// </summary>
        [MyType(9)]
        public int[] nLineWinScore;					//线上赢的金币数
        [MyType(15)]
        public byte[] byGameResult;					//中线结果
        [MyType(9)]
        public byte[] byWinLine;							//赢的线数
        /// <summary>
        /// 90 bytes is 9 lines x 10 bytes per line.
        /// </summary>
        [MyType(90)]
        public byte[] byLineData;							//线型
        [MyType(9)]
        public byte[] byPrizeIndex;						//中奖索引
        [MyType(9)]
        public byte[] byPrizePoint;						//中奖图标
        public byte cbFree;									//免费标志
        public byte cbBonus;								//Bonus标志
        public byte cbQuestionMarkCount;			//问号的个数
        public byte cbToIconIndex;						//变成群星那个图案的索引
    }

    //玩家bonus选择结构
    public struct CMD_GM_Client_Bonus
    {
        public int nDeskStation;     //桌子游戏位置								
        public byte nSelectIndex;				//选择位置
    }

    //玩家Bonus消息结构
    public struct CMD_GM_Bonus
    {
        public int nDeskStation;     //桌子游戏位置								
        public long nWinMoney;					//赢得总金额
        public int nBonusCount;				//bonus剩余次数
        /// <summary>
        /// Five slots for the 3, 5, 7, 10 and random bonus values.
        /// </summary>
        [MyType(5)]
        public int[] nBonusPoint;      //bonus值，3,5,7,10,random
        public byte nIndex;						//bonus选择的位置
    }

    //玩家登出游戏结构
    public struct CMD_GM_Client_Exit
    {
        public int nUSerID;     //用户ID								
        public int nDeskStation;
    }

}
