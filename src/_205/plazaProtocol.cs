/*
 * Declares the message layouts for a fish-shooting game with match, boss and special-fish modes,
 * plus its own game-state enum. The using directive brings in namespace _206, and
 * CMD_GM_FishTrajectoryPoint resolves from there. Each type holds only public fields in
 * declaration order and has no methods, so field order and field widths are the whole contract.
 * Several kill messages hold a CommomFishKill as their first field, so they all begin with the
 * same field sequence. Many types share names with _206 types; some add extra fields, such as
 * btCurCannonType and btPropMark.
 */
using _206;
using System;
namespace _205
{
    /// <summary>
    /// Callback signature that takes one Int64 total and returns nothing.
    /// </summary>
    public delegate void mydelegate(Int64 mytotalMoney);
    #region//公共协议
  
    /// <summary>
    /// Inside namespace _205 this enum hides _206.GameState, which the using directive also brings
    /// into scope. GameState_FishCompetition sits at 2 and shifts every later member.
    /// GameState_Jiesuan is 3 here but 2 in _206, GameState_Init is 4 against 3, and GameState_Boss
    /// is 5 against 4. Read a raw state number against the right enum.
    /// </summary>
    public enum GameState
    {
        GameState_FishQun = 0,			//鱼群状态
        GameState_FishZhen,				//鱼阵状态
        GameState_FishCompetition,      //比赛状态
        GameState_Jiesuan,				//结算状态
        GameState_Init,					//初始状态
        GameState_Boss,             ///<	出Boss鱼
    }
    //比赛场奖励单人
    public struct MatchRewardItem
    {
       /// <summary>
       /// All four fields are 32-bit ints, so an item is 16 bytes with no gaps between fields.
       /// </summary>
       public int rank;    //名次
       public int userID; // id
       public int returnBeas;//返回金币
       public int award;  //奖励数值
     }
    //幸运座位奖励
    public struct CMD_GM_S_LuckySeat_Prize
    {
        /// <summary>
        /// There is no StructLayout attribute, so default sequential rules apply if this is
        /// marshaled. nAwardScore then sits at offset 8, after the one-byte btChairID and seven
        /// padding bytes.
        /// </summary>
        public byte btChairID;
        public Int64 nAwardScore;
    }
    //比赛场玩家分数
    public struct CMD_GM_S_MatchScore
    {
        public Int32 iUserID;
        public Int64 iScores;
    }
    /// <summary>
    /// 服务端往客户端发送比赛场相关配置
    /// </summary>
    public struct CMD_GM_S_Match_RuleInfo
    {
        /// <summary>
        /// Nine Int32 fields with no gaps, 36 bytes in all. iIsOpen is a full Int32, not a one-byte
        /// flag.
        /// </summary>
        public Int32 iIsOpen;
        public Int32 iCompetitionTime; //比赛时长
        public Int32 iCompetitionLowScore; //临时金币数
        public Int32 iFirstAward; //第一名奖励
        public Int32 iSecondAward; //第二名奖励
        public Int32 iThirdAward; //第三名奖励
        public Int32 iCompetitionFrameDisPpayTs;
        public Int32 iExtraScore;
        public Int32 iWaitComOverTime;
    }
    /// <summary>
    /// Starts with the same four fields as CMD_GM_S_SwitchScene, in the same order, then appends
    /// bStatus and delay_time. Both layouts therefore share the same head.
    /// </summary>
    internal struct CMD_GM_S_Match_Update
    {
        public byte  CureSeaSceneKind ;
        public byte bLToR;
        /// <summary>
        /// A bare byte[] has no fixed size of its own. The MyTypeAttribute(30) mark is the only
        /// length information this field carries.
        /// </summary>
        [MyTypeAttribute(30)]
      public  byte[] szTraceFile;
        public Int32 szFileVersion;
       public byte bStatus;
        public Int32 delay_time;
     }
    /// <summary>
    /// 场景切换结构
    /// </summary>
    public struct CMD_GM_S_SwitchScene
    {
        public byte CureSeaSceneKind;                                    //场景类型
        public byte bLToR;               //文件的初始游动方向(= true：从左到右；= false：从右到左)
        [MyTypeAttribute(30)]
        public byte[] szTraceFile;
         public Int32 szFileVersion;		//当前轨迹文件所相应的版本号
    };
    /// <summary>
    /// 打死的渔的结构
    /// </summary>
    public struct CMD_GM_S_ShootFishItem //打死的渔的结构
    {
        /// <summary>
        /// Field order is uint, byte, Int64, so the score is the last and widest field.
        /// </summary>
        public uint dwFishID;                  //鱼群ID
        public byte btFishKind;                 //鱼类型
        public Int64 iFishScore;                //加钱或减钱
    };
    //发射子弹的结构
    public struct CMD_GM_S_ShootCannon       //发射子弹的结构
    {
        /// <summary>
        /// Same first four fields as _206.CMD_GM_S_ShootCannon, in the same order.
        /// </summary>
        public byte wChairID;                   //发射子弹的玩家的ID，是1～4的值
        public Int16 fAngle;                     //当前炮台对准的角度
        public byte byCannonLevelIndex;
        public ushort dwBulletID;
        /// <summary>
        /// This is the one field added after the _206 version's four. The same name also appears in
        /// CMD_GM_S_ShootFish and CMD_S_CannonChangedNotify.
        /// </summary>
        public byte btCurCannonType;
    };
    /// <summary>
    /// Compared with _206.CMD_GM_S_KilledFishList, this layout inserts btFishKind after dwBulletID
    /// and btPropMark before nListCount. Only the nListCount field refers to the list; the struct
    /// has no array of its own.
    /// </summary>
    internal struct CMD_GM_S_KilledFishList
    {
        public byte btChairID;				///< 抓住鱼的玩家椅子ID
        public ushort dwBulletID;			///< 子弹ID
        public byte btFishKind;				///< 鱼类型
        public uint dwBombFishID;			///< 炸弹ID
        public Int64 iFishScore;			///<	得分
        public Int16 nCaptureNetX;			///<	抓鱼坐标
        public Int16 nCaptureNetY;			///<	抓鱼坐标
        public byte byCannonLevelIndex;		///<	当前炮弹类型
        public byte btPropMark;				///<	如果为钻头炮弹, 该值表示一个炮弹发射的次数
        public Int16 nListCount;			///< 捕获鱼的数量
    }
    /// <summary>
    /// 玩家金币更新结构
    /// </summary>
    public struct CMD_GM_S_MoneyUpdate
    {
        public byte wChairID;
        public Int64 iMoney;
    };
    public struct CMD_GM_S_ShootFish//发射子弹打中鱼的结构
    {
        public byte wChairID;              //击中鱼的玩家ID，是1～4的值
        public ushort dwBulletID;              //打中鱼的子弹ID
        public uint dwFishID;                   //打中鱼的ID
        public byte btFishKind;                 //打中鱼的类型
        /// <summary>
        /// The group is stored as four separate single-byte fields rather than an array, so the
        /// struct needs no MyTypeAttribute mark.
        /// </summary>
        public byte FishKindGroup1;             //炸弹波及的类型
        public byte FishKindGroup2;
        public byte FishKindGroup3;
        public byte FishKindGroup4;
        public Int64 iFishScore;               // 打死的渔的加减分
        public Int16 nCaptureNetX;              //抓住点的X坐标
        public Int16 nCaptureNetY;              // 抓住点的Y坐标
        public byte byCannonLevelIndex;
        /// <summary>
        /// This field and btCurCannonType are the two fields this layout adds over
        /// _206.CMD_GM_S_ShootFish. Both sit between byCannonLevelIndex and nFloatFishCount, so
        /// every later field differs in position between the two versions.
        /// </summary>
        public byte btPropMark;						///<	如果为钻头炮弹, 该值表示一个炮弹发射的次数
        public byte btCurCannonType;
        public Int16 nFloatFishCount; //触发炸弹波及到鱼的数量
    };

