/*
 * Converts objects to and from packed byte buffers by walking their public fields, in the order
 * GetFields returns them, and writing or reading each one with BitConverter, which uses the
 * platform's byte order. StructToBytes writes each array at its actual length. BytesToStruct and
 * GetStructLength instead take every array's element count from its MyTypeAttribute through
 * GetArrayLengthByAttribute, so a round trip lines up only when each array holds exactly that
 * count. GetStructLength sizes nested structs and fixed-size records and caches the result per
 * type, and the list helpers use it to cut a buffer into records. The remaining members are small
 * helpers: splitting and padding buffers, copying bytes, an MD5 hex digest and a number check.
 */
using UnityEngine;
using System.Reflection;
using System;
using System.Text;
using System.Collections.Generic;
using ICSharpCode.SharpZipLib.Zip;

public class DataParse
{
	public static readonly uint ENCRYPT_MAGIC = 0xFFFFFFFF;

    /// <summary>
    /// Appends each field's bytes with no padding or length prefixes, so the result is as long as
    /// the field data itself. For example, fields int, byte and short[2] give 4 + 1 + 4 = 9 bytes.
    /// A null array field throws when its length is read or copied.
    /// </summary>
    public static byte[] StructToBytes(object obj)
    {
        // The whole encoding must fit in this 2048-byte scratch buffer; a larger object makes
        // MemCpy index past its end and throw.
        byte[] destination = new byte[2048];
        int start = 0;
        Type type = obj.GetType();
        FieldInfo[] NameInfo = type.GetFields();
        foreach (FieldInfo field in NameInfo)
        {
            Type fieldType = field.FieldType;

            byte[] data;
            switch (fieldType.Name)
            {
                case "Int32":
                    data = BitConverter.GetBytes((int)type.GetField(field.Name).GetValue(obj));
                    break;
                case "UInt32":
                    data = BitConverter.GetBytes((uint)type.GetField(field.Name).GetValue(obj));
                    break;
                case "Byte":
                    data = new byte[1];
                    data[0] = (byte)type.GetField(field.Name).GetValue(obj);
                    break;
                case "Int16":
                    data = BitConverter.GetBytes((short)type.GetField(field.Name).GetValue(obj));
                    break;
                case "UInt16":
                    data = BitConverter.GetBytes((ushort)type.GetField(field.Name).GetValue(obj));
                    break;
                case "Char":
                    data = BitConverter.GetBytes((char)type.GetField(field.Name).GetValue(obj));
                    break;
                case "Int64":
                    data = BitConverter.GetBytes((long)type.GetField(field.Name).GetValue(obj));
                    break;
                case "UInt64":
                    data = BitConverter.GetBytes((ulong)type.GetField(field.Name).GetValue(obj));
                    break;
                case "Byte[]":
                    byte[] list = (byte[])type.GetField(field.Name).GetValue(obj);
                    data = list;
                    break;
                case "Int32[]":
                    int[] intlist = (int[])type.GetField(field.Name).GetValue(obj);
                    byte[] intBytes = new byte[intlist.Length * 4];
                    int intOffset = 0;
                    for (int i = 0; i < intlist.Length; ++i)
                    {
                        byte[] elementBytes = BitConverter.GetBytes(intlist[i]);
                        MemCpy(intBytes, elementBytes, intOffset);
                        intOffset += 4;
                    }
                    data = intBytes;
                    break;
                case "UInt32[]":
                    uint[] uintlist = (uint[])type.GetField(field.Name).GetValue(obj);
                    byte[] uintBytes = new byte[uintlist.Length * 4];
                    int uintOffset = 0;
                    for (int i = 0; i < uintlist.Length; ++i)
                    {
                        byte[] elementBytes = BitConverter.GetBytes(uintlist[i]);
                        MemCpy(uintBytes, elementBytes, uintOffset);
                        uintOffset += 4;
                    }
                    data = uintBytes;
                    break;
                case "Int64[]":
                    long[] longlist = (long[])type.GetField(field.Name).GetValue(obj);
                    byte[] longBytes = new byte[longlist.Length * 8];
                    int longOffset = 0;
                    for (int i = 0; i < longlist.Length; ++i)
                    {
                        byte[] elementBytes = BitConverter.GetBytes(longlist[i]);
                        MemCpy(longBytes, elementBytes, longOffset);
                        longOffset += 8;
                    }
                    data = longBytes;
                    break;
                case "UInt64[]":
                    ulong[] ulonglist = (ulong[])type.GetField(field.Name).GetValue(obj);
                    byte[] ulongBytes = new byte[ulonglist.Length * 8];
                    int ulongOffset = 0;
                    for (int i = 0; i < ulonglist.Length; ++i)
                    {
                        byte[] elementBytes = BitConverter.GetBytes(ulonglist[i]);
                        MemCpy(ulongBytes, elementBytes, ulongOffset);
                        ulongOffset += 8;
                    }
                    data = ulongBytes;
                    break;
                case "Int16[]":
                    short[] shortlist = (short[])type.GetField(field.Name).GetValue(obj);
                    byte[] shortBytes = new byte[shortlist.Length * 2];
                    int shortOffset = 0;
                    for (int i = 0; i < shortlist.Length; ++i)
                    {
                        byte[] elementBytes = BitConverter.GetBytes(shortlist[i]);
                        MemCpy(shortBytes, elementBytes, shortOffset);
                        shortOffset += 2;
                    }
                    data = shortBytes;
                    break;
                case "UInt16[]":
                    ushort[] ushortlist = (ushort[])type.GetField(field.Name).GetValue(obj);
                    byte[] ushortBytes = new byte[ushortlist.Length * 2];
                    int ushortOffset = 0;
                    for (int i = 0; i < ushortlist.Length; ++i)
                    {
                        byte[] elementBytes = BitConverter.GetBytes(ushortlist[i]);
                        MemCpy(ushortBytes, elementBytes, ushortOffset);
                        ushortOffset += 2;
                    }
                    data = ushortBytes;
                    break;
                case "Char[]":
                    char[] charlist = (char[])type.GetField(field.Name).GetValue(obj);
                    byte[] charBytes = new byte[charlist.Length * 2];
                    int charOffset = 0;
                    for (int i = 0; i < charlist.Length; ++i)
                    {
                        byte[] elementBytes = BitConverter.GetBytes(charlist[i]);
                        MemCpy(charBytes, elementBytes, charOffset);
                        charOffset += 2;
                    }
                    data = charBytes;
                    break;
                // Fields that are not listed above end up here: nested structs and classes are
                // encoded recursively, while arrays of them and other primitives such as float or
                // bool are logged and replaced by one placeholder byte.
                default:
                    if (fieldType.IsPrimitive == false)
                    {
                        if (fieldType.HasElementType)
                        {
                            Debug.LogError("打包错误！！！不能够使用结构体数组  type.Name:" + type.Name);
                            data = new byte[1];
                        }
                        else
                            data = StructToBytes(type.GetField(field.Name).GetValue(obj));
                    }
                    else
                    {
                        Debug.LogError(" 打包错误！！！！   type.Name:" + type.Name);
                        data = new byte[1];
                    }
                    break;
            }

            // start is both the write position and, after the loop, the number of bytes used,
            // which sizes the trimmed copy returned below.
            MemCpy(destination, data, start);
            start += data.Length;
        }
        byte[] final = new byte[start];
        Array.Copy(destination, final, final.Length);
        return final;
    }

