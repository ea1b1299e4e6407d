/*
 * Message layouts for a banker-style betting game: a round-begin message, station snapshots for
 * the next, betting and card-opening phases, a settlement, and banker info. All of them are plain
 * fields. Large tagged arrays, such as 180 waiting-banker IDs and 288 win and bet history flags,
 * stay null in a default struct until allocated.
 */
using System;

namespace _110 {

#region table na
	/// <summary>
	/// Declared internal, unlike the rest, so only its own assembly can use it.
	/// </summary>
	internal struct AutoStruct
	{
		public byte bDeskStation;
		public byte bAuto;
		public byte bIsNetCut;
	}


	public struct CMD_GM_Begin
	{
		public byte iPlayLimit;
		public byte iBeenPlayGame;
		public Int64 iNtChengJi;					// 庄家成绩
		public Int32 iNtPlayNum;					// 庄家的局数
		public byte bIsHuangZhuang;
		public Int32 iNtOld;
		public Int32 iNtStation;					//庄家位置
		/// <summary>
		/// Tagged for 180 IDs, with iWaitNtNum as a separate int; nothing here keeps that number
		/// within 180.
		/// </summary>
		[MyType(180)]
		public Int32[] iWaitNtID;
		public Int32 iWaitNtNum;
		public byte bIsCanShangZhuang;
		public uint iUserID;					//玩家ID
		public Int32 iChouMaNum;				//筹码个数
		/// <summary>
		/// Ten chip slots with iChouMaNum beside them; the station structs note that four are used
		/// by default.
		/// </summary>
		[MyType(10)]
		public Int32[] iChouMa;
	}


	public struct CMD_GM_Station_Next
	{
		public byte bStation;		// 玩家位置
		public byte iVersion;
		public byte iVersion2;

		//已下发
		public Int32 iCountPlayNum;
		public Int32 iCountBaNum;
		/// <summary>
		/// bIsWin and bIsYaZhu share the 288 tag, while the settlement struct carries only four of
		/// each.
		/// </summary>
		[MyType(288)]
		public byte[] bIsWin;
		[MyType(288)]
		public byte[] bIsYaZhu;
		public Int32 iBeginTime;					// 开始时间
		public Int32 iXuanZhuangTime;				// 玩家选择是否当庄的时间
		public Int32 iXiaZhuTime;					// 下注时间
		public Int32 iTime;							// 开牌时间
		public Int32 iLeastNtPlay;
		public Int32 iShengYuTime;					// 下注剩余时间
		public Int32 iDeskBasePoint;				// 东家位置
		public byte bIsKongXian;
		[MyType(5)]
		public Int64[] iNoteNum;				// 下注总数

		public Int32 iNtStation;					//庄家位置
		public Int64 iNtCountNote;				// 庄家下注数目

		public Int32 iNtCountPlay;				// 庄家的局数
		public Int64 iNtWin;							// 庄家的赢钱情况

		//暂时未用
		[MyType(180)]
		public Int32[] iWaitNtID;
		public Int32 iWaitNtNum;

		//客户端用来显示玩家的信息
		public uint iUserID;					//玩家ID
		public Int32 iEnableLastChouMaCount;
		public Int32 iChouMaNum;				//筹码个数
		[MyType(10)]
		public Int32[] iChouMa;				//默认四个筹码

		public Int64 iLeastNtMoney;			//申请庄家的最小金币
		public Int32 iMaxGames;				//自动坐庄的时候最大庄数

		public byte cbChangeNt;		// 固定上庄标识
		public Int64 iMaxNum;							// 区域下注上限
		public byte cbLuckDeskStation;	//幸运玩家
	};

	public struct CMD_GM_Station_Note
	{
		public byte bStation;		// 玩家位置

		public Int32 iBeginTime;					// 开始时间
		public Int32 iLeastNtPlay;				//少于该数申请庄家需要市民
		public Int32 iXiaZhuTime;					// 下注时间
		public Int32 iTime;							// 开牌时间
		public Int32 iShengYuTime;					// 下注剩余时间
		public Int32 iNtStation;					//庄家位置
		/// <summary>
		/// This is Int32 here and in the open-card station, but Int64 in CMD_GM_Station_Next, so
		/// the banker's note total is narrower in these two phases.
		/// </summary>
		public Int32 iNtCountNote;				// 庄家下注数目

		public Int32 iNtCountPlay;				// 庄家的局数
		public Int64 iNtWin;							// 庄家的赢钱情况

		public Int64 iAllNote;							//下注总额									
		public Int64 iPlayerNote;					//玩家自己下注总额

		public Int32 iCountPlayNum;
		public Int32 iCountBaNum;
		[MyType(288)]
		public byte[] bIsWin;
		[MyType(288)]
		public byte[] bIsYaZhu;

		/// <summary>
		/// The version bytes sit mid-struct here, after the history arrays, while
		/// CMD_GM_Station_Next puts them right after bStation.
		/// </summary>
		public byte iVersion;
		public byte iVersion2;
		public Int64 iMaxNum;							// 区域下注上限
		[MyType(5)]
		public Int64[] iXiaZhuNum;				// 下注总数

