/*
 * Hall and room protocol numbers and layouts. A message is named by a main ID from MAIN_MSG_TYPE
 * or IPC_MAIN_TYPE plus a sub ID from ASS_MSG_TYPE, as the "main + sub" notes on the request
 * structs show, so sub values repeat freely between feature groups. The structs fix field order
 * and width for transfers, account edits, marquee text, web notices, chat and area counts.
 * HallUIMsgDefine numbers events between UI and logic, and ERROR_CODE and ERR_FG_LOGON_Z_RESULTS
 * list login results, the latter with display text.
 */
using System;
//子命令
public enum ASS_MSG_TYPE 
{
	//框架流程
	SUB_GM_GAMEINFO = 1,
	/// <summary>
	/// Equal to SUB_GM_GAMEINFO; C# allows members with the same value, but a switch cannot have
	/// case labels for both, and ToString on 1 returns just one of the many names equal to 1.
	/// </summary>
	SUB_GM_AGREE_INGAME = 1,
	//游戏列表信息，&游戏房间列表信息
	SUB_GH_GAME_NET_CUT_FINISH_INFO = 1, 		//游戏断线分分，后台配置的断线获得钱破产后获得钱。
	SUB_GH_GAME_TYPE_LIST = 1, 					//游戏类型
	SUB_GH_GAME_NAME_LIST = 2,					//游戏名字列表
	SUB_GH_LIST_EXTERN = 7,  				//追加的列表结构命令。

	//开放设置绑定手机号和银行密码
	SUB_GH_USERINFO_SET_PHONE_BANK_PD = 2, 		//修改绑定银行密码和手机号(报文中CMD_GH_Set_UserInfo_PhoneAndBank_Password)

	//发送用户信息设置报文
	SUB_GH_USERINFO_SELF_UPDATE = 4,//请求自己修改信息(报文中CMD_C_UserInfo_Self_Update)

	//发送用户修改登陆密码。
	SUB_GH_USERINFO_MODIFY_PASSWD = 5,//修改登陆密码(报文中CMD_C_UserInfo_Modify_Password)

	//金币赠送配置 ASS_GH_GIVE_MONEY + SUB_GH_GIVE_MONEY_CONFIG
	SUB_GH_GIVE_MONEY_CONFIG = 20, //金币赠送

	//金币赠送UserId ASS_GH_GIVE_MONEY + SUB_GH_GIVE_MONEY_USERID
	SUB_GH_GIVE_MONEY_USERID = 24, //金币赠送userid

	//金币赠送详细 ASS_GH_GIVE_MONEY + SUB_GH_GIVE_MONEY
	SUB_GH_GIVE_MONEY = 21, //赠送详情

	//银行账户充值转账方式查询 ASS_GH_GIVE_MONEY + SUB_GH_C_BANK_RECHARGE_LIST
	SUB_GH_C_BANK_RECHARGE_LIST = 40, //银行充值请求

	//银行账户充值转账方式查询返回 ASS_GH_GIVE_MONEY + SUB_GH_S_BANK_RECHARGE_LIST
 	SUB_GH_S_BANK_RECHARGE_LIST = 41, //银行充值请求响应   

	//跑马灯
	SUB_GH_MAQ_MSG_NOTIFY = 1,

	//排行榜
	SUB_C_LIST_RANK_MONEY = 65,
	/// <summary>
	/// Both rank sub IDs send CMD_C_RankList under MDM_GH_RANK, as the note on that struct shows;
	/// only the sub ID says which list is wanted.
	/// </summary>
	SUB_C_LIST_RANK_WINSCORE = 66,

	//邮件
	SUB_GH_C_MAIL_LIST = 1, //获取邮件列表
	/// <summary>
	/// Mail sub IDs pair up: each request (1, 3, 5) is answered by the next value (2, 4, 6),
	/// matching the request and reply structs of the mail messages.
	/// </summary>
	SUB_GH_S_MAIL_LIST = 2, //获取邮件列表响应
	SUB_GH_C_MAIL_LIST_DEL = 3, //删除邮件列表
	SUB_GH_S_DEL_MAIL = 4, //删除邮件列表响应
	SUB_GH_C_READ_MAIL = 5, //阅读邮件
	SUB_GH_S_READ_MAIL = 6, //阅读邮件响应

