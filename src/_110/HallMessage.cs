/*
 * Declares the message payloads and code enums for a betting table with a banker seat. They cover
 * two station snapshots, the note, deal, open-card, banker-queue and bet-broadcast messages,
 * player and prize-pool records, and the numeric message and state codes. The types hold data
 * only; nothing here builds, sends or parses them. Array fields carry MyTypeAttribute with a
 * number. The two snapshots repeat many fields (timers, banker queue, chip list), so a change to
 * one usually needs checking in the other. C# structs default to sequential layout, so declaration
 * order is the field order, and reordering or retyping a field shifts every field after it.
 */
using System;
using System.Security.Cryptography;
using ICSharpCode.SharpZipLib.Zip;
namespace _110
{
    /// <summary>
    /// Values are explicit and not contiguous: the setup states are 0 and 1 and the play states run
    /// 20 to 23, so a stored or received state number maps by value, not by position.
    /// </summary>
    public enum GAME_STATE
    {
        GS_WAIT_SETGAME = 0,                                  //等待东家设置状态
        GS_WAIT_ARGEE = 1,                                      //等待同意设置
        GS_XIAZHU = 20,                                         //游戏下注状态   
        GS_FAPAI = 21,                                           //游戏发牌状态
        GS_KAIPAI = 22,                                         //游戏开牌状态
        GS_WAIT_NEXT = 23,                                    //等待下一盘开始
    };
    //station 110
    public struct CMD_GM_Station_Wait
    {
        //通信协议
        public byte bStation;                        //游戏状态:
        public byte iVersion;                    //游戏百人象棋版本号
        public byte iVersion2;                    //游戏百人象棋补丁包版本号

        public int iCountPlayNum;                    //下注次数统计
        public int iCountBaNum;                    //霸王次数统计
        /// <summary>
        /// bIsWin and bIsYaZhu carry the same MyTypeAttribute value, so an index into one addresses
        /// the same slot in the other when both are filled to that size.
        /// </summary>
        [MyTypeAttribute(288)]
        public byte[] bIsWin;                    //是否赢的统计
        [MyTypeAttribute(288)]
        public byte[] bIsYaZhu;                    //是否压注的统计

        public int iBeginTime;                    //准备开始时间
        public int iTime;                        //开始倒计时时间
        public int iLeastNtPlay;                //最少坐庄才能下庄
        public int iXiaZhuTime;                    //下注时间

        public int iShengYuTime;                //剩余时间

        public int iDeskBasePoint;                //底注
        public byte bIsKongXian;                    //庄家是否是空闲庄 1-庄为真 0-庄为假
        public int iLeastMoney;                    //最少金币坐庄

        public int iNtStation;                    //庄家位置
        public int iNtCountPlay;                    //庄家坐庄次数
        /// <summary>
        /// Banker win/loss is a signed 64-bit value, so it can be negative; narrowing it to int
        /// would cut values beyond about 2.1 billion.
        /// </summary>
        public long iNtWin;                        //庄家输赢


        /// <summary>
        /// iWaitNtNum, just below, is a separate count, so the array marked 180 does not by itself
        /// say how many queue entries are real.
        /// </summary>
        [MyTypeAttribute(180)]
        public int[] iWaitNtID;                //等待上庄列表
        public int iWaitNtNum;                    //等待上庄数
        public byte bIsCanShangZhuang;                    //庄家或玩家是否上庄  1-是  0-否

        /// <summary>
        /// Unsigned 32-bit here, while PlayerInfo.UserId is a signed int; an ID above 2,147,483,647
        /// fits this field but not that one.
        /// </summary>
        public uint iUserID;

        /// <summary>
        /// iChouMaNum is an int kept apart from the chip array marked 10, so the array's length
        /// alone does not give the number of chips in use.
        /// </summary>
        public int iEnableLastChouMaCount;
        public int iChouMaNum;
        [MyTypeAttribute(10)]
        public int[] iChouMa;                    //所有筹码信息

