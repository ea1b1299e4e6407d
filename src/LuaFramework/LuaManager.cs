using System;
using System.Collections;
using LuaInterface;
using UnityEngine;

namespace LuaFramework
{
    /// <summary>
    /// Owns the Lua state: registers the C# classes that Lua uses and runs the entry script Main.lua.
    /// </summary>
    public class LuaManager : Manager
    {
        LuaState lua;
        LuaLoader loader;

        /// <summary>
        /// The classes that Lua calls and that have no wrap: registered under their namespace as the
        /// binder would, their members reached through reflection (statics and New on the class).
        /// </summary>
        static readonly Type[] reflected =
        {
            typeof(GameObject), typeof(BoxCollider), typeof(WWWForm),
            typeof(LuaHelper), typeof(GameManager), typeof(LusWWWManager), typeof(GameResouceInfo), typeof(ZipFileManager),
            typeof(LuaInter), typeof(PcManager), typeof(TemLuaBehaviour), typeof(TemLuaClollision), typeof(LuaGameBase),
        };

        public LuaState GetLua
        {
            get { return lua; }
        }

        public void InitStart()
        {
            loader = new LuaLoader();
            lua = new LuaState();
            lua.Start();
            lua.BeginModule(null);
            SUserBankInfoWrap.Register(lua);
            SUserBaseInfoWrap.Register(lua);
            DataParseLuaWrap.Register(lua);
            MyLuaInter.Register(lua);
            HallSouresData.Register(lua);
            GameSouresData.Register(lua);
            foreach (Type t in reflected)
            {
                lua.BeginModule(t.Namespace);
                lua.BeginClass(t, t.BaseType);
                lua.EndClass();
                lua.EndModule();
            }
            lua.EndModule();
            LogUtility.Log(false, "LuaManager: Lua state started");
            StartMain();
        }

        void StartMain()
        {
            if (loader.ReadFile("Main.lua") == null)
            {
                LogUtility.Log(false, "LuaManager: no Lua entry script Main.lua in " + LuaFileUtils.LuaRoot);
                return;
            }
            lua.DoFile("Main.lua");
            CallLuaFunction("Main");
        }

        public IEnumerator ReStart()
        {
            Close();
            yield return null;
            InitStart();
        }

        /// <summary>
        /// Calls the Lua function of that dotted name; a missing function gives null.
        /// </summary>
        public object[] CallLuaFunction(string funcName, params object[] args)
        {
            LuaFunction func = lua == null ? null : lua.GetFunction(funcName, false);
            return func == null ? null : func.Call(args);
        }

        public void Close()
        {
            if (lua != null)
            {
                lua.Dispose();
                lua = null;
            }
            loader = null;
        }
    }
}
