namespace EnumUtils
{
    /// <summary>
    /// 平台定义（android/ios/pc/web）
    /// </summary>
    public enum E_LOGIN_PLANTFORM : byte
    {
        /// <summary>
        /// Stored in a byte and starting at 1, so 0 names no platform.
        /// </summary>
        LPLAT_ANDROID = 0x01,	//android平台
        LPLAT_IOS = 0x02,	//ios平台
        LPLAT_PC = 0x03,	//pc平台
        LPLAT_WEB = 0x04,	//web平台
    }

    /// <summary>
    /// 帐户注册类型定义
    /// </summary>
    public enum E_REG_TYPE : int
    {
        REG_TYPE_USER		= 1,	//通过完整注册流程注册
        REG_TYPE_PHONE		= 2,	//联通手机注册
        REG_TYPE_MacQuick	= 3,	//mac账号
        REG_TYPE_QQ		    = 4,	//QQ账号
        REG_TYPE_Wechat		= 5		//微信账号
    }

    /// <summary>
    /// 帐户登录类型定义
    /// </summary>
    public enum E_LOGIN_TYPE : int
    {
        /// <summary>
        /// Numbers differ from E_REG_TYPE: QQ is 3 here but 4 there, and WeChat is 4 versus 5.
        /// Casting one enum to the other gives the wrong member.
        /// </summary>
        EN_LOGIN_TYPE_ACCOUNT = 0,  //完整账号密码登录
        EN_LOGIN_TYPE_QUICK = 1,    //快速登录	
        ELOGIN_TYPE_MOBILE = 2,     //手机登录
        ELOGIN_TYPE_QQ = 3,     //QQ登录
        ELOGIN_TYPE_Wechat = 4      //微信登录
    };
}
