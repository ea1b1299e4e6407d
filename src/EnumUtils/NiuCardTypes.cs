/*
 * Numbers bull card-hand types: -1 marks an error, 0 is no point, 1 to 9 match BULL_ONE to
 * BULL_NINE, 10 is BULL_BULL, and 11 to 14 name four further hands.
 */
namespace EnumUtils
{
    /// <summary>
    /// 牛牛牌型
    /// </summary>
    public enum NiuCardTypes : int
    {
        ERROR_POINT     = -1,
        NO_POINT        = 0,
        BULL_ONE        = 1,
        BULL_TWO        = 2,
        BULL_THREE      = 3,
        BULL_FOUR       = 4,
        BULL_FIVE       = 5,
        BULL_SIX        = 6,
        BULL_SEVEN      = 7,
        BULL_EIGHT      = 8,
        BULL_NINE       = 9,
        BULL_BULL       = 10,
        BULL_WUHUANIU   = 11,
        BULL_HULU       = 12,
        BULL_SIZHA      = 13,
        BULL_WUXIAONIU  = 14
    };
}
