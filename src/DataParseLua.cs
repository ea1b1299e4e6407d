/*
 * Converts between Lua-side structure descriptions and raw byte arrays. A description is a 1-based
 * Lua array of field tables, each with a "types" string plus "data", "names" or "length" as the
 * case needs. StructToBytes walks the fields in order and appends each one's bytes. BytesToStruct
 * reads the fields back at a moving offset into a new Lua table. GetLuaTableLength gives the byte
 * size of a description, so nested tables and record lists can advance by whole records.
 * BytesToStructList splits a buffer into consecutive fixed-size records. No padding is added
 * between fields, and byte order is whatever BitConverter uses on the running machine.
 */
using System;
using System.Text;
using System.Linq;
using System.Collections.Generic;
using System.Net.Sockets;
using LuaInterface;
using _Define;
using UnityEngine;

public class DataParseLua
{
    static Dictionary<string, int> BYTE_TYPE;
    static Dictionary<string, int> SHORT_TYPE;
    static Dictionary<string, int> INT_TYPE;

    public DataParseLua()
    {
    }

    /// <summary>
    /// 将结构封包成字节  ------>   发包时调用
    /// </summary>
    public static byte[] StructToBytes(LuaTable obj)
    {
        // Field bytes collect here in description order. TableArray records are appended straight
        // to this list rather than through value.
        List<byte> arrays = new List<byte>();
        // Lua arrays are 1-based, so field i is read at key i + 1.
        for (int i = 0; i < obj.Length; i++)
        {
            byte[] value = null;
            LuaTable table = (LuaTable)obj[i + 1];
            // A type string that matches no case leaves value null, so that field adds no bytes to
            // the output.
            switch ((string)table["types"])
            {
                case "Int32":
                    {
                        // Lua numbers arrive boxed as double, so each scalar is unboxed as double
                        // first and then narrowed, which truncates the fraction (3.7 becomes 3 as
                        // Int32).
                        double number = (double)table["data"];
                        value = BitConverter.GetBytes((Int32)number);
                        break;
                    }
                case "UInt32":
                    {
                        double number = (double)table["data"];
                        value = BitConverter.GetBytes((UInt32)number);
                        break;
                    }
                case "Byte":
                    {
                        value = new byte[1];
                        // Exactly one byte is written; for example, data 200 becomes the single
                        // byte 0xC8.
                        value[0] = (byte)((double)table["data"]);
                        break;
                    }
                case "Int16":
                    {
                        double number = (double)table["data"];
                        value = BitConverter.GetBytes((Int16)number);
                        break;
                    }
                case "UInt16":
                    {
                        double number = (double)table["data"];
                        value = BitConverter.GetBytes((UInt16)number);
                        break;
                    }
                // "long" is an alias that produces the same 8 bytes as Int64. Values beyond 2^53
                // were already rounded while held as a Lua double.
                case "long":
                case "Int64":
                    {
                        double number = (double)table["data"];
                        value = BitConverter.GetBytes((Int64)number);
                        break;
                    }
                case "UInt64":
                    {
                        double number = (double)table["data"];
                        value = BitConverter.GetBytes((UInt64)number);
                        break;
                    }
                // Produces exactly length bytes from a Lua table of numbers, writing nil entries
                // as 0. For example, a table {7, 8, 9} with length 5 gives 07 08 09 00 00.
                case "LuaByte[]":
                    {
                        LuaTable data = (LuaTable)table["data"]; 
                        int length = (int)((double)table["length"]);
                        value = new byte[length];
                        for (int i2 = 0; i2 < length; i2++)
                        {
                            if (data[i2 + 1] != null)
                            {
                                value[i2] = (byte)((double)data[i2 + 1]);
                            }
                            else
                            {
                                value[i2] = 0;
                            }
                        }
                        break;
                    }
                // Expects a real C# byte array in data and zero-pads or truncates it to length. A
                // 3-byte array with length 5 gains two trailing zeros; with length 2, only its
                // first two bytes are kept.
                case "Byte[]":
                    {
                        value = (byte[])table["data"];
                        int length = (int)((double)table["length"]);
                        if (value.Length != length)
                        {
							byte[] resized = new byte[length];
                            int count = (length < value.Length ? length : value.Length);
                            Array.Copy(value, 0, resized, 0, count);
                            value = resized;
                        }
                        break;
                    }
                // Numeric arrays emit exactly length elements of their element width, with nil
                // entries as 0. An Int32[] of length 4 therefore gives 16 bytes however many
                // values the table holds.
                case "Int32[]":
                    {
                        LuaTable data = (LuaTable)table["data"];
                        int length = (int)((double)table["length"]);
                        List<byte> bytes = new List<byte>();
                        for (int i3 = 1; i3 <= length; i3++)
                        {
                            double number = 0;
                            if (data[i3] != null)
                            {
                                number = (double)data[i3];
                            }
                            byte[] elementBytes = BitConverter.GetBytes((Int32)number);
                            bytes.AddRange(elementBytes);
                        }
                        value = bytes.ToArray();
                        break;
                    }
                case "UInt32[]":
                    {
                        LuaTable data = (LuaTable)table["data"];
                        List<byte> bytes = new List<byte>();
                        int length = (int)((double)table["length"]);
                        for (int j = 1; j <= length; j++)
                        {
                            double number = 0;
                            if (data[j] != null)
                            {
                                number = (double)data[j];
                            }
                            byte[] elementBytes = BitConverter.GetBytes((UInt32)number);
                            bytes.AddRange(elementBytes);
                        }
                        value = bytes.ToArray();
                        break;
                    }
                // Same pattern with 8 bytes per element, so length 3 gives 24 bytes.
                case "Int64[]":
                    {
                        LuaTable data = (LuaTable)table["data"];
                        List<byte> bytes = new List<byte>();
                        int length = (int)((double)table["length"]);
                        for (int k = 1; k <= length; k++)
                        {
                            double number = 0;
                            if (data[k] != null)
                            {
                                number = (double)data[k];
                            }
                            byte[] elementBytes = BitConverter.GetBytes((Int64)number);
                            bytes.AddRange(elementBytes);
                        }
                        value = bytes.ToArray();
                        break;
                    }
                case "UInt64[]":
                    {
                        LuaTable data = (LuaTable)table["data"];
                        List<byte> bytes = new List<byte>();
                        int length = (int)((double)table["length"]);
                        for (int l = 1; l <= length; l++)
                        {
                            double number = 0;
                            if (data[l] != null)
                            {
                                number = (double)data[l];
                            }
                            byte[] elementBytes = BitConverter.GetBytes((UInt64)number);
                            bytes.AddRange(elementBytes);
                        }
                        value = bytes.ToArray();
                        break;
                    }
                // Same pattern with 2 bytes per element.
                case "Int16[]":
                    {
                        LuaTable data = (LuaTable)table["data"];
                        List<byte> bytes = new List<byte>();
                        int length = (int)((double)table["length"]);
                        for (int m = 1; m <= length; m++)
                        {
                            double number = 0;
                            if (data[m] != null)
                            {
                                number = (double)data[m];
                            }
                            byte[] elementBytes = BitConverter.GetBytes((Int16)number);
                            bytes.AddRange(elementBytes);
                        }
                        value = bytes.ToArray();
                        break;
                    }
                case "UInt16[]":
                    {
                        LuaTable data = (LuaTable)table["data"];
                        List<byte> bytes = new List<byte>();
                        int length = (int)((double)table["length"]);
                        for (int n = 1; n <= length; n++)
                        {
                            double number = 0;
                            if (data[n] != null)
                            {
                                number = (double)data[n];
                            }
                            byte[] elementBytes = BitConverter.GetBytes((UInt16)number);
                            bytes.AddRange(elementBytes);
                        }
                        value = bytes.ToArray();
                        break;
                    }
               // A nested struct is encoded by recursion, using the same layout rules as the outer
               // description.
               case "Table":
                    {
                        LuaTable data = (LuaTable)table["data"];
                        value = StructToBytes(data);
                        break;
                    }
                // Writes length records back to back. A nil slot is filled with zero bytes equal
                // to the encoded size of the first non-nil record, found by the first loop. If
                // every slot is nil, that size stays 0 and the field adds nothing.
                case "TableArray":
                    {
                        LuaTable data = (LuaTable)table["data"];
                        int length = (int)((double)table["length"]);
                        int luaTableLength = 0;
                        // The scan ends at the first record that encodes to a nonzero size,
                        // because luaTableLength then stops being 0.
                        for (int p = 1; p <= length && luaTableLength == 0; p++)
                        {
                            if (data[p] != null)
                            {
                                luaTableLength = StructToBytes((LuaTable)data[p]).Length;
                            }
                        }
                        // Present records are encoded again here; the encoding in the scan above
                        // is used only for its length.
                        for (int o = 1; o <= length; o++)
                        {
                            LuaTable luaTable = (LuaTable)data[o];
                            if (luaTable != null)
                            {
                                arrays.AddRange(StructToBytes(luaTable));
                            }
                            else
                            {
                                arrays.AddRange(new byte[luaTableLength]);
                            }
                        }
                        break;
                    }
            }
            // Null here means either an unrecognised type or a TableArray whose bytes were already
            // added to arrays.
            if (value != null)
            {
                arrays.AddRange(value);
            }
        }
        return arrays.ToArray();
    }