    ///服务器往客户端发送特殊鱼的轨迹数据，钻头炮到之后，服务器反馈给客户端相应的信息
    public struct CMD_GM_S_SpecialFishTrajectory_O 			// 发送鱼阵一般轨迹的消息结构
    {
        // 注意：为了结构对齐，在C#的结构中所有结构前面不能添加原型中没有的字节
        public byte btFishKind;				///< 鱼类型

        public uint dwStartFishID;				///< 轨迹鱼ID
        public Int16 nFishCount;				///< 鱼的条数
        public Int16 nFishDistance;			///< 鱼之间的间距
        public Int16 nInitCount;				///< 初始ID累加基数
    };
    /// <summary>
    /// Field for field the same as _206.CMD_GM_S_SpecialFishTrajectory_T. They are still distinct
    /// types, so a value of one must be copied field by field to the other.
    /// </summary>
    public struct CMD_GM_S_SpecialFishTrajectory_T //发送鱼阵轨迹的消息结构
    {
        // 注意：为了结构对齐，在C#的结构中所有结构前面不能添加原型中没有的字节
        public uint dwFishID;				///< 轨迹鱼ID

        public byte btFishKind;			///< 鱼类型

        public uint dwStartFishID;			///< 基数鱼ID
        public Int16 nFishCountEveryCircle;		///< 每个圈上鱼的个数
        public byte btTotalCircleCount;        ///< 鱼游的圈数
        public uint dwRedFishID;               //钻头炮改变的为红鱼
        public Int16 nCenterPX;				///< 中心点的X坐标
        public Int16 nCenterPY;				///< 中心点的Y坐标
        public Int16 nSpead;					///< 速度

    };
    public struct CMD_GM_S_SpecialFishTrajectory_F //发送鱼阵轨迹的消息结构
    {
        // 注意：为了结构对齐，在C#的结构中所有结构前面不能添加原型中没有的字节
        public byte btFishKind;				///< 鱼类型

