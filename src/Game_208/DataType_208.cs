/*
 * Message and configuration structs for the fish game, plus its state enum and a callback type.
 * They hold data only and have no methods, so every rule about valid values lives in the code that
 * fills and reads them.
 */
namespace Game_208
{
    public struct CMD_S_LIKUI_EATFISH_BROADCAST
    {
        public uint dwLiKuiFishID;	//礼魁鱼ID
        public uint dwEatFishID;		//吃掉鱼ID
        /// <summary>
        /// Held in a byte, so only kinds 0 to 255 fit here, while the fish IDs beside it are
        /// 32-bit.
        /// </summary>
        public byte btEatKindID;		//击杀鱼的宝箱ID
        public int iLiKuiBaseMul;		//礼魁鱼基础倍数
    }

    public struct CMD_S_LIKUI_EATFISH_CONFIG
    {
        public uint dwLiKuiFishID;		//礼魁鱼ID
        public byte btProcEatChairID;	//处理ID椅子号
        public byte bEnableEatFish;	//启用功能
        /// <summary>
        /// Min and max together bound a range of kinds, but nothing in the struct keeps min at or
        /// below max.
        /// </summary>
        public byte btEatFishKindMin;	//吃鱼最小类型		
        public byte btEatFishKindMax;	//吃鱼最大类型
    }

    public struct CMD_S_SDLS_CaptureFishNotify
    {
        public byte btChairID;			//捕获椅子ID
        public uint dwFishID;			//捕获鱼ID			
        /// <summary>
        /// A byte flag rather than a bool, which keeps it one byte wide; callers decide which
        /// values count as ended.
        /// </summary>
        public byte btIsEnd;				//是否结束
        public long iFishScore;			//鱼身金币
    }

    public struct CMD_S_ZTP_EndShootNotify
    {
        public byte btChairID;//结束射击椅子ID
    }

    public struct CMD_S_LYFB_EndShootNotify
    {
        public byte btChairID;//结束射击椅子ID
        public long iFishScore;//鱼身金币
        public byte btCurRate;//当前倍率
    }

    public struct CMD_S_NotifyFishInvalid
    {
        public uint unFishID;
    }

    public struct CMD_S_MONEY_NOTIFY
    {
        public byte wChairID;						//座位
        public long iMoney;//分数
    }

    /// <summary>
    /// Members take implicit values 0 through 5 in order, so GameState_Init is 5, and inserting a
    /// member earlier shifts every later value.
    /// </summary>
    public enum GameState
    {
        GameState_FishQun,
        GameState_FishZhen,
        GameState_FishCompetition,
        GameState_Jiesuan,
        GameState_Boss,
        GameState_Init,					// 游戏初始化状态
    }

    public struct HitSubFishItem
    {
        public uint dwFishID;
        public byte btFishKind;
        public long iFishScore;
    }

    public struct FishTracePoint
    {
        public short nInitX;			// 初始坐标
        public short nInitY;			// 初始坐标
        /// <summary>
        /// Per the note the value is in hundredths, so a stored 150 means a speed of 1.5, and the
        /// short type caps it at 327.67.
        /// </summary>
        public short nSpead;			// 运行速度 val 百分之一
    }

    public struct CMD_S_LockFish
    {
        public byte wChairID;						//座位
        public uint dwFishID;					//锁定鱼
        /// <summary>
        /// The sense is inverted: 0 locks and 1 unlocks, so reading this byte as true-means-locked
        /// gets it backwards.
        /// </summary>
        public byte btLock;							//解锁,0：锁定，1：解锁
    }

    internal struct CMD_S_RobotShoot
    {
        public byte btRobotChairID;	//机器人椅子号
        public short fAngle;			//角度

        public byte btCannonLevelIndex;//炮台等级 CL_i
        /// <summary>
        /// Bullet IDs are ushort, so they span 0 to 65535, and any counter feeding them wraps back
        /// to 0 after 65535.
        /// </summary>
        public ushort dwBulletID;		//子弹ID
        public byte btProcUserChairID;	//处理的玩家椅子ID
        public byte btCurCannonType;	//当前炮台类型
    }

    public struct CMD_S_UserShoot
    {
        public byte wChairID;			//座位
        public short fAngle;			//角度
        public byte byCannonLevelIndex;	//炮台等级索引
        public ushort dwBulletID;		//子弹ID
        public byte btCurCannonType;	//当前炮台类型
    }

    internal struct CMD_S_PartBombKilledList
    {
        public byte btChairID;					//椅子ID
        public ushort dwBulletID;				//该发射的子弹ID

        public byte btFishKind;				//拥爆鱼初始化点到进的类型
        public uint dwBombFishID;				//拥爆鱼ID

        public long iFishScore;				//鱼身金币 

        public short nCaptureNetX;				//捕获网X坐标
        public short nCaptureNetY;				//捕获网Y坐标
        public byte byCannonLevelIndex;	//炮台等级索引

        public byte btPropMark;				//道具标志 PROP_BOMBFISH = 2
        /// <summary>
        /// Signed 16-bit, so the count it reports tops out at 32767.
        /// </summary>
        public short nListCount;//列表中鱼的数量/////////
    }

    public struct tagFishBaseCfgItem
    {
        public byte btFishKind;
        public short nBaseMultiple;		//基础倍数
        public short nFishWidth;				// 鱼宽度
        public short nFishHeight;				// 鱼高度
    }

    public struct stLhzdxZhenItem
    {
        /// <summary>
        /// All three arrays share the MyType(40) tag. As managed arrays they start null in a
        /// default struct and must be allocated before use.
        /// </summary>
        [MyType(40)]
        public byte[] btArrFishKind;
        [MyType(40)]
        public uint[] dwArrFishID;
        [MyType(40)]
        public byte[] btKilledByBomb;
    }

    public struct CMD_S_SPECIAL_BossFishTrace
    {
        public byte btFishKind;	//BOSS鱼类型
        public byte FishKindGroup1;
        public uint dwFishID;			//BOSS鱼ID
        public int iBaseMul;			//BOSS倍数
        public byte btEndCannonIndex;	//炮台等级
        public short nInitCount;
    }

    public struct stDlxChildTracePoint
    {
        public byte btFishKind;			//动力鱼类型
        public uint dwFishID;				//鱼ID
        public byte btBelongCount;//它属于几个
        public FishTracePoint tracePointInfo;//路径信息
    }

    public struct One_AwardCompetition
    {
        public int rank;			//名次
        public int userID;			//玩家ID
        public int returnBeas;
        public int award;			//奖励
    }

    /// <summary>
    /// Takes one long total, so any method with a single long parameter and a void return can be
    /// attached.
    /// </summary>
    public delegate void mydelegate(long mytotalMoney);
}