    /// <summary>
    /// 字节解析成结构  ------>   收包时调用
    /// </summary>
    /// <param name="receiveData">接收到的字节数据</param>
    /// <param name="luatype">结构体描述</param>
    /// <param name="start">开始数据位置</param>
    public static LuaTable BytesToStruct(byte[] receiveData, LuaTable luatype, int start = 0)
    {
        // Result tables are created in the Lua state held by the framework's LuaManager.
        LuaState lua = AppFacade.Instance.GetManager<LuaFramework.LuaManager>("LuaScriptMgr").GetLua;
        LuaTable obj = lua.NewTable();
        // Any exception, such as reading past the end of receiveData, is logged. The partly filled
        // table is still returned, so fields after the failure point are simply absent.
        try
        {
            // Fields are read one after another. start advances by each field's width, so the
            // layout mirrors what StructToBytes writes.
            for (int i = 0; i < luatype.Length; i++)
            {
                // names gives the Lua key for the field and types its encoding. An unrecognised
                // type stores nothing and does not move start.
                LuaTable ts = (LuaTable)luatype[i + 1];
                string item = (string)ts["names"];
                switch ((string)ts["types"])
                {
                    case "Int32":
                        {
                            // The value is stored as decoded. For example, bytes 01 00 00 00 at
                            // start read as 1 on a little-endian machine.
                            obj[item] = BitConverter.ToInt32(receiveData, start);
                            start += 4;
                            break;
                        }
                    case "UInt32":
                        {
                            obj[item] = BitConverter.ToUInt32(receiveData, start);
                            start += 4;
                            break;
                        }
                    case "Byte":
                        {
                            obj[item] = receiveData[start];
                            start++;
                            break;
                        }
                    case "Int16":
                        {
                            obj[item] = BitConverter.ToInt16(receiveData, start);
                            start += 2;
                            break;
                        }
                    case "UInt16":
                        {
                            obj[item] = BitConverter.ToUInt16(receiveData, start);
                            start += 2;
                            break;
                        }
                    case "long":
                    case "Int64":
                        {
                            // 64-bit values are stored as double, so magnitudes above 2^53 are
                            // rounded.
                            obj[item] = (double)BitConverter.ToInt64(receiveData, start);
                            start += 8;
                            break;
                        }
                    case "UInt64":
                        {
                            obj[item] = (double)BitConverter.ToUInt64(receiveData, start);
                            start += 8;
                            break;
                        }
                    // Both byte-array kinds decode to a new C# byte[] of exactly length bytes
                    // copied from start, not to a Lua table.
                    case "LuaByte[]":
                    case "Byte[]":
                        {
                            int length = (int)((double)ts["length"]);
                            byte[] value = new byte[length];
                            Array.Copy(receiveData, start, value, 0, length);
                            start = start + length;
                            obj[item] = value;
                            break;
                        }
                    // Numeric arrays become C# arrays of the element type, with length elements
                    // read consecutively.
                    case "Int32[]":
                        {
                            int length = (int)((double)ts["length"]);
                            int[] values = new int[length];
                            for (int j = 0; j < length; j++)
                            {
                                values[j] = BitConverter.ToInt32(receiveData, start);
                                start += 4;
                            }
                            obj[item] = values;
                            break;
                        }
                    case "UInt32[]":
                        {
                            int length = (int)((double)ts["length"]);
                            uint[] values = new UInt32[length];
                            for (int k = 0; k < length; k++)
                            {
                                values[k] = BitConverter.ToUInt32(receiveData, start);
                                start += 4;
                            }
                            obj[item] = values;
                            break;
                        }
                    case "Int16[]":
                        {
                            int length = (int)((double)ts["length"]);
                            short[] values = new short[length];
                            for (int l = 0; l < length; l++)
                            {
                                values[l] = BitConverter.ToInt16(receiveData, start);
                                start += 2;
                            }
                            obj[item] = values;
                            break;
                        }
                    case "UInt16[]":
                        {
                            int length = (int)((double)ts["length"]);
                            ushort[] values = new ushort[length];
                            for (int m = 0; m < length; m++)
                            {
                                values[m] = BitConverter.ToUInt16(receiveData, start);
                                start += 2;
                            }
                            obj[item] = values;
                            break;
                        }
                    // Int64[] and UInt64[] become double arrays, each element converted from its
                    // 64-bit value.
                    case "Int64[]":
                        {
                            int length = (int)((double)ts["length"]);
                            double[] values = new double[length];
                            for (int n = 0; n < length; n++)
                            {
                                values[n] = BitConverter.ToInt64(receiveData, start);
                                start += 8;
                            }
                            obj[item] = values;
                            break;
                        }
                    case "UInt64[]":
                        {
                            int length = (int)((double)ts["length"]);
                            double[] values = new double[length];
                            for (int i1 = 0; i1 < length; i1++)
                            {
                                values[i1] = BitConverter.ToUInt64(receiveData, start);
                                start += 8;
                            }
                            obj[item] = values;
                            break;
                        }
                    // Here data holds the nested description. After decoding it, start skips the
                    // size GetLuaTableLength computes, because the recursive call does not return
                    // its end offset.
                    case "Table":
                        {
                            LuaTable data = (LuaTable)ts["data"];
                            obj[item] = BytesToStruct(receiveData, data, start);
                            start += GetLuaTableLength(data);
                            break;
                        }
                    // Decodes length records into a 1-based Lua table, each assumed to take the
                    // fixed size of the description. For example, 3 records of a 6-byte layout
                    // consume 18 bytes.
                    case "TableArray":
                        {
                            LuaTable table = (LuaTable)ts["data"];
                            int length = (int)((double)ts["length"]);
                            LuaTable items = lua.NewTable();
                            int luaTableLength = GetLuaTableLength(table);
                            for (int i2 = 0; i2 < length; i2++)
                            {
                                items[i2 + 1] = BytesToStruct(receiveData, table, start);
                                start += luaTableLength;
                            }
                            obj[item] = items;
                            break;
                        }
                }
            }
        }
        catch (Exception e)
        {
            Debug.LogError(" DataParse解析包的时候错误！！  Erro:" + e.ToString());
        }
        return obj;
    }

