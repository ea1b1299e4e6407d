/*
 * Bank result codes and a prop purchase request: ASS_ERR_TRANS lists transfer outcomes with
 * display text in each Description attribute, and CMD_C_BUYPROP names a user, a prop ID, a count
 * and an IPC flag field.
 */
using System;


#region ass_Bank
//返回码
public enum ASS_ERR_TRANS
{

    /// <summary>
    /// Success is 0 here, unlike the login codes where 0 is the unknown error; 2, 8 and 9 are
    /// unused, and 100 is declared after 200 and 201.
    /// </summary>
    [System.ComponentModel.Description("转账成功")]
    SUB_ERR_GIVE_SUCCESS = 0,//转账成功

    [System.ComponentModel.Description("转账失败")]
    SUB_ERR_GIVE_ERROR = 1,//转账失败

    [System.ComponentModel.Description("转帐目标不存在")]
    SUB_ERR_GIVE_NO_DEST = 3,//转帐目标不存在

    [System.ComponentModel.Description("转帐密码错误")]
    SUB_ERR_GIVE_WRONG_PWD = 4,//转帐密码错误

    [System.ComponentModel.Description("仓库账户金额不足")]
    SUB_ERR_GIVE_NOT_ENOUGH_MONEY = 5,//仓库账户金额不足

    [System.ComponentModel.Description("转账金额少于配置值")]
    SUB_ERR_GIVE_TOO_LESS = 6,//转账金额少于配置值

    [System.ComponentModel.Description("转账功能已关闭")]
    SUB_ERR_GIVE_CLOSED = 7,//转账功能已关闭

    [System.ComponentModel.Description("账户已经被锁定")]
    SUB_BANK_ERR_GIVE_ACCOUNT_IS_LOCKED = 10,//账户已被锁定

    [System.ComponentModel.Description("手机验证码错误")]
    SUB_ERR_GIVE_CERTIFY_CODE_ERR = 11,//手机验证码错误

	[System.ComponentModel.Description("转出金额超过限制")]
	SUB_ERR_OUT_LIMIT = 12,//转出金额超过限制

	[System.ComponentModel.Description("游戏不支持转帐功能")]	
	SUB_ERR_GIVE_GAME_NOSUPPORT = 200 ,		//游戏不支持转帐功能	加入extern 判断
	
	[System.ComponentModel.Description("游戏中不能转帐")]	
	SUB_ERR_GIVE_GAME_INGAME_NUABLE = 201,		//游戏中不能转帐		加入extern 判断
	
	[System.ComponentModel.Description("赠送超过当天的限额")]
	SUB_ERR_DAY_OUT_LIMIT = 100,//赠送超过当天的限额

	[System.ComponentModel.Description("操作失败")]
	None = Int32.MaxValue,
};
#endregion ass_Bank


#region ASS_GR_BANK
public struct CMD_C_BUYPROP
{
	public Int32 	dwUserID;
	public Int32 	nPropID;			//道具ID
	public Int32 	nPropBuyCount;		//购买数量
	public Int32 	nIPC;				//如果不是IPC函数调用，则更新数据库
};

#endregion
