/*
 * Builds web-service request URLs with an optional MD5 signature, sends GET requests through
 * LusWWWManager with optional DES decryption of the reply, and maps JSON with LitJson.
 */
using System;
using System.Collections.Generic;
using System.Text;
using LitJson;

namespace WebService
{
    /// <summary>
    /// Web 服务的请求。服务地址取环境变量 GAME_SERVICE_HOST，没有时取 LuaInter.serviceHost。
    /// </summary>
    public static class ServiceBase
    {
        public static string ServiceHost
        {
            get
            {
                string host = Environment.GetEnvironmentVariable("GAME_SERVICE_HOST");
                // The variable is read on every access, so a change takes effect on the next
                // request.
                return string.IsNullOrEmpty(host) ? LuaInter.serviceHost : host;
            }
        }

        /// <summary>
        /// 拼出请求地址：服务地址 + 接口 + 按键排序的参数；isSign 时加 sign = MD5(参数串 + REQUEST_KEY)
        /// </summary>
        public static string RequestService(string serviceName, SortedDictionary<string, string> param, bool isSign)
        {
            StringBuilder query = new StringBuilder();
            StringBuilder signText = new StringBuilder();
            // Pairs are joined in the dictionary's key order, so the signed text does not depend
            // on the order they were added.
            foreach (KeyValuePair<string, string> pair in param)
            {
                if (query.Length > 0)
                {
                    query.Append('&');
                    signText.Append('&');
                }
                query.Append(pair.Key).Append('=').Append(Uri.EscapeDataString(pair.Value ?? string.Empty));
                // The sign text uses raw values while the query escapes them; {a=1, b="x y"} gives
                // the query "a=1&b=x%20y" and the sign text "a=1&b=x y".
                signText.Append(pair.Key).Append('=').Append(pair.Value);
            }
            if (isSign)
            {
                if (query.Length > 0)
                {
                    query.Append('&');
                }
                query.Append("sign=").Append(CommonUtil.MD5(signText.ToString() + ConstDefine.REQUEST_KEY));
            }
            // Only trailing slashes of the host are removed, so serviceName must bring its own
            // leading "/". With no parameters and no signature, the URL ends in "?".
            return ServiceHost.TrimEnd('/') + serviceName + "?" + query.ToString();
        }

        /// <summary>
        /// GET 请求，回调在主线程；isDecrypt 时回复先用 CONTENT_DES_KEY 解密
        /// </summary>
        public static void RequestService<T>(string url, Action<string> onSuccess, Action<string> onError, bool isDecrypt)
        {
            LusWWWManager.Instance.RequestUrl(url, text =>
            {
                if (isDecrypt)
                {
                    // Decryption runs before onSuccess, while onError receives the failure
                    // unchanged.
                    text = DES.DESDecrypt(text, ConstDefine.CONTENT_DES_KEY);
                }
                if (onSuccess != null)
                {
                    onSuccess(text);
                }
            }, onError);
        }

        /// <summary>
        /// JSON 数组转列表，null 时返回 null
        /// </summary>
        public static List<T> JsonToListObject<T>(JsonData data)
        {
            if (data == null)
            {
                return null;
            }
            // The JsonData is written back to text and parsed again as a list of T.
            return JsonMapper.ToObject<List<T>>(data.ToJson());
        }

        public static T JsonToObject<T>(string json)
        {
            return JsonMapper.ToObject<T>(json);
        }
    }
}