    /// <summary>
    /// Reads fields in the same order and widths that StructToBytes writes them, moving start
    /// forward after each one. The result is held as an object, so for a struct type it is a boxed
    /// copy, and SetValue changes that box, which is what gets returned. Arrays and nested structs
    /// take their sizes from attributes and GetStructLength rather than from the data, so the
    /// buffer must follow that fixed layout.
    /// </summary>
    public static object BytesToStruct(byte[] receiveData, Type type)
    {
        object entity = Activator.CreateInstance(type);
        // Offset into receiveData of the next unread byte; each case below advances it by the
        // width it consumed.
        int start = 0; ;
        try
        {
            foreach (FieldInfo field in type.GetFields())
            {
                Type fieldType = field.FieldType;
                object data;
                switch (fieldType.Name)
                {
                    case "Int32":
                        data = BitConverter.ToInt32(receiveData, start);
                        start += 4;
                        type.GetField(field.Name).SetValue(entity, data);
                        break;
                    case "UInt32":
                        data = BitConverter.ToUInt32(receiveData, start);
                        start += 4;
                        type.GetField(field.Name).SetValue(entity, data);
                        break;
                    case "Byte":
                        data = receiveData[start];
                        start += 1;
                        type.GetField(field.Name).SetValue(entity, data);
                        break;
                    case "Int16":
                        data = BitConverter.ToInt16(receiveData, start);
                        start += 2;
                        type.GetField(field.Name).SetValue(entity, data);
                        break;
                    case "UInt16":
                        data = BitConverter.ToUInt16(receiveData, start);
                        start += 2;
                        type.GetField(field.Name).SetValue(entity, data);
                        break;
                    case "Char":
                        data = BitConverter.ToChar(receiveData, start);
                        start += 2;
                        type.GetField(field.Name).SetValue(entity, data);
                        break;
                    case "Int64":
                        data = BitConverter.ToInt64(receiveData, start);
                        start += 8;
                        type.GetField(field.Name).SetValue(entity, data);
                        break;
                    case "UInt64":
                        data = BitConverter.ToUInt64(receiveData, start);
                        start += 8;
                        type.GetField(field.Name).SetValue(entity, data);
                        break;                    
                    case "long":
                        data = BitConverter.ToInt64(receiveData, start);
                        start += 8;

                        type.GetField(field.Name).SetValue(entity, data);
                        break;
                    // The element count comes only from the field's MyTypeAttribute; without one
                    // it is 0 and the field is set to an empty array, consuming no bytes.
                    case "Byte[]":
                        int arrayLength = GetArrayLengthByAttribute(field);
                        byte[] arrayBytes = new byte[arrayLength];
                        for (int i = 0; i < arrayLength; ++i)
                        {
                            arrayBytes[i] = receiveData[start];
                            start += 1;
                        }
                        type.GetField(field.Name).SetValue(entity, arrayBytes);
                        break;
                    case "Int32[]":
                        int int32Arrrylength = GetArrayLengthByAttribute(field);
                        int[] int32Arrays = new int[int32Arrrylength];
                        for (int i = 0; i < int32Arrrylength; ++i)
                        {
                            int32Arrays[i] = BitConverter.ToInt32(receiveData, start);
                            start += 4;

                        }
                        type.GetField(field.Name).SetValue(entity, int32Arrays);
                        break;
                    case "UInt32[]":
                        int uInt32Arrrylength = GetArrayLengthByAttribute(field);
                        uint[] uInt32Arrays = new uint[uInt32Arrrylength];
                        for (int i = 0; i < uInt32Arrrylength; i++)
                        {
                            uInt32Arrays[i] = BitConverter.ToUInt32(receiveData, start);
                            start += 4;
                        }
                        type.GetField(field.Name).SetValue(entity, uInt32Arrays);
                        break;
                    case "Int16[]":
                        int int16length = GetArrayLengthByAttribute(field);

                        short[] int16Array = new short[int16length];
                        for (int i = 0; i < int16length; i++)
                        {
                            int16Array[i] = BitConverter.ToInt16(receiveData, start);
                            start += 2;
                        }
                        type.GetField(field.Name).SetValue(entity, int16Array);
                        break;
                    case "UInt16[]":
                        int uInt16Length = GetArrayLengthByAttribute(field);
                        ushort[] uInt16Array = new ushort[uInt16Length];
                        for (int i = 0; i < uInt16Length; i++)
                        {
                            uInt16Array[i] = BitConverter.ToUInt16(receiveData, start);
                            start += 2;
                        }
                        type.GetField(field.Name).SetValue(entity, uInt16Array);
                        break;
                    case "Char[]":
                        int charlength = GetArrayLengthByAttribute(field);
                        char[] charArrays = new char[charlength];
                        for (int i = 0; i < charlength; ++i)
                        {
                            charArrays[i] = BitConverter.ToChar(receiveData, start);
                            start += 2;
                        }
                        type.GetField(field.Name).SetValue(entity, charArrays);
                        break;
                    case "Int64[]":
                        int int64Arrrylength = GetArrayLengthByAttribute(field);
                        long[] int64Arrays = new long[int64Arrrylength];
                        for (int i = 0; i < int64Arrrylength; ++i)
                        {
                            int64Arrays[i] = BitConverter.ToInt64(receiveData, start);
                            start += 8;
                        }
                        type.GetField(field.Name).SetValue(entity, int64Arrays);
                        break;
                    case "UInt64[]":
                        int uInt64Arrrylength = GetArrayLengthByAttribute(field);
                        ulong[] uInt64Arrays = new ulong[uInt64Arrrylength];
                        for (int i = 0; i < uInt64Arrrylength; ++i)
                        {
                            uInt64Arrays[i] = BitConverter.ToUInt64(receiveData, start);
                            start += 8;
                        }
                        type.GetField(field.Name).SetValue(entity, uInt64Arrays);
                        break;
                    // Non-primitive element or field types are decoded through fixed sizes from
                    // GetStructLength, and unsupported primitives abort the whole decode with
                    // null.
                    default:
                        if (fieldType.IsPrimitive == false)
                        {
                            int fieldLength = 0;
                            if (fieldType.HasElementType)
                            {
                                int arrayLength2 = GetArrayLengthByAttribute(field);
                                // GetStructValue advances start by reference, so later fields
                                // continue right after the last array element.
                                object objectValue = GetStructValue(arrayLength2, fieldType.GetElementType(), ref start, receiveData);
                                type.GetField(field.Name).SetValue(entity, objectValue);
                            }
                            else
                            {
                                // A nested struct takes exactly its fixed length. Those bytes are
                                // copied into their own buffer so the recursive call can start
                                // reading at offset 0.
                                fieldLength = GetStructLength(fieldType);

                                byte[] bytes = new byte[fieldLength];
                                Array.Copy(receiveData, start, bytes, 0, fieldLength);
                                data = BytesToStruct(bytes, fieldType);

                                start += fieldLength;
                                type.GetField(field.Name).SetValue(entity, data);
                            }

                        }
                        else
                        {
                            Debug.LogError(" DataParse解析包的时候错误！！");
                            return null;
                        }
                        break;

                }
            }
        }
        catch (Exception ex)
        {
            // On any failure, such as a buffer too short for the next field, the error is logged
            // and the partly filled object is still returned. Fields after the failure keep their
            // default values.
            Debug.LogError(" DataParse解析包的时候错误！！  Name:" + type.Name + "  ex:" + ex.ToString() );
        }


