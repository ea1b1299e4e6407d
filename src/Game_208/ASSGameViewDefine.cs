/*
 * Holds the message numbers and payload structs for a game whose messages deal in bullets, fish,
 * cannons, scenes and a competition mode. ASS_GAME_TYPE tags the messages. The structs carry only
 * fields and no methods, and array fields carry a MyType size tag. The two directions of one
 * action are separate structs, such as CMD_C_HitFish and the wider CMD_S_HitFish.
 */
namespace Game_208
{
    /// <summary>
    /// SUB_C_ members sit in the 1000s and SUB_S_ members in the 2000s, and a request and its reply
    /// usually share the last digits: SUB_C_USER_SHOOT 1001 pairs with SUB_S_USER_SHOOT 2001. There
    /// are exceptions, such as SUB_S_GAME_SCENE at 1000 and SUB_C_ROBOT_HIT_FISH 1015, which has no
    /// 2015 partner. Members are not in numeric order, so check for a clash before adding a value.
    /// </summary>
    public enum ASS_GAME_TYPE
    {
        SUB_S_GAME_SCENE                = 1000,
        SUB_S_CONFIG_INFO               = 2006,
        SUB_S_CHANGE_SCENE              = 2007,
        SUB_S_MONEY_NOTIFY              = 2005,
        SUB_S_TRACE_POINT               = 2008,
        SUB_C_USER_SHOOT                = 1001,
        SUB_S_USER_SHOOT                = 2001,
        SUB_C_HIT_FISH                  = 1002,
        SUB_S_HIT_FISH                  = 2002,
        SUB_S_SPECIAL_TRACE1            = 2010,
        SUB_S_SPECIAL_TRACE2            = 2011,
        SUB_S_CANNON_EN_ZL              = 2012,
        SUB_C_LOCK_FISH                 = 1009,
        SUB_S_LOCK_FISH_NOTIFY          = 2009,
        SUB_C_GET_CAPTURE_INFO          = 1003,
        SUB_S_FISH_CAPTURED_COUNT       = 2003,
        SUB_C_SEND_PARTBOMB_KILLED_LT   = 1013,
        SUB_S_SEND_PARTBOMB_KILLED_LT   = 2013,
        SUB_S_ROBOT_SHOOT               = 2014,
        SUB_C_ROBOT_HIT_FISH            = 1015,
        SUB_S_SPECIAL_BOSS_TRACE        = 2034,
        SUB_S_DLX_TRACE_POINT           = 2021,
        SUB_S_CHANGE_BOSS               = 2030,
        SUB_S_NOTIFY_FISH_INVALID       = 2035,
        SUB_C_CANNON_TYPE_CHANGED       = 1032,
        SUB_S_CANNON_TYPE_CHANGED       = 2032,
        SUB_S_LYFB_FREE_END_NOTIFY      = 2022,
        SUB_S_SDLS_CAPTURE_FISH_NOTIFY  = 2036,
        SUB_S_ZTP_FREE_END_NOTIFY       = 2023,
        SUB_S_LHZDX_HIT_FISH            = 2020,
        SUB_S_SPECIAL_TRACE3            = 2025,
        SUB_S_SPECIAL_TRACE4            = 2026,

        //比赛场
        SUB_S_CHANGE_COMPETITION = 2080,
        SUB_S_AWAD_COMPEIION = 2081,
        SUB_S_COMPETITION_SCORES = 2082,
        SUB_C_GET_COMETITION_RULE = 1083,
        SUB_S_COMPETITION_RULE = 2083,
        SUB_C_GET_GAME_STATE = 1084,
        SUB_S_RSP_GAME_STATE = 2084,
        /// <summary>
        /// Declared last, but it mirrors SUB_S_MONEY_NOTIFY 2005 near the top.
        /// </summary>
        SUB_C_MONEY_NOTIFY = 1005,
    }

