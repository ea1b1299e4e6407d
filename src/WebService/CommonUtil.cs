/*
 * Computes the hex MD5 digest of a string that ServiceBase uses to sign request parameters.
 */
using System.Text;

namespace WebService
{
    public static class CommonUtil
    {
        /// <summary>
        /// UTF-8 文字的 MD5，32 位小写十六进制
        /// </summary>
        public static string MD5(string input)
        {
            using (System.Security.Cryptography.MD5 md5 = System.Security.Cryptography.MD5.Create())
            {
                byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(input));
                StringBuilder sb = new StringBuilder(32);
                for (int i = 0; i < hash.Length; i++)
                {
                    // "x2" writes two lowercase hex digits per byte, so the 16 hash bytes give 32
                    // characters.
                    sb.Append(hash[i].ToString("x2"));
                }
                return sb.ToString();
            }
        }
    }
}
