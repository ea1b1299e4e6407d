namespace EnumUtils
{
    /// <summary>
    /// 道具类型
    /// </summary>
    public enum E_PROP_CATEGORY : int
    {
        PropCate_InteractAnimation	= 1, //互动类
        PropCate_Message		    = 2, //飘字类型
        PropCate_PhotoFrame		    = 3  //相框
    };

    /// <summary>
    /// 道具定义的标记位
    /// </summary>
    public enum E_PROP_SWITCH_ATTRIBUTE_FLAG : int
    {
        /// <summary>
        /// Same bits as the first five goods flags. Props define no shop-buy (0x20) or cash (0x40)
        /// bit.
        /// </summary>
        PROP_SWITCHATTR_Hot			    = 0x01,     //热销
        PROP_SWITCHATTR_New			    = 0x02,     //新品
        PROP_SWITCHATTR_Recome		    = 0x04,     //推荐
        PROP_SWITCHATTR_Transfer		= 0x08,     //赠送
        PROP_SWITCHATTR_BackpackShow	= 0x10,     //背包中展示
    };

    /// <summary>
    /// 道具型号
    /// </summary>
    public enum E_PROP_ID_DEFINE : int
    {
        PROPID_BIG_BROADCAST = 1001, //喇叭道具的编号
    };
}
