using System;
using System.Runtime.InteropServices;
using ICSharpCode;
using ICSharpCode.SharpZipLib;

//获取邮件列表
//ASS_GH_MAIL + SUB_GH_C_MAIL_LIST
[StructLayout(LayoutKind.Sequential)]
public struct CMD_C_MAIL_LIST
{
	public Int32						iUserID;									 //用户ID
	public Int32						iMailID;									 //邮件ID
};

//获取邮件列表
//ASS_GH_MAIL + SUB_GH_S_MAIL_LIST
//获取邮件列表返回
[StructLayout(LayoutKind.Sequential)]
public struct CMD_S_MAIL_LIST
{
	/// <summary>
	/// The reply always carries exactly one count, and the CMD_MailItem entries follow this header.
	/// </summary>
	public Int32							iListCount;								     //固定为1
};

public struct CMD_MailItem
{
    public int iMailID;
    public byte byStatus;
    [MyType(64)]
    public byte[] szTitle;
    /// <summary>
    /// Titles take 64 bytes and bodies 512; longer text must be cut before sending.
    /// </summary>
    [MyType(512)]
    public byte[] szContent;
    public long iCreateTime;
};

//删除邮件列表
//ASS_GH_MAIL + SUB_GH_C_MAIL_LIST_DEL
//删除邮件列表 iMailID：0为全部删除  UserID验证是否是自己 
[StructLayout(LayoutKind.Sequential)]
public struct CMD_C_DEL_MAIL
{
    public Int32						iUserID;									 //用户ID
    /// <summary>
    /// iMailID 0 means delete every mail; iUserID lets the server check the mails belong to the
    /// sender.
    /// </summary>
    public Int32						iMailID;									 //邮件ID
};

//删除邮件列表
//ASS_GH_MAIL + SUB_GH_S_DEL_MAIL
//删除邮件列表返回
[StructLayout(LayoutKind.Sequential)]
public struct CMD_S_DEL_MAIL_LIST
{
    /// <summary>
    /// Zero means every mail was removed and the hall mailbox should refresh; otherwise check iCode
    /// for this one id.
    /// </summary>
    public Int32						iMailID;									 //邮件ID，iMailID如果为0，应该已经全部删除了，并且通知get update大厅邮箱，如果不为0，应该查询数据库该邮件id，然后提示客户端，如果已存在则删除成功否则失败
    public Int32						iCode;										 //错误码
};

/***************************************/
//阅读邮件
//ASS_GH_MAIL + SUB_GH_C_READ_MAIL
//阅读邮件请求
[StructLayout(LayoutKind.Sequential)]
public struct SUB_C_READ_MAIL
{
	public Int32						iUserID;									 //用户ID
	public Int32						iMailID;									 //邮件ID
};

//阅读邮件
//ASS_GH_MAIL + SUB_GH_S_READ_MAIL
//阅读邮件请求回复
[StructLayout(LayoutKind.Sequential)]
public struct CMD_S_READ_MAIL
{
    public Int32						iMailID;									//邮件ID
    public Int32						iCode;										 //错误码
};
