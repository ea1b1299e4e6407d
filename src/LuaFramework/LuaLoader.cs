/*
 * Lua file loader built on LuaFileUtils. Its constructor registers it as the shared instance and
 * switches on bundle (zip) loading. It then keeps the set of AssetBundles searched for Lua code;
 * add and remove both key each bundle by the lowercased last path segment with ".u3d" removed.
 */
using System.IO;
using UnityEngine;
using LuaInterface;

namespace LuaFramework {
    public class LuaLoader : LuaFileUtils
    {
        public LuaLoader() {
            instance = this;
            beZip = true;
        }

        //增加bundle
        public void AddBundle(string  bundlePath)
        {
            try
            {
                string fullPath = Util.DataPath + bundlePath;
                // For "lua/lua_math.u3d" the index points past the last slash, giving
                // "lua_math.u3d" and then "lua_math"; with no slash, -1 + 1 = 0 keeps the whole
                // path.
                int startIndex = bundlePath.LastIndexOf("/")+1;
                string bundleName = bundlePath.Substring(startIndex, bundlePath.Length - startIndex);
                bundleName = bundleName.Replace(".u3d", string.Empty);
                // A name that is already registered is not loaded a second time.
                if (HasBundle(bundleName.ToLower()))
                    return;
                if (!File.Exists(fullPath))
                {
                    // When the file is absent under Util.DataPath, the path is rebuilt under
                    // Application.dataPath instead.
                    fullPath = Application.dataPath + "!assets";
                    fullPath = Path.Combine(fullPath, bundlePath);
                }
                AssetBundle bundle = AssetBundle.LoadFromFile(fullPath);
                if (bundle != null) {
                  AddSearchBundle(bundleName.ToLower(), bundle);
                }
            }
            catch {
                // Any exception is swallowed and only logged, so the bundle is simply left
                // unregistered.
                Debug.LogError("加载Lua代码AssetBundle 出错!");
            }

        }
        //移除bundle
        public void  RamoveBundle(string bundlePath)
        {
            string fullPath = Util.DataPath + bundlePath.ToLower();
            int startIndex = bundlePath.LastIndexOf("/") + 1;
            string bundleName = bundlePath.Substring(startIndex, bundlePath.Length - startIndex);
            bundleName = bundleName.Replace(".u3d", string.Empty);
            // The name is derived the same way as in AddBundle, so the path used to add a bundle
            // also removes it.
            RemoveSearchBundle(bundleName.ToLower());
        }

        public void ClearBundle() {
            ClearSearchBundle();
        }

        public override byte[] ReadFile(string fileName)
        {
            return base.ReadFile(fileName);
        }
    }
}
