/*
 * Declares message identifiers, game-state codes, bet result codes and payload structs for a table
 * game with a banker seat, a waiting list for that seat, five betting areas and a prize pool. The
 * structs only carry data: most arrays are tagged with MyType and paired with a separate count or
 * index field, and nothing here sends, parses or checks them. The five station snapshots (Next,
 * Note, OpenCard, SendCard, Wait) repeat many fields but in different orders and widths, so each
 * one must be edited on its own.
 */
using System;

namespace _401
{
    /// <summary>
    /// Two separate numbering ranges live here: 1001–1016 for round flow and banker actions, and
    /// 2–7 for pool and configuration messages. 1003, 1006, 1009 and 6 have no member, so casting
    /// one of them still succeeds but matches no named value.
    /// </summary>
    public enum GAME_MSG_TYPE
    {
        GM_SUB_GAMESTATION = 1001,		//离开房间

        GM_SUB_BEGIN = 1002,				//游戏开始
        GM_SUB_SEND_CARD = 1004,		//游戏发牌
        GM_SUB_SETTLEMENT = 1005,		//游戏结算
        GM_SUB_STATE_NOTE = 1007,			//游戏下注阶段
        GM_SUB_STATE_OPENCARD = 1008,			//游戏开牌阶段
        GM_SUB_UPBANKER = 1010,		//玩家上庄请求
        GM_SUB_NOTERESULT = 1011,	    //下注信息
        GM_SUB_CHANGENT = 1012,			//切换庄家
        GM_SUB_USERATTRI = 1013,		//玩家属性
        GM_SUB_DOWNRANKER = 1014,			//玩家下庄请求
        GM_SUB_NTINFO = 1015,			  //庄家列表变化
        GM_SUB_LUCK_CHANGE = 1016,	//玩家幸运变化

        SUB_GM_POOLDATA_FRESH=2,		//刷新奖池
        SUB_GM_POOL_DISTRIBUTE=3,	//奖池派奖
        SUB_GM_POOL_CONFIG=4,		//奖池配置
        SUB_GM_POOL_RECORD=5,		//奖池记录
        SUB_GM_GAME_CONFIG=7,		//游戏配置
    };

    /// <summary>
    /// Only two members have explicit values and the rest count on from them: GS_WAIT_ARGEE is 1,
    /// and GS_FAPAI, GS_KAIPAI and GS_WAIT_NEXT are 21, 22 and 23. Inserting or reordering a member
    /// shifts those implicit codes.
    /// </summary>
    public enum GAME_STATE
    {
        GS_WAIT_SETGAME = 0,									//空闲状态
        GS_WAIT_ARGEE,												//同意状态
        GS_XIAZHU = 20,										//下注状态
        GS_FAPAI ,											//发牌状态
        GS_KAIPAI ,											//开牌状态
        GS_WAIT_NEXT , 										//等待下一局状态
    };

    /// <summary>
    /// Each member carries a System.ComponentModel.DescriptionAttribute with the same text as its
    /// trailing comment, readable through reflection. Only 0 means the bet went through; 1 to 4
    /// each name a reason for refusal.
    /// </summary>
    public enum NoteType
    {
        [System.ComponentModel.Description("下注成功")]
        ERROR_NOTE_SUCESS = 0,//下注成功
        [System.ComponentModel.Description("庄家不能下注")]
        ERROR_NOTE_NT = 1,		//庄家不能下注
        [System.ComponentModel.Description("筹码错误")]
        ERROR_NOTE_CHIP = 2,			//筹码错误
        [System.ComponentModel.Description("超过限红")]
        ERROR_NOTE_LIMIT = 3,			//超过限红
        [System.ComponentModel.Description("超过身上的钱")]
        ERROR_NOTE_MONEY = 4,     //超过身上的钱
    }
    //当前下注情况
    public struct MD_GM_NoteResult
    {
        public byte cbState;				//1表示下注成功,0表示下注失败
        public int itype;						//下注类型
        public long iCountNote;			//自己单注类型下注总额
        public int iNum;						//筹码
        public byte bDeskStation;		//玩家位置
        public long iTotalNote;			//玩家全部下注
        public long iAiNoteNum;			//AI总下注金额
        public byte bIsAiNote;		//要下注的下注类型表示是Ai下注
    };

