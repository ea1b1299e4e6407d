/*
 * Runs HTTP GET and form POST requests as coroutines on a lazily created GameObject and reports
 * the outcome to Lua functions or C# delegates. Each public method starts a coroutine that waits
 * for the WWW request. On an empty error it calls the success callback with the response text;
 * otherwise it calls the error callback with the error message. Lua callbacks also receive the
 * URL, and a missing callback means that outcome is dropped.
 */
using UnityEngine;
using System.Collections;
using LuaInterface;

/// <summary>
///  WWW类的管理器，提供下载数据的模拟
/// </summary>
public class LusWWWManager: MonoBehaviour
{
    private static LusWWWManager instance;
    public static LusWWWManager Instance
    {
        get
        {
            // The null test uses UnityEngine.Object equality, so a destroyed instance also counts
            // as null and a new GameObject with the component is created.
            if ( null == instance )
            {
                GameObject go = new GameObject();
                go.name = "LusWWWManager";
                instance = go.AddComponent<LusWWWManager>();
            }

            return instance;
        }
    }

    /// <summary>
    ///  get请求，直接返回网页内容
    /// </summary>
    public void RequestUrl( string url, LuaFunction callbackfuc = null, LuaFunction errorfunc = null )
    {
        StartCoroutine( RequestUrl_coroutine( url, callbackfuc, errorfunc ) );
    }

    /// <summary>
    /// get请求，直接返回网页内容
    /// </summary>
    private IEnumerator RequestUrl_coroutine( string url, LuaFunction callbackfuc = null, LuaFunction errorfunc = null )
    {
        WWW www = new WWW(url);
        // Yielding the WWW suspends the coroutine until the download finishes or fails.
        yield return www;

        // The request counts as successful only when error is null or empty.
        if (string.IsNullOrEmpty(www.error))
        {
            if (null != callbackfuc)
            {
                callbackfuc.Call( www.text, url );
            }
        }
        else
        {
            if (null != errorfunc)
            {
                errorfunc.Call( www.error, url );
            }
        }
    }


    /// <summary>
    ///  c#调用的get请求
    /// </summary>
    /// <param name="url"></param>
    /// <param name="callbackfuc"></param>
    /// <param name="errorfunc"></param>
    public void RequestUrl(string url, System.Action<string> callbackfuc, System.Action<string> errorfunc = null)
    {
        StartCoroutine(RequestUrl_coroutine(url, callbackfuc, errorfunc));
    }

    /// <summary>
    ///  c#调用的get请求
    /// </summary>
    /// <param name="url"></param>
    /// <param name="callbackfuc"></param>
    /// <param name="errorfunc"></param>
    private IEnumerator RequestUrl_coroutine(string url, System.Action<string> callbackfuc, System.Action<string> errorfunc = null)
    {
        WWW www = new WWW(url);
        yield return www;

        if (string.IsNullOrEmpty(www.error))
        {
            if (null != callbackfuc)
            {
                // C# callbacks get only the text or error, not the URL that the Lua variant
                // passes.
                callbackfuc(www.text);
            }
        }
        else
        {
            if (null != errorfunc)
            {
                errorfunc(www.error);
            }
        }
    }


    /// <summary>
    ///  post请求，直接返回网页内容
    /// </summary>
    public void RequestUrlPost( string url, WWWForm formvalue, LuaFunction callbackfuc = null, LuaFunction errorfunc = null )
    {
        StartCoroutine( RequestUrlPost_coroutine( url, formvalue, callbackfuc, errorfunc ) );
    }

    /// <summary>
    /// post请求，直接返回网页内容
    /// </summary>
    private IEnumerator RequestUrlPost_coroutine( string url, WWWForm formvalue, LuaFunction callbackfuc = null, LuaFunction errorfunc = null )
    {
        // Passing the WWWForm makes this a POST with the form as its body.
        WWW www = new WWW(url, formvalue);
        yield return www;

        if (string.IsNullOrEmpty(www.error))
        {
            if (null != callbackfuc)
            {
                callbackfuc.Call( www.text, url );
            }
        }
        else
        {
            if (null != errorfunc)
            {
                errorfunc.Call( www.error, url );
            }
        }
    }
}
