/*
 * Holds the message ids and packet layouts of the spin game: the station packets sent on
 * reconnect, the spin request and result, and the bonus pick and result. Fixed-size array fields
 * carry a MyType count. Their sizes are the ones GameUIManager copies: 9 win flags and 90 line
 * bytes.
 */
namespace _313
{
    /// <summary>
    /// 游戏协议：服务器的消息号与数据包。旋转的请求是1010，选花（小游戏）的请求是1013。
    /// </summary>
    public class GameDefine
    {
        /// <summary>
        /// GameManager switches on 1001, 1002 and 1005 as received assistant IDs; GM_SUB_C_PLAY is
        /// used only when sending.
        /// </summary>
        public const int GM_SUB_GAMESTATION = 1001;
        public const int GM_SUB_GAMERESULT = 1002;
        public const int GM_SUB_BONUS = 1005;
        public const int GM_SUB_C_PLAY = 1010;

        /// <summary>
        /// 游戏状态：下注线数、下注额、玩家金额、剩余免费次数
        /// </summary>
        public struct CMD_GM_Station_Play
        {
            public int nBetLineCount;
            public int nPlayerBet;
            public long nPlayerMoney;
            public int nFreeCount;
        }

        /// <summary>
        /// 旋转
        /// </summary>
        public struct CMD_GM_PlayGame
        {
            public int nDeskStation;
            public int nLineCount;
            public int nPlayerBet;
        }

        /// <summary>
        /// 开奖结果：15个图标（行优先），9条线是否获胜，每条线10个字节（前5个为1的列在线上中奖）
        /// </summary>
        public struct CMD_GM_PlayRollResult
        {
            public int nDeskStation;
            public long nPlayerMoney;
            /// <summary>
            /// GameUIManager subtracts this from nPlayerMoney to get the balance it shows while the
            /// reels turn.
            /// </summary>
            public long nTotalWinScore;
            public int iFreeCount;
            [MyType(15)]
            public byte[] byGameResult;
            [MyType(9)]
            public byte[] byWinLine;
            /// <summary>
            /// Line i starts at byte i*10, so the line at index 2 covers bytes 20 to 29.
            /// </summary>
            [MyType(90)]
            public byte[] byLineData;
            /// <summary>
            /// 免费1，非2
            /// </summary>
            public byte cbFree;
        }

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
