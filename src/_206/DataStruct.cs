/*
 * Declares the message codes and fixed field layouts of namespace _206's fish-shooting game; _205
 * imports this namespace for CMD_GM_FishTrajectoryPoint. ASS_GAME_TYPE numbers the messages,
 * GM_SUB_C_ codes for the client side and GM_SUB_S_ codes for the server side. The structs follow
 * the same naming, CMD_GM_C_ for client layouts and CMD_GM_S_ for server ones. Every type holds
 * only public fields in declaration order. Array fields carry MyTypeAttribute counts, and several
 * structs carry a count with no array beside it.
 */
using System;
namespace _206
{
    /// <summary>
    /// Values run 0 to 4 with no match-competition state, so GameState_Jiesuan is 2 here but 3 in
    /// _205.GameState.
    /// </summary>
    public enum GameState
    {
        GameState_FishQun = 0,			//鱼群状态
        GameState_FishZhen,				//鱼阵和boss状态
        GameState_Jiesuan,				//结算状态
        GameState_Init,					//初始状态
        GameState_Boss,
    }

    /// <summary>
    /// Codes start at 1000. Client and server messages for one action take adjacent numbers:
    /// GM_SUB_C_SHOOTCANNON 1002 with GM_SUB_S_SHOOTCANNON 1003, GM_SUB_C_SHOOT_FISH 1004 with
    /// 1005, and GM_SUB_C_KILLED_FISHLIST 1018 with 1019. 1001 and 1008 are not assigned.
    /// </summary>
    public enum ASS_GAME_TYPE
    {
        /// <summary>
        /// 站立消息
        /// </summary>
        GM_SUB_S_STATION = 1000,
        /// <summary>
        /// 渔机发射子弹
        /// </summary>
        GM_SUB_C_SHOOTCANNON = 1002,
        /// <summary>
        /// 渔机发射子弹
        /// </summary>
        GM_SUB_S_SHOOTCANNON = 1003,
        /// <summary>
        /// 击中鱼
        /// </summary>
        GM_SUB_C_SHOOT_FISH = 1004,
        /// <summary>
        /// 击中的鱼
        /// </summary>
        GM_SUB_S_SHOOT_FISH = 1005,
        /// <summary>
        /// 捕获鱼
        /// </summary>
        GM_SUB_C_CATCHFISH_INFO = 1006,
        /// <summary>
        /// 捕获鱼
        /// </summary>
        GM_SUB_S_CATCHFISH_INFO = 1007,
        /// <summary>
        /// 更新玩家金币
        /// </summary>
        GM_SUB_S_UPDATEMONEY = 1009,
        /// <summary>
        /// 鱼的配置信息
        /// </summary>
        GM_SUB_S_FISHCONFIG_INFO = 1010,
        /// <summary>
        /// 场景切换
        /// </summary>
        GM_SUB_S_SWITCHSCENE = 1011,
        /// <summary>
        /// 鱼轨迹
        /// </summary>
        GM_SUB_S_TRAJECTORY_POINT = 1012,
        /// <summary>
        /// 选择锁定鱼
        /// </summary>
        GM_SUB_C_SELECT_LOCK_FISH = 1013,
        /// <summary>
        /// 选择锁定鱼返回
        /// </summary>
        GM_SUB_C_SELECT_LOCK_FISH_RESULT = 1014,
        /// <summary>
        /// 特殊鱼轨迹(鱼绕一个大圆运动)
        /// </summary>
        GM_SUB_S_SPECIAL_TRAJECTORY_O = 1015,
        /// <summary>
        /// 特殊鱼轨迹(鱼绕多个小圆运动)
        /// </summary>
        GM_SUB_S_SPECIAL_TRAJECTORY_T = 1016,
        /// <summary>
        /// 能量炮蓄力信息
        /// </summary>
        GM_SUB_S_ENERGY_GRAVITY_CANNON = 1017,
        /// <summary>
        /// 炸弹海啸消失的鱼信息
        /// </summary>
        GM_SUB_C_KILLED_FISHLIST = 1018,
        /// <summary>
        /// 炸弹海啸消失的鱼信息
        /// </summary>
        GM_SUB_S_KILLED_FISHLIST = 1019,
        /// <summary>
        /// 机器人开炮捕鱼
        /// </summary>
        GM_SUB_S_ANDROID_SHOOT = 1020,
        /// <summary>
        /// 机器人捕获鱼
        /// </summary>
        GM_SUB_C_ANDROID_HIT_FISH = 1021,