    //游戏状态数据包
    public struct MD_GM_State_Note
    {
        public int iDiZhuNote;						//底注
        public int bZhuangJiaStation;			//庄家位置
        /// <summary>
        /// Int64 is the same type as long, so this iMaxNum matches the long iMaxNum fields in the
        /// station structs below.
        /// </summary>
        public Int64 iMaxNum;					//可下注额度			
        [MyType(5)]
        public byte[] bUserID;					//保存所有玩家的UserID
        public byte bIsNewTurn;						//是否新一轮游戏
    };
    
    //游戏结束数据包
    public struct MD_GM_State_OpenCard
    {
        public byte bDeskStation;			//位置
        public byte bCardType;				//牌型
        /// <summary>
        /// Three Hand cards here plus the two Point cards in bCardPoint make five cards for one
        /// position.
        /// </summary>
        [MyType(3)]
        public byte[] bCardHand;				//Hand牌的牌值
        public int iCountCardHand;			//亮牌个数
        [MyType(2)]
        public byte[] bCardPoint;				//Point牌的牌值
        public int iCountCardPoint;			//亮牌个数
    };

    //发牌结束包
    public struct MD_GM_State_SendCard
    {
        public byte bDeskStation;				//本人位置
        /// <summary>
        /// 25 entries, paired with the five per-position counts in iCountCard.
        /// </summary>
        [MyType(25)]
        public byte[] bCard;			//进入状态时发牌结束（所有牌值）
        [MyType(5)]
        public int[] iCountCard;					//牌个数
        public byte bCardMing;					//牌的张面值
        public int nTaskIndex;              //操作编号
    };

    //游戏开始包
    public struct CMD_GM_Begin
    {
        public byte iPlayLimit;              //游戏局数限制
        public byte iBeenPlayGame;           //已经玩过的局数
        public long iNtChengJi;              //庄家成绩
        public int iNtPlayNum;               //庄家已当局数
        public byte bIsHuangZhuang;          //荒庄
        public int iNtOld;                   //上一个庄家
        public int iNtStation;               //庄家位置
        /// <summary>
        /// Room for 180 IDs, but iWaitNtNum carries the queue length separately, so entries past
        /// that count are not part of the list. iChouMa and iChouMaNum below follow the same
        /// pattern with 10 slots.
        /// </summary>
        [MyType(180)]
        public int[] iWaitNtID;              //等待坐庄的玩家
        public int iWaitNtNum;               //等待上庄的玩家人数
        public byte bIsCanShangZhuang;       //本玩家是否可上庄
        public uint iUserID;                 //本玩家的ID
        public int iChouMaNum;               //筹码个数
        [MyType(10)]
        public int[] iChouMa;                //筹码
    }

    //玩家下庄
    public struct CMD_GM_DownRanker
    {
        public byte cbDeskStation;           //位置
        /// <summary>
        /// Money is int here, while banker money elsewhere (TotalIntoMoney, iLeastNtMoney) is long,
        /// so a long amount must be narrowed explicitly to fit this field.
        /// </summary>
        public int Money;                    //金额
    }

    //幸运玩家变化
    public struct CMD_GM_LuckChange
    {
        public byte cbLuckDeskStation;       //幸运玩家位置
    }

    //庄家列表结构
    public struct CMD_GM_NtInfo
    {
        /// <summary>
        /// DeskStation is a long here, unlike the byte and int seat fields in the other structs, so
        /// assigning it to one of those needs an explicit cast.
        /// </summary>
        public long DeskStation;       //位置
        public long TotalIntoMoney;   //上庄携带金币
    }