        return entity;
    }
    //创建结构体数组
    private static object GetStructValue(int arrayLength, Type elementType, ref int start, byte[] receiveData)
    {
        int fieldLength;
        fieldLength = GetStructLength(elementType);
        Array objArray = Array.CreateInstance(elementType, arrayLength);
        for (int i = 0; i < arrayLength; ++i)
        {
            byte[] bytes = new byte[fieldLength];
            Array.Copy(receiveData, start, bytes, 0, fieldLength);
            object data = BytesToStruct(bytes, elementType);

            objArray.SetValue(data, i);
            start += fieldLength;
        }
        return objArray;
    }

    /// <summary>
    /// Cache of computed lengths keyed by the type's full name. Each type is measured once and
    /// later calls return the stored value.
    /// </summary>
    private static Dictionary<string, int> DicStructLength = new Dictionary<string, int>();

    public static int GetStructLength<T>()
    {
        return GetStructLength(typeof(T));
    }

    /// <summary>
    /// Sums the packed byte width of every public field, with no alignment padding, which matches
    /// the layout StructToBytes produces for attribute-sized arrays. For example, int + byte +
    /// short[3] declared with 3 gives 4 + 1 + 6 = 11. Nested types and arrays of them are measured
    /// recursively and cached too.
    /// </summary>
    public static int GetStructLength(Type type)
    {
        int length = 0;
        if (DicStructLength.ContainsKey(type.FullName))
        {
            return DicStructLength[type.FullName];
        }
        FieldInfo[] FieldInfs = type.GetFields();
        for (int i = 0; i < FieldInfs.Length; i++)
        {

            FieldInfo field = FieldInfs[i];
            Type fieldType = field.FieldType;

            switch (fieldType.Name)
            {
                case "Int32":
                case "UInt32":
                    length += 4;
                    break;
                case "Byte":
                    length += 1;
                    break;
                case "Int16":
                case "UInt16":
                case "Char":
                    length += 2;
                    break;
                case "Int64":
                case "UInt64":
                    length += 8;
                    break;
                case "Byte[]":
                    int arrayLength = GetArrayLengthByAttribute(field);
                    length += arrayLength;
                    break;
                case "Int32[]":
                case "UInt32[]":
                    int arrayLength2 = GetArrayLengthByAttribute(field);
                    length += arrayLength2 * 4;
                    break;
                case "Int64[]":
                case "UInt64[]":
                    int arrayLength3 = GetArrayLengthByAttribute(field);
                    length += arrayLength3 * 8;
                    break;
                case "Int16[]":
                case "UInt16[]":
                case "Char[]":
                    int arrayLength4 = GetArrayLengthByAttribute(field);
                    length += arrayLength4 * 2;
                    break;
                // Arrays of non-primitive elements count attribute length times element size.
                // Unsupported primitives are logged and add nothing, so they take 0 bytes in the
                // reported length.
                default:
                    if (fieldType.IsPrimitive == false)
                    {
                        if (fieldType.HasElementType)
                        {
                            int arrayLength5 = GetArrayLengthByAttribute(field);
                            length += arrayLength5 * GetStructLength(fieldType.GetElementType());
                        }
                        else
                        {
                            length += GetStructLength(fieldType);
                        }
                    }
                    else
                    {
                        Debug.LogError(" 获取类型的长度错误！！  type.Name:" + type.Name + "  fieldType.Name:" + fieldType.Name);
                        length = length;
                    }
                    break;
            }

        }
        // The check is repeated because the recursive calls above may already have cached this
        // type.
        if (!DicStructLength.ContainsKey(type.FullName))
        {
            DicStructLength.Add(type.FullName, length);
        }
        return length;

    }