        /// <summary>
        /// 使用钻头炮捕获鱼列表信息
        /// </summary>
        GM_SUB_S_DHND_CATCHFISHLIST = 1022,
        /// <summary>
        /// 玩家请求钻头炮捕获鱼信息
        /// </summary>
        GM_SUB_C_DHND_CATCHFISHINFO = 1023,
        /// <summary>
        /// 玩家钻头炮捕获信息
        /// </summary>
        GM_SUB_S_DHND_CATCHFISH = 1024,
        /// <summary>
        /// 宝箱被击中
        /// </summary>
        GM_SUB_S_CHEST_SHOOTED = 1025,
        /// <summary>
        /// 宝箱炮弹爆炸
        /// </summary>
        GM_SUB_S_CHESTBALL_BLAST = 1026,
        /// <summary>
        /// 白天鹅被击中
        /// </summary>
        GM_SUB_S_SWAN_SHOOTED = 1027,
    }
    //场景切换结构
    public struct CMD_GM_S_SwitchScene
    {
        /// <summary>
        /// Laid out exactly as _205.CMD_GM_S_SwitchScene; each namespace declares its own copy.
        /// </summary>
        public byte CureSeaSceneKind;                                    //场景类型
        public byte bLToR;               //文件的初始游动方向(= true：从左到右；= false：从右到左)
        [MyTypeAttribute(30)]
        public byte[] szTraceFile;                               //轨迹文件名
        public Int32 szFileVersion;		//当前轨迹文件所相应的版本号
    };

    public struct CMD_GM_S_ShootFishItem //打死的渔的结构
    {
        public uint dwFishID;                  //鱼群ID
        public byte btFishKind;                 //鱼类型
        public Int64 iFishScore;                //加钱或减钱
    };

    public struct CMD_GM_S_ShootCannon       //发射子弹的结构
    {
        /// <summary>
        /// Four fields, byte, Int16, byte, UInt16. _205's copy appends btCurCannonType after these.
        /// </summary>
        public byte wChairID;                   //发射子弹的玩家的ID，是1～4的值
        public Int16 fAngle;                     //当前炮台对准的角度
        public byte byCannonLevelIndex;
        public UInt16 dwBulletID;
    };
    public struct CMD_GM_S_ShootFish           //发射子弹打中鱼的结构
    {
        public byte wChairID;              //击中鱼的玩家ID，是1～4的值
        public UInt16 dwBulletID;              //打中鱼的子弹ID
        public uint dwFishID;                   //打中鱼的ID
        public byte btFishKind;                 //打中鱼的类型
        public byte FishKindGroup1;             //炸弹波及的类型
        public byte FishKindGroup2;
        public byte FishKindGroup3;
        public byte FishKindGroup4;
        public Int64 iFishScore;               // 打死的渔的加减分
        public Int16 nCaptureNetX;             //抓住点的X坐标
        public Int16 nCaptureNetY;              // 抓住点的Y坐标
        public byte byCannonLevelIndex;
        /// <summary>
        /// This version has no btPropMark or btCurCannonType, so nFloatFishCount follows
        /// byCannonLevelIndex directly.
        /// </summary>
        public Int16 nFloatFishCount;           //触发炸弹波及到鱼的数量
    };

    /// <summary>
    /// The client layout has no chair ID and puts dwBulletID first. CMD_GM_S_ShootCannon adds
    /// wChairID and moves dwBulletID to the end.
    /// </summary>
    public struct CMD_GM_C_ShootCannon       //客户端发射子弹的结构
    {
        public UInt16 dwBulletID;
        public Int16 fAngle;                     //当前炮台对准的角度
        public byte byCannonLevelIndex;
    };

