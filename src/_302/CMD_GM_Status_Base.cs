/*
 * Defines the message and record structs for game _302. Each array field has a MyType(n) attribute
 * whose n matches the length its constructor allocates. Each struct with arrays has a constructor
 * that takes one int, ignores it and allocates every array. A default struct leaves those arrays
 * null. Several of these constructors are private.
 */
using Common;

namespace _302
{
    /// <summary>
    /// 记录结构体
    /// </summary>
    public struct RecordIterm
    {
        /// <summary>
        /// The int arguments of the constructor and Init are cast to byte. In the default unchecked
        /// context, values outside 0 to 255 wrap; for example, 256 is stored as 0.
        /// </summary>
        public byte animaltype;//等于动物下标
        public byte colortype;//等于颜色下标
        public byte bettype;//等于中奖类型
        public byte special;//等于赛车、 定时炸弹等中奖类型

        public RecordIterm(int animaltype, int colortype, int nZXHtype, int nSpecial)
        {
            this.animaltype = (byte)animaltype;
            this.colortype = (byte)colortype;
            this.bettype = (byte)nZXHtype;
            this.special = (byte)nSpecial;
        }

        /// <summary>
        /// Same assignments as the constructor, so an existing record can be refilled in place.
        /// </summary>
        public void Init(int animaltype, int colortype, int nZXHtype, int nSpecial)
        {
            this.animaltype = (byte)animaltype;
            this.colortype = (byte)colortype;
            this.bettype = (byte)nZXHtype;
            this.special = (byte)nSpecial;
        }
    }

    public struct CMD_GM_Station_Base
    {
        public byte bStation;             //游戏状态

        public byte iVersion;//am startframe
        public byte iVersion2;

        public int iBeginTime;
        public int iLeaveTime;
        [MyType(15)]
        public byte[] byBase;
        [MyType(24)]
        public byte[] byColor;
        [MyType(24)]
        public byte[] byAnimal;
        [MyType(6)]
        public int[] Chips;//投注筹码
        public byte byRecordCount;
        [MyType(20)]
        public RecordIterm[] stRecord;

        /// <summary>
        /// this() first zeroes every field. The loop then stores default records, which equal the
        /// zeroed values already there.
        /// </summary>
        private CMD_GM_Station_Base(int a) : this()
        {
            byBase = new byte[15];
            Chips = new int[6];
            byColor = new byte[24];
            byAnimal = new byte[24];
            byRecordCount = 0;

            stRecord = new RecordIterm[20];
            for (int i = 0; i < stRecord.Length; ++i)
            {
                stRecord[i] = new RecordIterm();
            }
        }

    }
    public struct CMD_GM_State_Note
    {
        public byte bStation;
        public int nLeave;
        [MyType(15)]
        public byte[] Base;
		[MyType(6)]
		public int[] Chips;
        [MyType(24)]
        public byte[] byColor;
        [MyType(24)]
        public byte[] byAnimal;

        /// <summary>
        /// Allocates the same array lengths as CMD_GM_Station_Base; the one difference is that Base
        /// lacks the by prefix.
        /// </summary>
        private CMD_GM_State_Note(int a) : this()
        {
            Base = new byte[15];
            Chips = new int[6];
            byColor = new byte[24];
            byAnimal = new byte[24];
        }

    }
    /// <summary>
    /// 下注结构体
    /// </summary>
    public struct CMD_GM_PlayerContinuePreNote // 继续上把下注
    {
        public int nDeskStation;    // 玩家座位号，其他玩家下注的时候有用

        [MyType(15)]
        public long[] MyBet;//最多能压的位置数

        /// <summary>
        /// One slot for each of the 15 bet positions, the same count as the other MyBet and
        /// TotalBet arrays.
        /// </summary>
        public CMD_GM_PlayerContinuePreNote(int a) : this()
        {
            MyBet = new long[15];
        }
    }

    //玩家下注后返回的信息  通知
    public struct CMD_GM_PlayerNoteResult
    {
        public int nResult;     // 真 0, 假 1
        public int nType;       // 续压 0,  下注 1
        public int nDeskStation; // 玩家座位号，其他玩家下注的时候有用
        public long nUserChangMoney;    // 用户变化的金币数目，整数为增加, 退回筹码是正数
        public int nUserID;     // 用户ID，用于其他玩家下注的时候显示
        [MyType(15)]
        public long[] MyBet;
        [MyType(15)]
        public long[] TotalBet;//最多能压的位置数

        public CMD_GM_PlayerNoteResult(int a) : this()
        {
            MyBet = new long[15];
            TotalBet = new long[15];
        }
    }
    public struct CMD_GM_Station_Statistics
    {
        [MyType(12)]
        public int[] m_PrizesCount;		//	记录中奖类型(下标0 - 增加现象、下标1-8 赔率1-8倍、下标9-和、下标10-前一局出现赛车、下标11-直线)
        public int m_CurGameCount;		//	0-3 标识当前是第几局 最多4局

        /// <summary>
        /// Assigns both fields directly instead of chaining this(), which a struct constructor
        /// needs for the code to compile.
        /// </summary>
        public CMD_GM_Station_Statistics(int a)
        {
            m_PrizesCount = new int[12];
            m_CurGameCount = 0;
        }

    }

    // 中奖结果
    public struct SLWHResultIterm
    {
        public string stBase;       // 4连1
        public int nZHXType;//直线、和、续压、赛车等类型
                            //普通：  开抢庄组合类型
                            //赛车：  开车类型
                            //定时炸弹： 开车类型
                            //飞机： 开车类型
                            //定时炸弹： 点类型
        public int nAnimalType;//动物下标
        public int nColorType;//颜色下标
        public int nAnimalLight;
        public int nColorLight;

        /// <summary>
        /// Init takes the same six values so a result can be reused without building a new struct.
        /// </summary>
        public SLWHResultIterm(string stBase, int nZHXType, int nAnimalType, int nColorType, int nAnimalLight, int nColorLight)
        {
            this.stBase = stBase;
            this.nZHXType = nZHXType;
            this.nAnimalType = nAnimalType;
            this.nColorType = nColorType;
            this.nAnimalLight = nAnimalLight;
            this.nColorLight = nColorLight;
        }
        public void Init(string stBase, int nZHXType, int nAnimalType, int nColorType, int nAnimalLight, int nColorLight)
        {
            this.stBase = stBase;
            this.nZHXType = nZHXType;
            this.nAnimalType = nAnimalType;
            this.nColorType = nColorType;
            this.nAnimalLight = nAnimalLight;
            this.nColorLight = nColorLight;
        }
    }
    public struct ControlInfo
    {
        public int mPrize;
        public int mRrp;
        public int mCY;
        public int mDSY;
        public int mDSX;

        /// <summary>
        /// Sets mPrize and mRrp to -1. A default ControlInfo would leave them 0, so the two
        /// starting states differ.
        /// </summary>
        private ControlInfo(int a)
        {
            mPrize = -1;
            mRrp = -1;
            mCY = 0;
            mDSY = 0;
            mDSX = 0;
        }

    }
}