    //发送改变炮台类型
    public struct CMD_C_CannonChanged
    {
        public byte btChairID;//位置
        public byte btCurCannonType;//炮台类型
    }
    //击中鱼结构
    public struct CMD_C_HitFish
    {
        /// <summary>
        /// The bullet ID is 16 bits while the fish ID is 32 bits. The same widths recur in
        /// CMD_C_UserShoot, CMD_S_HitFish and CMD_C_RobotHitFishFromUser.
        /// </summary>
        public ushort dwBulletID;
        public uint dwFishID;
        public short nCaptureNetX;
        public short nCaptureNetY;//鱼死亡位置
    }
    public struct CMD_C_LIKUI_EATFISH_HIT
    {
        public uint dwLiKuiFishID;
        public uint dwHitFishID;
        public byte btHitKindID;
    }
    public struct CMD_C_LockFish
    {
        public uint dwFishID;
        public byte btLock;
    }
    public struct CMD_C_PartBombKilledList
    {
        public byte btFishKind;
        public uint dwBombFishID;
        /// <summary>
        /// The struct holds only a count; no list field follows, so the entries it counts are not
        /// part of this type.
        /// </summary>
        public short nListCount;
    }
    //机器人开炮
    internal struct CMD_C_RobotHitFishFromUser
    {
	    /// <summary>
	    /// The fields match CMD_C_HitFish with a robot chair byte placed in front, and the type is
	    /// internal, unlike most structs here.
	    /// </summary>
	    public byte btRobotChairID;
	    public ushort   dwBulletID;
	    public uint dwFishID;
	    public short nCaptureNetX;
        public short nCaptureNetY;
    }
    //发送开炮结构
    public struct CMD_C_UserShoot
    {
        public ushort dwBulletID;
        /// <summary>
        /// The angle is a 16-bit integer rather than a float, so a fractional angle must be scaled
        /// or rounded to fit.
        /// </summary>
        public short fAngle;
        public byte byCannonLevelIndex;
        public byte btCurCannonType;
    }
    //游戏参数配置
    public struct CMD_S_CONFIG_INFO
    {
        public short nCannonLevelValSize;
        [MyType(10)]
	    public int[] nCannonLevelValList;//炮台档位
        [MyType(10)]
        public short[] nCannonShowNumList;//炮台输赢显示数目 最大10档
        public int nBulletCountInSereen;//一个玩家最大的一发最大子弹数
        [MyType(30)]
	    public tagFishBaseCfgItem[] fishTypeBaseMul;//鱼的倍数
        public byte btFixTimes;//总积分倍数，通常为1，但在牌面活动期间转为不确定值
        public short iClientNotOperateTipTimes;
        public short iClientExitTimes;
        public int iClientLessMoneyTip;
        public int iTipBaoJiMoney;
    }
    //服务器端发送发炮改变
    public struct CMD_S_CannonChangedNotify
    {
        public byte btChairID;
        public byte btCurCannonType;
    }
    public struct CMD_S_CannonEnergyAndZhongli
    {
        public byte wChairID;
        public byte btFlag;
    }
    //boss大作战
    public struct CMD_S_ChangeBoss
    {
        public byte btCureSeaSceneKind;
        public byte btStatus;
    }
    //比赛场景切换
    internal struct CMD_S_ChangeCompetition
    {
        /// <summary>
        /// Starts with the same four fields, in the same order, as CMD_S_ChangeScene, then adds
        /// bStatus and delay_time.
        /// </summary>
        public byte CureSeaSceneKind;
        public byte bLToR;
        [MyType(30)]
        public byte[] szTraceFile;             // 轨迹文件
        public int szFileVersion;           // 轨迹文件版本号
        public byte bStatus;
        public int delay_time;
    }
    //非比赛场景切换
    public struct CMD_S_ChangeScene
    {
        public byte CureSeaSceneKind;
        public byte bLToR;
        [MyType(30)]
        public byte[] szTraceFile;             // 轨迹文件
        public int szFileVersion;           // 轨迹文件版本号       
    }
    public struct CMD_S_CompetitionRule
    {
        public int iIsOpen;            //是否开启
        public int iCompetitionTime;   //比赛时长单位秒
        public int iCompetitionLowScore;//比赛最低得分
        public int iFirstAward;        //第一名     
        public int iSecondAward;       //第二名
        public int iThirdAward;        //第三名
        public int iCompetitionFrameDisPpayTs;//比赛验证时间间隔
        public int iExtraScore;        //比赛积分兑换额外赠送
        public int iWaitComOverTime;     //等待比赛结束时间
    }
    public struct CMD_S_CompetitionScores
    {
        public int iUserID;
        public int iScores;
    }
    /// <summary>
    /// 获取鱼收获信息的响应数据格式
    /// </summary>
    public struct CMD_S_CptrFishInfo
    {
        /// <summary>
        /// The total is a 64-bit long and the count an int. The per-kind entries, shaped like
        /// CMD_S_CptrFishItem, are not fields here.
        /// </summary>
        public long iWinMoney;
        public int iListCount;
    }
    public struct CMD_S_CptrFishItem
    {
        public byte btFishKind;
        public uint wFishCount;
    }
    /// <summary>
    /// 鱼王
    /// </summary>
    public struct CMD_S_DLX_ChildFishTrace
    {
        public byte btDlxFishKind;//鱼王鱼种
        public uint dwDlxFishID;//鱼王ID
        public short nChildCount;
    }
    /// <summary>
    /// 旋风鱼阵
    /// </summary>
    public struct CMD_S_FishSpecialTrace1
    {
        public byte btFishKind;//旋风鱼的鱼种
        public uint dwStartFishID;
        public short nFishCount;
        public short nFishDistance;//鱼的间距,单位像素
        public short nInitCount;//初始化阵列中的鱼的数量
    }
    /// <summary>
    /// 地心风暴
    /// </summary>
    public struct CMD_S_FishSpecialTrace2
    {
        public uint dwFishID;
        public byte btFishKind;
        public uint dwStartFishID;
        public short nFishCountEveryCircle;//每圈鱼的数量
        public byte btTotalCircleCount;//旋转的总圈数
        public uint dwRedFishID;//红色鱼id
        public short nCenterPX;//圆中心点的x坐标
        public short nCenterPY;//圆中心点的y坐标
        public short nSpead;//鱼移动的速度
    }
    /// <summary>
    /// 珊瑚和河豚
    /// </summary>
    public struct CMD_S_FishSpecialTrace3
    {
        public byte btFishKind;
        public uint dwStartFishID;
        public uint dwXfyFishID;//珊瑚鱼的id
        public short nInitCount;//初始化珊瑚中的鱼的数量

    }
    /// <summary>
    /// 环绕黄金鲨
    /// </summary>
    public struct CMD_S_FishSpecialTrace4
    {
        public byte btFishKind;
        public uint dwStartFishID;
        public uint dwXfyFishID;//中间鱼的id
        public short sFishCount;
        //每次转过多远为下批鱼
        public short sFishDistance;
        //转动方向//1 向左  2 向右
        public byte btTurnDirect;
        //转动半径
        public short sRoundAgent;
        public FishTracePoint ptRoundCenter;

