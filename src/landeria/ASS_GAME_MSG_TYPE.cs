/*
 * Declares message ids and payloads for a betting game whose ids, bet, balance and switch headers
 * match namespace _309. The difference is that every per-area array has a fixed count of 12 rather
 * than a DownIndex count. The open switch carries eight card bytes, four int card points, twelve
 * per-area results and three dice values, then the same ranking and totals as _309.
 * CMD_GM_Station_Base adds six chip values after the nine leading snapshot fields.
 */
using System;
using UnityEngine;
#pragma warning disable 1591

// memberSet begin
namespace landeria
{
    /// <summary>
    /// Ids 1001 to 1013 cover game flow and 2 to 5 cover the pool, the same values as in _309.
    /// </summary>
    public enum ASS_GAME_MSG_TYPE : int
    {
        GM_SUB_GAMESTATION = 1001,							//得到游戏状态
        GM_SUB_STATE_SWITCH = 1002,							//状态切换
        GM_SUB_NOTE = 1003,									//当前下注
        GM_SUB_CONTINUE_NOTE = 1004,							//继续下注
        GM_SUB_CANCEL_NOTE = 1005,							//取消本局下注
        GM_SUB_CANCEL_ALLNOTE = 1006,							//取消所有下注
        GM_SUB_NOTEDATA = 1007,								//当前下注数据
        GM_SUB_MONEY_PHONE = 1008,							//玩家自己的下注数据
        GM_SUB_SETTLEMENT = 1009,								//游戏结算
        GM_SUB_STATISTICS = 1010,								//游戏本局统计
        GM_SUB_NT_LIST = 1011,								    //上庄,下庄
        GM_SUB_NT_INFO = 1012,								    //庄信息包括庄家状态,庄信息固定发在大状态包的结尾
        GM_SUB_USERATTRI = 1013,								//玩家属性
        SUB_GM_POOLDATA_FRESH = 2,							//奖池数据刷新
        SUB_GM_POOL_DISTRIBUTE = 3,							//奖池数据分发
        SUB_GM_POOL_CONFIG = 4,								//奖池控制
        SUB_GM_POOL_RECORD = 5,								//中奖记录
    };
    public struct CMD_GM_CancelCurAllNote
    {
        public byte nDeskStation;
        public byte mIndex;// 0 - mWhoZhuang                         0：当前这句闲家所有注子全部删除1：当前这句庄家所有注子全部删除2：有这句所有闲家和庄家所有注子全部删除
        /// <summary>
        /// The 12 slots match the count of bWinPrize in CMD_GM_StateSwitch_Open, indexes 0 to 11.
        /// </summary>
        [MyTypeAttribute(12)]
        public Int64[] NoteMoney;
    };
    public struct CMD_GM_ContinueLastNote
    {
        public int nDeskStation;							// 玩家位子
        public int mState;// 暂时没用DownNoteState
        /// <summary>
        /// AreaNoteMoney also holds 12 slots here.
        /// </summary>
        [MyTypeAttribute(12)]
        public Int64[] AreaNoteMoney;			//每个区域所押注总的金币
    };
    public struct CMD_GM_CurNoteData
    {
        public int nDeskStation;					//押注玩家的位置
        public int AreaIndex;						//押注的区域
        public int NoteKind;						//押注类型
        public int NoteMoney;						//押注金额
        public int State;							//押注结果0成功，1筹码类型不对，2服务器座位号不对，3对应的座位上没有玩家
    };
    public struct CMD_GM_NtInfo
    {
        public byte state;
        public byte bDeskStation;
    }
    public struct CMD_GM_PlayerOwnMoney
    {
        public int nDeskStation;
        public int mUserId;
        public Int64 mMoney;
    };

    public struct CMD_GM_StateSwitch
    {
        public byte iState;		// 状态
        public int Tick;		// 游戏剩余时间
    };

    public struct CMD_GM_StateSwitch_Note
    {
        public byte iState;		// 状态
        public int Tick;		// 游戏剩余时间		
    };

    /// <summary>
    /// After bSice come the ranking block and then the banker and player totals, in the same order
    /// as _309's open switch.
    /// </summary>
    public struct CMD_GM_StateSwitch_Open
    {
        public byte iState;		// 状态
        public int Tick;		// 游戏剩余时间
        [MyTypeAttribute(8)]
        public byte[] bCardData;
        /// <summary>
        /// bCardPoint holds four ints, unlike the byte arrays around it.
        /// </summary>
        [MyTypeAttribute(4)]
        public int[] bCardPoint;
        [MyTypeAttribute(12)]
        public byte[] bWinPrize;
        [MyTypeAttribute(3)]
        public byte[] bSice;

        /// <summary>
        /// 排行榜数目---
        /// </summary>
        public byte RankingCount;
        /// <summary>
        /// 排行榜玩家位置---
        /// </summary>
        [MyTypeAttribute(5)]
        public byte[] RankingStation;
        /// <summary>
        /// 位置玩家的输赢积分---
        /// </summary>
        [MyTypeAttribute(5)]
        public Int64[] RankingMoney;
        /// <summary>
        /// 庄家本次的输赢积分当庄为正
        /// </summary>
        public Int64 iBankerWinMoney;
        /// <summary>
        /// 玩家本次的输赢积分
        /// </summary>
        public Int64 WinLoseMoney;
    };

    public struct CMD_GM_StateSwitch_Settlement
    {
        public byte iState;		// 状态
        public int Tick;		// 游戏剩余时间	
    }


    public struct CMD_GM_Station_Base
    {
        public byte bStation;	// 彩池状态数据
        public byte iVersion;	//  主版本号
        public byte iVersion2;	//  副版本号
        public byte bDeskStation;	// 该玩家的桌位号
        public int iLeftTick;	// 彩池状态剩余时间
        public int iTick;		// 彩池状态总时间
        public long iNtLeastMoney;
        public int NtLeastGames;
        public int iNtStation;	// 当前庄家
        /// <summary>
        /// This is the one addition over _309's base struct: six int chip values after iNtStation.
        /// </summary>
        [MyTypeAttribute(6)]
        public int[] iCanSelectNotes;
    };
};
// memberSet end
#pragma warning restore 1591
