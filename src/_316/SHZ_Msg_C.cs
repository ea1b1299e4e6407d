/*
 * Declares value types for a 5-by-3 reel game: a player's profile, a jackpot win, a jackpot
 * history row, a pool update, and an enum of board and counter sizes. They hold data only; nothing
 * here fills or reads them.
 */
namespace _316
{
    public struct PlayerInfo
    {
        public int UserId;   		//用户ID
        public uint UserImageNO;     //形象编号
        public uint iPhotoFrame;     //用户头像框
        public string UserName;    //用户名称
        public long UserMoney;    //用户金币
        public string szGameSign;  // 玩家签名
    }

    //jackpot

    public struct PoolWinMoney
    {
        public byte cbPoolIndex;	//奖池序号
        public int iUserId;					//用户ID
        public long iMoney;					//获奖金额
    }

    public struct PoolRecordItem
    {
        [MyType(50)]
        public byte[] sTime;						//时间
        [MyType(80)]
        public byte[] sNiChen;					//用户昵称
        public long iMoney;							//获奖金额
    }



    public struct PoolUpdate
    {
        [MyType(2)]
        public long[] PoolData;				//奖池数据
    }


    public enum SHZ_CommonVar
    {
        ANI_COL = 5,
        ANI_ROW = 3,								//动画格子行列数	
        LINE_COUNT = 9,							//线的数量
        /// <summary>
        /// 15 equals ANI_COL times ANI_ROW (5 × 3), so changing either dimension means changing
        /// this count as well.
        /// </summary>
        POSITION_COUNT = 15,				//格子的数量
        ITEM_COUNT = 9,              //图标的种类的个数
        BONUS_COUNT = 24,						//转动次数的种类
        GAMBLE_HISTORY_COUNT = 30,	//记录的最大纪录数量
    }

}
