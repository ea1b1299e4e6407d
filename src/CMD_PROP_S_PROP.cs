/*
 * Holds one player item record: ids, remaining count, prices and costs, a 64-bit expiry value, two
 * flag bytes and a name kept as raw bytes. The name's length of 50 is tagged with MyTyper, and
 * only the constructor does any work.
 */
using MyTyper = MyTypeAttribute;
using _Define;
using LuaInterface;

public struct CMD_PROP_S_PROP {
	public int dwUserID;                                        //用户ID
	public int nPropID;                                         //玩家道具ID
	public int nHoldCount;                                      //剩余数量
	[MyTyper(50)]
	public byte[] szPropName;                                   //名称
	public int attribAction;                                    //道具属性操作
	public int attribValue;                                     //道具属性递增值
	
	public int iPrice;	                                        //购买价格
	public int dwCost;	                                        //使用消耗金额
	public int dwPresentGold;                                   //使用玩家得到的金币
	public int nIPC;                                            //使用道具次数
	
	public long tmInvalid;                                      //失效时间
	
	public byte byUseFlag;                                      //是否已申请道具（防止重复申请)
	public byte byPropType;                                     //道具类型 0=一次性，1=限时，2=计次
	
	public int iPropSex;                                        //对异性使用功能

    /// <summary>
    /// The int argument is not read. Calling this constructor gives szPropName its 50-byte buffer,
    /// matching the attribute, while this() zeroes every other field.
    /// </summary>
    public CMD_PROP_S_PROP(int a) : this() {
        szPropName = new byte[50];
    }
}