        /// <summary>
        /// The banker minimum is long here while iLeastMoney above is int, so the two minimums have
        /// different ranges.
        /// </summary>
        public long iLeastNtMoney;            //最小坐庄金额
        public int iMaxGames;                 //房间中的最高倍数
        public byte cbChangeNt;                   //是否允许连庄
        public byte cbLuckDeskStation;    //幸运位置
    };

    /// <summary>
    /// Shares most fields with CMD_GM_Station_Wait but in a different order, and adds per-area bet
    /// totals, dealt cards and deal progress, so fields cannot be copied between the two by
    /// position.
    /// </summary>
    public struct CMD_GM_Station_SendCard
    {
        //通信协议		 
        public byte bStation;                        //游戏状态:
        public byte iVersion;                    //游戏百人象棋版本号
        public byte iVersion2;                    //游戏百人象棋补丁包版本号

        public int iBeginTime;                    //准备开始时间
        public int iLeastNtPlay;                //最少坐庄才能下庄
        public int iXuanZhuangTime;            //定庄家时间
        public int iTime;                        //开始倒计时时间
        public int iXiaZhuTime;                    //下注时间	
        public int iNtStation;                    //庄家位置
        public int iNtCountNote;                    //庄家设定的下注限额
        public int iNtCountPlay;                    //庄家坐庄次数
        public long iNtWin;                        //庄家输赢
        /// <summary>
        /// iNoteNum, iCoutCard and iXiaZhuNum all carry the value 5, the same as bUserID in
        /// MD_GM_State_Note, so one index per area lines up across them.
        /// </summary>
        [MyTypeAttribute(5)]
        public long[] iNoteNum;                    //各个区域下注金额
        public int iCountPlayNum;                    //下注次数统计
        public int iCountBaNum;                    //霸王次数统计
        public long iAllNote;                        //所有玩家的总下注
        public long iPlayerNote;                    //玩家自己的下注

        [MyTypeAttribute(288)]
        public byte[] bIsWin;                    //是否赢的统计
        [MyTypeAttribute(288)]
        public byte[] bIsYaZhu;                    //是否压注的统计

        public int iShengYuTime;                //剩余时间

        /// <summary>
        /// 15 is 5 × 3, matching the five per-area counters times the three slots of
        /// MD_GM_State_OpenCard.bCardHand.
        /// </summary>
        [MyTypeAttribute(15)]
        public byte[] bCard;                    //发放牌
        [MyTypeAttribute(5)]
        public int[] iCoutCard;                    //各门已发牌张数
        [MyTypeAttribute(5)]
        public long[] iXiaZhuNum;                    //带入金币
        /// <summary>
        /// Same name and type as nTaskIndex in MD_GM_State_SendCard, so the snapshot and the deal
        /// message can be matched on it.
        /// </summary>
        public int nTaskIndex;        //第几次发牌

        [MyTypeAttribute(180)]
        public int[] iWaitNtID;                //等待上庄列表
        public int iWaitNtNum;                    //等待上庄数

        public int iFirstSendCardStation;            //首先发牌者
        public uint iUserID;
        public int iEnableLastChouMaCount;
        public int iChouMaNum;
        [MyTypeAttribute(10)]
        public int[] iChouMa;                    //所有筹码信息

        public long iLeastNtMoney;                //最小坐庄金额
        public int iMaxGames;                    //房间中的最高倍数
        public byte cbChangeNt;                   //是否允许连庄
        /// <summary>
        /// iMaxNum is long here and in MD_GM_State_Note, while iNtCountNote above is int.
        /// </summary>
        public long iMaxNum;                        //庄家最高下注
        public byte cbLuckDeskStation;    //幸运位置
    };

    /// <summary>
    /// Names and signature are managed strings rather than fixed byte buffers, unlike
    /// SUB_GM_PoolRecord, so the struct has no fixed byte size of its own.
    /// </summary>
    public struct PlayerInfo
    {
        public int UserId;   // 用户ID
        public uint UserImageNO;//用户头像
        public uint iPhotoFrame;     //设置相框
        public String UserName;//用户名字
        public Int64 UserMoney;//用户金币
        public String szGameSign;//个性签名
        public int iWinCount;//胜利次数
        public int iLostCount;//失败次数		
    };