    //包结构
    public struct CMD_GM_State_Settlement
    {
        public long iNtChageMoney;           //庄家这局游戏的盈亏
        /// <summary>
        /// 180 entries, the same size as the waiting-banker ID lists, while iDesktionFanHuanMoney
        /// just below is a single long rather than a per-player array.
        /// </summary>
        [MyType(180)]
        public long[] iDesktionChageMoney;     //每个玩家获得的金额
        public long iDesktionFanHuanMoney;    //每个玩家退回的筹码
        public long iNtCountWin;             //庄家一局共赢走的筹码
        public int iNtCountPlay;              //庄家已当局数
        public long iNtCountNote;       //本把庄家下注总额
        public int iCountGamePlay;         //已进行游戏局数
        /// <summary>
        /// bIsWin and bIsYaZhu hold 4 entries here, against 288 in each station snapshot, so the
        /// two cannot be copied element for element.
        /// </summary>
        [MyType(4)]
        public byte[] bIsWin;              //显示结果那个柜子
        [MyType(4)]
        public byte[] bIsYaZhu;            //那个柜子下注了标志
        /// <summary>
        /// iPlayerFanHuan is an int, while the refund in iDesktionFanHuanMoney is a long.
        /// </summary>
        public int iPlayerFanHuan;            //玩家返回钱
        public long iBankerFillMoney;   //庄家最后一局补到的钱
        public byte cbLuckDeskStation; //幸运玩家ID
    }

    //本结构体为状态包结构
    public struct CMD_GM_Station_Next
    {
        public byte bStation;      	//状态值	                          
        public byte iVersion;         //程序版本号										
        public byte iVersion2;			//程序子版本号

        public int iCountPlayNum;         //总局数
        public int iCountBaNum;					 //打到第几把	
        /// <summary>
        /// Every station snapshot declares bIsWin and bIsYaZhu with 288 entries, so a size change
        /// has to be made in all five to keep them alike.
        /// </summary>
        [MyType(288)]
        public byte[] bIsWin;             //显示结果那个柜子
        [MyType(288)]
        public byte[] bIsYaZhu;           //那个柜子下注了标志
        public int iBeginTime;						//总计时
        public int iXuanZhuangTime;				//抢庄计时
        public int iXiaZhuTime;						//下注计时
        public int iTime;									//发牌到结束的计时					
        public int iLeastNtPlay;					//至少坐庄局数
        public int iShengYuTime;					//剩余时间	
        public int iDeskBasePoint;     //桌子低分
        public byte bIsKongXian;					//是否是空闲状态
        [MyType(5)]
        public long[] iNoteNum;					//每个下注区域玩家的总下注额

        public int iNtStation;						//庄家位置
        /// <summary>
        /// iNtCountNote is long here but int in CMD_GM_Station_Note, CMD_GM_Station_OpenCard and
        /// CMD_GM_Station_SendCard, so copying this value into those needs an explicit narrowing
        /// cast.
        /// </summary>
        public long iNtCountNote;			//庄家已压分数	
        public int iNtCountPlay;					//庄家已经当庄局数
        public long iNtWin;								//庄家已收总额
        [MyType(180)]
        public int[] iWaitNtID;						//等待坐庄的玩家
        public int iWaitNtNum;						//等待上庄的玩家人数
        /// <summary>
        /// All five snapshots share the run from iUserID through cbChangeNt and end with
        /// cbLuckDeskStation. Next, OpenCard and SendCard put iMaxNum between those two fields,
        /// Note declares iMaxNum earlier, and Wait has none.
        /// </summary>
        public uint iUserID;         //本玩家的ID
        public int iEnableLastChouMaCount;
        public int iChouMaNum;              //筹码个数
        [MyType(10)]
        public int[] iChouMa;               //筹码
        public long iLeastNtMoney;
        public int iMaxGames;
        public byte cbChangeNt;
        public long iMaxNum;				//可下注额度
        public byte cbLuckDeskStation;      //幸运玩家位置
    };

    
    //本结构体为状态包结构
    public struct CMD_GM_Station_Note
    {
        public byte bStation;      	//状态值	   
        public int iBeginTime;						//总计时
        public int iLeastNtPlay;					//至少坐庄局数
        public int iXiaZhuTime;						//下注计时
        public int iTime;									//发牌到结束的计时				
        public int iShengYuTime;					//剩余时间	