	//签到
	SUB_GH_C_SIGNIN_INFO = 1, 		//签到信息
	/// <summary>
	/// Sign-in uses the same pattern: 1 is answered by 2 with CMD_S_SIGNIN_INFO, and 3 claims
	/// coins, answered by 4 with CMD_S_SIGNIN_GET.
	/// </summary>
	SUB_GH_S_SIGNIN_INFO = 2, 		//签到信息响应
	SUB_GH_C_SIGNIN_GET = 3, 		//领取签到金币
	SUB_GH_S_SIGN_GET = 4, 		//领取签到金币响应

	//WEB服
	SUB_NET_TEST = 1,
	SUB_WEB_RECHARGE = 21,
	SUB_WEB_MAIL_CHANGE = 1000,

	//房间
	SUB_GR_ZSERVER_RELOG_KICK		= 1,							//重复登陆踢出用户原因
	SUB_GR_USER_AGREESTART = 3,
	SUB_GR_GAME_START = 4,
	SUB_GR_GAME_FINISH = 5,
	SUB_GR_ACTIVE_REFRESH = 9,
	SUB_GR_GIVEMONEY_NOTFIY         = 30,                       //转账通知
	//桌子规则,主要是用来确定玩家是否在椅子上面，有的地方必须确定玩家在椅子上面，比如在输入表情信息的时候，不然会弹出提示
	SUB_GR_GAME_DESK_SIT_RULE		= 39 ,//桌子规则
	SUB_GR_USER_SCORE               = 6,//用户当前信息
	SUB_GR_UPDATELEVEL_MSG          = 205,//用户等级更新
	/// <summary>
	/// Shares 6 with SUB_GR_USER_SCORE inside the same room group, so these two cannot both be case
	/// labels in one switch over ASS_MSG_TYPE.
	/// </summary>
	SUB_GR_USER_LEFTROOM = 6,
	SUB_GR_USER_SELF_LEFTROOM = 106,
	SUB_GR_USER_STATE = 23,
	SUB_GR_SIT_ERROR = 8,

	//IPC
	IPC_SUB_HEART = 1,
	IPC_SUB_CHECK_OUT_MONEY = 2,
	/// <summary>
	/// Also 1, like IPC_SUB_HEART; casting 1 to ASS_MSG_TYPE gives a value that may print as any
	/// member equal to 1, so a printed name does not show which group the message belongs to.
	/// </summary>
	IPC_SUB_JOIN = 1,
}

//赠送参数设置（个人银行中使用）
public struct CMD_S_GIVE_MONEY_CONFIG
{
	public Int32							iBankFlag;									//是否开启银行功能
	/// <summary>
	/// The result code described as transfer closed is ASS_ERR_TRANS.SUB_ERR_GIVE_CLOSED (7).
	/// </summary>
	public Int32							iTransFlag;								 //转账是否开启
	/// <summary>
	/// The result code for an amount below the configured value is
	/// ASS_ERR_TRANS.SUB_ERR_GIVE_TOO_LESS (6).
	/// </summary>
	public Int32							iTransMin;								 //转账最少
	public Int32							iTransTax;								 //转账手续费
};

//转账用户通过ID
public struct CMD_C_Give_Money_UserId
{
	/// <summary>
	/// Unsigned fields: a signed amount of -1 cast with (uint) becomes 4294967295, so range-check a
	/// signed input before assigning it here.
	/// </summary>
	public uint			uDestUserID;										//目标ID
	public uint			uMoney;															  //转账金额
	/// <summary>
	/// A hex MD5 digest is 32 characters and a raw one 16 bytes, both within the 50 given to
	/// MyType; the array, like every byte[] field in these structs, is null in a default struct
	/// until one is assigned.
	/// </summary>
	[MyType(50)]
	public byte[]		szMD5Pass;								//MD5银行密码
    [MyType(50)]
    public byte[] szCertifyCode;             //验证码
};

