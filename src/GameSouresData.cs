/*
 * Holds GameObject, AudioClip and Texture arrays filled in the Unity inspector and lets Lua look
 * them up by index or by name. Awake publishes the component in the static Instance and OnDestroy
 * clears it, so lookups work only while a component is alive. Register must be called on a
 * LuaState to bind the six static functions. Each of them checks Instance, reads one argument from
 * the Lua stack, pushes the found object or nil, and turns any exception into a Lua error.
 */
using System;
using LuaInterface;
using UnityEngine;

/// <summary>
/// 管理在非游戏中提前创建好的prefab与AudioClip
/// 貌似luaframework中的ResourceManager将AudioClip等当做prefab处理了
/// </summary>
public class GameSouresData : MonoBehaviour
{
    /// <summary>
    /// Holds the component whose Awake ran last; OnDestroy on any instance sets it back to null.
    /// </summary>
    public static GameSouresData Instance;

    public GameObject[] gameobjsoures;
    public AudioClip[] audiosoures;
    public Texture[] texturesoures;

    public GameSouresData()
    {
    }
    void Awake()
    {
        Instance = this;
    }
    void OnDestroy()
    {
        Instance = null;
    }

    /// <summary>
    /// Binds the six static functions under a Lua class named after this type, with System.Object
    /// as its base, so Lua calls them without an instance.
    /// </summary>
    public static void Register(LuaState L)
    {
        L.BeginClass(typeof(GameSouresData), typeof(System.Object));
        L.RegFunction("GetGameObjectById", GetGameObjectById);
        L.RegFunction("GetGameObjectByName", GetGameObjectByName);

        L.RegFunction("GetAudioClipById", GetAudioClipById);
        L.RegFunction("GetAudioClipByName", GetAudioClipByName);

        L.RegFunction("GetTextureById", GetTextureById);
        L.RegFunction("GetTextureByName", GetTextureByName);
        L.EndClass();
    }

    /// <summary>
    /// The attribute marks a callback invoked from native Lua code, which ahead-of-time builds
    /// require. Returns 1 because exactly one value is pushed.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int GetGameObjectById(IntPtr L)
    {
        try
        {
            if (Instance != null)
            {
                ToLua.CheckArgsCount(L, 1);
                // The Lua number is truncated to int, so 2.7 reads as 2. With three objects, index
                // 2 returns the third and index 3 returns nil. A negative index passes the length
                // check and the array access throws, which the catch reports to Lua.
                int num = (int)LuaDLL.luaL_checknumber(L, 1);
                UnityEngine.Object obj = null;
                if (Instance.gameobjsoures.Length > num)
                {
                    obj = Instance.gameobjsoures[num];
                }
                ToLua.Push(L, obj);
                return 1;
            }
            else
            {
                // Raises a Lua error when no component has run Awake yet, or after it was
                // destroyed.
                return LuaDLL.tolua_error(L, "GameSouresData is null, 没有挂载GameSouresData组件!");
            }
        }
        catch (System.Exception e)
        {
            // Turns any C# exception into a Lua error instead of letting it reach native code.
            return LuaDLL.toluaL_exception(L, e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int GetGameObjectByName(IntPtr L)
    {
        try
        {
            if (Instance != null)
            {
                ToLua.CheckArgsCount(L, 1);
                string objname = ToLua.CheckString(L, 1);
                UnityEngine.Object obj = null;
                // Returns the first entry whose name matches exactly, or nil when none does.
                foreach (var item in Instance.gameobjsoures)
                {
                    if (item.name == objname)
                    {
                        obj = item;
                        break;
                    }
                }
                ToLua.Push(L, obj);
                return 1;
            }
            else
            {
                return LuaDLL.tolua_error(L, "GameSouresData is null, 没有挂载GameSouresData组件!");
            }
        }
        catch (System.Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int GetAudioClipById(IntPtr L)
    {
        try
        {
            if (Instance != null)
            {
                ToLua.CheckArgsCount(L, 1);
                // Same index rule as GetGameObjectById, applied to audiosoures.
                int num = (int)LuaDLL.luaL_checknumber(L, 1);
                AudioClip audio = null;
                if (Instance.audiosoures.Length > num)
                {
                    audio = Instance.audiosoures[num];
                }
                ToLua.Push(L, audio);
                return 1;
            }
            else
            {
                return LuaDLL.tolua_error(L, "GameSouresData is null, 没有挂载GameSouresData组件!");
            }
        }
        catch (System.Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int GetAudioClipByName(IntPtr L)
    {
        try
        {
            if (Instance != null)
            {
                ToLua.CheckArgsCount(L, 1);
                string audioname = ToLua.CheckString(L, 1);
                AudioClip clip = null;
                // Same first-exact-match rule as GetGameObjectByName, over the audio clips.
                foreach (var item in Instance.audiosoures)
                {
                    if (item.name == audioname)
                    {
                        clip = item;
                        break;
                    }
                }
                ToLua.Push(L, clip);
                return 1;
            }
            else
            {
                return LuaDLL.tolua_error(L, "GameSouresData is null, 没有挂载GameSouresData组件!");
            }
        }
        catch (System.Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int GetTextureById(IntPtr L)
    {
        try
        {
            if (Instance != null)
            {
                ToLua.CheckArgsCount(L, 1);
                // Same index rule as GetGameObjectById, applied to texturesoures.
                int num = (int)LuaDLL.luaL_checknumber(L, 1);
                Texture texture = null;
                if (Instance.texturesoures.Length > num)
                {
                    texture = Instance.texturesoures[num];
                }
                ToLua.Push(L, texture);
                return 1;
            }
            else
            {
                return LuaDLL.tolua_error(L, "GameSouresData is null, 没有挂载GameSouresData组件!");
            }
        }
        catch (System.Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int GetTextureByName(IntPtr L)
    {
        try
        {
            if (Instance != null)
            {
                ToLua.CheckArgsCount(L, 1);
                string texturename = ToLua.CheckString(L, 1);
                Texture texture = null;
                // Same first-exact-match rule, over the textures.
                foreach (var item in Instance.texturesoures)
                {
                    if (item.name == texturename)
                    {
                        texture = item;
                        break;
                    }
                }
                ToLua.Push(L, texture);
                return 1;
            }
            else
            {
                return LuaDLL.tolua_error(L, "GameSouresData is null, 没有挂载GameSouresData组件!");
            }
        }
        catch (System.Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }
}