    /// <summary>
    /// 解析一串结构
    /// </summary>
    /// <param name="receiveData">数据</param>
    /// <param name="luatype">结构名</param>
    /// <param name="isreadlen">是否需要读取长度</param>
    public static LuaTable BytesToStructList(byte[] receiveData, LuaTable luatype, bool isreadlen = false)
    {
        // Record size comes from the description alone, so each record must have a fixed layout.
        int len = GetLuaTableLength(luatype);
        LuaState lua = AppFacade.Instance.GetManager<LuaFramework.LuaManager>("LuaScriptMgr").GetLua;
        LuaTable obj = lua.NewTable();
        int num = 0;
        // With no count prefix, the record count is however many whole records fit. A 100-byte
        // buffer of 12-byte records gives 8, and the trailing 4 bytes are ignored.
        if (!isreadlen)
        {
            num = receiveData.Length / len;
        }
        else
        {
            // With a prefix, the first 4 bytes hold the record count. A buffer shorter than 4
            // bytes yields null.
            if (receiveData.Length < 4)
            {
                return null;
            }
            num = BitConverter.ToInt32(receiveData, 0);
            // The count prefix is stripped so that record 0 starts at offset 0 of the new buffer.
            byte[] newarr = new byte[receiveData.Length - 4];
            Array.Copy(receiveData, 4, newarr, 0, newarr.Length);
            receiveData = newarr;
        }

        //防止数据流出边界
        for (int i = 0; i < num; i++)
        {
            // If the count promises more records than the bytes hold, null is returned instead of
            // a partial list, and records already decoded are discarded.
            if (receiveData.Length < (i + 1) * len)
            {
                return null;
            }
            // Each record is copied into its own array so that BytesToStruct reads it from offset
            // 0.
            byte[] val = new byte[len];
            Array.Copy(receiveData, i * len, val, 0, len);
            obj[i + 1] = BytesToStruct(val, luatype);
        }
        return obj;
    }

