/*
 * Declares the message codes and payloads for a shooting game with cannon-type switching,
 * formations, a dragon path, drum and crocodile events, lucky-seat and match messages. The structs
 * hold data only; nothing here sends or parses them. Codes start one lower than in _201 to _203
 * (player shot is 1001, not 1002) and run to 1046 with 1007 unused. Several shot structs carry an
 * extra btCurCannonType byte and the killed-list request starts with a kind byte, so these layouts
 * differ from the same-named types in the other namespaces.
 */
using System;

namespace _205
{
	// 游戏类型
	public enum ASS_GAME_TYPE
	{
		GM_SUB_S_STATION					= 1000,			//场景信息 
		/// <summary>
		/// Shot codes here sit one below the same names in _201 to _203, so numbers from those
		/// enums do not map onto these.
		/// </summary>
		GM_SUB_C_SHOOTCANNON				= 1001,			//玩家射击
		GM_SUB_S_SHOOTCANNON				= 1002,			//玩家射击
		GM_SUB_C_SHOOT_FISH					= 1003,			//玩家捕获鱼类
		GM_SUB_S_SHOOT_FISH					= 1004,			//玩家捕获鱼类			
		GM_SUB_C_CATCHFISH_INFO				= 1005,			//玩家捕获列表
		GM_SUB_S_CATCHFISH_INFO				= 1006,			//捕获列表返回		

		/// <summary>
		/// 1007 is unused; 1008 is a _C_ money code that the other namespaces lack.
		/// </summary>
		GM_SUB_C_UPDATEMONEY				= 1008,				//玩家筹码数量变动
		GM_SUB_S_UPDATEMONEY				= 1009,				//玩家筹码数量变动

		GM_SUB_S_FISHCONFIG_INFO			= 1010,				//鱼类配置信息
		GM_SUB_S_SWITCHSCENE				= 1011,				//场景切换

		GM_SUB_S_TRAJECTORY_POINT			= 1012,				//轨迹坐标点

		GM_SUB_C_SELECT_LOCK_FISH			= 1013,				//跟进鱼类
		GM_SUB_S_SELECT_LOCK_FISH_RESULT	= 1014,				//跟随鱼类结果

		GM_SUB_S_SPECIAL_TRAJECTORY_O		= 1015,				//出移动轨迹鱼阵
		GM_SUB_S_SPECIAL_TRAJECTORY_T		= 1016,				//出吸收轨迹鱼阵

		GM_SUB_S_ENERGY_GRAVITY_CANNON		= 1017,				//能量黑洞炮塔

		GM_SUB_C_KILLED_FISHLIST			= 1018,				//击中连锁鱼类
		GM_SUB_S_KILLED_FISHLIST			= 1019,				//击中连锁鱼类

		GM_SUB_S_ANDROID_SHOOT				= 1020,				//服务器控制机器人发射子弹
		GM_SUB_C_ANDROID_HIT_FISH			= 1021,				//服务器控制机器人发射子弹鱼打中鱼

		GM_SUB_S_AIGUILLE_SHOOTFINISH		= 1022,				//大炮切换管制取消
		/// <summary>
		/// Two further formation codes, _TH and _F, follow the cannon-control code 1022.
		/// </summary>
		GM_SUB_S_SPECIAL_TRAJECTORY_TH		= 1023,				//特殊鱼群,圆形轨迹,红色鱼
		GM_SUB_S_SPECIAL_TRAJECTORY_F		= 1024,				//特殊的圆形轨迹

		GM_SUB_C_CANNONTYPE_SWITCH			= 1025,				//大炮切换
		GM_SUB_S_CANNONTYPE_SWITCH_RESULT	= 1026,				//大炮切换结果

		GM_SUB_S_FIERYDRAGON_TRAJECTORY		= 1027,				//炎龙鱼阵
		GM_SUB_S_FISH_LIVE_OVER				= 1028,				//特殊存活期鱼消亡（假死亡）

		GM_SUB_S_DRUMFISH_DEATH				= 1029,				//战鼓鱼死亡			
		GM_SUB_C_BEAT_DRUM					= 1030,				//通知击鼓			
		GM_SUB_S_BEAT_DRUM					= 1031,				//游历击鼓结果
		GM_SUB_S_BEAT_DRUM_FINISH			= 1032,				//击鼓完成