        public int iNtStation;						//庄家位置
        public int iNtCountNote;					//庄家已压分数	
        public int iNtCountPlay;					//庄家已经当庄局数
        public long iNtWin;								//庄家已收总额
        public long iAllNote;							//玩家一共下注
        public long iPlayerNote;					//玩家已下分
        public int iCountPlayNum;					//总局数
        public int iCountBaNum;						//打到第几把	
        [MyType(288)]
        public byte[] bIsWin;					    	//显示结果那个柜子	
        [MyType(288)]
        public byte[] bIsYaZhu;						//那个柜子下注了标志	
        public byte iVersion;							//程序版本号	
        public byte iVersion2;						//程序子版本号
        /// <summary>
        /// Here iMaxNum sits in the middle of the struct rather than near the end, as it does in
        /// Next, OpenCard and SendCard.
        /// </summary>
        public long iMaxNum;				//可下注额度	
        /// <summary>
        /// iXiaZhuNum and iNoteNum are both five-entry per-area totals. Their comments describe
        /// different sums (all bets per area versus players' bets per area), so keep them distinct
        /// when filling them.
        /// </summary>
        [MyType(5)]
        public long[] iXiaZhuNum;							//每个区域下注的总分
        public int iDiZhu;								//桌子底注
        public int iCountNote;						//下注个数
        [MyType(180)]
        public int[] iWaitNtID;						//等待坐庄的玩家
        public int iWaitNtNum;						//等待上庄的玩家人数
        [MyType(5)]
        public long[] iNoteNum;						//每个下注区域玩家的总下注额
        /// <summary>
        /// iTaskIndex is a byte here, while OpenCard and SendCard carry the step as an int
        /// nTaskIndex.
        /// </summary>
        public byte iTaskIndex;							//任务运行到第几个了
        public uint iUserID;              //本玩家的ID
        public int iEnableLastChouMaCount;
        public int iChouMaNum;              //筹码个数
        [MyType(10)]
        public int[] iChouMa;               //筹码
        public long iLeastNtMoney;
        public int iMaxGames;
        public byte cbChangeNt;
        public byte cbLuckDeskStation;      //幸运玩家位置
    };

    
    //本结构体为状态包结构
    public struct CMD_GM_Station_OpenCard
    {
        public byte bStation;      	//状态值	   
        public int iBeginTime;						//总计时
        public int iXuanZhuangTime;				//抢庄计时
        public int iXiaZhuTime;						//下注计时
        public int iTime;									//发牌到结束的计时					
        public int iLeastNtPlay;					//至少坐庄局数
        public int iShengYuTime;					//剩余时间	

        public int iNtStation;						//庄家位置
        public int iNtCountNote;					//庄家已压分数	
        public int iNtCountPlay;					//庄家已经当庄局数
        public long iNtWin;								//庄家已收总额
        [MyType(5)]
        public long[] iNoteNum;						//每个下注区域玩家的总下注额

        public int iCountPlayNum;					//总局数
        public int iCountBaNum;						//打到第几把	
        public long iAllNote;							//玩家一共下注
        public long iPlayerNote;					//玩家已下分
        public byte iVersion;							//程序版本号	
        public byte iVersion2;						//程序子版本号
        [MyType(25)]
        public byte[] bCard;              //每个玩家的牌值	
        [MyType(5)]
        public int[] iCoutCard;						//从头到尾亮过牌的个数
        [MyType(5)]
        public long[] iXiaZhuNum;							//每个区域下注的总分
        [MyType(180)]
        public int[] iWaitNtID;						//等待坐庄的玩家
        public int iWaitNtNum;						//等待上庄的玩家人数
        public int iCurShowStation;       //当前展示玩家
        [MyType(288)]
        public byte[] bIsWin;						    	//显示结果那个柜子	
        [MyType(288)]
        public byte[] bIsYaZhu;						//那个柜子下注了标志		
        /// <summary>
        /// Sized 15 and 10, which is three Hand and two Point cards for each of the five hands
        /// whose types sit in byType.
        /// </summary>
        [MyType(15)]
        public byte[] iHandCard;						//每一步比牌比出来的Hand牌
        [MyType(10)]
        public byte[] iPointCard;						//每一步比牌比出来的Point牌
        /// <summary>
        /// Hand types are ints here but a byte in MD_GM_State_OpenCard.bCardType.
        /// </summary>
        [MyType(5)]
        public int[] byType;							//五把牌的牌形
        public int nTaskIndex;            //任务执行到最后一个了
        public uint iUserID;       //本玩家的ID
        public int iEnableLastChouMaCount;
        public int iChouMaNum;              //筹码个数
        [MyType(10)]
        public int[] iChouMa;               //筹码
        public long iLeastNtMoney;
        public int iMaxGames;
        public byte cbChangeNt;
        public long iMaxNum;				//可下注额度
        public byte cbLuckDeskStation;      //幸运玩家位置
    };

