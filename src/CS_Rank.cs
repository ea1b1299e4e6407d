/*
 * Rank list layouts: the request names user, area, agency and client type, the reply head holds
 * only a list count, and CMD_RankItem describes one entry with ID, name and signature buffers,
 * money and image number.
 */
using System;
using System.Runtime.InteropServices;

//获取排行榜
//MDM_GH_RANK + SUB_C_LIST_RANK_MONEY / SUB_C_LIST_RANK_WINSCORE
[StructLayout(LayoutKind.Sequential)]
public struct CMD_C_RankList
{
	public Int32						iUserID;									 //用户ID
	public Int32						iAreaID;									 //用户地区
	public Int32						iAgencyID;									 //用户代理
	public Int32						iClientType;								 //客户端类型
};

//排行榜返回
[StructLayout(LayoutKind.Sequential)]
public struct CMD_S_RankList
{
	public Int32						iListCount;									 //排行数量
};

public struct CMD_RankItem
{
    public int nUserID;
    [MyType(64)]
    public byte[] szRankName;
    [MyType(128)]
    public byte[] szSignature;
    public long iRankMoney;
    public int iImageNo;
};
