/// <summary>
/// 嘻哈森林
/// </summary>
namespace _318
{
    /// <summary>
    /// 角色信息
    /// </summary>
    public struct PlayerInfo
    {
        public int UserId;   		//用户ID
        public uint UserImageNO;     //形象编号
        public uint iPhotoFrame;     //用户头像框
        public string UserName;    //用户名称
        public long UserMoney;    //用户金币
        public string szGameSign;  // 玩家签名
    }

    /// <summary>
    /// This copies the enum in namespace _316; the two are separate types, so a value changed in
    /// one is not seen by the other.
    /// </summary>
    public enum SHZ_CommonVar
    {
        ANI_COL = 5,
        ANI_ROW = 3,								//动画格子行列数	
        LINE_COUNT = 9,							//线的数量
        POSITION_COUNT = 15,				//格子的数量
        ITEM_COUNT = 9,              //图标的种类的个数
        BONUS_COUNT = 24,						//转动次数的种类
        GAMBLE_HISTORY_COUNT = 30,	//记录的最大纪录数量
    }

    /// <summary>
    /// 游戏主状态
    /// </summary>
    public enum MainGameState
    {
        ENUM_STATE_PLAY = 1,        //游戏状态
        ENUM_STATE_BONUS = 2,       //Bonus状态
    }

    /// <summary>
    /// 滚动列的序号
    /// </summary>
    public enum RollIndex
    {
        SLOT_COL_2 = 2,
        SLOT_COL_4 = 4,
    }

    /// <summary>
    /// 盘面格子的图标值：万花（问号）格子
    /// </summary>
    public enum MatrixIndex
    {
        MATRIX_INDEX_KONG = 9,
    }
}