//赠送详情
public struct CMD_S_GiveMoneyResult
{
	/// <summary>
	/// User IDs are Int32 here while the request's uDestUserID is uint; IDs up to 2147483647 read
	/// the same either way.
	/// </summary>
	public Int32 						iUserID;									  //赠送玩家
	public Int32 						iDestUserID;									//赠送目标
    /// <summary>
    /// Names come as raw bytes; Encoding.GetString keeps any zero bytes among the 61 as '\0'
    /// characters, so they stay in the decoded string unless trimmed.
    /// </summary>
    [MyType(61)]
    public byte[]					szSrcName;									//发送方名字
    [MyType(61)]
    public byte[]					szDestName;									//接收方名字
    public uint 						uMoney;										   //赠送金币
	public Int32 						iTranTax;										 //赠送手续费
};
public struct CMD_GR_GIVE_MONEY_NOTFIY
{
    public int iUserID;
    public int iSendAmount;
    public int iSendTimes;
    public int iTotalTimes;
};

//修改绑定银行密码和手机号
public struct CMD_GH_Set_UserInfo_PhoneAndBank_Password
{
    /// <summary>
    /// uint here but int in CMD_C_UserInfo_Self_Update, so one user ID is sent unsigned in one
    /// message and signed in the other; the two agree only up to int.MaxValue.
    /// </summary>
    public uint iUserID;
    [MyType(50)]
    public byte[] szLoginMD5Pass;       //登陆密码
    [MyType(15)]
    public byte[] szPhone;              //手机号
    /// <summary>
    /// Same 50-position MD5 buffer size as the transfer request's szMD5Pass, so one bank password
    /// buffer fits both messages.
    /// </summary>
    [MyType(50)]
    public byte[] szBankMD5Pass;        //银行密码
};

//请求自己修改信息
public struct CMD_C_UserInfo_Self_Update
{
    public int iUserID;
    public byte bSex;
    public uint iImageNo;
    /// <summary>
    /// 32 positions here against 122 for SUserInfo.szNickName in the room layouts, so a nickname
    /// copied from there may not fit.
    /// </summary>
    [MyType(32)]
    public byte[] szNickName;           //玩家昵称
    /// <summary>
    /// 51 positions against 122 for SUserInfo.szGameSign, the same fit question as the nickname.
    /// </summary>
    [MyType(51)]
    public byte[] szGameSign;           //玩家签名
    public uint iPhotoFrame;
};

//修改登陆密码
public struct CMD_C_UserInfo_Modify_Password
{
    public int iUserID;
    [MyType(50)]
    public byte[] szSrcMD5Pass;         //原密码
    [MyType(50)]
    public byte[] szDesMD5Pass;         //新密码
    public int iModifyType;
};

//跑马灯内容
public struct CMD_MAQ_MSG
{
    /// <summary>
    /// iSortID, iShowType, iMaqShowRange and iMaqType are plain ints; no enum here lists their
    /// allowed values.
    /// </summary>
    public int iSortID;
    public int iShowType;
    public int iMaqShowRange;
    public int iGameID;
    public int iRoomID;
    [MyType(200)]
    public byte[] szMsgContent;
    public int iMaqType;
    /// <summary>
    /// 20 positions, far fewer than the 122 of SUserInfo.szUserName, so a long user name may not
    /// fit.
    /// </summary>
    [MyType(20)]
    public byte[] szUserName;
    public int iTalkShowStopTimes;
    public int iAreaID;
};

//跑马灯通知
public struct CMD_S_MAQ_NOTIFY
{
    /// <summary>
    /// Holds only the entry count, like the rank and mail list replies; the CMD_MAQ_MSG entries are
    /// not fields of this struct.
    /// </summary>
    public int iCount;
};

