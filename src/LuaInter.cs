/*
 * Static helpers: fixed-width UTF-8 and base64 conversions, a hex-formatted password buffer, and
 * bit tests on room-rule flags. It also has thin wrappers that forward to file, logging, DES and
 * Lua-manager code. It holds process-wide static settings such as the protocol version and hall
 * skin, which any caller can read or overwrite.
 */
using UnityEngine;
using System;
using LuaInterface;
using Debug = UnityEngine.Debug;
using LuaFramework;
using LitJson;
using MyHttp;
using WebService;

public class LuaInter
{
    public static string GUEST_PWD;        // 游客密码，有特殊含义
    public static uint Version;          // 麻将服务端的协议版本
    public static bool CheckSuccess = false;    // 检查是否存活成功
    public static string SERVICE_CONNECT_KEY;      // sslService连接密钥
    public static string SERVICE_CONTENT_DES_KEY;  // sslService判断包尾是不是0x7d的密钥

    public static ushort agentId = 0;

    // 记录当前大厅的皮肤 比如武汉为2，当然还有更多的皮肤为1
    public static ushort HallSkin = 1;
    public static string serviceHost = string.Empty;
    /// <summary>
    /// Returns exactly length bytes: the UTF-8 encoding, cut or zero-padded. "abc" with length 5
    /// gives 61 62 63 00 00. Cutting by bytes can split a multi-byte character, and a null or empty
    /// msg gives all zeros.
    /// </summary>
    public static byte[] StringToByteArray(string msg, int length)
    {
        if (string.IsNullOrEmpty(msg))
        {
            msg = string.Empty;
        }

        byte[] ret = new byte[length];

        byte[] tmp = System.Text.Encoding.UTF8.GetBytes(msg);
        if (null != tmp)
        {
            for (int i = 0; i < tmp.Length && i < length; ++i)
            {
                ret[i] = tmp[i];
            }
        }

        return ret;
    }

    public static string ByteArrayToString(byte[] data)
    {
        if (null == data)
        {
            Debug.LogWarning("data is null!");
            return string.Empty;
        }

        // NULs at both ends are stripped first and whitespace second, so a zero-padded buffer from
        // StringToByteArray reads back as its text.
        return System.Text.Encoding.UTF8.GetString(data).Trim('\0').Trim();
    }

    /// base64字符串转字节数组
    public static byte[] GetBytesArrayForBase64(string base64str)
    {
        return Convert.FromBase64String(base64str);
    }

    /// 字节数组转utf8字符串
    public static string GetStrForBytesArray(byte[] bytes)
    {
        return System.Text.Encoding.UTF8.GetString(bytes);
    }

    /// utf8字符串转字节数组
    public static byte[] StrToBytesArray(string str)
    {
        return System.Text.Encoding.UTF8.GetBytes(str);
    }

    /// 字节数组转base64字符串
    public static string GetBase64ForBytesArray(byte[] bytes)
    {
        return Convert.ToBase64String(bytes);
    }

	/// utf8字符串转base64字符串
    public static string StrToBase64Str(string base64str)
    {
        byte[] bytes = System.Text.Encoding.UTF8.GetBytes( base64str );
        return Convert.ToBase64String(bytes);
    }

    public static byte[] NewByteArray( int len )
    {
        return new byte[len];
    }

    // 重新赋值设备唯一号
    public static string GetDeviceUniqueIdentifier()
    {
        string str = SystemInfo.deviceUniqueIdentifier;

        // Single quotes, double dashes and semicolons are removed from the device identifier
        // before it is returned.
        str = str.Replace("'","").Replace("--","").Replace(";","");

        return str;
    }

    /// <summary>
    /// Unity的加密方式
    /// </summary>
    /// <param name="pass">需要传入的密码</param>
    public static byte[] GetPassword( string pass, int len = 50 )
    {
        string password = "";
        byte[] encrypted = CommonManager.EncryptPwd( pass );
        // Each byte becomes two hex digits, so with len 50 the first 25 bytes already fill the 50
        // bytes kept. The digits from later bytes are formatted but then cut by StringToByteArray.
        for (int i = 0; i < len && i < encrypted.Length; ++i )
        {
            password += encrypted[i].ToString( "x2" );
        }

        return CommonManager.StringToByteArray(password, len);
    }

    // 单条调用
    public static void CallLuaFunction(string luafunc, params object[] args)
    {
        // The manager registered as "LuaScriptMgr" is looked up again on every call.
        AppFacade.Instance.GetManager<LuaManager>( "LuaScriptMgr" ).CallLuaFunction(luafunc, args);
    }

    // DES加密
    public static string DESEncrypt(string data)
    {
        return DES.DESEncrypt(data, "");
    }

    // DES解密
    public static string DESDecrypt(string data)
    {
        return DES.DESDecrypt(data, "");
    }

    // 判断是否自动坐下
    public static bool IsAutoSit(uint uRoomRule)
    {
        // 游戏类型位为自动匹配为129 自动匹配方式的GM_RULE_NONE游戏规则标志
        return ((uRoomRule & 16) != 0 || (uRoomRule & 1024) != 0);
    }

    // 判断是否测试房
    public static bool IsTestRoom(uint uRoomRule)
    {
        // This tests bit 0x1000 of the room rule; IsAutoSit above tests bits 0x10 and 0x400 the
        // same way, and either of those alone is enough.
        return ((uRoomRule & 4096) !=0);
    }

    public static void OpenBugly()
    {
    }

    public static void SaveFile(string filepath, byte[] databuf)
    {
        OpenFile.SaveFileData( filepath, databuf );
    }

    public static byte[] GetFile(string filepath)
    {
        return OpenFile.GetFileData( filepath );
    }

    public static bool ExistsFile( string filepath )
    {
        return OpenFile.ExistsFile( filepath );
    }

    // 日志是否能显示 
    public static bool IsOpenLog
    {
        set
        {
            // The flag is stored in LogUtility, so this property shares its state with any other
            // code that reads LogUtility.EnableLog.
            LogUtility.EnableLog = value;
        }

        get
        {
            return LogUtility.EnableLog;
        }
    }

    /// <summary>
    /// 最终需要请求的资源地址
    /// </summary>
    public static string FinalUrl( string url )
    {
        // The URL is returned unchanged.
        return url;
    }

    /// <summary>
    /// 获取IP v6
    /// </summary>
    public static string GetIpV6(string hostOrHostName)
    {
        // The input is returned as given, with no address lookup.
        string ipadress = hostOrHostName;

        return ipadress;
    }
}