    /// <summary>
    /// 获取一个luatable定义的长度
    /// </summary>
    public static int GetLuaTableLength(LuaTable tb)
    {
        // A null description is logged and counts as 0 bytes, so a Table field whose data is
        // missing adds nothing.
        if (tb == null)
        {
            Debug.LogError("Erro1 : LuaTable is Null!");
            return 0;
        }
        int size = 0;
        // Widths mirror the encoders: 1 for Byte, 2 for 16-bit, 4 for 32-bit, 8 for 64-bit and
        // long, and length times width for arrays. For example, Int32, Byte and an Int16[] of
        // length 3 sum to 4 + 1 + 6 = 11.
        for (int i = 0; i < tb.Length; i++)
        {
            // Nil entries are logged and skipped, adding 0.
            if (tb[i + 1] == null)
            {
                Debug.LogError("Erro2 " + tb.Length);
                continue;
            }
            LuaTable ts = (LuaTable)tb[i + 1];
            if (ts == null)
            {
                Debug.LogError("Erro3 : LuaTable is Null!");
                continue;
            }
            // Unrecognised types add nothing, matching StructToBytes, which emits no bytes for
            // them.
            switch ((string)ts["types"])
            {
                case "Int32":
                case "UInt32":
                    {
                        size = size + 4;
                        break;
                    }
                case "Byte":
                    {
                        size++;
                        break;
                    }
                case "Int16":
                case "UInt16":
                    {
                        size = size + 2;
                        break;
                    }
                case "long":
                case "Int64":
                case "UInt64":
                    {
                        size = size + 8;
                        break;
                    }
                case "LuaByte[]":
                case "Byte[]":
                    {
                        int length = (int)((double)ts["length"]);
                        size = size + length;
                        break;
                    }
                case "Int32[]":
                case "UInt32[]":
                    {
                        int length = (int)((double)ts["length"]);
                        size = size + length * 4;
                        break;
                    }
                case "Int64[]":
                case "UInt64[]":
                    {
                        int length = (int)((double)ts["length"]);
                        size = size + length * 8;
                        break;
                    }
                case "Int16[]":
                case "UInt16[]":
                    {
                        int length = (int)((double)ts["length"]);
                        size = size + length * 2;
                        break;
                    }
                case "Table":
                    {
                        LuaTable data = (LuaTable)ts["data"];
                        size += GetLuaTableLength(data);
                        break;
                    }
                // The size is the record size times length; an 11-byte record with length 4 adds
                // 44.
                case "TableArray":
                    {
                        LuaTable table = (LuaTable)ts["data"];
                        int length = (int)((double)ts["length"]);
                        size += GetLuaTableLength(table) * length;
                        break;
                    }
            }
        }
        return size;
    }

}
