using System.ComponentModel;

namespace EnumUtils
{
    /// <summary>
    /// 游戏类型
    /// </summary>
    public enum TypeGame
    {
        /// <summary>
        /// 0 means no game type.
        /// </summary>
        TypeNone = 0,
        TypeCard = 1,      //牌类游戏
        TypeFish = 2,      //捕鱼类游戏
        TypeBet = 3,       //押注游戏，如飞禽走兽
        TypeHundred = 4       //百人类游戏，如百人牌九
    }

    /// <summary>
    /// 支付方式
    /// </summary>
    public enum PayWay
    {
        /// <summary>
        /// -1 stands for no method. It has no Description, so a description lookup finds no text
        /// for it.
        /// </summary>
        None    = -1,
        [Description("官方点卡")]
        CardPay = 0,//官方点卡
        [Description("支付宝App")]
        AliPay = 1,//支付宝App
        [Description("微信App")]
        WEIXIN = 2,//微信App
        [Description("15173")]
        Way15178 = 3,//15173
        [Description("骏付通")]
        WayJTPay = 4,//骏付通
        [Description("聚宝云")]
        WayFWPay = 5,//聚宝云
        [Description("旺实富")]
        WSF = 6,//旺实富
        [Description("微信H5")]
        WapWechat = 7,//payWap微信H5
        [Description("支付宝H5")]
        WapAliPay = 8,//payWap支付宝H5
        [Description("仟易付")]
        QYF = 9,//仟易付
        [Description("同乐支付")]
        TLPay = 10,
    }
}