        public uint dwStartFishID;				///< 轨迹鱼ID
        /// <summary>
        /// The same field name and uint width appear in CMD_GM_S_SpecialFishTrajectory_TH, in the
        /// same third position.
        /// </summary>
        public uint dwXfyFishID;               //能量炮改变的鱼
        public Int16 sFishCount;
        public Int16 sFishDistance;
        public byte btTurnDirect;
        public Int16 sRoundAgent;
        /// <summary>
        /// An embedded CMD_GM_FishTrajectoryPoint from _206. Its three Int16 values sit inline, so
        /// sInitCount follows that struct's nSpead field.
        /// </summary>
        public CMD_GM_FishTrajectoryPoint ptRoundCenter;    //中心点


        public Int16 sInitCount;
    }
    public struct CMD_GM_S_MosaicGold_Update		///< 更新镶金鱼的结构
    {
        public uint dwFishID;
        public Int64 nCurScore;
    }
    public struct CMD_GM_S_MosaicGold_Death		///< 镶金鱼死亡的结构
    {
        /// <summary>
        /// Holding CommomFishKill first makes this death message start exactly like the other kill
        /// messages. Only iDiceNum and iExtraScore come after it.
        /// </summary>
        public CommomFishKill commmonFishKill;
        public Int32 iDiceNum;
        public Int64 iExtraScore;
    }

    /// <summary>
    /// 选锁鱼
    /// </summary>
    public struct CMD_GM_S_SelectLockFish_Result
    {
        public byte wChairID;                   // 每个位置的入座情况，真为入座，假为无人
        public uint dwFishID;                   // 鱼的ID
        public byte btLock;                     //锁定
    };

