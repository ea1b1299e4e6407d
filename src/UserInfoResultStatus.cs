/*
 * Three enums map the results of bank-phone binding, password change and profile update to Chinese
 * text through DescriptionAttribute. In each, 0 is success and the other codes count up from 1.
 * Each also has None at int.MaxValue with a generic failure text.
 */
using UnityEngine;
using System.ComponentModel;

/*绑定银行手机结果*/
public enum UserInfoBindAccountResultStatus
{
    [Description("绑定成功")]
    SUB_USERINFO_SET_PHONE_BANK_PD_ERR_OK = 0,
    [Description("用户不存在")]
    SUB_USERINFO_SET_PHONE_BANK_PD_ERR_NO_USER = 1,
    [Description("仓库密码已经设置")]
    SUB_USERINFO_SET_PHONE_BANK_PD_ERR_HAS_SET = 2,
    [Description("短信认证码错误")]
    SUB_USERINFO_SET_PHONE_BANK_PD_ERR_CERTCODE = 3,
    [Description("其他原因失败")]
    SUB_USERINFO_SET_PHONE_BANK_PD_ERR_OTHER = 4,
    [Description("该帐号已经绑定")]
    SUB_USERINFO_SET_PHONE_BANK_PD_ERR_ACCHASBIND = 5,
    [Description("该手机已经绑定其他帐号，请换一个手机绑定")]
    SUB_USERINFO_SET_PHONE_BANK_PD_ERR_PHONEHASBIND = 6,
    /// <summary>
    /// int.MaxValue is 2147483647, far above the small codes, so appending more results keeps them
    /// clear of None.
    /// </summary>
    [Description("操作失败")]
    None = int.MaxValue,
}

/*修改密码结果*/
public enum UserInfoModifyPassWdResultStatus
{
    [Description("修改成功")]
    SUB_USERINFO_MODIFY_PASSWD_ERR_OK = 0,
    [Description("用户不存在")]
    SUB_USERINFO_MODIFY_PASSWD_ERR_NOTUSER = 1,
    [Description("密码错误")]
    SUB_USERINFO_MODIFY_PASSWD_ERR_PASSWDERR = 2,
    [Description("操作失败")]
    None = int.MaxValue,
}
/*个人资料设置结果*/
public enum UserInfoSetDetailResultStatus
{
    [Description("设置成功")]
    SUB_USERINFO_SELF_UPDATE_ERR_OK = 0,
    [Description("设置失败:用户不存在")]
    SUB_USERINFO_SELF_UPDATE_ERR_NOUSER = 1,
    [Description("设置失败:参数错误")]
    SUB_USERINFO_SELF_UPDATE_ERR_PARAMERR = 2,
    [Description("设置失败:其他原因")]
    SUB_USERINFO_SELF_UPDATE_ERR_OTHER = 3,
    [Description("操作失败")]
    None = int.MaxValue,
}