//WEB服邮件变化
public struct CMD_S_WEB_MAIL_CHANGE
{
    public int iMailID;
    public int iChangeFlag;
};

//WEB服充值
public struct CMD_WEB_RECHARGE
{
    public int iUserID;
    public int iTreasureChange;
};

#region MSG_GP_Ass
//记次房间信息
public struct MSG_GP_UserAreaInfo
{
    /// <summary>
    /// Prefixed u but declared int, so these fields are signed and a negative uRemain can be
    /// stored.
    /// </summary>
    public int uAreaID;                      //区域ID
    public int uAgencyID;          	 //代理ID
    public int uRemain;         	 //剩余记次
}
#endregion MSG_GP_Ass

#region Ass_Room发送消息
/// <summary>
/// The first five fields match MSG_GR_RS_NormalTalk2 in name, type and order; this struct adds the
/// message buffer after them.
/// </summary>
public struct CMD_GR_TalkData
{
	public Int32 crColor;//颜色
	/// <summary>
	/// Int16, so it tops out at 32767; it is a separate field, not computed from szMessage, and is
	/// set apart from the text.
	/// </summary>
	public Int16 iLength;//消息长度
	public Int32 dwSendID;//发送消息用户ID
	public Int32 dwTargetID;//接收消息用户
	public Int32 nDefaultIndex;//默认发送消息索引
	[MyType(501)]
	public byte[] szMessage;//消息内容
};

/// <summary>
/// Same head as CMD_GR_TalkData without szMessage; a change to a field in one leaves the other as
/// it was, so edit both together.
/// </summary>
public struct MSG_GR_RS_NormalTalk2
{
	public Int32 crColor;//颜色
	public Int16 iLength;//消息长度
	public Int32 dwSendID;//发送消息用户ID
	public Int32 dwTargetID;//接收消息用户
	public Int32 nDefaultIndex;//默认发送消息索引
}
#endregion