    /// <summary>
    /// Shared kill record. CMD_GM_S_MosaicGold_Death, CMD_S_CRS_Death and CMD_S_Death_Crocodile
    /// each hold one as their first field. CMD_S_HitLhzdxFish repeats the same nine fields inline,
    /// with iFishScore narrowed to Int32 and nBombCount appended.
    /// </summary>
    public struct CommomFishKill //公共打死鱼的结构
    {
        public byte btChairID;                  ///< 抓住鱼的玩家椅子ID
        public  ushort usBulletID;               ///< 子弹ID
        public  uint dwFishID;                   ///< 鱼ID
        public byte btFishKind;                 ///< 鱼类型
        public Int64 iFishScore;                ///<	得分
        public Int16 nCaptureNetX;              ///<	抓鱼坐标
        public Int16 nCaptureNetY;              ///<	抓鱼坐标
        public byte btCannonLevelIndex;         ///<	当前炮弹类型
        public byte btPropMark;                 ///<	如果为钻头炮弹, 该值表示一个炮弹发射的次数
    };
    /// <summary>
    /// Same two-byte layout as _206.CMD_GM_CurrentGameScene, under a different type name.
    /// </summary>
    public struct CMD_S_ChangeBoss
    {
        public byte btCureSeaSceneKind;  //场景类型
        public byte btStatus; // 1表示海底boss来临状态，3表示boss没有来临状态
    };
    public struct CMD_S_CannonChangedNotify
    {
        public byte btChairID;          //用户椅子ID
        public byte btCurCannonType;
    };
    public struct CMD_S_CRS_Death
    {
        /// <summary>
        /// After the shared kill record come a byte and an Int32, so this tail differs in width
        /// from the crocodile and mosaic-gold tails.
        /// </summary>
        public CommomFishKill commmonFishKill;
        public byte paoDanType;
        public Int32 nBaoZhaTimes;
    }//鳄鱼死亡协议
    public struct CMD_S_Death_Crocodile		
    {
        public CommomFishKill commmonFishKill;
        public Int32 nMinFishID;			//propchange鱼ID(小)
        public Int32 nMaxFishID;			//propchange鱼ID(大)
    }
    public struct CMD_S_LIKUI_EATFISH_CONFIG
    {
        public uint dwLiKuiFishID;		///< 鳄鱼fishid
        public byte btProcEatChairID;	/// 捕获该鳄鱼的玩家椅子号(为服务器保留，客户端无需处理)
        /// <summary>
        /// A byte rather than a bool, so the flag takes exactly one byte in the field sequence.
        /// </summary>
        public byte bEnableEatFish;		/// 是否开启吞噬小鱼功能
        public byte btEatFishKindMin;	/// 数据最小的鱼
        public byte btEatFishKindMax;	///	数据最大的鱼
    }
    public struct CMD_S_LIKUI_EATFISH_BROADCAST
    {
        public uint dwLiKuiFishID;		///< 鳄鱼fishid
        public uint dwEatFishID;		///< 被吞噬的鱼fishid
        public byte btEatKindID;		///< 被吞噬的鱼类型
        public Int32 iLiKuiBaseMul;		///< 鳄鱼基础倍数
    }
    //龙宫寻宝的协议
    public struct CMD_S_LYFB_EndShootNotify
    {
        public byte btChairID;
        /// <summary>
        /// The score here is Int32, narrower than the Int64 iFishScore used by CommomFishKill.
        /// </summary>
        public Int32 iFishScore;
        public byte btCurRate;
    }
    //水果拉霸的协议
    public struct CMD_S_SDLS_CaptureFishNotify
    {
        public byte btChairID;
        public uint dwFishID;
        public byte btIsEnd;
        /// <summary>
        /// Int32 score, as in CMD_S_LYFB_EndShootNotify.
        /// </summary>
        public Int32 iFishScore;
    };
    /// <summary>
    /// 用来捕获鱼的信息
    /// </summary>
    public struct CMD_S_HitLhzdxFish
    {
        public byte btChairID;					///< 抓住鱼的玩家椅子ID
        public  ushort usBulletID;				///< 子弹ID
        public uint dwFishID;					///< 炸弹ID
        public byte btFishKind;					///< 鱼类型
        public Int32 iFishScore;					///< 得分
        public Int16 nCaptureNetX;					///< 抓鱼坐标
        public Int16 nCaptureNetY;					///< 抓鱼坐标
        public byte btCannonLevelIndex;               ///<	当前炮弹类型
        public byte btPropMark;					///< 如果为钻头炮弹, 该值表示一个炮弹发射的次数
        public Int16 nBombCount;					///< 炸弹杀死的数量，仅特殊机器人捕获特殊鱼需要
    }
    /// <summary>
    /// 龙门赌侠协议
    /// </summary>
    public struct stDlxChildTracePoint
    {
        public byte btFishKind;				///< 鱼类型
        public uint dwFishID;					///< 鱼ID
        public byte btBelongCount;				///< 属于第几条钻头鱼
        /// <summary>
        /// The embedded point adds three Int16 values inline after btBelongCount.
        /// </summary>
        public CMD_GM_FishTrajectoryPoint tracePointInfo; ///< 轨迹点信息
    }
    public struct CMD_S_DLX_ChildFishTrace
    {
        public byte btDlxFishKind;				///< 钻头鱼鱼类型
        public uint dwDlxFishID;				///< 钻头鱼鱼ID
        /// <summary>
        /// A count only; this struct has no array of child entries.
        /// </summary>
        public Int16 nChildCount;				///< 钻头大鱼中包含的小鱼个数
    }
    /// <summary>
    /// 捕获鱼阵
    /// </summary>
    public struct stLhzdxZhenItem
    {
       /// <summary>
       /// Three arrays, each marked MyTypeAttribute(40), so all three carry the same mark.
       /// </summary>
       [MyTypeAttribute(40)]
        public byte[] btArrFishKind;
        [MyTypeAttribute(40)]
        public uint[] dwArrFishID;
        [MyTypeAttribute(40)]
        public byte[] btKilledByBomb;		// 这个鱼是否是被炸弹炸死的
    }
    public struct CMD_S_BackToGame_State
    {
        /// <summary>
        /// CurGameState is a plain byte and is not typed as either GameState enum.
        /// </summary>
        public byte CurGameState;  //场景类型
        public Int32 iCompetitionStartTs;
        public Int32 iCompetitionEndTs;
    }
    #endregion

