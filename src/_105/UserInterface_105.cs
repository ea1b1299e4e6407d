/*
 * Data shapes for a card game run as phases: rob the ranker, select points, show cards, show
 * results and settle. Each phase has a Station struct and a smaller State struct. Every Station
 * struct opens with the same twelve fields as CMD_GM_Station_Base, then adds its phase data. The
 * structs hold only fields, and their arrays carry MyType counts and stay null until allocated.
 * Message codes run 1001 to 1008 for the game and 2 to 5 for the pool.
 */
using System;

namespace _105
{

    /// <summary>
    /// Bundles one entry's station, card type, cards and signed win or loss; the Int64 lets losses
    /// be negative.
    /// </summary>
    public struct ShowCardSort
    {
        public int station;
        public int cardType;
        public BYTE_5 cardList;
        public Int64 loseOrWinMoney;
    }

    public struct CountCard
    {
        public int CardData;
        public int vlue;
    }

    /// <summary>
    /// This is the shared header. bStation is uint here, unlike the byte station fields of the
    /// other card games. The five phase tick ints follow GAME_STATE order, from RobRankerTick to
    /// AccountTick.
    /// </summary>
    public struct CMD_GM_Station_Base
    {
        public uint bStation;
        public byte iVersion;
        public byte iVersion2;
        public byte bDeskStation;
        public int iLevel;
        public int iLeftTick;
        public int RobRankerTick;
        public int SelectPointTick;
        public int ShowCardTick;
        public int ShowCardResultTick;
        public int AccountTick;
        public int iTax;
    }

    /// <summary>
    /// Implicit values run 0 to 4 in phase order, and GAMESTATE_MAX equals 5, the count of real
    /// phases, so it can bound loops or arrays indexed by state.
    /// </summary>
    public enum GAME_STATE
    {
        GAMESTATE_ROBRANKER = 0,
        GAMESTATE_SELECTPOINT,
        GAMESTATE_SHOWCARD,
        GAMESTATE_SHOWCARD_RESULT,
        GAMESTATE_SETTLEMENT,
        GAMESTATE_MAX,
    }

    /// <summary>
    /// Repeats CMD_GM_Station_Base's twelve fields in the same order before its own fields; keep
    /// them in step when the header changes.
    /// </summary>
    public struct CMD_GM_Station_RobRanker
    {
        public uint bStation;
        public byte iVersion;
        public byte iVersion2;
        public byte bDeskStation;
        public int iLevel;
        public int iLeftTick;
        public int RobRankerTick;
        public int SelectPointTick;
        public int ShowCardTick;
        public int ShowCardResultTick;
        public int AccountTick;
        public int iTax;
        /// <summary>
        /// There are five int points but only four card bytes, so the two arrays are not indexed
        /// alike.
        /// </summary>
        [MyType(5)]
        public int[] bRobRankerPoint;
        [MyType(4)]
        public byte[] bCardData;
        public byte bMaxPoint;
    }

    /// <summary>
    /// State messages drop the header and carry only bState plus the phase data.
    /// </summary>
    public struct CMD_GM_State_RobRanker
    {
        public byte bState;
        [MyType(4)]
        public byte[] bCardData;
        public byte bMaxPointIndex;
    }

    public struct CMD_GM_RobRanker
    {
        public byte bDeskStation;
        public byte bValue;
    }

    public struct CMD_GM_RobRankerResult
    {
        public byte bDeskStation;
        /// <summary>
        /// A five-slot byte array with RobRankerCount beside it; a byte count caps at 255, and
        /// nothing here ties it to the five slots.
        /// </summary>
        [MyType(5)]
        public byte[] bStation;
        public byte RobRankerCount;
    }