//结构体相关
public struct FlashUserInfo
{
    public Int32 dwUserID;
}
/// <summary>
/// UI and logic event IDs run without gaps from 10101000 to 10101095, so a new event takes 10101096
/// or later; many UiToLogic requests have their LogicToUi reply at the next value, e.g.
/// UiToLogicEmailRefresh 10101014 and LogicToUiEmailRefresh 10101015.
/// </summary>
public enum HallUIMsgDefine : ulong
{
    //首页显示部分（用户信息，游戏房间显示）
    UiToLogicHallRefresh            = 10101000,
    LogicToUiHallRefresh            = 10101001,
    //大厅邮箱
    UiToLogicHallFunGetUiEmail      = 10101002,
    LogicToUiHallFunEmailRedDotRefresh = 10101003,
    //排行榜
    UiToLogicHallFunGetUiRank       = 10101004,
    //银行
    UiToLogicHallFunGetUiBank       = 10101005,
    //分享
    UiToLogicHallFunGetUiShare      = 10101006,
    //签到
    UiToLogicHallFunGetUiQianDao    = 10101007,
    //个人信息
    UiToLogicHallFunGetUiSet        = 10101008,
    //充值
    UiToLogicHallFunGetUiRecharge   = 10101009,
    //进入房间
    UiToLogicHallFunGetUiRoom       = 10101010,
    //进入桌子
    UiToLogicHallFunGetUiDesk       = 10101011,
    //游戏内容部分
    UiToLogicHallGameRefresh        = 10101012,
    LogicToUiHallGameRefresh        = 10101013,
    //邮箱部分
    UiToLogicEmailRefresh           = 10101014,
    LogicToUiEmailRefresh           = 10101015,
    UiToLogicEmailDelete            = 10101016,
    LogicToUiEmailDelete            = 10101017,
    UiToLogicEmailRead              = 10101018,
    LogicToUiEmailRead              = 10101019,
    //领取初心礼包部分
    UiToLogicTipRefresh             = 10101020,
    LogicToUiTipRefresh             = 10101021,
    //排行榜部分
    UiToLogicRankRefresh            = 10101022,
    LogicToUiRankRefresh            = 10101023,
    //激活账户部分
    UiToLogicAccountConfirm         = 10101024,
    LogicToUiAccountConfirm         = 10101025,
    //验证码部分
    UiToLogicAccountCode            = 10101026,
    LogicToUiAccountCode            = 10101027,
    //用户信息刷新部分
    UiToLogicUserInfoRefresh        = 10101028,
    LogicToUiUserInfoRefresh        = 10101029,
    //用户信息修改
    UiToLogicUserInfoModify         = 10101030,
    LogicToUiUserInfoModify         = 10101031,
    //分享部分
    UiToLogicShareWinXin            = 10101032,
    UiToLogicSharePenYouQuan        = 10101033,
    //充值部分
    UiToLogicRechargeRefresh        = 10101034,
    LogicToUiRechargeRefresh        = 10101035,
    //充值方式
    UiToLogicRechargePayWay         = 10101036,
    LogicToUiRechargePayWay         = 10101037,
    //充值
    UiToLogicRechargeGet            = 10101038,
    LogicToUiRechargeGet            = 10101039,
    LogicToUiWaitingRefresh         = 10101040,
    //进入房间
    UiToLogicRoomRefresh            = 10101041,
    LogicToUiRoomRefresh            = 10101042,
    UiToLogicRoomEnter              = 10101043,
    LogicToUiRoomEnter              = 10101044,
    //进入桌子
    UiToLogicDeskRefresh            = 10101045,
    LogicToUiDeskRefresh            = 10101046,
    UiToLogicQuickEnter             = 10101047,
    UiToLogicDeskEnter              = 10101048,
    LogicToUiDeskEnter              = 10101049,
    LogicToUiDeskUpdate             = 10101050,
    UiDeskBack                      = 10101051,
    //修改密码部分
    UiToLogicPwdModifyRefresh       = 10101052,
    LogicToUiPwdModifyRefresh       = 10101053,
    UiToLogicPwdModifyConfirm       = 10101054,
    LogicToUiPwdModifyConfirm       = 10101055,
    //银行部分
    UiToLogicBankRefresh            = 10101056,
    LogicToUiBankRefresh            = 10101057,
    UiToLogicBankInConfirm          = 10101058,
    LogicToUiBankInConfirm          = 10101059,
    UiToLogicBankOutConfirm         = 10101060,
    LogicToUiBankOutConfirm         = 10101061,
    UiToLogicBankGiftConfirm        = 10101062,
    LogicToUiBankGiftConfirm        = 10101063,
    //走马灯跑马灯滚动
    LogicToUiZouMaDengRefresh       = 10101064,
    LogicToUiZouMaDengGameRefresh   = 10101065,
    # region 传音筒
    LogicToUiRadioRefresh           = 10101066,
    LogicToUiChatInfoRefresh        = 10101067,
    UiToLogicRadioRefresh           = 10101068,
    UiToLogicRadioSend              = 10101069,
    UiToLogicRadioBuy               = 10101070,
    #endregion
    # region 大厅红点
    LogicToUiRedDotRefresh          = 10101071,
    #endregion
    //竞赛
    UiToLogicWinRefresh             = 10101072,
    LogicToUiWinRefresh             = 10101073,
    //转盘
    UiToLogicZhuanPanRefresh        = 10101074,
    LogicToUiZhuanPanRefresh        = 10101075,
    UiToLogicZhuanPanGet            = 10101076,
    LogicToUiZhuanPanGet            = 10101077,
    //兑换码
    UiToLogicCodeGet                = 10101078,
    LogicToUiCodeGet                = 10101079,
    //vip
    UiToLogicVIPRefresh             = 10101080,
    /// <summary>
    /// Spelled LogicToUI, unlike the LogicToUi of its neighbours; Enum.Parse is case-sensitive by
    /// default, so a lookup by name must use this exact case.
    /// </summary>
    LogicToUIVIPRefresh             = 10101081,
    #region 背包
    UiToLogicBackpackRefresh        = 10101082,
    LogicToUiBackpackRefresh        = 10101083,
    UiToLogicBackpackUse            = 10101084,
    LogicToUiBackpackUse            = 10101085,
    UiToLogicBackpackGive           = 10101086,
    LogicToUiBackpackGive           = 10101087,
    #endregion 背包
    #region 商店
    UiToLogicShopRefresh            = 10101088,
    LogicToUiShopRefresh            = 10101089,
    UiToLogicShopPurchase           = 10101090,
    LogicToUiShopPurchase           = 10101091,
    UiToLogicShopGive               = 10101092,
    LogicToUiShopGive               = 10101093,
    #endregion 商店
    #region 升级
    UiToLogicVipLevelUpRefresh      = 10101094,
    LogicToUiVipLevelUpRefresh      = 10101095,
    #endregion 升级
}
/// <summary>
/// No two main IDs share a value, unlike ASS_MSG_TYPE; the 1000000 band holds marquee, rank, mail,
/// sign-in, web and check commands, and the 2000000 band room, task, frame, prop and game notify
/// commands.
/// </summary>
public enum MAIN_MSG_TYPE    
{
	MDM_CONNECT = 1,                	//网络连接
	MDM_GR_SOCKET_CLOSE = 120,      		//链接断开
    MDM_GH_MAQ_MSG = 1000003,               //跑马灯
	MDM_GH_RANK = 1000004,                  //排行榜
	MDM_GH_MAIL = 1000005,                  //邮件
	MDM_GH_SIGNIN = 1000006,                //签到
	MDM_WEB_MAIN_ID = 1000008,    		//WEB服心跳 
	MDM_GP_GAME_NET_CUT_INFO = 1000009, //断线信息列表
	MDM_GP_CHECK = 1000010,                 //自动检测包
	MDM_GR_ROOM_INFO = 2000103,         //房间信息
	MDM_GR_TASKDAY = 2000118,              //任务相关命令，该命令字为用户任务相关命令字，主要用于【房间89-102】
	MDM_GM_FRAME = 2000150,             //框架流程
    MDM_GR_PROP = 2000160,                  //道具命令
	MDM_GM_GAME_NOTIFY = 2000180,    	//通知命令组
}
/// <summary>
/// Login results without display text; ERR_FG_LOGON_Z_RESULTS repeats 0 to 23 and 100 to 102 with
/// Description text, while 30 to 34 and 801 to 805 exist only here.
/// </summary>
public enum ERROR_CODE
{
    //成功信息
    ERR_GH_ERROR_UNKNOW                 = 0,        //未知错误
    /// <summary>
    /// Success is 1 and 0 is the unknown error, so a zero-initialised code field reads as
    /// ERR_GH_ERROR_UNKNOW.
    /// </summary>
    ERR_GH_LOGON_SUCCESS                = 1,        //登陆成功
    ERR_GH_USER_NO_FIND                 = 2,        //登陆名字错误

