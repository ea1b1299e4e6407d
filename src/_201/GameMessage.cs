/*
 * Declares the payloads for a shooting game: cannon shots, fish hits, catch summaries, fish locks,
 * money updates, fish paths and formations, scene switches and robot shots, plus the ASS_GAME_TYPE
 * codes and GameState values. The structs hold data only; nothing here sends or parses them.
 * Paired _C_ and _S_ structs often differ in field order or content, so each message is handled
 * with its own struct. The same type names recur in _202, _203 and _205 with other sizes and
 * codes, so the namespace decides which layout and numbering apply.
 */
using System;

namespace _201
{
	/// <summary>
	/// fishTypeBaseMul is marked 22 here, against 27, 26 and 33 in the _202, _203 and _205 configs,
	/// so a config struct from one namespace does not fit another.
	/// </summary>
	public struct CMD_GM_S_FishConfig
	{
		/// <summary>
		/// nCannonLevelValSize is a separate Int16 beside two arrays marked 10, so the array sizes
		/// and this count are kept apart.
		/// </summary>
		public Int16 nCannonLevelValSize;
		[MyTypeAttribute(10)]
		public Int32[] nCannonLevelValList;
		[MyTypeAttribute(10)]
		public Int16[] nCannonShowNumList;
		public Int32 nBulletCountInSereen;
		[MyTypeAttribute(22)]
		public CMD_GM_FishConfigItem[] fishTypeBaseMul;
		public byte btFixTimes;
		public Int16 iClientNotOperateTipTimes;
		public Int16 iClientExitTimes;
		public Int32 iClientLessMoneyTip;
		public Int32 iTipBaoJiMoney;
	}

    public struct CMD_GM_C_SelectLockFish
    {
        public UInt32 dwFishID;
        public byte btLock;
    }

    public struct CMD_GM_FishTrajectoryPoint
    {
        public Int16 nInitX;
        public Int16 nInitY;
        public Int16 nSpead;
    }

    /// <summary>
    /// internal, so only visible inside its assembly, unlike the public shot structs.
    /// </summary>
    internal struct CMD_GM_S_ANDROID_Shoot
    {
        public byte btRobotChairID;
        /// <summary>
        /// The angle is a 16-bit integer, not a floating value, so any fractional angle is lost
        /// unless scaled before it is stored.
        /// </summary>
        public Int16 fAngle;
        public byte btCannonLevelIndex;
        /// <summary>
        /// Bullet IDs are UInt16, 0 to 65535, the same width as in the player shot structs.
        /// </summary>
        public UInt16 dwBulletID;
        public byte btProcUserChairID;
    }

    internal struct CMD_GM_C_AndroidHitFish
    {
        public byte btRobotChairID;
        public UInt16 dwBulletID;
        public UInt32 dwFishID;
        public Int16 nCaptureNetX;
        public Int16 nCaptureNetY;
    }

	public struct CMD_GM_CurrentGameScene
	{
		public byte btCureSeaSceneKind;
		public byte btStatus;
	}

	/// <summary>
	/// Field order differs from CMD_GM_S_ShootCannon below (bullet, angle, level versus chair,
	/// angle, level, bullet), so the two cannot be converted by copying bytes.
	/// </summary>
	public struct CMD_GM_C_ShootCannon
	{
		public UInt16 dwBulletID;
		public Int16 fAngle;
		public byte byCannonLevelIndex;
	}

	public struct CMD_GM_S_ShootCannon
	{
		public byte wChairID;
		public Int16 fAngle;
		public byte byCannonLevelIndex;
		public UInt16 dwBulletID;
	}

	public struct CMD_GM_C_ShootFish
	{
		public UInt16 dwBulletID;
		public UInt32 dwFishID;
		public Int16 nCaptureNetX;
		public Int16 nCaptureNetY;
	}

	public struct CMD_GM_S_ShootFishItem
	{
		public UInt32 dwFishID;
		public byte btFishKind;
		public long iFishScore;
	}

	/// <summary>
	/// nFloatFishCount is a count with no array in the struct, so any items it counts are not held
	/// by this type.
	/// </summary>
	public struct CMD_GM_S_ShootFish
	{
		public byte wChairID;
		public UInt16 dwBulletID;
		public UInt32 dwFishID;
		public byte btFishKind;
		public byte FishKindGroup1;
		public byte FishKindGroup2;
		public byte FishKindGroup3;
		public byte FishKindGroup4;
		public long iFishScore;
		public Int16 nCaptureNetX;
		public Int16 nCaptureNetY;
		public byte byCannonLevelIndex;
		public Int16 nFloatFishCount;
	}

	public struct CMD_GM_S_CatchFishItem
	{
		public byte btFishKind;
		public UInt32 wFishCount;
	}

