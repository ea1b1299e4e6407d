namespace _313
{
    /// <summary>
    /// 小游戏（摘花）的协议：服务器的消息号与数据包。选花的请求是1013。
    /// </summary>
    public class GameDefine
    {
        public const int GM_SUB_GAMESTATION = 1001;
        public const int GM_SUB_BONUS = 1005;

        /// <summary>
        /// 选花
        /// </summary>
        public struct CMD_GM_Client_Bonus
        {
            public int nDeskStation;
            public byte nPrizeIndex;
        }

        /// <summary>
        /// 选花结果：赢钱为0时小游戏结束
        /// </summary>
        public struct CMD_GM_Bonus
        {
            public byte nPrizeIndex;
            public long nWinMoney;
        }

        /// <summary>
        /// 断线重连时小游戏已选的花及其赢钱
        /// </summary>
        public struct CMD_GM_Station_Bonus
        {
            public byte cbBonusCount;
            [MyType(10)]
            public byte[] cbBonusIndex;
            [MyType(10)]
            public long[] iBonusWinMoney;
        }
    }
}