    public struct CMD_GM_Station_SelectPoint
    {
        public uint bStation;
        public byte iVersion;
        public byte iVersion2;
        public byte bDeskStation;
        public int iLevel;
        public int iLeftTick;
        public int RobRankerTick;
        public int SelectPointTick;
        public int ShowCardTick;
        public int ShowCardResultTick;
        public int AccountTick;
        public int iTax;					//服务费
        [MyType(5)]
        public int[] iPointNum;
        public byte bNtStation;
        public byte bRobRankerPoint;
        /// <summary>
        /// Card data grows to count 5 in this station, against count 4 in the rob-ranker structs.
        /// </summary>
        [MyType(5)]
        public byte[] bCardData;
        public byte bMaxPoint;
        /// <summary>
        /// iBasePoint, also tagged 5, is repeated in CMD_GM_State_SelectPoint.
        /// </summary>
        [MyType(5)]
        public int[] iBasePoint;
    }

    public struct CMD_GM_State_SelectPoint
    {
        public byte bState;
        [MyType(4)]
        public byte[] bCardData;
        public byte bMaxPointIndex;
        [MyType(5)]
        public int[] iBasePoint;
    }

    public struct CMD_GM_SelectPoint
    {
        public byte bDeskStation;
        public byte bPointIndex;
    }

    public struct CMD_GM_Station_ShowCard
    {
        public uint bStation;
        public byte iVersion;
        public byte iVersion2;
        public byte bDeskStation;
        public int iLevel;
        public int iLeftTick;
        public int RobRankerTick;
        public int SelectPointTick;
        public int ShowCardTick;
        public int ShowCardResultTick;
        public int AccountTick;
        public int iTax;					//服务费
        [MyType(5)]
        public int[] iPointNum;
        public byte bNtStation;
        public byte bRobRankerPoint;
        [MyType(5)]
        public byte[] bCardData;
        [MyType(5)]
        public byte[] bShowCard;
        public byte bCardType;
    }

    public struct CMD_GM_ShowCard
    {
        public byte bDeskStation;
        [MyType(5)]
        public byte[] bCardData;
    }

    /// <summary>
    /// Holds only a single card value and a type, not a whole hand.
    /// </summary>
    public struct CMD_GM_State_ShowCard
    {
        public byte bState;
        public byte bCardValue;
        public byte bCardType;
    }


    public struct CMD_GM_Station_ShowCardResult
    {
        public uint bStation;
        public byte iVersion;
        public byte iVersion2;
        public byte bDeskStation;
        public int iLevel;
        public int iLeftTick;
        public int RobRankerTick;
        public int SelectPointTick;
        public int ShowCardTick;
        public int ShowCardResultTick;
        public int AccountTick;
        public int iTax;					//服务费
        [MyType(5)]
        public int[] iPointNum;
        public byte bNtStation;
        public byte bRobRankerPoint;

        [MyType(5)]
        public BYTE_5[] bCardList;			//相对同位置所摊上的牌
        [MyType(5)]
        public byte[] bCardType;			//牌类型
        /// <summary>
        /// Win money is Int64 here and in the state result, but int in CMD_GM_Station_Settlement,
        /// which limits those amounts to about plus or minus 2.1 billion.
        /// </summary>
        [MyType(5)]
        public Int64[] WinMoney;
    }

    public struct CMD_GM_State_ShowCard_Result
    {
        public byte bState;
        [MyType(5)]
        public BYTE_5[] bCardList;
        /// <summary>
        /// The state result adds bCardCount, which the matching Station struct does not carry.
        /// </summary>
        [MyType(5)]
        public byte[] bCardCount;
        [MyType(5)]
        public byte[] bCardType;
        [MyType(5)]
        public Int64[] iWinMoney;
    }

    public struct CMD_GM_Station_Settlement
    {
        public uint bStation;
        public byte iVersion;
        public byte iVersion2;
        public byte bDeskStation;
        public int iLevel;
        public int iLeftTick;
        public int RobRankerTick;
        public int SelectPointTick;
        public int ShowCardTick;
        public int ShowCardResultTick;
        public int AccountTick;
        public int iTax;					//服务费
        [MyType(5)]
        public int[] iPointNum;
        public byte bNtStation;
        public byte bRobRankerPoint;
        [MyType(5)]
        public BYTE_5[] bCardList;			//相对同位置所摊上的牌
        /// <summary>
        /// Card types are int here, while CMD_GM_Station_ShowCardResult uses byte for the array of
        /// the same name.
        /// </summary>
        [MyType(5)]
        public int[] bCardType;				//牌类型
        [MyType(5)]
        public int[] WinMoney;
    }

