//游戏名字信息
public struct CMD_NameInfo
{
    /// <summary>
    /// Each entry begins with its own 8-byte AssistantHead of two uint fields, ahead of the kind,
    /// sort and name IDs.
    /// </summary>
    public AssistantHead Head;
    public uint uKindID;
    public uint uSortID;
    public uint uNameID;
    [MyType(61)]
    public byte[] szGameName;               //游戏名字
    [MyType(31)]
    public byte[] szGameProcess;            //游戏进程
    public uint m_uOnLineCount;             //在线人数
    [MyType(100)]
    public byte[] szGameActiveinfo;
    [MyType(100)]
    public byte[] szGameActiveURL;
    public uint uGameType;
    /// <summary>
    /// Declared int despite the u prefix, so it is signed, unlike the uint IDs above it.
    /// </summary>
    public int uVirtualUser;
};

//房间基础信息
public struct SGameBaseInfo
{
    public int iDeskPeople;
    public int iLessExperience;
    public int iPower;
    public uint lRoomRule;
    public uint iGameNameID;
    public int iRoomLevel;
    [MyType(122)]
    public byte[] szGameRoomName;
    [MyType(122)]
    public byte[] szGameName;
    public byte bCanTalk;
    /// <summary>
    /// money and virtualMoney are 600-byte raw buffers, not numbers; this struct does not define
    /// what lies inside them.
    /// </summary>
    [MyType(600)]
    public byte[] money;
    [MyType(600)]
    public byte[] virtualMoney;
    public uint uTaskAwardType;
    public uint uTaskAwardUnit;
    public int iShowRoomTab;
};

//用户信息
public struct SUserInfo
{
    public uint uiUserID;
    public int iImageNO;
    /// <summary>
    /// 122 positions, against 32 for the nickname in CMD_C_UserInfo_Self_Update.
    /// </summary>
    [MyType(122)]
    public byte[] szNickName;
    public uint uiAge;
    public byte bBoy;
    public long dwBirthday;
    public int StarTag;
    public int BornTag;
    public int BloodTag;
    [MyType(64)]
    public byte[] szCountry;
    [MyType(122)]
    public byte[] szProvince;
    [MyType(122)]
    public byte[] szCity;
    [MyType(122)]
    public byte[] szGameSign;
    public int iLevel;
    public int iDeskNO;
    public int iDeskStation;
    public int iRoomID;
    public int iUserState;
    /// <summary>
    /// iMoney and iBank are 64-bit, while CMD_GR_UserScore.dwMoney is a 32-bit int, so a balance
    /// above 2147483647 cannot be carried by that score update.
    /// </summary>
    public long iMoney;
    public long iBank;
    public int iTreasure;
    public int iExchangeBill;
    public int iFlag;
    public int iWinCount;
    public int iLostCount;
    public int iDrawCount;
    public long iPoint;
    public int nMedalID;
    /// <summary>
    /// A default SUserInfo holds null here and in arrPerformaceInLevel; the 10 given to MyType does
    /// not create the array, so it is allocated separately before filling.
    /// </summary>
    [MyType(10)]
    public int[] arrShowID;
    public int iActiveVal;
    public int iSunshineVal;
    [MyType(10)]
    public int[] arrPerformaceInLevel;
    public long iExpVal;
    public int iMaxExpVal;
    [MyType(122)]
    public byte[] szUserName;
    public long tmAvoidWar;
    public int iVipLevel;
    public int iVipFace;
    public int iVipAnimation;
    public int iCurUseCarLevel;
};

//用户当前信息
public struct CMD_GR_UserScore
{
    public uint dwUserID;
    public int dwPoint;
    public int nExp;
    public int dwMoney;
    /// <summary>
    /// These four counts are single bytes, 0 to 255, while SUserInfo keeps iWinCount and iLostCount
    /// as int; an unchecked cast of 256 to byte gives 0.
    /// </summary>
    public byte bWinCount;
    public byte bLostCount;
    public byte bMidCount;
    public byte bCutCount;
    public int iTaxCom;
    public int iState;
    public int iTaskIndex;
    public int iTaskAwardUnit;
    public int iPerformLevel;
    public int iPlayerPlayCnt;
};

