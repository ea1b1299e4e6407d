using System;
using System.Runtime.InteropServices;

/***************************************/
//获取签到信息列表
//ASS_GH_SIGNIN + SUB_GH_C_SIGNIN_INFO
//签到信息请求  确定是游戏用户，进入大厅时即可调用此接口，每进入一次调用一次接口
[StructLayout(LayoutKind.Sequential)]
public struct CMD_C_SIGNIN_INFO
{
	public Int32						iUserID;									 //签到用户ID
};

//获取签到信息
//ASS_GH_SIGNIN + SUB_GH_S_SIGNIN_INFO
//签到信息列表  确定是游戏用户，进入大厅时即可调用此接口，每进入一次调用一次接口
[StructLayout(LayoutKind.Sequential)]
public struct CMD_S_SIGNIN_INFO
{
	public byte							byIsCfgQianDao;							//当前用户是否签到（后台是否配置赠送金币）
	/// <summary>
	/// Seven entries, one coin reward for each day of the sign-in cycle.
	/// </summary>
	[MyType(7)]
	public int[]						iArrCfgRecvMoney;			//每天签到后赠送的金币
	public Int32						iCurHasQianDaoDays;					 //当月到目前为止已签到的天数
	public byte							byIsQianDao;										 //当月目前是否已签到
};

//领金币
//ASS_GH_SIGNIN + SUB_GH_C_SIGNIN_GET
//领金币请求 确保玩家在界面上没有已领金币的状态处理，会导致同时领两次金币的现象
[StructLayout(LayoutKind.Sequential)]
public struct CMD_C_SIGNIN_GET
{
	/// <summary>
	/// The view must block a second claim while this request is pending, or coins can be claimed
	/// twice.
	/// </summary>
	public Int32						iUserID;									 //签到用户ID
};

/// <summary>
/// Description text is shown for each result; None stands for an unrecognized code.
/// </summary>
public enum	QianDaoResult
{
	[System.ComponentModel.Description("签到成功")]		
	SUB_ERR_SIGNIN_GET_SUCCESS = 0,//请求成功
	[System.ComponentModel.Description("没有开启签到")]
	SUB_ERR_SIGNIN_GET_FAIL_NOTOPEN = 1,//没有开启签到
	[System.ComponentModel.Description("今天已经签到")]
	SUB_ERR_SIGNIN_GET_FAIL_HASSIGNED = 2, //今天已经签到
	[System.ComponentModel.Description("操作失败")]
	None = int.MaxValue,
};

//领金币回复
//ASS_GH_SIGNIN + SUB_GH_S_SIGN_GET
[StructLayout(LayoutKind.Sequential)]
public struct CMD_S_SIGNIN_GET
{
    /// <summary>
    /// Compare against QianDaoResult; anything else is shown as a failure.
    /// </summary>
    public Int32						iCode;										  //ERR_OSS_SIGNIN_SUCCESS 成功， SUB_ERR_SIGNIN_GET_FAIL_NOTOPEN：没有开启签到，SUB_ERR_SIGNIN_GET_FAIL_HASSIGNED：今天已经签到  操作失败 ，需要客户端
    public Int32						iRecvMoney;									 //签到得的金币经验
    public Int32						iCurHasQianDaoDays;					 //当月到目前为止已签到的天数
};
/***************************************/