    /// <summary>
    /// Unboxes the boxed result. If the untyped decode returns null because of an unsupported
    /// primitive field, this cast throws.
    /// </summary>
    public static T BytesToStruct<T>(byte[] receiveData) where T : struct
    {
        Type type = typeof(T);
        return (T)BytesToStruct(receiveData, type);
    }

  

    /// <summary>
    /// Splits data at dataLength: the first dataLength bytes are returned and the rest goes to msg.
    /// For example, 10 bytes with dataLength 4 return 4 bytes and leave 6 in msg. dataLength must
    /// lie between 0 and data.Length or the array sizes or copies fail.
    /// </summary>
    public static byte[] ReceiveData(byte[] data, out byte[] msg, int dataLength)
    {      
        byte[] head = new byte[dataLength];
        byte[] tail = new byte[data.Length - dataLength];

        Array.Copy(data, 0, head, 0, dataLength);
        Array.Copy(data, dataLength, tail, 0, data.Length - dataLength);
        msg = tail;
        return head;
    }

    /// <summary>
    /// Cuts mainMsg into back-to-back records of length bytes and decodes each one. Integer
    /// division drops a trailing partial record, so 25 bytes with length 8 give 3 items and ignore
    /// the last byte. length must be positive once mainMsg has data.
    /// </summary>
    public static List<T> ByteListToStructList<T>(byte[] mainMsg, int length) where T : struct
    {
        List<T> list = new List<T>();
        if (mainMsg.Length <= 0)
            return list;
        
        // One buffer is reused for every record. This works because decoding copies values out
        // into fields or into newly allocated arrays.
        byte[] header = new byte[length];
        for (int i = 0; i < (mainMsg.Length / length); i++)
        {
            Array.Copy(mainMsg, i * length, header, 0, length);
            T temp1 = BytesToStruct<T>(header);
            list.Add(temp1);
        }
        return list;
    }

