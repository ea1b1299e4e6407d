/*
 * Holds GameObject, AudioClip and Texture arrays set in the Unity inspector for the hall and lets
 * Lua fetch them by index or name. Awake stores the component in the static Instance and OnDestroy
 * clears it, so every lookup fails with a Lua error when no live component exists. Register must
 * run on a LuaState before Lua can call the six functions. Each one reads a single argument,
 * pushes the matching object or nil, and reports exceptions to Lua.
 */
using System;
using LuaInterface;
using UnityEngine;

/// <summary>
/// 管理在非游戏中提前创建好的prefab与AudioClip
/// 貌似luaframework中的ResourceManager将AudioClip等当做prefab处理了
/// </summary>
public class HallSouresData : MonoBehaviour
{
    /// <summary>
    /// Holds the component whose Awake ran last; OnDestroy on any instance sets it back to null.
    /// </summary>
    public static HallSouresData Instance;

    public GameObject[] gameobjsoures;
    public AudioClip[] audiosoures;
    public Texture[] texturesoures;

    public HallSouresData()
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
    /// Registers the six static lookups under a Lua class for this type with System.Object as its
    /// base, so no instance is needed on the Lua side.
    /// </summary>
    public static void Register(LuaState L)
    {
        L.BeginClass(typeof(HallSouresData), typeof(System.Object));
        L.RegFunction("GetGameObjectById", GetGameObjectById);
        L.RegFunction("GetGameObjectByName", GetGameObjectByName);

        L.RegFunction("GetAudioClipById", GetAudioClipById);
        L.RegFunction("GetAudioClipByName", GetAudioClipByName);

        L.RegFunction("GetTextureById", GetTextureById);
        L.RegFunction("GetTextureByName", GetTextureByName);
        L.EndClass();
    }

    /// <summary>
    /// Marked as a native Lua callback for ahead-of-time builds. Returns 1 because one value is
    /// pushed onto the Lua stack.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int GetGameObjectById(IntPtr L)
    {
        try
        {
            if (Instance != null)
            {
                ToLua.CheckArgsCount(L, 1);
                // The number is truncated to int, so 1.9 reads as 1. With two objects, index 1
                // returns the second and index 2 returns nil. A negative index passes the length
                // check, and the resulting exception is reported to Lua by the catch.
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
                return LuaDLL.tolua_error(L, "HallSouresData is null, 没有挂载HallSouresData组件!");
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
                return LuaDLL.tolua_error(L, "HallSouresData is null, 没有挂载HallSouresData组件!");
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
                return LuaDLL.tolua_error(L, "HallSouresData is null, 没有挂载HallSouresData组件!");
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
                return LuaDLL.tolua_error(L, "HallSouresData is null, 没有挂载HallSouresData组件!");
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
                return LuaDLL.tolua_error(L, "HallSouresData is null, 没有挂载HallSouresData组件!");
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
                return LuaDLL.tolua_error(L, "HallSouresData is null, 没有挂载HallSouresData组件!");
            }
        }
        catch (System.Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }
}