	/// <summary>
	/// iListCount is only a count; this struct holds no CMD_GM_S_CatchFishItem entries itself.
	/// </summary>
	public struct CMD_GM_S_CatchFishInfo
	{
		public long iWinMoney;
		public Int32 iListCount;
	}

    public struct CMD_GM_S_SelectLockFish_Result
    {
        public byte wChairID;
        public UInt32 dwFishID;
        public byte btLock;
    }

    public struct CMD_GM_S_MoneyUpdate
    {
        public byte wChairID;
        public long iMoney;
    }

	public struct CMD_GM_S_FishTrajectory
	{
		public byte btFishKind;
		public byte FishKindGroup1;
		public byte FishKindGroup2;
		public byte FishKindGroup3;
		public byte FishKindGroup4;
		public UInt32 dwFishID;
		public Int32 iBaseMul;
		public Int16 nInitCount;
	}

	public struct CMD_GM_S_SpecialFishTrajectory1
	{
		public byte btFishKind;
		public UInt32 dwStartFishID;
		public Int16 nFishCount;
		public Int16 nFishDistance;
		public Int16 nInitCount;
	}

	/// <summary>
	/// dwRedFishID is separate from dwFishID and dwStartFishID, so this formation refers to up to
	/// three fish IDs.
	/// </summary>
	public struct CMD_GM_S_SpecialFishTrajectory2
	{
		public UInt32 dwFishID;
		public byte btFishKind;
		public UInt32 dwStartFishID;
		public Int16 nFishCountEveryCircle;
		public byte btTotalCircleCount;
		public UInt32 dwRedFishID;
		public Int16 nCenterPX;
		public Int16 nCenterPY;
		public Int16 nSpead;
	}

	public struct CMD_GM_S_EnergyGravityCannon
	{
		public byte wChairID;
		public byte btFlag;
	}

	/// <summary>
	/// szTraceFile is a byte buffer marked 30, not a string, and szFileVersion is an Int32.
	/// </summary>
	public struct CMD_GM_S_SwitchScene
	{
		public byte CureSeaSceneKind;
		public byte bLToR;
		[MyTypeAttribute(30)]
		public byte[] szTraceFile;
		public Int32 szFileVersion;
	}

	/// <summary>
	/// Codes start at 1000 with no 1001 or 1008; the same names take other values in _205, so a
	/// code is meaningful only with this namespace's enum.
	/// </summary>
	public enum ASS_GAME_TYPE
	{
		GM_SUB_S_STATION = 1000,						//场景信息
		GM_SUB_C_SHOOTCANNON = 1002,					//玩家射击
		GM_SUB_S_SHOOTCANNON = 1003,					//玩家射击
		GM_SUB_C_SHOOT_FISH = 1004,						//玩家捕获鱼类
		GM_SUB_S_SHOOT_FISH = 1005,						//玩家捕获鱼类			
		GM_SUB_C_CATCHFISH_INFO = 1006,					//玩家捕获列表
		GM_SUB_S_CATCHFISH_INFO = 1007,					//捕获列表返回		
		GM_SUB_S_UPDATEMONEY = 1009,					//玩家筹码数量变动

		GM_SUB_S_FISHCONFIG_INFO = 1010,				//鱼类配置信息
		GM_SUB_S_SWITCHSCENE = 1011,					//场景切换

		GM_SUB_S_TRAJECTORY_POINT = 1012,				//轨迹坐标点

		GM_SUB_C_SELECT_LOCK_FISH = 1013,				//跟进鱼类
		GM_SUB_C_SELECT_LOCK_FISH_RESULT = 1014,		//跟随鱼类结果

		GM_SUB_S_SPECIAL_TRAJECTORY_1 = 1015,			//出移动轨迹鱼阵
		GM_SUB_S_SPECIAL_TRAJECTORY_2 = 1016,			//出吸收轨迹鱼阵

		GM_SUB_S_ENERGY_GRAVITY_CANNON = 1017,			//能量黑洞炮塔

        GM_SUB_S_ANDROID_SHOOT = 1018,					//服务器控制机器人发射子弹
        GM_SUB_C_ANDROID_HIT_FISH = 1019,				//服务器控制机器人发射子弹鱼打中鱼

        GM_SUB_C_SWITCH_CANNON = 1020,	//小黄鱼、龙王、犀牛、神仙、泡泡鱼、鲲鱼‘’座位信息
	};

    /// <summary>
    /// Values are implicit, 0 to 4 in declaration order, so inserting a member in the middle
    /// renumbers every later one.
    /// </summary>
    public enum GameState 	//游戏状态
    {
        GameState_FishQun = 0,		// 鱼群
        GameState_FishZhen,			// 鱼阵
        GameState_Jiesuan,			// 结算
        GameState_Init,				// 初始状态
        GameState_Boss				// bos状态
    };
}