		GM_SUB_S_DEATH_CROCODILE			= 1033,				//鳄鱼死亡		
		GM_SUB_C_CROCODILE_EAT_FISH			= 1034,				//鳄鱼吃鱼		
		GM_SUB_S_CROCODILE_EAT_FISH			= 1035,				//鳄鱼吃鱼	
		GM_SUB_S_CRS_DEATH					= 1036,				//发财狮死亡通知

		/// <summary>
		/// These seat and match codes carry no _C_ or _S_ marker in their names, unlike most codes
		/// here.
		/// </summary>
		GM_SUB_LUCKYSEAT_PRIZE				= 1037,				//幸运位奖池加倍分配,客户端播放幸运位动画
		GM_SUB_MOSAICGOLD_UPDATE			= 1038,				//嗨金位刷新
		GM_SUB_MOSAICGOLD_DEATH				= 1039,				//嗨金位死亡

		GM_SUB_MATCH_UPDATE					= 1040,				//	比赛分数更新
		GM_SUB_S_MATCH_REWARD				= 1041,				//比赛奖励通知

		GM_SUB_S_MATCH_SCORE				= 1042, 			//比赛中自己捕获鱼获取分数
		GM_SUB_C_MATCH_RULEINFO				= 1043,				//请求比赛规则
		GM_SUB_S_MATCH_RULEINFO				= 1044,				//返回比赛规则

		GM_SUB_C_BACKGAME_STATE				= 1045,				//请求后台状态
		GM_SUB_S_BACKGAME_STATE				= 1046,				//返回后台状态
	};


	 //大炮类型
	public struct CMD_C_CannonChanged
	{
		 public byte btChairID;
		 /// <summary>
		 /// btCurCannonType also appears in CMD_GM_C_ShootCannon and CMD_GM_S_ANDROID_Shoot, so a
		 /// cannon type byte travels with each shot.
		 /// </summary>
		 public byte btCurCannonType;
	 }


	public struct CMD_GM_S_FishTrajectory
	{
		public byte				btFishKind;				// 鱼种			
		public byte				FishKindGroup1;			// 鱼阵鱼类多类型1
		public byte				FishKindGroup2;			// 鱼阵鱼类多类型2
		public byte				FishKindGroup3;			// 鱼阵鱼类多类型3
		public byte				FishKindGroup4;			// 鱼阵鱼类多类型4
		public uint				dwFishID;				// 鱼ID      
		public Int32			iBaseMul;			// 渔基础倍数
		public Int16			nInitCount;				// 鱼的个数
	};

 public struct CMD_C_LIKUI_EATFISH_HIT
 {
	 public uint dwLiKuiFishID;
	 public uint dwHitFishID;
	 public byte btHitKindID;
 }

 public struct CMD_GM_S_FishLive_Over
 {	 
	 public uint		unFishID;			         // 本体奖鱼ID
 }

/// <summary>
/// Like CMD_GM_S_FishTrajectory but with one group kind instead of four and an extra
/// btEndCannonIndex before nInitCount.
/// </summary>
public struct CMD_GM_S_FieryDragonFish_Trajectory
 {
	 public byte				btFishKind;				// 鱼种			
	 public byte				FishKindGroup1;			// 鱼阵鱼类多类型1
	 public uint				dwFishID;				// 鱼ID  
	 public Int32			    iBaseMul;			    // 渔基础倍数
	 public byte                btEndCannonIndex;       // 大炮id
	 public Int16				nInitCount;				// 鱼的个数 
 };

	/// <summary>
	/// internal, so visible only inside its assembly.
	/// </summary>
	internal struct CMD_GM_C_AndroidHitFish
	{
		public byte				btRobotChairID;
		public UInt16			dwBulletID;
		public uint				dwFishID;
		public Int16			nCaptureNetX;
		public Int16			nCaptureNetY;
	}

	// 击鼓
	public struct CMD_GM_C_BeatDrum
	{
		public Int32			nFinalMul;
	}