    //设置房间fuli基金信息
    public struct CMD_GR_PoolConfig
    {
        /// <summary>
        /// The probability array is marked 10 while CardTypeProCount is a separate byte, so the
        /// count and the array size are kept apart.
        /// </summary>
        [MyTypeAttribute(10)]
        public int[] CardTypePro;//牌型概率
        public byte CardTypeProCount;
        public byte cbPoolSwitch;	//奖池总开关
        public byte TaxKind; //抽水比例种类
        public int Tax;//当前使用比例
    }

    //资金池分配结果
    public struct CMD_GR_PoolData_Distrubute
    {
        /// <summary>
        /// All five fields are unsigned 32-bit, so uPoolMoney cannot be negative and tops out at
        /// 4,294,967,295, while the pool value in CMD_GR_PoolData_Fresh is a signed long.
        /// </summary>
        public uint uRoomId; //房间id
        public uint uDeskId; //桌子id
        public uint uUserId; //用户id
        public uint uCardType; //牌型
        public uint uPoolMoney; //分配金额
    }

    //刷新房间奖池
    public struct CMD_GR_PoolData_Fresh
    {
        public uint uRoomId; //房间id
        public long iPoolMoney; //设置值
    }
    /// <summary>
    /// Display record with the win amount and time held as strings, so any arithmetic on WinMoney
    /// needs a parse first.
    /// </summary>
    public struct JiangChiInfo
    {
        public string WinMoney;
        public string UserName;
        public string DataTime;
        public uint UserImageNO;//脸谱
        public int CardType;//牌型
    }

    // 资金池初始信息
    public struct PoolPrizeInfo
    {
        public string UserName;
        public string WinMoney;
        public uint UserImageNO;
        public int uCardType;   //牌型
        /// <summary>
        /// CardData has no MyTypeAttribute, unlike the other arrays in this file, so nothing on the
        /// field fixes its length.
        /// </summary>
        public byte[] CardData; //资金分配
    }

    /// <summary>
    /// Explicit values from 0 to 7, with 0 for the error kind; code that stores or compares card
    /// types by number uses these values, not declaration position.
    /// </summary>
    public enum JinHuaCardTypes
    {
        UG_ERROR_KIND = 0,    // 错误类型
        SH_SPECIAL = 1,       // 豹子
        SH_OTHER = 2,         // 小鸡
        SH_DOUBLE = 3,        // 对子
        SH_CONTINUE = 4,      // 顺子
        SH_SAME_HUA = 5,      // 同花
        SH_SAME_HUA_CONTINUE = 6,     // 同花顺
        SH_THREE = 7,           // 金花
    };

    /// <summary>
    /// Two separate code ranges share this enum: game messages from 1001 to 1015 with no 1003 or
    /// 1009, and pool messages from 2 to 5.
    /// </summary>
    public enum GAME_MSG_TYPE
    {
        GM_SUB_GAMESTATION = 1001,    //GameStation议
        GM_SUB_BEGIN = 1002,                   //游戏开始
        GM_SUB_SEND_CARD = 1004,              //庄家发牌
        GM_SUB_SETTLEMENT = 1005,          //玩拍胜负 
        GM_SUB_SETTLEMENT1 = 1006,        //玩家结算
        GM_SUB_STATE_NOTE = 1007,
        GM_SUB_STATE_OPENCARD = 1008,     //游戏开牌
        GM_SUB_UPBANKER = 1010,                //上庄列表		
        GM_SUB_NOTERESULT = 1011,             //广播玩家下注消息
        GM_SUB_CHANGENT = 1012,                   //换庄
        GM_SUB_USERATTRI = 1013,            //获取玩家信息
        GM_SUB_DOWNRANKER = 1014,         //下庄消息
        GM_SUB_NTINFO = 1015,                 //庄家信息


