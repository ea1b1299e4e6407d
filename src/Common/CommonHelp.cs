/*
 * Extension helpers that pick an enum member by position and parse a byte array into a struct
 * through DataParse.
 */
using System;

namespace Common
{
    public static class CommonHelp
    {
        /// <summary>
        /// 取枚举的第 index 个值（从 0 数起，不是枚举值本身）
        /// </summary>
        public static T GetEnumTypeByIndex<T>(this byte index) where T : struct, Enum
        {
            // GetValues lists members sorted by underlying value, not by declaration; an index
            // past the end throws IndexOutOfRangeException.
            return (T)Enum.GetValues(typeof(T)).GetValue(index);
        }

        public static T BytesToStruct<T>(this byte[] data) where T : struct
        {
            return DataParse.BytesToStruct<T>(data);
        }
    }
}