//桌子规则
internal struct CMD_GR_GAME_DESK_SIT_RULE
{
    /// <summary>
    /// The struct is internal, so only code in the same assembly can use it, unlike the public
    /// layouts around it.
    /// </summary>
    public byte byIsBaRenType;
    public int iBakFeild1;
    public int iBakFeild2;
};

//同意开始
public struct SUB_GR_UserAgreeStart
{
    /// <summary>
    /// Desk number and station are bytes, capping each at 255, while SUserInfo holds iDeskNO and
    /// iDeskStation as int.
    /// </summary>
    public byte bDeskNO;
    public byte bDeskStation;
    public byte bAgreeGame;
};

//坐下结果
public enum ERR_GR_SIT_RESULTS
{
    /// <summary>
    /// Sit results start at 50 with success, so 0 is no member and prints as the number; codes run
    /// 50 to 68 without gaps.
    /// </summary>
    [System.ComponentModel.Description("成功坐下")]
    ERRORCODE_GR_SIT_SUCCESS = 50,
    [System.ComponentModel.Description("游戏已经开始")]
    ERRORCODE_GR_BEGIN_GAME = 51,
    [System.ComponentModel.Description("已经有人存在")]
    ERRORCODE_GR_ALREAD_USER = 52,
    [System.ComponentModel.Description("密码错误")]
    ERRORCODE_GR_PASS_ERROR = 53,
    [System.ComponentModel.Description("IP相同")]
    ERRORCODE_GR_IP_SAME = 54,
    [System.ComponentModel.Description("断线率太高")]
    ERRORCODE_GR_CUT_HIGH = 55,
    [System.ComponentModel.Description("经验值太低")]
    ERRORCODE_GR_POINT_LOW = 56,
    [System.ComponentModel.Description("经验值太高")]
    ERRORCODE_GR_POINT_HIGH = 57,
    [System.ComponentModel.Description("不受欢迎")]
    ERRORCODE_GR_NO_FRIEND = 58,
    [System.ComponentModel.Description("经验值不够")]
    ERRORCODE_GR_POINT_LIMIT = 59,
    [System.ComponentModel.Description("不能离开")]
    ERRORCODE_GR_CAN_NOT_LEFT = 60,
    [System.ComponentModel.Description("不是这位置")]
    ERRORCODE_GR_NOT_FIX_STATION = 61,
    [System.ComponentModel.Description("比赛结束")]
    ERRORCODE_GR_MATCH_FINISH = 62,
    [System.ComponentModel.Description("金币太低")]
    ERRORCODE_GR_MONEY_LIMIT = 63,
    [System.ComponentModel.Description("比赛场排队提示")]
    ERRORCODE_GR_MATCH_WAIT = 64,
    [System.ComponentModel.Description("IP前3相同")]
    ERRORCODE_GR_IP_SAME_3 = 65,
    [System.ComponentModel.Description("IP前4相同")]
    ERRORCODE_GR_IP_SAME_4 = 66,
    [System.ComponentModel.Description("不允许旁观")]
    ERRORCODE_GR_UNENABLE_WATCH = 67,
    [System.ComponentModel.Description("桌子座位满了，无法分配座位给玩家")]
    ERRORCODE_GR_DESK_FULL = 68,
    [System.ComponentModel.Description("操作失败")]
    None = int.MaxValue,
};

//等级更新
public struct MSG_GR_UpdateLevel
{
    public int iUserID;
    public int iExpVal;
    public int iUpgrade;
    public int iMaxExpVal;
    public int iExpValCount;
    public int ilevelVal;
    public int iVipAdd;
};

//等级项
public struct MSG_LEVEL_ITEM
{
    public int iLevel;
    public int iMaxExpVal;
};

//等级对应称号
public struct MSG_LEVEL_RELATE_GRADE_ITEM
{
    public int iGradeID;
    public int iMinLevel;
    public int iMaxLevel;
    [MyType(31)]
    public byte[] szGradeName;
};

//等级请求
public struct Msg_LevelReq
{
    public int iUserID;
};

//刷新用户
public struct MSG_C_REG_USER_REFLASH
{
    public int dwUserID;
};

//捕鱼配置
public struct CMD_GM_FishConfigItem
{
    /// <summary>
    /// Kind is a byte, 0 to 255, and the multiple, width and height are Int16, so each tops out at
    /// 32767.
    /// </summary>
    public byte btFishKind;
    public short nBaseMultiple;
    public short nFishWidth;
    public short nFishHeight;
};
