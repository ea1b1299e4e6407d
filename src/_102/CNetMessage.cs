/*
 牛牛网络消息定义.cs
 */
using System.Runtime.InteropServices;

namespace _102
{
    /// <summary>
    /// Sequential layout keeps fields in declaration order, so the order and types of the fields,
    /// including the arrays, define the struct's shape. Inserting, moving or retyping a field
    /// changes it. This struct holds the table state during the grab-the-banker phase.
    /// </summary>
    [StructLayoutAttribute(LayoutKind.Sequential)]
    public struct CMD_GM_Station_RobNt
    {
        //公共部分
        public byte bStation;               // 站立环节
        public byte iVersion;               //当前服务端版本
        public byte iVersion2;              //当前服务端版本
        public byte iBeginTime;             //开始游戏时间
        public byte iThinkTime;             //游戏思考时间
        public byte iNtTime;                //通知抢庄时间
        public byte iShowCardTime;          //通知摊牌时间
        /// <summary>
        /// iLeaveTime is an int placed after seven single bytes. Under default packing, marshalling
        /// may insert padding before it.
        /// </summary>
        public int iLeaveTime;              //剩余时间
        //动态部分
        [MyTypeAttribute(5)]
        public byte[] bIsDo;                  //用户游戏状态
        //抢庄
        [MyTypeAttribute(5)]
        public byte[] bIsQiangNt;
        //公共数据
        public long iLessMoney;                   //游戏最小下注额
        public int iActiveRewardVaul;                //活动当前累计奖池
        public int iKaiPaiMode;                      //开牌模式（1亮牌模式，0搓牌模式）
        public int iShowNNType;                      //是否明牌
        /// <summary>
        /// The int argument is never read; it only provides a constructor that allocates the
        /// arrays. Chaining to this() zeroes every field first, and then both arrays are created
        /// with 5 slots to match their MyTypeAttribute sizes. Using new CMD_GM_Station_RobNt() or
        /// default leaves both arrays null.
        /// </summary>
        public CMD_GM_Station_RobNt(int a) : this()
        {
            bIsDo = new byte[5];
            bIsQiangNt = new byte[5];
        }
    } ;
    //下注状态
    [StructLayoutAttribute(LayoutKind.Sequential)]
    public struct CMD_GM_Station_Note
    {
        //公共数据
        public byte bStation;                //站立环节
        public byte iVersion;                //当前服务端版本
        public byte iVersion2;               //当前服务端版本
        public byte iBeginTime;              //开始游戏时间
        public byte iThinkTime;              //游戏思考时间
        public byte iNtTime;                 //通知抢庄时间
        public byte iShowCardTime;           //通知摊牌时间
        public int iLeaveTime;               //剩余时间
        //动态部分
        [MyTypeAttribute(5)]
        public int[] iXiaZhuNum;             //下注筹码
        public int iNtStation;               //庄家ID
        //公共数据
        [MyTypeAttribute(4)]
        public long[] iDongTaiBeiLv;         //动态倍率
        public int iActiveRewardVaul;        //活动当前累计奖池
        public byte iKaiPaiMode;            //开牌模式（1亮牌模式，0搓牌模式）
        public int iShowNNType;              //是否明牌
        /// <summary>
        /// Same pattern as the other station structs: this() zeroes all fields, then iXiaZhuNum
        /// gets 5 slots and iDongTaiBeiLv gets 4.
        /// </summary>
        public CMD_GM_Station_Note(int a) : this()
        {
            iXiaZhuNum = new int[5];
            iDongTaiBeiLv = new long[4];
        }
    };

    //摊牌状态
    [StructLayoutAttribute(LayoutKind.Sequential)]
    public struct CMD_GM_Station_SendCard
    {
        //通用
        public byte bStation;        //站立环节
        public byte iVersion;        //当前服务端版本
        public byte iVersion2;       //当前服务端版本
        public byte iBeginTime;      //开始游戏时间
        public byte iThinkTime;      //游戏思考时间
        public byte iNtTime;         //通知抢庄时间
        public byte iShowCardTime;   //通知摊牌时间
        [MyTypeAttribute(5)]
        public byte[] iUserCardList;         //用户自己的扑克
        /// <summary>
        /// The constructor always gives iUserCardList five slots. The number of cards travels
        /// separately in this field.
        /// </summary>
        public byte iUserCardCount;	//用户的扑克数量
        public int  iLeaveTime;      //剩余时间
        [MyTypeAttribute(5)]
        public int[]  iXiaZhuNum;            //桌面下注结果
        public int  iNtStation;              //庄家ID
        //公共数据
        public int	iActiveRewardVaul;	//活动当前累计奖池
        public int iKaiPaiMode;			//开牌模式
        public int iShowNNType;			//是否明牌
        /// <summary>
        /// this() zeroes the scalar fields, then both 5-slot arrays are allocated. Without this
        /// constructor they stay null.
        /// </summary>
        public CMD_GM_Station_SendCard(int a) : this()
        {
            iUserCardList = new byte[5];
            iXiaZhuNum = new int[5];
        }
    } ;

    //抢庄广播
    [StructLayoutAttribute(LayoutKind.Sequential)]
    public struct CMD_GM_NtResult
    {
        //动态数据
        [MyTypeAttribute(5)]
        public byte[] bIsQiangZhuang;
        //结果数据
        public int iNtStation; //庄家人选 
        public int iStartStation;//游戏玩家人选
        public int iFlag;      //2回放模式, 其他模式
        /// <summary>
        /// Only bIsQiangZhuang needs allocating here; the three ints are already zeroed by this().
        /// </summary>
        public CMD_GM_NtResult(int a) : this()
        {
            bIsQiangZhuang = new byte[5];
        }
    };



    /// <summary>
    /// 发牌信息
    /// </summary>
    [StructLayoutAttribute(LayoutKind.Sequential)]
    public struct CMD_GM_SendCard
    {
        /// <summary>
        /// 首位开始发牌人 
        /// </summary>
        public int iFirstSendStaion;    
        //二维数组
        [MyTypeAttribute(20)]
        public byte[] bCard;
        /// <summary>
        /// 发牌的次数 
        /// </summary>
        public int iCardCount;
        /// <summary>
        /// bCard is one flat 20-byte buffer, sized to match MyTypeAttribute(20). iCardCount travels
        /// beside it rather than being derived from it.
        /// </summary>
        public CMD_GM_SendCard(int a) : this()
        {
            bCard = new byte[20];
        }
    }
}