    /// <summary>
    /// Does the same record splitting as ByteListToStructList, but collects the results into a
    /// BetterList.
    /// </summary>
    public static BetterList<T> ByteListToStructBetterList<T>(byte[] mainMsg, int length) where T : struct
    {
        BetterList<T> list = new BetterList<T>();
        if (mainMsg.Length <= 0)
            return list;

        byte[] header = new byte[length];
        for (int i = 0; i < (mainMsg.Length / length); i++)
        {
            Array.Copy(mainMsg, i * length, header, 0, length);
            T temp1 = BytesToStruct<T>(header);
            list.Add(temp1);
        }
        return list;
    }

    /// <summary>
    /// The record size is the packed field length of T, so mainMsg must contain whole records in
    /// the layout GetStructLength describes.
    /// </summary>
    public static List<T> ByteListToStructList<T>(byte[] mainMsg) where T : struct
    {
        int length = GetStructLength<T>();
        return ByteListToStructList<T>(mainMsg, length);
    }

    public static BetterList<T> ByteListToStructBetterList<T>(byte[] mainMsg) where T : struct
    {
        int length = GetStructLength<T>();
        return ByteListToStructBetterList<T>(mainMsg, length);
    }

    /// <summary>
    /// Returns the Value of the first attribute whose exact type is MyTypeAttribute, or 0 when none
    /// is present. The exact type comparison means subclasses of that attribute are not matched.
    /// </summary>
    public static int GetArrayLengthByAttribute(MemberInfo mi)
    {
        Attribute[] attrs = Attribute.GetCustomAttributes(mi);
        int length = 0;
        for (int j = 0; j < attrs.Length; j++)
        {
            if (attrs[j].GetType() == typeof(MyTypeAttribute))
            {
                length = (attrs[j] as MyTypeAttribute).Value;
                break;
            }
        }
        return length;
    }
    