    #region//龙王争霸协议
    /********************
    * 鱼boss的结构
    *********************/
    public struct CMD_S_CrocodileEatFish
    {

        public byte nChairID;       ///< 捕获该鳄鱼的玩家椅子号
        public Int32 nEYuID;        ///<	鳄鱼bossID
        /// <summary>
        /// The killed fish ID is uint, while nEYuID above it is Int32.
        /// </summary>
        public uint nKillFishID;	///< 鳄鱼吞噬了一条数据大小属性的鱼，服务器广播数据
        public byte bIsEnd;         ///<	1:结束;0:未结束
        public Int64 nCurScore;	    ///< 当前获得金币数
        public Int64 nTotalScore;	///< 玩家当前金币总数
    }
    /// <summary>
    /// Keeps the first three fields of CMD_GM_S_SpecialFishTrajectory_F (btFishKind, dwStartFishID,
    /// dwXfyFishID) and goes straight to nInitCount. It has no count, distance or center point.
    /// </summary>
    public struct CMD_GM_S_SpecialFishTrajectory_TH //发送鱼阵轨迹的消息结构
    {
        // 注意：为了结构对齐，在C#的结构中所有结构前面不能添加原型中没有的字节
        public byte btFishKind;				///< 鱼类型

        public uint dwStartFishID;				///< 轨迹鱼ID
        public uint dwXfyFishID;               //能量炮改变的鱼
        public Int16 nInitCount;				///< 初始ID累加基数
    }
    #endregion
}
