/*
 * Connects a GameObject's Unity lifecycle to a Lua table. Awake takes the table name from
 * classpath, runs the Lua file, stores this transform in the table and calls its Awake; Start,
 * OnEnable, OnDisable and OnDestroy each call the Lua function of the same name when it exists.
 */
using LuaInterface;
using UnityEngine;

/// <summary>
/// TemLuaBehaviour 所用脚本都绑定此脚本
/// </summary>
public class TemLuaBehaviour : MonoBehaviour
{
    //Lua组件路径/文件名
    public string classpath;
    //Lua组件类名
    string classname;

    LuaState lua;

    // Use this for initialization
    protected void Awake()
    {
        // For "Game.Ui.Panel" the last dot is at index 7, so pos is 8 and classname is "Panel";
        // without a dot pos is 0 and the whole classpath is used.
        int pos = classpath.LastIndexOf('.') + 1;
        if (pos > 0)
            classname = classpath.Substring(pos, classpath.Length - pos);
        else
            classname = classpath;

        Debug.Log("classname: "+ classname);

        lua = AppFacade.Instance.GetManager<LuaFramework.LuaManager>(LuaFramework.ManagerName.Lua).GetLua;
        //手动加载Lua文件，只有需要使用它时才加载防止不必要的内存占用，游戏开始时也不需要此项
        lua.DoFile(classpath.Replace(".", "/"));


        // Lua code reaches this object as <classname>.transform.
        lua[classname + ".transform"] = transform;
        //调用Lua中Awake
        CallLuaFunc(classname + ".Awake");
    }

    // Use this for initialization
    protected void Start()
    {
        CallLuaFunc(classname + ".Start");
    }

    protected void OnDestroy()
    {
        // The state is fetched again here; if it is null, neither the Lua OnDestroy nor the
        // transform reset runs.
        lua = AppFacade.Instance.GetManager<LuaFramework.LuaManager>(LuaFramework.ManagerName.Lua).GetLua;
        if (lua != null) {
            CallLuaFunc(classname + ".OnDestroy");
            lua[classname + ".transform"] = null;
        }
    }

    protected void OnEnable()
    {
        CallLuaFunc(classname + ".OnEnable");
    }

    protected void OnDisable()
    {
        CallLuaFunc(classname + ".OnDisable");
    }

    protected void CallLuaFunc(string funcname)
    {
        if (lua == null)
            return;
        // A missing Lua function yields null and nothing is called; each function found is
        // disposed right after use, so no reference is kept between calls.
        LuaFunction func = lua.GetFunction(funcname, true);
        if (func != null)
        {
            func.Call();
            func.Dispose();
            func = null;
        }
    }
}