    //用户错误信息
    ERR_GH_USER_PASS_ERROR              = 3,        //用户密码错误
    ERR_GH_USER_VALIDATA                = 4,        // 帐号禁用
    ERR_GH_USER_IP_LIMITED              = 5,        //登陆 IP 禁止
    ERR_GH_USER_EXIST                   = 6,        //用户已经存在
    ERR_GH_PASS_LIMITED                 = 7,        //密码禁止效验
    ERR_GH_IP_NO_ORDER                  = 8,        //不是指定地址 
    ERR_GH_LIST_PART                    = 9,        //部分游戏列表
    ERR_GH_LIST_FINISH                  = 10,        //全部游戏列表
    ERR_GH_USER_LOGON                   = 11,        //此帐号已经登录
    ERR_GH_USERNICK_EXIST               = 12,        //此昵称已经存在
    ERR_GH_USER_BAD                     = 13,        //未法字符
    ERR_GH_IP_FULL                      = 14,        //IP已满
    ERR_GH_LOCK_SUCCESS                 = 15,        //锁定机器成功
    ERR_GH_ACCOUNT_HAS_LOCK             = 16,        //机器已经处于锁定状态
    ERR_GH_UNLOCK_SUCCESS               = 17,        //解除锁定成功
    ERR_GH_NO_LOCK                      = 18,        //机器根本就没有锁定，所以解锁失败 
    ERR_GH_CODE_DISMATCH                = 19,        //机器码不匹配，解锁失败
    ERR_GH_ACCOUNT_LOCKED               = 20,        //本账号锁定了某台机器，登录失败
    ERR_GH_ERROR_DUOKAI                 = 21,        //本账号锁定了某台机器，登录失败
    ERR_GH_AREA_CANNOT_LOGON            = 22,        //取消登录
    ERR_GH_PWD_EMPTY                    = 23,        //登录密码为空

