/*
 * Message and UI data shapes for a second card game. The set is built like the _102 one, but adds
 * a send-card message and a continue code, and puts iTax on every station struct. Every type is
 * plain fields. Arrays are tagged with MyType counts and stay null in a default struct until
 * allocated. Enum values are explicit, so their numbers, not their order, identify states and
 * messages.
 */
using System;

namespace _103
{
    public struct CMD_GM_Start
    {
        /// <summary>
        /// 局数或者剩余时间
        /// </summary>
        public long iMoney;
        public int iShowType;
    }


    public struct CMD_GM_SendCard
    {
        /// <summary>
        /// The tag gives room for 20 cards, and iCardCount beside it is a separate int; nothing
        /// here keeps the count within 20.
        /// </summary>
        [MyType(20)]
        public byte[] bCard;
        public int iCardCount;
    }

    public struct CMD_GM_Station_Agree
    {
        public byte bStation;
        public byte iVersion;
        public byte iVersion2;
        public byte iBeginTime;
        public byte iThinkTime;
        public byte iNtTime;
        public byte iShowCardTime;
        public int iActiveRewardVaul;
        public int iShowNNType;
        public int iTax;
    }

    /// <summary>
    /// Carries iKaiPaiMode but, unlike Agree, no iShowNNType, so the station structs do not share a
    /// tail.
    /// </summary>
    public struct CMD_GM_Station_Next
    {
        public byte bStation;
        public byte iVersion;
        public byte iVersion2;
        public byte iBeginTime;
        public byte iThinkTime;
        public byte iNtTime;
        public byte iShowCardTime;
        public int iActiveRewardVaul;
        public int iKaiPaiMode;
        public int iTax;
    }

    public struct CMD_GM_Station_OpenCard
    {
        public byte bStation;
        public byte iVersion;
        public byte iVersion2;
        public byte iBeginTime;
        public byte iThinkTime;
        public byte iNtTime;
        public byte iShowCardTime;
        public int iLeaveTime;
        [MyType(5)]
        public byte[] bIsDo;
        [MyType(5)]
        public int[] iCardType;
        [MyType(5)]
        public BYTE_5[] CardNN;
        [MyType(5)]
        public BYTE_5[] CardPoint;
        public int iActiveRewardVaul;
        public int iKaiPaiMode;
        [MyType(5)]
        public byte[] iDoShowCard;
        [MyType(5)]
        public BYTE_5[] iUserCardList;				//手中玩家牌数
        [MyType(5)]
        public byte[] iUserCardCount;
        public int iTax;
    }

    public struct CMD_GM_Station_SendCard
    {
        public byte bStation;
        public byte iVersion;
        public byte iVersion2;
        public byte iBeginTime;
        public byte iThinkTime;
        public byte iNtTime;
        public byte iShowCardTime;
        /// <summary>
        /// Here the card list is a flat five-byte array with a single count byte, unlike the
        /// per-entry arrays in CMD_GM_Station_OpenCard.
        /// </summary>
        [MyType(5)]
        public byte[] iUserCardList;				//手中玩家牌
        public byte iUserCardCount;					//玩家手中牌
        public int iLeaveTime;
        public int iActiveRewardVaul;
        public int iKaiPaiMode;
        public int iShowNNType;
        public int iTax;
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

    public struct GameCutStruct
    {
        [MyType(5)]
        public long[] iTurePoint;
        [MyType(5)]
        public BYTE_5[] bCard;
        [MyType(5)]
        public int[] iCountCard;
        public int iFuWuFeiMoney;
        [MyType(5)]
        public int[] iCardType;
        [MyType(5)]
        public byte[] bLimit;			//是否有四花色
        public int iEndTimes;			//状态结束
    }

    public struct CMD_GR_PoolData_Fresh
    {
        public uint uRoomId;					//房间ID   已经无用
        public Int64 iPoolMoney;		//奖池金额
    }

    public struct SUB_GM_PoolRecord
    {
        /// <summary>
        /// Name and time are byte arrays tagged 80 and 19, not strings, so text has to be converted
        /// to and from bytes.
        /// </summary>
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
        /// <summary>
        /// Pool money is uint here but Int64 in CMD_GR_PoolData_Fresh, so amounts above 4294967295
        /// cannot be carried in this message.
        /// </summary>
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
        /// This is int, while PoolPrizeInfo and JiangChiInfo in this namespace carry UserImageNO as
        /// uint, so passing it between them needs a cast.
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

    /// <summary>
    /// Only 0, 1 and 22 to 24 are defined; values 2 to 21 match no member, though an enum variable
    /// can still hold them.
    /// </summary>
    public enum GAME_STATE
    {
        GS_WAIT_SETGAME = 0,	//等待东家设置状态
        GS_WAIT_ARGEE = 1,		//等待同意设置状态
        GS_FAPAI		= 22,	//等待牌
        GS_BIPAI		= 23,	//等待游戏开始
        GS_WAIT_NEXT	= 24,	//等待下一盘
    }

    public enum GAME_MSG_TYPE
    {
        GM_SUB_GAMESTATION = 1001,
        GM_SUB_BEGIN = 1002,
        GM_SUB_SENDCARD = 1009,
        GM_SUB_OPENCARD = 1010,
        GM_SUB_OPENCARD_RESULT = 1011,
        GM_SUB_CONTINUE_SETTLEMENT = 1012,
        /// <summary>
        /// Code 1016 appears here but not in the _102 message enum.
        /// </summary>
        GM_SUB_CONTINUE = 1016,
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
