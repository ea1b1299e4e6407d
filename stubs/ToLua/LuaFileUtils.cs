// Stand-in for ToLua's LuaFileUtils (LuaInterface): reads Lua files from the Lua folder of the data folder.
using System;
using System.Collections.Generic;
using System.IO;

namespace LuaInterface
{
    public class LuaFileUtils
    {
        protected static LuaFileUtils instance;

        static string luaRoot;

        // Kept for LuaLoader: the stand-in's asset bundles carry no Lua text, so files always come from
        // LuaRoot; the bundles added are only held by name.
        public bool beZip = false;

        protected Dictionary<string, object> zipMap = new Dictionary<string, object>();

        public LuaFileUtils()
        {
            instance = this;
        }

        public static LuaFileUtils Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new LuaFileUtils();
                }
                return instance;
            }
            set { instance = value; }
        }

        // The folder of the Lua files: set by the start program or a test, else environment GAME_LUA_DIR,
        // else "lua" in the data folder.
        public static string LuaRoot
        {
            get
            {
                if (luaRoot != null)
                {
                    return luaRoot;
                }
                string dir = Environment.GetEnvironmentVariable("GAME_LUA_DIR");
                return string.IsNullOrEmpty(dir) ? UnityEngine.Application.DataFolder + "/lua" : Path.GetFullPath(dir);
            }
            set { luaRoot = value == null ? null : Path.GetFullPath(value); }
        }

        public void AddSearchBundle(string name, object bundle)
        {
            zipMap[name] = bundle;
        }

        public void RemoveSearchBundle(string name)
        {
            zipMap.Remove(name);
        }

        public void ClearSearchBundle()
        {
            zipMap.Clear();
        }

        public bool HasBundle(string name)
        {
            return zipMap.ContainsKey(name);
        }

        // The file's bytes ("a/b" reads LuaRoot/a/b.lua), or null when it is not there.
        public virtual byte[] ReadFile(string fileName)
        {
            if (string.IsNullOrEmpty(fileName))
            {
                return null;
            }
            if (!fileName.EndsWith(".lua"))
            {
                fileName += ".lua";
            }
            string path = Path.Combine(LuaRoot, fileName);
            return File.Exists(path) ? File.ReadAllBytes(path) : null;
        }
    }
}