    ERR_GH_USER_NOT_EXIST               = 30,        //原始版本信息
    ERR_GH_USER_OVERDATE                = 31,        //过期版本信息
    ERR_GH_DATABASE_FUNC_ERROR          = 32,        //数据库错误信息
    ERR_GH_DATABASE_RETURN_ERROR        = 33,  
    ERR_GH_LIST_BEGIN                   = 34, 

    ERR_GH_USER_LOCKED_BY_PWD           = 100,       // 密码错误次数过多，账号当天被锁定
    ERR_GH_PWD_ERR_WITH_CHANCE_CNT      = 101,       // 密码错误，还有{0}次机会
    ERR_GH_TOO_MANY_USER_IN_ONE_COM     = 102,       //同一电脑登入用户数量过多

    ERR_GH_NOT_CONN_CENTER_SRV          = 801,       // 未能连接到数据服务
    ERR_GH_DB_IN_PACEKT_ERR             = 802,       // 提交数据错误
    ERR_GH_DB_EXEC_SP_FAILED            = 803,       // 存储过程操作失败
    ERR_GH_DB_DIS_HANDLE_FAILED         = 804,       // 数据服务句柄无效，可能已经断开连接
    ERR_GH_DB_NOT_FIND_CONFIG_INFO      = 805,       // 未找到配置信息
};
/// <summary>
/// The Description text on each member is read through reflection, for example
/// typeof(ERR_FG_LOGON_Z_RESULTS).GetField(name) with GetCustomAttributes, not through ToString,
/// which returns the member name.
/// </summary>
public enum ERR_FG_LOGON_Z_RESULTS	
{
	//成功信息
	[System.ComponentModel.Description("未知错误")]
	ERR_GP_ERROR_UNKNOW  = 0,                 //未知错误
	[System.ComponentModel.Description("登陆成功")]
	ERR_GP_LOGON_SUCCESS = 1,                 //登陆成功
	[System.ComponentModel.Description("登陆名字错误")]
	ERR_GP_USER_NO_FIND  = 2,                 //登陆名字错误