        SUB_GM_POOLDATA_FRESH = 2,         // 奖池数据
        SUB_GM_POOL_DISTRIBUTE = 3,       //资金池分配结果
        SUB_GM_POOL_CONFIG = 4,              //管理员设置奖池操控等级
        SUB_GM_POOL_RECORD = 5,             //玩家中奖记录
    };

    public struct MD_GM_State_Note
    {
        public int iDiZhuNote;                       //玩家最小下注
        /// <summary>
        /// The banker position is an int here, while seat fields such as bDeskStation in the other
        /// messages are single bytes.
        /// </summary>
        public int bZhuangJiaStation;             //庄家id
        public long iMaxNum;                         //庄家最大下注金额
        [MyTypeAttribute(5)]
        public byte[] bUserID;             //5个区域最大下注金额
        /// <summary>
        /// Polarity is reversed from most flags here: 0 means a new game start and 1 means not,
        /// unlike bIsCanShangZhuang where 1 is yes.
        /// </summary>
        public byte bIsNewTurn;           //是否是游戏开始 0-是；1-否
    };

    /// <summary>
    /// Same marked card buffer size, 15, as CMD_GM_Station_SendCard.bCard, but the per-area counter
    /// is named iCountCard here instead of iCoutCard.
    /// </summary>
    public struct MD_GM_State_SendCard
    {
        public byte bDeskStation;
        [MyTypeAttribute(15)]
        public byte[] bCard;                    //发放牌
        [MyTypeAttribute(5)]
        public int[] iCountCard;
        public byte bCardMing;    	// 亮牌
        public int nTaskIndex;  		// 第几次发牌
    };

    /// <summary>
    /// bCardHand (3) and bCardPoint (2) are each paired with a separate int count, iCountCardHand
    /// and iCountCardPoint, placed at different points in the struct.
    /// </summary>
    public struct MD_GM_State_OpenCard
    {
        public byte bDeskStation;
        public byte bCardType;
        [MyTypeAttribute(3)]
        public byte[] bCardHand;
        public int iCountCardHand;
        [MyTypeAttribute(2)]
        public byte[] bCardPoint;
        public byte bResult; //赢或输  1-赢；0-输；2-和
        public int iCountCardPoint;
    };

    public struct MD_GM_UpBanker
    {
        public int station;
        public byte shang; //1-上庄；0-下座
        public int iNtStaton;
        public byte bIsHuangZhuang; //庄家是否荒庄,1-荒庄次数达到三庄
        /// <summary>
        /// Here 0 marks a real player and 1 a robot, the same polarity as bIsAiNote in
        /// MD_GM_NoteResult.
        /// </summary>
        public byte bIsRobot; //是否机器人0-是真人1-是机器人
        public long iMaxNote; //庄家最大下注限额
        public long TotalIntoMoney; //玩家总带入
        public byte cbAutoFill;  //是否自动补充
    };

    public struct MD_GM_NoteResult
    {
        /// <summary>
        /// The indices listed in the comment are 0, 2, 3 and 4; 1 is not among them, so area
        /// indices are not a dense range.
        /// </summary>
        public int itype;//索引-0234分别表示壁虎、虾米、螃蟹、马3种动物（0-壁虎，2-虾米，3-螃蟹，4-马）
        public long iCountNote; //单个下注金额
        public int iNum; //数量
        public byte bDeskStation;//玩家ID
        public long iTotalNote; //玩家下注总额
        public long iAiNoteNum;
        public byte bIsAiNote; //是否机器人下注 0不是 1是
    };

    /// <summary>
    /// Name and time are fixed byte buffers (80 and 19) rather than strings, so readers decode them
    /// with a text encoding and drop any unused tail.
    /// </summary>
    public struct SUB_GM_PoolRecord
    {
        [MyTypeAttribute(80)]
        public byte[] sName;       //用户名字
        [MyTypeAttribute(19)]
        public byte[] sTime;	    //时间
        public byte bCardType;    //牌型
        public uint cbFace;       //用户头像
        /// <summary>
        /// Win amount is int here while pool amounts elsewhere are uint or long; values above
        /// 2,147,483,647 do not fit.
        /// </summary>
        public int iPoolMoney;    //中奖金额
    };
};