    /// <summary>
    /// Only bullet, fish and hit point. Chair, fish kind and score appear only in the server-side
    /// CMD_GM_S_ShootFish.
    /// </summary>
    public struct CMD_GM_C_ShootFish         //客户端子弹打中鱼的结构
    {
        public UInt16 dwBulletID;              //打中鱼的子弹ID
        public uint dwFishID;                   //打中鱼的ID
        public Int16 nCaptureNetX;             //抓住点的X坐标
        public Int16 nCaptureNetY;              // 抓住点的Y坐标
    };

    /// <summary>
    /// 客户端选锁鱼
    /// </summary>
    public struct CMD_GM_C_SelectLockFish
    {
        /// <summary>
        /// Matches CMD_GM_S_SelectLockFish_Result without the leading wChairID.
        /// </summary>
        public uint dwFishID;                   // 鱼的ID
        public byte btLock;                     //锁定
    };

    /// <summary>
    /// 玩家金币更新
    /// </summary>
    public struct CMD_GM_S_MoneyUpdate
    {
        public byte wChairID;
        public Int64 iMoney;
    };
    public struct CMD_GM_S_FishTrajectory
    {
        // 注意：为了结构对齐，在C#的结构中所有结构前面不能添加原型中没有的字节
        public byte btFishKind;			///< 鱼类型(只保留原型中btFishKind, 对FishKind进行对齐处理)
        /// <summary>
        /// The four group bytes follow btFishKind directly. That puts dwFishID at offset 5 in a
        /// byte-by-byte field sequence.
        /// </summary>
        public byte FishKindGroup1;
        public byte FishKindGroup2;
        public byte FishKindGroup3;
        public byte FishKindGroup4;
        public uint dwFishID;				///< 轨迹鱼ID
        /// <summary>
        /// The multiplier is Int32, the same width as iMul in CMD_GM_FishConfigItem.
        /// </summary>
        public Int32 iBaseMul;             ///<	鱼倍数
        public Int16 nInitCount;			///< 初始ID累加基数
 
    };
    /// <summary>
    /// Three Int16 values, six bytes. Embedded by _205's CMD_GM_S_SpecialFishTrajectory_F and
    /// stDlxChildTracePoint.
    /// </summary>
    public struct CMD_GM_FishTrajectoryPoint			///< 轨迹点
    {
        public Int16 nInitX;			///< 初始位置X坐标
        public Int16 nInitY;			///< 初始位置Y坐标
        public Int16 nSpead;			///< 速度
    };
    /// <summary>
    /// 每种鱼的倍数和类型头结构信息
    /// </summary>
    public struct CMD_GM_S_FishConfig
    {
        /// <summary>
        /// A separate Int16, while the two lists below are each marked for 10 entries.
        /// </summary>
        public Int16 nCannonLevelValSize;            //炮台类型的大小
        [MyTypeAttribute(10)]
        public Int32[] nCannonLevelValList;              //炮台类型对应的倍数
        [MyTypeAttribute(10)]
        public Int16[] nCannonShowNumList;              //界面显示炮台类型
        public Int32 nBulletCountInSereen;
        /// <summary>
        /// Marked for 30 CMD_GM_FishConfigItem entries. Each entry pairs an Int32 multiplier with a
        /// one-byte kind.
        /// </summary>
        [MyTypeAttribute(30)]
        public CMD_GM_FishConfigItem[] fishTypeBaseMul;

        public byte btFixTimes;                          //钻头激光炮1秒钟内发射子弹的次数
        public Int16 iClientNotOperateTipTimes;           //客户端提示回收鱼炮的时间
        public Int16 iClientExitTimes;                    //客户端退出的时间
        public Int32 iClientLessMoneyTip;                 //低于该金币提示充值
    };
    /// <summary>
    /// 每种鱼的配置数据结构
    /// </summary>
    public struct CMD_GM_FishConfigItem
    {
        /// <summary>
        /// Int32 first, then one byte.
        /// </summary>
        public Int32 iMul;                            //每种鱼的倍数
        public byte btKind;                                //每种鱼的类型
    };


