using MyTyper = MyTypeAttribute;
using _Define;
using LuaInterface;

public struct MSG_LEVEL_REWARDITEM {
    /// <summary>
    /// 升级等级
    /// </summary>
    public int iLevel;
    /// <summary>
    /// 奖励类型 奖励类型 0 金币 1 道具 2 经验
    /// </summary>
    public int iRewardType;
    /// <summary>
    /// 玩家道具ID 如果是金币则为0
    /// </summary>
    public int iProID; 
    
    public int iRewardCount;                                              //奖励次数
   
	[MyTyper(16)]
	public byte[] szPropName;                                        //玩家道具名

    /// <summary>
    /// The argument is unused. It allocates the 16-byte name buffer that matches the field's
    /// MyTyper length in the packet layout.
    /// </summary>
    public MSG_LEVEL_REWARDITEM(int a) : this() {
        this.szPropName = new byte[16];
    }
}
