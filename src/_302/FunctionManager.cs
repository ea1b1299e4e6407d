/*
 * Three overloads shorten chip amounts for display. Values below 1000 print as they are, values
 * below 10,000 are divided by 1000 with "K", and values below 10,000,000 are divided by 10,000
 * with "W". Larger values return an empty string. Examples: 2500 gives "2.5K" and 35000 gives
 * "3.5W".
 */
using Common;
using UnityEngine;

namespace _302
{
    public class FunctionManager
    {
        public static string StringFormInt(int chipNum)
        {
            string stringChipNum = string.Empty;
            if (chipNum < 1000)
            {
                stringChipNum = chipNum.ToString();
            }
            else if (chipNum < 10 * 1000)
            {
                // int times 1.0f computes in float, so the result prints with a fraction only when
                // one exists; 3000 gives "3K".
                stringChipNum = chipNum * 1.0f / 1000 + "K";
            }
            else if (chipNum < 10 * 1000 * 1000)
            {
                stringChipNum = chipNum * 1.0f / (10 * 1000) + "W";
            }

            return stringChipNum;
        }
        public static string StringFormLong(long chipNum)
        {
            string stringChipNum = string.Empty;
            if (chipNum < 1000)
            {
                stringChipNum = chipNum.ToString();
            }
            else if (chipNum < 10 * 1000)
            {
                stringChipNum = chipNum * 1.0f / 1000 + "K";
            }
            else if (chipNum < (long)10 * 1000 * 1000)
            {
                stringChipNum = chipNum * 1.0f / (10 * 1000) + "W";
            }

            return stringChipNum;
        }
        public static string StringFormDouble(double chipNum)
        {
            string stringChipNum = string.Empty;
            if (chipNum < 1000)
            {
                stringChipNum = chipNum.ToString();
            }
            else if (chipNum < 10 * 1000)
            {
                // Here chipNum * 1.0f stays double, while the int and long versions compute in
                // float.
                stringChipNum = chipNum * 1.0f / 1000 + "K";
            }
            else if (chipNum < (long)10 * 1000 * 1000)
            {
                stringChipNum = chipNum * 1.0f / (10 * 1000) + "W";
            }

            return stringChipNum;
        }
    }
}
