/*
 * Plain data holder for a user's profile, room and seat position, game statistics and account
 * flags, extending SUserBankInfo's money fields. Its only behaviour is the default of 255 for
 * iDeskStation.
 */
using _Define;


public class SUserBaseInfo:SUserBankInfo
{
	public int uiUserID;
	public uint uiAge;//年龄
	public byte bBoy; //性别
	public long dwBirthday;
	public int StarTag;//星座标签
	public int BornTag;//生肖标签
	public int BloodTag;//是否有血型
	public int iGameLevel;
	public uint iImageNO;
	public uint iPhotoFrame;//头像框id
	public string szLoginID;
	public string szNickName;
	public string szCountry;
	public string szProvince;
	
	public string szCity;
	public string szGameSign;
	public string szTitle;
	public int iDeskNO ;
	/// <summary>
	/// This is the same 255 that NetSocket.CloseSocket writes into
	/// CommonBase.MyUserInfo.iDeskStation.
	/// </summary>
	public int iDeskStation = 255;  //初始化等于 255
	public int iRoomID ;
	public int iUserState  ;
	public int iFascination ;
	public int iMasterPower ;
	public int iWinCount;
	public int iLostCount;
	public int iDrawCount;
	public long iPoint;
	public int iShowLevel;
	public byte byNeedCertifyCellPhone ;


	public int nMedalID;//成就ID
	
	/// <summary>
	/// Array fields start out null, so readers must check before indexing.
	/// </summary>
	public int[] arrShowID =null; //成就展示ID(客户端自己用)
	
	
	public int iActiveVal;//获得的活跃度
	public int iSunshineVal;//获得阳光值
	
	public int[] arrPerformaceInLevel;//个人表现
	public string szSignature;
	public long tmAvoidWar;//免战截止时间

	public int iCutRoomID;    //断线ID

	public byte byCeritfiyFlag;					//认证标记
	public int iUserCertifyMoney;			//被提现暂扣金额

	public byte byIsYouke;   //用户的游客身份 1为游客属性，0为正常玩家

	public int iCurUseCarLevel; //当前使用的车的等级
	public int iTotalGiveMoney;//赠送总额
	public int iUnlockGiveMoney;//每次解锁需要的赠送总额

}
