/*
 * Turns chip amounts into lists of denomination levels, formats large numbers with ten-thousand
 * and hundred-million suffixes, and picks random chip positions. All callers share one instance
 * through Instance. ComparedData reads the fixed denomination table in postNum, and the other
 * methods are stateless.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Remoting;
using System.Security.Cryptography;
using UnityEngine;
using Random = UnityEngine.Random;

namespace _105
{
    public class FunctionManager
    {
        private static FunctionManager inst;
        /// <summary>
        /// Chip denominations from 10 to 10^7, each ten times the last; an index into this array is
        /// the "level" that ComparedData returns.
        /// </summary>
        int[] postNum = new int[] { 10, 100, 1000, 10000, 100000, 1000000,10000000 };

        public FunctionManager()
        {


        }



        /// <summary>
        /// Created on first access and reused afterwards; the constructor is public, so other
        /// instances can still be made.
        /// </summary>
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
        /// 对比所获得的筹码数量 返回对应等级
        /// </summary>
        public List<int> ComparedData(int targetNum)
        {

            List<int> resultData = new List<int>();

            // Below 10 the result is a single level-0 entry. Above 10^7 the result is ten level-6
            // entries.
            if (targetNum < postNum[0])
            {
                LogUtility.LogError(false, "筹码必须大于100");
                resultData.Add(0);
                return resultData;
            }

            if (targetNum > postNum[postNum.Length - 1])
            {
                LogUtility.LogError(false, "筹码已经超过或等于1000w");
                for (int i = 0; i < 10; i++)
                {
                    resultData.Add(postNum.Length - 1);
                }

                return resultData;

            }

            // Splits the amount greedily into equal-denomination chips. Example 250: at i=2, 1000
            // > 250 adds level 1 and leaves 150, which is not a multiple of 100. The method
            // restarts with 150, adds another level 1 and leaves 50. Then 50 < 100 adds five level
            // 0 entries, giving [1,1,0,0,0,0,0].
            for (int i = 0; i < postNum.Length; i++)
            {
                if (targetNum < postNum[1])
                {
                    // Integer division drops any remainder below 10, so 35 yields three level-0
                    // entries.
                    int num = targetNum / postNum[0];

                    for (int j = 0; j < num; j++)
                    {
                        resultData.Add(0);
                    }

                    break;

                }

                // An exact denomination such as 1000 is shown as ten chips of the level below: ten
                // level-1 entries.
                if (targetNum == postNum[i])
                {
                    for (int j = 0; j < 10; j++)
                    {
                        resultData.Add(i - 1);
                    }
                    break;
                }


                if (postNum[i] > targetNum)
                {
                    resultData.Add(i - 1);
                    int num = targetNum - postNum[i - 1];
                    if (num % postNum[i - 1] == 0)
                    {
                        int lastInt = num / postNum[i - 1];
                        for (int j = 0; j < lastInt; j++)
                        {
                            resultData.Add(i - 1);
                        }

                        break;

                    }
                    else
                    {
                        targetNum = num;
                        // Setting i to 0 makes the loop's increment resume the scan at i=1 with
                        // the reduced amount.
                        i = 0;
                    }
                }

            }

            return resultData;
        }

        /// <summary>
        /// Below 10000 the number prints as is. Below 10^8 it is divided by 10000 with suffix "w",
        /// so 25000 gives "2.5w". Otherwise it is divided by 10^8 with suffix "y". The int is
        /// converted to float before division.
        /// </summary>
        public string GetStringToScore(int num)
        {
            string str = string.Empty;
            if (num < 10000)
            {
                str = num.ToString();
            }
            else if (num < Mathf.Pow(10, 8))
            {
                str = string.Empty + num * 1f / 10000 + "w";
            }
            else
            {
                str = string.Empty + num * 1f / Mathf.Pow(10, 8) + "y";
            }

            return str;
        }

        /// <summary>
        /// Same thresholds as the int overload, but the division stays in double.
        /// </summary>
        public string GetStringToScore(double num)
        {
            string str = string.Empty;
            if (num < 10000)
            {
                str = num.ToString();
            }
            else if (num < Mathf.Pow(10, 8))
            {
                str = string.Empty + num * 1 / 10000 + "w";
            }
            else
            {
                str = string.Empty + num * 1 / Mathf.Pow(10, 8) + "y";
            }

            return str;
        }


        /// <summary>
        /// Same thresholds as GetStringToScore, with the suffixes 万 (10^4) and 亿 (10^8).
        /// </summary>
        public string GetStringToZhuMa(int num)
        {
            string str = string.Empty;
            if (num < 10000)
            {
                str = num.ToString();
            }
            else if (num < Mathf.Pow(10, 8))
            {
                str = string.Empty + num * 1f / 10000 + "万";
            }
            else
            {
                str = string.Empty + num * 1f / Mathf.Pow(10, 8) + "亿";
            }

            return str;
        }


        public string GetStringToZhuMa(double num)
        {
            string str = string.Empty;
            if (num < 10000)
            {
                str = num.ToString();
            }
            else if (num < Mathf.Pow(10, 8))
            {
                str = string.Empty + num * 1 / 10000 + "万";
            }
            else
            {
                str = string.Empty + num * 1 / Mathf.Pow(10, 8) + "亿";
            }

            return str;
        }




        /// <summary>
        /// The rect's x and y are used as the min/max for the X coordinate, and its width and
        /// height as the min/max for Y. Both values are scaled by 5, and z is always 0.
        /// </summary>
        public Vector3 GetChouMaPos(Rect rect)
        {
            float a = Random.Range(rect.x, rect.y) * 5;
            float b = Random.Range(rect.width, rect.height) * 5;
            return new Vector3(a, b, 0);
        }



    }
}