		//用户错误信息
	[System.ComponentModel.Description("用户密码错误")]
	ERR_GP_USER_PASS_ERROR  = 3,              //用户密码错误
	[System.ComponentModel.Description(" 帐号禁用")]
	ERR_GP_USER_VALIDATA    = 4,              // 帐号禁用
	[System.ComponentModel.Description("登陆 IP 禁止")]
	ERR_GP_USER_IP_LIMITED  = 5,              //登陆 IP 禁止
	[System.ComponentModel.Description("用户已经存在")]
	ERR_GP_USER_EXIST       = 6,              //用户已经存在
	[System.ComponentModel.Description("密码禁止效验")]
	ERR_GP_PASS_LIMITED     = 7,              //密码禁止效验
	[System.ComponentModel.Description("不是指定地址 ")]
	ERR_GP_IP_NO_ORDER      = 8,              //不是指定地址 
	[System.ComponentModel.Description("部分游戏列表")]
	ERR_GP_LIST_PART        = 9,              //部分游戏列表
	[System.ComponentModel.Description("全部游戏列表")]
	ERR_GP_LIST_FINISH      = 10,              //全部游戏列表
	[System.ComponentModel.Description("此帐号已经登录")]
	ERR_GP_USER_LOGON       = 11 ,             //此帐号已经登录
	[System.ComponentModel.Description("此昵称已经存在")]
	ERR_GP_USERNICK_EXIST   = 12,              //此昵称已经存在
	[System.ComponentModel.Description("未法字符")]
	ERR_GP_USER_BAD         = 13,              //未法字符
	[System.ComponentModel.Description("IP已满")]
	ERR_GP_IP_FULL          = 14,              //IP已满
	[System.ComponentModel.Description("锁定机器成功")]
	ERR_GP_LOCK_SUCCESS     = 15,              //锁定机器成功
	[System.ComponentModel.Description("机器已经处于锁定状态")]
	ERR_GP_ACCOUNT_HAS_LOCK = 16,              //机器已经处于锁定状态
	[System.ComponentModel.Description("解除锁定成功")]
	ERR_GP_UNLOCK_SUCCESS   = 17,              //解除锁定成功
	[System.ComponentModel.Description("机器根本就没有锁定，所以解锁失败 ")]
	ERR_GP_NO_LOCK          = 18,              //机器根本就没有锁定，所以解锁失败 
	[System.ComponentModel.Description("机器码不匹配，解锁失败")]
	ERR_GP_CODE_DISMATCH    = 19,              //机器码不匹配，解锁失败
	[System.ComponentModel.Description("本账号锁定了某台机器，登录失败")]
	ERR_GP_ACCOUNT_LOCKED   = 20,              //本账号锁定了某台机器，登录失败
	[System.ComponentModel.Description("本账号锁定了某台机器，登录失败")]
	ERR_GP_ERROR_DUOKAI     = 21,              //本账号锁定了某台机器，登录失败
	[System.ComponentModel.Description("取消登录")]
	ERR_GP_AREA_CANNOT_LOGON= 22,              //取消登录
	[System.ComponentModel.Description("登录密码为空")]
	ERR_GP_PWD_EMPTY = 23,			//登录密码为空
	/// <summary>
	/// 35 has no ERROR_CODE member, so the same number cast to ERROR_CODE prints as 35.
	/// </summary>
	[System.ComponentModel.Description("帐号已绑定，首次登录请使用帐号登录！")]
	ERR_GP_LOGIN_NEED_ACCOUNT = 35,	//帐号已绑定，首次登录请使用帐号登录	
	[System.ComponentModel.Description("密码错误次数过多，账号当天被锁定")]
	ERR_GP_USER_LOCKED_BY_PWD       = 100,     // 密码错误次数过多，账号当天被锁定
	/// <summary>
	/// {0} is a composite-format placeholder: string.Format with a remaining count of 2 gives
	/// 密码错误，还有2次机会; shown unformatted, the braces stay in the text.
	/// </summary>
	[System.ComponentModel.Description("密码错误，还有{0}次机会")]
	ERR_GP_PWD_ERR_WITH_CHANCE_CNT  = 101,     // 密码错误，还有{0}次机会
	[System.ComponentModel.Description("同一电脑登入用户数量过多")]
	ERR_GP_TOO_MANY_USER_IN_ONE_COM = 102,     //同一电脑登入用户数量过多
	/// <summary>
	/// int.MaxValue lies above every listed code, so None never equals a code in this list and can
	/// stand for a value with no match.
	/// </summary>
	[System.ComponentModel.Description("操作失败")]
	None = int.MaxValue,
};

public enum IPC_MAIN_TYPE
{
	IPC_MAIN_QUEUE            = 13,       ///＜ 队列命令处理。		
	IPC_MAIN_BANK             = 17,         ///＜ 用来更新数据  添加命令
};