        public short sInitCount;//鱼的数量
    }
    public struct CMD_S_FishTrace
    {
        /// <summary>
        /// btFishKind is followed by four FishKindGroup bytes, the same run that CMD_S_HitFish
        /// carries after its own btFishKind.
        /// </summary>
        public byte btFishKind;
        public byte FishKindGroup1;
        public byte FishKindGroup2;
        public byte FishKindGroup3;
        public byte FishKindGroup4;
        public uint dwFishID;
        public int iBaseMul;//鱼的倍数
        public short nInitCount;//鱼的数目
    }
    //游戏场景开始
    public struct CMD_S_GameScene
    {
        public byte btCureSeaSceneKind;//当前场景种类
        public byte btStatus;//场景状态   立即切换场景、下批次鱼阵切换、立即切换鱼阵
    }
    public struct CMD_S_GameState
    {
        public byte CurGameState;
        public int iCompetitionStartTs;
        public int iCompetitionEndTs;
    }
    //服务器端发送击中鱼
    public struct CMD_S_HitFish
    {
        /// <summary>
        /// Adds to the client hit data the firing chair, the fish kind and group bytes, a 64-bit
        /// score, the cannon level and type, and a floating-score count. The bullet and fish ID
        /// widths match CMD_C_HitFish.
        /// </summary>
        public byte wChairID;
        public ushort dwBulletID;
        public uint dwFishID;
        public byte btFishKind;
        public byte FishKindGroup1;
        public byte FishKindGroup2;
        public byte FishKindGroup3;
        public byte FishKindGroup4;
        public long iFishScore;
        public short nCaptureNetX;
        public short nCaptureNetY;
        public byte byCannonLevelIndex;
        public byte btPropMark;
        public byte btCurCannonType;//炮台类型
        public short nFloatFishCount;//飘分数目
    }
    public struct CMD_S_HitLhzdxFish
    {
        /// <summary>
        /// Shares the leading fields of CMD_S_HitFish under other names. It drops the kind groups,
        /// the cannon type and the float count, and ends with nBombCount instead.
        /// </summary>
        public byte btChairID;
        public ushort usBulletID;
        public uint dwFishID;
        public byte btFishKind;
        public long iFishScore;
        public short nCaptureNetX;
        public short nCaptureNetY;
        public byte btCannonLevelIndex;
        public byte btPropMark;
        public short nBombCount;
    }
   
}