    /// <summary>
    /// Returns the MD5 digest of the UTF-8 bytes of input as 32 lowercase hex characters. Null or
    /// empty input is returned unchanged.
    /// </summary>
    public static string Encrypt(string input)
    {
        if (string.IsNullOrEmpty(input))
        {
            return input;
        }



        byte[] encryptedBytes = UTF8Encoding.UTF8.GetBytes(input);

        System.Security.Cryptography.MD5CryptoServiceProvider crypto = new System.Security.Cryptography.MD5CryptoServiceProvider();
        var theEncryptedBytes = crypto.ComputeHash(encryptedBytes);
        // BitConverter.ToString writes each byte as two uppercase hex digits separated by dashes.
        // Removing the dashes and lowercasing below leaves a plain 32-character hex string.
        var theEncryptedString = BitConverter.ToString(theEncryptedBytes).Replace("-", string.Empty);

        return theEncryptedString.ToLower();
    }

    /// <summary>
    /// Returns a new zero-filled array of the given length with byteArray copied to its start. For
    /// example, 3 bytes with length 8 give the 3 bytes followed by 5 zeros. length must be at least
    /// byteArray.Length or Array.Copy throws.
    /// </summary>
    public static byte[] InitByteArray(byte[] byteArray,int length)
    {
        byte[] temp = new byte[length];
        Array.Copy(byteArray, 0, temp, 0, byteArray.Length);
        return temp;
    }

    /// <summary>
    /// True only when Value parses as an int no greater than 60. Negative numbers pass as well, so
    /// "-5" and "60" return true, while "61", "abc" and null return false.
    /// </summary>
    public static bool IsFacesDefined(string Value)
    {
        int result = 0;
        if(int.TryParse(Value, out result) && result <= 60)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Copies all of sou into des starting at start. There is no bounds check beyond the array
    /// indexer, so a source that does not fit throws partway and leaves the earlier bytes already
    /// written.
    /// </summary>
    public static void MemCpy(byte[] des, byte[] sou,  int start)
    {
        for (int i = 0; i < sou.Length; i++)
        {
            des[start + i] = sou[i];
        }
    }

    /// <summary>
    /// Copies the first length bytes of sou into des at start; both arrays must be long enough or
    /// indexing throws.
    /// </summary>
    public static void MemCpy(byte[] des, byte[] sou, int start, int length)
    {
        for (int i = 0; i < length; i++)
        {
            des[start + i] = sou[i];
        }
    }

    /// <summary>
    /// Copies length bytes from sou at start2 into des at start1, and does nothing at all when
    /// either range would run past its array's end.
    /// </summary>
    public static void MemCpy(byte[] des, byte[] sou, int start1, int start2, int length)
    {
        if (des.Length - start1 < length || sou.Length - start2 < length)
        {
            return;
        }
        for (int i = 0; i < length; i++)
        {
            des[start1 + i] = sou[start2 + i];
        }
    }
}
