namespace solrenex
{
    /// <summary>
    /// 免费游戏结算面板，与奖励结算面板相同。
    /// </summary>
    public class GameUIFreeResult : GameUIBonusResult
    {
    }
}
