/*
 * Static conversions used around the network protocol and the UI: UTF-8 text to and from
 * fixed-length byte fields, scaling raw amounts by a currency rate into display strings, an MD5
 * digest of a password, and paths to a game's resource files, which ReadResourceNoEncrypt passes
 * to OpenFile. The amount formatters share the same rate arithmetic and differ only in how digits
 * are cut and printed.
 */
using System;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;
using LuaFramework;

/// <summary>
/// 公共方法：协议里定长字节数组与文字的转换（UTF-8，与 LuaInter 相同），金额显示，密码，资源路径
/// </summary>
public static class CommonManager
{
    public static byte[] StringToByteArray(string msg)
    {
        return Encoding.UTF8.GetBytes(msg);
    }

    /// <summary>
    /// 定长数组，多出的截掉，不足的补 0
    /// </summary>
    public static byte[] StringToByteArray(string msg, int length)
    {
        byte[] ret = new byte[length];
        if (!string.IsNullOrEmpty(msg))
        {
            byte[] tmp = Encoding.UTF8.GetBytes(msg);
            // At most length bytes are copied: "ab" with length 4 gives 61 62 00 00, and text
            // longer than length loses its trailing bytes.
            Array.Copy(tmp, ret, Math.Min(tmp.Length, length));
        }
        return ret;
    }

    public static string ByteArrayToString(byte[] data)
    {
        if (data == null)
        {
            return string.Empty;
        }
        // Zero padding from a fixed-length field is trimmed first and whitespace second, so
        // StringToByteArray("ab", 4) reads back as "ab".
        return Encoding.UTF8.GetString(data).Trim('\0').Trim();
    }

    /// <summary>
    /// 换算成本位币：v * rate / 10000，舍去多余的位数；isDecimal 时最多两位小数，否则取整
    /// </summary>
    public static string ParseDataToUi(double v, int rate, bool isDecimal)
    {
        // Decimal arithmetic avoids binary rounding: v 123456 with rate 10000 gives exactly
        // 12.3456. The cast throws OverflowException for NaN, infinity or values outside the
        // decimal range.
        decimal value = (decimal)v * rate / 10000m;
        if (isDecimal)
        {
            // Truncation, not rounding: 12.3456 becomes 12.34, and 12.5 prints "12.5" because '#'
            // drops trailing zeros; negative values truncate toward zero.
            return (Math.Truncate(value * 100m) / 100m).ToString("0.##", CultureInfo.InvariantCulture);
        }
        return Math.Truncate(value).ToString(CultureInfo.InvariantCulture);
    }

    public static string ParseDataToUi(string v, int rate, bool isDecimal)
    {
        // double.Parse throws FormatException when the text is not a number.
        return ParseDataToUi(double.Parse(v, CultureInfo.InvariantCulture), rate, isDecimal);
    }

    /// <summary>
    /// 换算成本位币，固定两位小数（90.87  87.23  87.00）
    /// </summary>
    public static string ParseDataAddDot(double v, int rate)
    {
        decimal value = (decimal)v * rate / 10000m;
        // With two fixed decimals, v 870000 at rate 10000 prints "87.00".
        return (Math.Truncate(value * 100m) / 100m).ToString("0.00", CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// 密码的 MD5（16 字节）
    /// </summary>
    public static byte[] EncryptPwd(string pass)
    {
        using (MD5 md5 = MD5.Create())
        {
            // The hash is taken over the UTF-8 bytes of pass, so a null pass throws in GetBytes.
            return md5.ComputeHash(Encoding.UTF8.GetBytes(pass));
        }
    }

    public static bool IsAutoSit(uint uRoomRule)
    {
        return LuaInter.IsAutoSit(uRoomRule);
    }

    /// <summary>
    /// 游戏资源文件：数据目录/游戏ID/Phone + path；isWWW 时给 WWW 用的 file:// 地址
    /// </summary>
    public static string GetAssetBundleFilePath(uint gameId, bool isWWW, string path)
    {
        // path is appended right after "Phone", so gameId 208 and path "/a.bytes" give DataPath +
        // "208/Phone/a.bytes".
        string filePath = Util.DataPath + gameId + "/Phone" + path;
        return isWWW ? "file://" + filePath : filePath;
    }

    /// <summary>
    /// 读未加密的游戏资源文件，没有时返回 null（key 是加密资源用的，这里不用）
    /// </summary>
    public static byte[] ReadResourceNoEncrypt(uint gameId, bool isWWW, string path, byte[] key)
    {
        return OpenFile.GetFileData(GetAssetBundleFilePath(gameId, isWWW, path));
    }
}
