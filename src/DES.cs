/*
 * String helpers for DES: text is UTF-8 encoded, transformed by a DES instance that CreateDes
 * builds from the key, and carried as Base64; decryption undoes the same steps in reverse order.
 * Both directions build their instance through CreateDes, so text encrypted with a key decrypts
 * with that same key.
 */
using System;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// DES 加解密（CBC，PKCS7），密钥取 key 的前 8 个字节，向量同密钥，密文为 Base64。
/// key 为空时没有可用的密钥，原文不变地返回。
/// </summary>
public static class DES
{
    public static string DESEncrypt(string data, string key)
    {
        if (string.IsNullOrEmpty(key))
        {
            return data;
        }
        using (System.Security.Cryptography.DES des = CreateDes(key))
        using (ICryptoTransform encryptor = des.CreateEncryptor())
        {
            byte[] input = Encoding.UTF8.GetBytes(data);
            return Convert.ToBase64String(encryptor.TransformFinalBlock(input, 0, input.Length));
        }
    }

    public static string DESDecrypt(string data, string key)
    {
        if (string.IsNullOrEmpty(key))
        {
            return data;
        }
        using (System.Security.Cryptography.DES des = CreateDes(key))
        using (ICryptoTransform decryptor = des.CreateDecryptor())
        {
            // FromBase64String throws FormatException when the text is not Base64.
            byte[] input = Convert.FromBase64String(data);
            return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(input, 0, input.Length));
        }
    }

    private static System.Security.Cryptography.DES CreateDes(string key)
    {
        byte[] keyBytes = Encoding.UTF8.GetBytes(key);
        if (keyBytes.Length > 8)
        {
            // A longer key is cut to 8 bytes, so "abcdefghij" uses "abcdefgh"; a key shorter than
            // 8 bytes stays short, and the Key setter throws for it.
            Array.Resize(ref keyBytes, 8);
        }
        System.Security.Cryptography.DES des = System.Security.Cryptography.DES.Create();
        des.Mode = CipherMode.CBC;
        des.Padding = PaddingMode.PKCS7;
        des.Key = keyBytes;
        des.IV = keyBytes;
        return des;
    }
}
