/*
 * Breaks a chip amount into denomination indices, formats amounts with a "W" suffix for
 * ten-thousands, and picks random chip positions, all through one lazily created shared instance.
 * Two message structs for the card-opening steps are also declared here. They need their int
 * constructor to get arrays, because a default struct value leaves the arrays null.
 */
using System; using UnityEngine;
using System.Collections.Generic;

namespace _103
{
    public class FunctionManager
    {
        private static FunctionManager inst;
        /// <summary>
        /// Denominations by index; ComparedData returns indices into this array rather than values,
        /// so 2 means a 1000 chip.
        /// </summary>
        private int[] postNum = new int[] { 10, 100, 1000, 10000, 100000, 1000000, 10000000 };
        public FunctionManager()
        {

        }
        public static FunctionManager Instance
        {
            get
            {
                if (inst == null)
                {
                    inst = new FunctionManager();
                }
                return inst;
            }
        }
        /// <summary>
        /// 筹码聚合例如：1110 => 1000 100 10
        /// </summary>
        public List<int> ComparedData(int targetNum)
        {
            List<int> enumsList = new List<int>();
            // Amounts below 10 still return one index 0 instead of an empty list.
            if (targetNum < postNum[0])
            {
                LogUtility.LogError(false, "筹码必须大于100");
                enumsList.Add(0);
                return enumsList;
            }
            // Amounts above 10,000,000 give ten copies of index 6; exactly 10,000,000 passes this
            // check and later gives ten copies of index 5.
            if (targetNum > postNum[postNum.Length - 1])
            {
                LogUtility.LogError(false, "筹码已经超过或等于1000w");
                for (int i = 0; i < 10; i++)
                {
                    enumsList.Add(postNum.Length - 1);
                }
                return enumsList;
            }
            // Each pass finds the first denomination above the amount, emits the one below it, and
            // restarts on the remainder by setting i to -1, which the loop increment turns back
            // into 0. Example 1110: emits 2 (1000), leaves 110, emits 1 (100), leaves 10, emits 0,
            // giving [2,1,0].
            for (int i = 0; i < postNum.Length; i++)
            {
                // Below 100 only tens are emitted, so integer division drops any units: 15 gives
                // one index 0.
                if (targetNum < postNum[1])
                {
                    int num = targetNum / postNum[0];
                    for (int j = 0; j < num; j++)
                    {
                        enumsList.Add(0);
                    }
                    break;
                }
                else if (targetNum == postNum[i]) //正好是筹码的数
                {
                    // An amount equal to a denomination becomes ten chips of the next lower one,
                    // so 1000 gives ten index 1 entries.
                    for (int j = 0; j < 10; j++)
                    {
                        enumsList.Add(i - 1);
                    }
                    break;
                }
                else if (postNum[i] > targetNum)
                {
                    enumsList.Add(i - 1);
                    int lastNum = targetNum - postNum[i - 1];
                    // A remainder that is a whole multiple of this denomination is emitted at once
                    // and ends the scan: 3000 gives index 2 three times.
                    if (lastNum % postNum[i - 1] == 0)
                    {
                        int num = lastNum / postNum[i - 1];
                        for (int j = 0; j < num; j++)
                        {
                            enumsList.Add(i - 1);
                        }
                        break;
                    }
                    else
                    {
                        targetNum = lastNum;
                        i = -1;
                    }
                }
            }
            return enumsList;
        }
        /// <summary>
        /// 根据数值获取筹码文本
        /// </summary>
        public string GetStringToZhuMa(long num)
        {
            string numStr;
            if (num < 10000)
            {
                numStr = num.ToString();
            }
            else
            {
                // One optional decimal digit, so 12345 shows "1.2W"; negative values always take
                // the plain branch.
                numStr = (num * 1.0f / 10000f).ToString("0.#") + "W";
            }
            return numStr;
        }
        /// <summary>
        /// 根据数值获取筹码文本
        /// </summary>
        public string GetStringToZhuMa(double num)
        {
            string numStr;
            if (num < 10000)
            {
                numStr = num.ToString();
            }
            else
            {
                numStr = (num * 1.0d / 10000d).ToString("0.#") + "W";
            }
            return numStr;
        }
        /// <summary>
        /// 获取下注区一块筹码的位置
        /// </summary>
        public Vector3 GetChouMaPos(Rect rect)
        {
            // The rect's fields are read as two ranges: x to y for the horizontal position and
            // width to height for the vertical one.
            float xPos = UnityEngine.Random.Range(rect.x, rect.y);
            float yPos = UnityEngine.Random.Range(rect.width, rect.height);
            return new Vector3(xPos, yPos, 0);
        }
    }
    /// <summary>
    /// 发送动画的开始启动发牌
    /// </summary>
    public struct CMD_GM_Begin_OpenCard
    {
        /// <summary>
        /// 牌的类型
        /// </summary>
        public Int32 iCardType;
        /// <summary>
        /// 发牌数量
        /// </summary>
        [MyType(5)]
        public BYTE_5[] iCardNt; //每一个牌的排列
        [MyType(5)]
        public Int32[] iCardCount; //顺子的图片数量
        [MyType(5)]
        public Byte[] bCardHand;//手牌备用
        public Int32 iCardCountHand;//手牌数量

        /// <summary>
        /// The argument is ignored; each array is allocated at the length its MyType attribute
        /// gives.
        /// </summary>
        public CMD_GM_Begin_OpenCard(int a)
        {
            iCardType = 0;
            iCardCountHand = 0;
            iCardNt = new BYTE_5[5];
            iCardCount = new Int32[5];
            bCardHand = new byte[5];
        }
    }
    /// <summary>
    /// 开牌结果
    /// </summary>
    public struct CMD_GM_OpenCard_Result
    {
        public int uDeskStation;//每步牌操作者
        [MyType(2)]
        public Byte[] iCardPoint;//两个
        [MyType(3)]
        public Byte[] iCardNt;//三个
        [MyType(5)]
        public Byte[] bCard;//手牌
        public Int32 iCardType;//手牌类型

        /// <summary>
        /// The argument is unused; the arrays are sized 2, 3 and 5 to match their MyType
        /// attributes.
        /// </summary>
        public CMD_GM_OpenCard_Result(int a)
        {
            uDeskStation = 0;
            iCardType = 0;
            iCardPoint = new byte[2];
            iCardNt = new byte[3];
            bCard = new byte[5];
        }
    }
}