	public struct CMD_GM_C_KilledFishList
	{
		/// <summary>
		/// Unlike the killed-list request in _202 and _203, this one starts with btFishKind, which
		/// shifts dwBombFishID and nListCount.
		/// </summary>
		public byte				btFishKind;
		public uint				dwBombFishID;
		public Int16			nListCount;
	}

	public struct CMD_GM_C_SelectLockFish
	{
		public uint				dwFishID;
		public byte				btLock;
	}

	public struct CMD_GM_C_ShootCannon
	{
		public UInt16			dwBulletID;
		public Int16			fAngle;
		public byte				byCannonLevelIndex;
		/// <summary>
		/// An extra trailing byte compared with CMD_GM_C_ShootCannon in _201 to _203, so those
		/// layouts are one byte shorter.
		/// </summary>
		public byte				btCurCannonType;
	}

	public struct CMD_GM_C_ShootFish
	{
		public UInt16			dwBulletID;
		public uint				dwFishID;
		public Int16			nCaptureNetX;
		public Int16			nCaptureNetY;
	}

	public struct CMD_GM_CurrentGameScene
	{
		public byte				btCureSeaSceneKind;
		public byte				btStatus;
	}

	public struct CMD_GM_FishTrajectoryPoint
	{
		public Int16			nInitX;
		public Int16			nInitY;
		public Int16			nSpead;
	}

	internal struct CMD_GM_S_ANDROID_Shoot
	{
		public byte				btRobotChairID;
		public Int16			fAngle;
		public byte				btCannonLevelIndex;
		public UInt16			dwBulletID;
		public byte				btProcUserChairID;
		/// <summary>
		/// Trailing cannon type byte, matching the player shot struct above.
		/// </summary>
		public byte				btCurCannonType;
	}

	public struct CMD_GM_S_Aiguille_ShootFinish
	{
		public byte				btChairID;
	}

	public struct CMD_GM_S_BeatDrum
	{
		/// <summary>
		/// Chair is an Int32 here, while most other messages use a byte chair ID.
		/// </summary>
		public Int32			nChairID;
		/// <summary>
		/// nFinalScore is Int32 here but long in CMD_GM_S_BeatDrum_Finish below, so a finish score
		/// can exceed what this field holds.
		/// </summary>
		public Int32			nFinalScore;
	}

	public struct CMD_GM_S_BeatDrum_Finish
	{
		public Int32			nChairID;
		public long				nFinalScore;
		public long				nExtraScore;
	}

	public struct CMD_GM_S_CatchFishInfo
	{
		public long				iWinMoney;
		/// <summary>
		/// iListCount is only a count; no CMD_GM_S_CatchFishItem entries are held here.
		/// </summary>
		public Int32			iListCount;
	}

	public struct CMD_GM_S_CatchFishItem
	{
		public byte				btFishKind;
		public uint				wFishCount;
	}

	// 战鼓鱼死亡
	public struct CMD_GM_S_DrumFish_Death
	{
		/// <summary>
		/// Embeds another struct as its first field, so this layout depends on CommomFishKill.
		/// </summary>
		public CommomFishKill	commmonFishKill;
		public Int32			nContinueTime;
		public Int32			nMaxMul;
	}

	public struct CMD_GM_S_EnergyGravityCannon
	{
		public byte				wChairID;
		public byte				btFlag;
	}

	public struct CMD_GM_S_FishConfig
	{
		public Int16			nCannonLevelValSize;
		[MyTypeAttribute(10)]
		public Int32[]			nCannonLevelValList;
		[MyTypeAttribute(10)]
		public Int16[]			nCannonShowNumList;
		public Int32			nBulletCountInSereen;
		/// <summary>
		/// Marked 33 fish entries, the largest fish config in this document.
		/// </summary>
		[MyTypeAttribute(33)]
		public CMD_GM_FishConfigItem[] fishTypeBaseMul;
		public byte				btFixTimes;
		public Int16			iClientNotOperateTipTimes;
		public Int16			iClientExitTimes;
		public Int32			iClientLessMoneyTip;
		public Int32			iTipBaoJiMoney;
	}

}
