namespace EnumUtils
{
    /// <summary>
    /// 商品类型
    /// </summary>
    public enum E_GOODS_CATEGORY : int
    {
        GoodsCate_Prop	= 1, //道具类商品
        GoodsCate_Gb	= 2 //金豆商品
    };

    /// <summary>
    /// 商品定义的标记位
    /// </summary>
    public enum E_GOODS_SWITCH_ATTRIBUTE_FLAG : int
    {
        /// <summary>
        /// Each value is a single bit, so one item can carry several flags combined with OR and
        /// tested with AND. Example: 0x21 is hot plus shop-buy.
        /// </summary>
        GOODS_SWITCHATTR_Hot		    = 0x01,     //热销
        GOODS_SWITCHATTR_New		    = 0x02,     //新品
        GOODS_SWITCHATTR_Recome		    = 0x04,     //推荐
        GOODS_SWITCHATTR_Transfer	    = 0x08,     //赠送
        GOODS_SWITCHATTR_BackpackShow	= 0x10,     //背包中展示
        GOODS_SWITCHATTR_ShopBuy		= 0x20,     //商城购买
        GOODS_SWITCHATTR_Real		    = 0x40      //现金购买
    };

    /// <summary>
    /// 幸运大转盘
    /// </summary>
    public enum E_LOTTERY_AWARD_TYPE : int
    {
        LOTTERY_AWARDTYPE_None		    = 0,  //！<空
        LOTTERY_AWARDTYPE_Gb			= 1,  //！<金币
        LOTTERY_AWARDTYPE_Diamond		= 2,  //！<奖券
        LOTTERY_AWARDTYPE_Prop		    = 3  //！<道具
    };  
}