    /*服务器往客户端发送特殊鱼的轨迹数据，钻头炮到之后，服务器反馈给客户端相应的信息*/
    public struct CMD_GM_S_SpecialFishTrajectory_O 			// 发送鱼阵一般轨迹的消息结构
    {
        // 注意：为了结构对齐，在C#的结构中所有结构前面不能添加原型中没有的字节
        public byte btFishKind;				///< 鱼类型

        /// <summary>
        /// Identical fields and order to _205.CMD_GM_S_SpecialFishTrajectory_O.
        /// </summary>
        public uint dwStartFishID;				///< 轨迹鱼ID
        public Int16 nFishCount;				///< 鱼的条数
        public Int16 nFishDistance;			///< 鱼之间的间距
        public Int16 nInitCount;				///< 初始ID累加基数
    };
    public struct CMD_GM_S_SpecialFishTrajectory_T //发送鱼阵轨迹的消息结构
    {
        // 注意：为了结构对齐，在C#的结构中所有结构前面不能添加原型中没有的字节
        public uint dwFishID;				///< 轨迹鱼ID
 
        public byte btFishKind;			///< 鱼类型

        public uint dwStartFishID;			///< 基数鱼ID
        public Int16 nFishCountEveryCircle;		///< 每个圈上鱼的个数
        public byte btTotalCircleCount;        ///< 鱼游的圈数
        /// <summary>
        /// Present here and in _205's copy at the same position, between btTotalCircleCount and
        /// nCenterPX.
        /// </summary>
        public uint dwRedFishID;               //钻头炮改变的为红鱼
        public Int16 nCenterPX;				///< 中心点的X坐标
        public Int16 nCenterPY;				///< 中心点的Y坐标
        public Int16 nSpead;					///< 速度
    };

    public struct CMD_GM_S_Swan_Shooted           //发射白天鹅子弹打中鱼的结构
    {
        public byte wChairID;              //击中鱼的玩家ID，是1～4的值
        public ushort dwBulletID;              //打中鱼的子弹ID
        public uint dwFishID;                   //打中鱼的ID
        public byte btFishKind;                 //打中鱼的类型
        public Int64 iFishScore;               // 打死的渔的加减分
        public Int16 nCaptureNetX;             //抓住点的X坐标
        public Int16 nCaptureNetY;              // 抓住点的Y坐标
        public byte byCannonLevelIndex;
        /// <summary>
        /// A one-byte count placed just before the score array marked for 10 entries.
        /// </summary>
        public byte btEveryShowCount;
        [MyTypeAttribute(10)]
        public Int32[] iEveryShowScore;
    }
    /// <summary>
    /// Unlike the other hit structs it has no score field. It ends with nInitCount instead.
    /// </summary>
    public struct CMD_GM_S_Chest_Shooted           //发射子弹打中鱼的结构
    {
        public byte wChairID;              //击中鱼的玩家ID，是1～4的值
        public ushort dwBulletID;              //打中鱼的子弹ID
        public uint dwFishID;                   //打中鱼的ID
        public byte btFishKind;                 //打中鱼的类型
        public Int16 nCaptureNetX;              //抓住点的X坐标
        public Int16 nCaptureNetY;              // 抓住点的Y坐标
        public byte byCannonLevelIndex;
        public Int16 nInitCount;				///< 初始ID累加基数
    };
    public struct CMD_GM_S_ChestBall_Blast           //宝箱炮弹爆炸
    {
        public byte wChairID;              //子弹所属的座位
        public uint dwFishID;                   //鱼ID
        public Int64 iFishScore;               //得分
        public byte byCannonLevelIndex;
        /// <summary>
        /// The last field is a fish count with no fish array in this struct.
        /// </summary>
        public Int16 nFishCount;				///< 鱼的数量
    };

    /// <summary>
    /// 用来标识能量炮
    /// </summary>

    public struct CMD_GM_S_EnergyGravityCannon
    {
        public byte wChairID;                   //发射子弹的玩家的ID，是1～4的值
        /// <summary>
        /// A one-byte flag after the one-byte chair ID, two bytes in all.
        /// </summary>
        public byte btFlag;           //为1是，不能到捕获小炮弹
    };

