/*
 * Extends the base user record with password fields, user name, area and agency ids, and lists of
 * head and head-border ids, which start out null.
 */
using _Define;
using System.Collections.Generic;

public class SUserDetailInfo:SUserBaseInfo
{
	public byte[] szMD5PassWord;
	public string szPassWord;
	public string szUserName;
	public string TML_SN;
	public int uAreaID;
	public int uAgencyID;
	public int uRemain;
	public List<int> Heads;
	public List<uint> HeadBorders;
}
