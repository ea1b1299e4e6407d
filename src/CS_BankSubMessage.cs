/*
 * Bank message layouts: a recharge-list request with user, area and agency IDs, a reply head that
 * holds only a tier count, the three-int recharge tier item, and SBankOperate, which pairs an
 * operation type and amount with a password buffer.
 */
using System;
using System.Runtime.InteropServices;
using ICSharpCode;
using ICSharpCode.SharpZipLib;

//定义ASS_GH_BANK_RECHARGE_LIST 命令详细参数结构
//结构体大小为  12bytes
/******************************************/
public struct CMD_BANK_RECHARGE_ITEM
{
	/// <summary>
	/// Three 4-byte Int32 fields make the 12 bytes noted above.
	/// </summary>
	public Int32 iPayID;                       //服务器直接读取个项参数，填充结构体，发给客户端显
	public Int32 iZuanShiCount;				  //充值赠送钻石数量（即：为的付款金额）
	public Int32 iActualMoney;				  //实际付款金额
};
/********************************/

//获取银行积分信息 ASS_GH_BANK_RECHARGE_LIST
[StructLayout(LayoutKind.Sequential)]
public struct CMD_C_BANK_RECHARGE_LIST
{
	public Int32					iUserID;								  //用户ID	
	public Int32					iAreaID;								//用户ID地区
	public Int32					iAgencyID;							//用户代理
};

public struct CMD_S_BANK_RECHARGE_LIST_RES
{
	public Int32			iCount;											//充值档次数量
};
/***************************************/
public struct SBankOperate
{
    public int nType;
    public int nMoney;
    [MyType(32)]
    public byte[] szPass;
    public int nPassBit;
    public int nResMoney;
};