    //本结构体为状态包结构
    public struct CMD_GM_Station_SendCard
    {
        public byte bStation;      	//状态值	               
        public byte iVersion;         //程序版本号	
        public byte iVersion2;				//程序子版本号	

        /// <summary>
        /// The timer fields follow a different order from the other snapshots (iLeastNtPlay before
        /// iXuanZhuangTime, and iTime before iXiaZhuTime), so match them by name, not by position.
        /// </summary>
        public int iBeginTime;				//总计时
        public int iLeastNtPlay;			//至少坐庄局数
        public int iXuanZhuangTime;		//抢庄计时
        public int iTime;							//发牌到结束的计时					
        public int iXiaZhuTime;				//下注计时

        public int iNtStation;				//庄家位置
        public int iNtCountNote;			//庄家已压分数	
        public int iNtCountPlay;			//庄家已经当庄局数
        public long iNtWin;						//庄家已收总额
        [MyType(5)]
        public long[] iNoteNum;			  //每个下注区域玩家的总下注额
        public int iCountPlayNum;			//总局数
        public int iCountBaNum;				//打到第几把	
        public long iAllNote;					//玩家一共下注
        public long iPlayerNote;			//玩家已下分
        [MyType(288)]
        public byte[] bIsWin;					    	//显示结果那个柜子	
        [MyType(288)]
        public byte[] bIsYaZhu;				//那个柜子下注了标志	
        public int iShengYuTime;			//剩余时间	
        [MyType(25)]
        public byte[] bCard;				//每个玩家的牌值	
        [MyType(5)]
        public int[] iCoutCard;					//从头到尾发过牌的个数
        [MyType(5)]
        public long[] iXiaZhuNum;						//每个区域下注的总分
        public int nTaskIndex;            //任务执行到第几个了
        [MyType(180)]
        public int[] iWaitNtID;				//等待坐庄的玩家
        public int iWaitNtNum;				//等待上庄的玩家人数
        public int iFirstSendCardStation;  //修改过牌值的玩家的位置
        public uint iUserID;      //本玩家的ID
        public int iEnableLastChouMaCount;
        public int iChouMaNum;              //筹码个数
        [MyType(10)]
        public int[] iChouMa;               //筹码
        public long iLeastNtMoney;
        public int iMaxGames;
        public byte cbChangeNt;
        public long iMaxNum;				//可下注额度
        public byte cbLuckDeskStation;      //幸运玩家位置
    };

    
    //本结构体为状态包结构
    public struct CMD_GM_Station_Wait
    {
        public byte bStation;      	//状态值	    
        public byte iVersion;         //程序版本号    	
        public byte iVersion2;				//程序子版本号 	

        public int iCountPlayNum;				//总局数
        public int iCountBaNum;						//打到第几把	
        [MyType(288)]
        public byte[] bIsWin;				    	//显示结果那个柜子	
        [MyType(288)]
        public byte[] bIsYaZhu;						//那个柜子下注了标志	
        public int iBeginTime;						//总计时
        public int iTime;									//发牌到结束的计时	
        public int iLeastNtPlay;				//至少坐庄局数
        public int iXiaZhuTime;					//下注计时
        public int iShengYuTime;				//剩余时间	
        public int iDeskBasePoint;      //低注额
        public byte bIsKongXian;				//是否空闲 
        public int iLeastMoney;				//玩家最少要保留的钱数
        /// <summary>
        /// Wait carries no iNtCountNote or iMaxNum, unlike the other four snapshots, and it alone
        /// has iLeastMoney.
        /// </summary>
        public int iNtStation;					//庄家位置
        public int iNtCountPlay;				//庄家已经当庄局数
        public long iNtWin;							//庄家已收总额
        [MyType(180)]
        public int[] iWaitNtID;					//等待坐庄的玩家
        public int iWaitNtNum;					//等待上庄的玩家人数

