/*
 * A lazily created shared helper for chip breakdowns, amount text and chip placement. ComparedData
 * turns an amount into a list of indices into the postNum denomination table (0 = 10, 1 = 100 and
 * so on). GetStringToZhuMa shortens amounts of ten thousand or more with a W suffix. GetChouMaPos
 * picks a random point. Instance creates the object on first access without locking, and the
 * public constructor still allows separate instances.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace _102
{
    //自定义管理类
    public class FunctionManager
    {
        private static FunctionManager inst;
        private int[] postNum = new int[] { 10, 100, 1000, 10000, 100000, 1000000, 10000000 };
        public FunctionManager() { }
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
        //一个值，找到对应表内筹码集合.1000 - > 1000 1000 1000 1000 1000 1000 1000 1000 1000  1000//1080 - > 1000 10 10 10 10 10 10 10 10 10  10 10
        public List<int> ComparedData(int targetNum)
        {
            List<int> data = new List<int>();
            // Amounts under 10 give a single index 0. Amounts over 10000000 give ten entries of
            // index 6.
            if (targetNum < this.postNum[0])
            {
                LogUtility.LogError(false, "筹码必须大于100");
                data.Add(0);
                return data;
            }
            else
            {
                if (targetNum > this.postNum[this.postNum.Length - 1])
                {
                    LogUtility.LogError(false, "筹码已经超过或等于1000w");
                    for (int i = 0; i < 10; i++)
                    {
                        data.Add(this.postNum.Length - 1);
                    }
                    return data;
                }
                for (int j = 0; j < this.postNum.Length; j++)
                {
                    // Once the remaining amount is under 100, it adds one index 0 per whole 10 and
                    // stops. Any remainder under 10 adds nothing, so 105 gives [1].
                    if (targetNum < this.postNum[1])
                    {
                        int count = targetNum / this.postNum[0];
                        for (int k = 0; k < count; k++)
                        {
                            data.Add(0);
                        }
                        break;
                    }
                    // An exact denomination is split into ten of the next lower one. For example,
                    // 1000 gives ten entries of index 1, and exactly 10000000 gives ten entries of
                    // index 5.
                    if (targetNum == this.postNum[j])
                    {
                        for (int l = 0; l < 10; l++)
                        {
                            data.Add(j - 1);
                        }
                        break;
                    }
                    // The first denomination above the amount picks index j-1. One such unit is
                    // taken off, and the remainder is either finished in whole units or fed back
                    // into the scan. For example, 350 gives [1,1,1,0,0,0,0,0] and 1080 gives
                    // [2,0,0,0,0,0,0,0,0].
                    if (this.postNum[j] > targetNum)
                    {
                        data.Add(j - 1);
                        int lastNum = targetNum - this.postNum[j - 1];
                        // When the remainder is a whole multiple of the same unit, those units are
                        // added directly. For example, 300 gives [1,1,1].
                        if (lastNum % this.postNum[j - 1] == 0)
                        {
                            int count = lastNum / this.postNum[j - 1];
                            for (int m = 0; m < count; m++)
                            {
                                data.Add(j - 1);
                            }
                            break;
                        }
                        targetNum = lastNum;
                        // Setting j to 0 lets the loop increment restart the scan at index 1 with
                        // the reduced amount.
                        j = 0;
                    }
                }
                return data;
            }
        }
        public string GetStringToZhuMa(long num)
        {
            string result;
            if (num < 10000L)
            {
                result = num.ToString();
            }
            else
            {
                // The amount is divided by 10000 and shown with at most one decimal. For example,
                // 15000 becomes "1.5W" and 12345 becomes "1.2W". Negative amounts always take the
                // first branch.
                result = (num * 1f / 10000f).ToString("0.#") + "W";
            }
            return result;
        }
        public string GetStringToZhuMa(double num)
        {
            string result;
            if (num < 10000.0)
            {
                result = num.ToString();
            }
            else
            {
                result = (num * 1.0 / 10000.0).ToString("0.#") + "W";
            }
            return result;
        }
        public Vector3 GetChouMaPos(Rect rect)
        {
            // The Rect is read as two ranges, not as a rectangle. x is drawn between rect.x and
            // rect.y, and y between rect.width and rect.height. So new Rect(-100, 100, -50, 50)
            // gives x in [-100, 100] and y in [-50, 50].
            float x = UnityEngine.Random.Range(rect.x, rect.y);
            float y = UnityEngine.Random.Range(rect.width, rect.height);
            return new Vector3(x, y, 0f);
        }
    }
}