    public struct CMD_GM_State_Settlement
    {
        public byte bState;
    }

    /// <summary>
    /// Pairs the state byte with iLeftTick, the one header field that a state message also carries.
    /// </summary>
    public struct CMD_GM_State_Update
    {
        public byte bState;
        public int iLeftTick;
    }

    public struct CMD_GR_PoolConfig
    {
        [MyType(10)]
        public int[] CardTypePro;
        public byte CardTypeProCount;						//奖池开奖时服务器需要广播的牌型的数量
        public byte cbPoolSwitch;
        public byte TaxKind;										//税收类型            0：按盈利比例收取						1：先扣除奖池抽水，再按比例	
        public int Tax;												//抽水类型
    }

    public struct CMD_GR_PoolData_Fresh
    {
        public uint uRoomId;					//房间ID   已经无用
        public Int64 iPoolMoney;		//奖池金额
    }

    public struct SUB_GM_PoolRecord
    {
        [MyType(80)]
        public byte[] sName;		//玩家昵称
        [MyType(19)]
        public byte[] sTime;		//时间
        public byte bCardType;				//牌型
        public uint cbFace;
        public int iPoolMoney;
    }

    public struct CMD_GR_PoolData_Distrubute
    {
        public uint uRoomId;		//房间ID
        public uint uDeskId;		//桌子ID
        public uint uUserId;		//获取奖金UserId
        public uint uCardType;		//获奖牌型
        public uint uPoolMoney;		//奖池金额
    }

    public struct PoolPrizeInfo
    {
        public string UserName;
        public string WinMoney;
        public uint UserImageNO;
        public int uCardType;
        public byte[] CardData;
    }

    /// <summary>
    /// 玩家信息
    /// </summary>
    public struct PlayerInfo
    {
        public int UserId;			//玩家ID
        /// <summary>
        /// This is int, but uint in PoolPrizeInfo and JiangChiInfo of this namespace, so moving an
        /// image number between them needs a cast.
        /// </summary>
        public int UserImageNO;     //玩家头像
        public uint iPhotoFrame;     // 相框
        public string UserName;		//玩家昵称

        public Int64 UserMoney;      //玩家金币
        public string szGameSign;     //个人签名
        public int iWinCount;        //胜利次数
        public int iLostCount;       //失败次数

    }
    public struct JiangChiInfo
    {
        public string WinMoney;//奖池金额
        public string UserName;//玩家昵称
        public string DataTime;//时间
        public uint UserImageNO; //玩家头像  
        public int CardType;//牌型值
    }

    public enum GAME_MSG_TYPE
    {
        GM_SUB_GAMESTATION = 1001,
        /// <summary>
        /// GM_SUB_STATE_UPDATE reuses 1002, which the _102 and _103 enums give to GM_SUB_BEGIN, so
        /// a code only means something within its own namespace.
        /// </summary>
        GM_SUB_STATE_UPDATE = 1002,
        GM_SUB_ROBRANKER_RESULT = 1003,
        GM_SUB_RANKER_INFO = 1004,
        GM_SUB_SELECTPOINT_RESULT = 1005,
        GM_SUB_SHOW_CARD_RESULT = 1006,
        GM_SUB_LEFT_NOTICE = 1007,
        GM_SUB_JOIN_QUEUE = 1008,
        SUB_GM_POOLDATA_FRESH = 2,
        SUB_GM_POOL_DISTRIBUTE = 3,
        SUB_GM_POOL_CONFIG = 4,
        SUB_GM_POOL_RECORD = 5,
    }

    public enum CardControl
    {
        UiToLogicTypeCard = 10102001
    }

    public enum CardUIControl
    {
        GMTOUIGM_STATUS = 0,
        GMTOUIGM_BEGIN = 1,
        GMTOUIGM_REFLESHMYMONEY = 2,
        GMTOUIGM_USERDOWN = 3,
        GMTOUIGM_USERAGREE = 4,
        GMTOUIGM_QIANGZHUANGRSP = 5
    }
}