        public byte bIsCanShangZhuang;	//本玩家是否可上庄
        public uint iUserID;      //本玩家的ID
        public int iEnableLastChouMaCount;
        public int iChouMaNum;              //筹码个数
        [MyType(10)]
        public int[] iChouMa;               //筹码
        public long iLeastNtMoney;
        public int iMaxGames;
        public byte cbChangeNt;
        public byte cbLuckDeskStation;      //幸运玩家位置
    };

    //上庄请求
    public struct MD_GM_UpBanker
    {
        /// <summary>
        /// One struct serves both up and down requests through shang. station is the requesting
        /// seat and iNtStaton the banker, both int, whereas CMD_GM_DownRanker uses a byte seat.
        /// </summary>
        public int station;						//玩家请求上庄
        public byte shang;						//上 1 下 0
        public int iNtStaton;					//庄家
        public byte bIsHuangZhuang;   //荒庄
        public byte bIsRobot;         //是机器人
        public long iMaxNote;					//最大下注额
        public long TotalIntoMoney;   //庄家携带金币
        public byte cbAutoFill;       //玩家是否自动补齐
    };

    //奖池配置
    public struct CMD_GR_PoolConfig
    {
        /// <summary>
        /// Ten slots, with the number of active card types carried separately in the byte
        /// CardTypeProCount.
        /// </summary>
        [MyType(10)]
        public int[] CardTypePro;     //牌概率
        public byte CardTypeProCount;  //运行的牌形个数
        public byte cbPoolSwitch;      //奖池开关
        /// <summary>
        /// Tax is read according to TaxKind, either as a percentage or as a fixed amount, so the
        /// same number means different things under each kind.
        /// </summary>
        public byte TaxKind;          //抽水百分比还是固定
        public int Tax;               //抽水量
    }

    //奖池派奖
    public struct CMD_GR_PoolData_Distrubute
    {
        /// <summary>
        /// All five fields are uint, so uPoolMoney differs from the long iPoolMoney of
        /// CMD_GR_PoolData_Fresh and the int iPoolMoney of SUB_GM_PoolRecord. Converting between
        /// them needs explicit casts in some directions.
        /// </summary>
        public uint uRoomId;
        public uint uDeskId;
        public uint uUserId;
        public uint uCardType;
        public uint uPoolMoney;
    }

    //奖池刷新
    public struct CMD_GR_PoolData_Fresh
    {
        public uint uRoomId;
        public long iPoolMoney;
    }

    //奖池记录
    public struct SUB_GM_PoolRecord
    {
        /// <summary>
        /// The name and time arrive as fixed-size byte arrays (80 and 19 bytes), unlike the string
        /// fields of JiangChiInfo, so turning them into text needs a chosen encoding.
        /// </summary>
        [MyType(80)]
        public byte[] sName;								//用户名称
        [MyType(19)]
        public byte[] sTime;							//派奖时间
        public byte bCardType;							//牌型
        public uint cbFace;									//头像
        public int iPoolMoney;							//派奖大小
    }

    /// <summary>
    /// Same first six fields as the PlayerInfo structs in _316 and _318, followed by win and loss
    /// counts. The types are distinct, so a value of one does not convert to another.
    /// </summary>
    public struct PlayerInfo
    {
        public int UserId;   		//用户ID
        public uint UserImageNO;     //形象编号
        public uint iPhotoFrame;     //用户头像框
        public string UserName;    //用户名称
        public long UserMoney;    //用户金币
        public string szGameSign;  // 玩家签名
        public int iWinCount;       //胜利局数
        public int iLostCount;      //失败局数
    }

    /// <summary>
    /// Keeps pool record money and time as strings, while CardType stays an int.
    /// </summary>
    public struct JiangChiInfo
    {
        public string WinMoney;    //赢得金额
        public string UserName;    //用户名称
        public string DataTime;    //时间
        public uint UserImageNO;   //图像ID
        public int CardType;       //牌型
    }

    public struct PoolPrizeInfo
    {
        public string UserName;    //用户名称
        public string WinMoney;    //赢得金额
        public uint UserImageNO;   //图像ID
        public int uCardType;       //牌型
        /// <summary>
        /// CardData has no MyType size, unlike every other array here, so its length is whatever is
        /// set where the array is created.
        /// </summary>
        public byte[] CardData;    //牌数据
    }
}