    /// <summary>
    /// 选锁鱼
    /// </summary>
    public struct CMD_GM_S_SelectLockFish_Result
    {
        /// <summary>
        /// Same layout as _205.CMD_GM_S_SelectLockFish_Result.
        /// </summary>
        public byte wChairID;                   // 每个位置的入座情况，真为入座，假为无人
        public uint dwFishID;                   // 鱼的ID
        public byte btLock;                     //锁定
    };

    public struct CMD_GM_CurrentGameScene
    {
        public byte btCureSeaSceneKind;
        public byte btStatus; // 1表示海底boss来临状态，3表示boss没有来临状态
    };
    /// <summary>
    /// 捕获鱼
    /// </summary>
    public struct CMD_GM_S_CatchFishInfo
    {
        public Int64 iWinMoney;
        /// <summary>
        /// The count is Int32. The struct holds no array of CMD_GM_S_CatchFishItem entries.
        /// </summary>
        public Int32 iListCount;
    };

    public struct CMD_GM_S_CatchFishItem
    {
        public byte btFishKind;
        /// <summary>
        /// Count is uint despite the one-byte btFishKind before it.
        /// </summary>
        public uint wFishCount;
    };
    public struct CMD_GM_C_KilledFishList
    {
        /// <summary>
        /// Client side carries only the bomb fish and a count; CMD_GM_S_KilledFishList adds chair,
        /// bullet, score, hit point and cannon level.
        /// </summary>
        public uint dwBombFishID;
        public Int16 nListCount;
    };

    internal struct CMD_GM_S_KilledFishList
    {
        public byte btChairID;				///< 抓住鱼的玩家椅子ID
        public ushort dwBulletID;			///< 子弹ID
        public uint dwBombFishID;			///< 炸弹ID
        public Int64 iFishScore;			///<	得分
        public Int16 nCaptureNetX;			///<	抓鱼坐标
        public Int16 nCaptureNetY;			///<	抓鱼坐标
        public byte byCannonLevelIndex;		///<	当前炮弹类型
        public Int16 nListCount;			///< 捕获鱼的数量
    }

    /// <summary>
    /// The robot chair ID comes first, and btProcUserChairID is a second chair ID appended last.
    /// </summary>
    internal struct CMD_GM_S_ANDROID_Shoot
    {
        public byte btRobotChairID;                //机器人椅子ID
        public Int16 fAngle;                      //当前的角度
        public byte btCannonLevelIndex;             //当前炮弹类型，值为0到8之间的数，0表示钻头炮弹 当值为8时能量炮弹
        public ushort dwBulletID;                  //当前子弹ID
        public byte btProcUserChairID;             //该id为处理用户的椅子ID，用来记录谁请求了鳄鱼gm_console
    };
    /// <summary>
    /// Same fields as CMD_GM_C_ShootFish with btRobotChairID placed in front.
    /// </summary>
    internal struct CMD_GM_C_AndroidHitFish
    {
        public byte btRobotChairID;             //机器人椅子ID
        public UInt16 dwBulletID;							//子弹ID
        public uint dwFishID;					//鱼ID
        public Int16 nCaptureNetX;						//抓鱼坐标
        public Int16 nCaptureNetY;						//抓鱼坐标
    };

    public struct CMD_GM_S_DHND_CatchFishList
    {
        /// <summary>
        /// An Int16 rate plus a byte kind count, with no item array here.
        /// </summary>
        public Int16 nLeftFishRate;
        public byte btKindCount;
    }
    public struct CMD_GM_DHND_CatchFishInfoItem
    {
        /// <summary>
        /// A single uint per item, paired with one fish kind.
        /// </summary>
        public uint dwFishIDList;
        public byte btFishKind;
    }
    public struct CMD_GM_C_DHND_CatchFishInfo
    {
        /// <summary>
        /// A one-byte count only.
        /// </summary>
        public byte btFishCount;
    }
    public struct CMD_GM_S_DHND_DO_Catch_Fish
    {
        public byte btChairID;
        /// <summary>
        /// Rate is Int16 and money is Int32; btFishCount comes after the btIsEnd flag.
        /// </summary>
        public Int16 nCurTotalCaptureRate;
        public Int32 iCurTotalCaptureMoney;
        public byte btIsEnd;
        public byte btFishCount;
    }
}