		public Int32 iDiZhu;						   //底注
		public Int32 iCountNote;					//区域数量

		[MyType(180)]
		public Int32[] iWaitNtID;			//等待做庄的玩家ID数组，UI可能用不到
		public Int32 iWaitNtNum;				//等待做庄的人数，UI可能用不到

		[MyType(5)]
		public Int64[] iNoteNum;				//玩家的下注数目
		public byte iTaskIndex;

		public uint iUserID;						//UI上可以显示玩家的信息
		public Int32 iEnableLastChouMaCount;	// 可用重复筹码数目
		public Int32 iChouMaNum;				//筹码数量
		[MyType(10)]
		public Int32[] iChouMa;				//筹码，默认四个筹码

		public Int64 iLeastNtMoney;			//申请为庄家的最小金额
		public Int32 iMaxGames;				//允许自动坐庄的时候最大的庄数

		public byte cbChangeNt;		// 固定上庄标识
		public byte cbLuckDeskStation;	//幸运玩家
	}

	public struct CMD_GM_Station_OpenCard
	{

		public byte bStation;		// 玩家位置

		public Int32 iBeginTime;					// 开始时间
		public Int32 iXuanZhuangTime;				// 玩家选择是否当庄的时间
		public Int32 iXiaZhuTime;					// 下注时间
		public Int32 iTime;							// 开牌时间
		public Int32 iLeastNtPlay;				//少于该数申请庄家需要市民
		public Int32 iShengYuTime;				// 下注剩余时间
		public Int32 iNtStation;					//庄家位置
		public Int32 iNtCountNote;				// 庄家下注数目
		public Int32 iNtCountPlay;				// 庄家的局数
		public Int64 iNtWin;							// 庄家的赢钱情况

		[MyType(5)]
		public Int64[] iNoteNum;				//玩家下注总数

		public Int32 iCountPlayNum;
		public Int32 iCountBaNum;
		public Int64 iAllNote;							//下注总额									
		public Int64 iPlayerNote;					//玩家自己下注总额
		public byte iVersion;
		public byte iVersion2;

		//已下发
		[MyType(15)]
		public byte[] bCard;
		[MyType(5)]
		public Int32[] iCoutCard;						// 每个区域的牌数目
		[MyType(5)]
		public Int64[] iXiaZhuNum;						// 区域下注金额

		[MyType(180)]
		public Int32[] iWaitNtID;						//暂时未用
		public Int32 iWaitNtNum;

		public Int32 iCurShowStation;

		[MyType(288)]
		public byte[] bIsWin;
		[MyType(288)]
		public byte[] bIsYaZhu;

		/// <summary>
		/// byType is Int32 per entry and tagged 5, like iCoutCard and iXiaZhuNum.
		/// </summary>
		[MyType(5)]
		public Int32[] byType;

		public Int32 nTaskIndex;

		public uint iUserID;						//客户端UI可能用到
		public Int32 iEnableLastChouMaCount;// 可用重复筹码数目
		public Int32 iChouMaNum;				//所需要筹码数量
		[MyType(10)]
		public Int32[] iChouMa;				//所需要的筹码，默认是四个
		public Int64 iLeastNtMoney;			//申请庄家需要最小金币
		public Int32 iMaxGames;				//允许自动坐庄最大的庄数

		public byte cbChangeNt;		// 固定上庄标识
		public Int64 iMaxNum;							// 区域下注上限
		public byte cbLuckDeskStation;	//幸运玩家

		/// <summary>
		/// Result bytes, five by tag, appear only in this station struct.
		/// </summary>
		[MyType(5)]
		public Byte[] cbResult;			//开奖结果
	};

	//游戏结束
	public struct CMD_GM_State_Settlement
	{
		public Int64 iNtChageMoney;
		/// <summary>
		/// Tagged for 180 signed amounts of one Int64 each, so gains and losses fit in one array.
		/// </summary>
		[MyType(180)]
		public Int64[] iDesktionChageMoney;

		public Int64 iDesktionFanHuanMoney;
		public Int64 iNtCountWin;
		public Int32 iNtCountPlay;
		public Int64 iNtCountNote;
		public Int32 iCountGamePlay;
		/// <summary>
		/// Only four flags each, against the 288 carried in the station structs.
		/// </summary>
		[MyType(4)]
		public byte[] bIsWin;
		[MyType(4)]
		public byte[] bIsYaZhu;
		public Int32 iPlayerFanHuan;
		public Int64 iBankerFillMoney; //庄家补偿金币

		public byte cbLuckDeskStation;	//幸运玩家								
	};


	/// <summary>
	/// Pairs a seat int with a 64-bit money total.
	/// </summary>
	public struct CMD_GM_NtInfo
	{
		public int DeskStation;
		public Int64 TotalIntoMoney;
	}

#endregion
}
