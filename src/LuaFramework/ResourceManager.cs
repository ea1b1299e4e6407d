using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace LuaFramework
{
    /// <summary>
    /// Loads assets from the asset bundles of the data folder. A bundle stays loaded once opened.
    /// </summary>
    public class ResourceManager : Manager
    {
        readonly Dictionary<string, AssetBundle> bundles = new Dictionary<string, AssetBundle>();

        /// <summary>
        /// Loads the asset from the bundle (a path under Util.DataPath) and hands it on in the next
        /// frame; the callback gets null when the bundle or the asset can't be loaded.
        /// </summary>
        public void LoadPrefab(string abName, string assetName, Action<UnityEngine.Object[]> func)
        {
            StartCoroutine(OnLoadAsset(abName, assetName, func));
        }

        IEnumerator OnLoadAsset(string abName, string assetName, Action<UnityEngine.Object[]> func)
        {
            yield return null;
            AssetBundle bundle;
            if (!bundles.TryGetValue(abName, out bundle) || bundle == null)
            {
                bundle = AssetBundle.LoadFromFile(Util.DataPath + abName);
                if (bundle != null)
                {
                    bundles[abName] = bundle;
                }
            }
            UnityEngine.Object asset = bundle == null ? null : bundle.LoadAsset(assetName);
            if (func != null)
            {
                func(asset == null ? null : new UnityEngine.Object[] { asset });
            }
        }

        void OnDestroy()
        {
            foreach (AssetBundle bundle in bundles.Values)
            {
                if (bundle != null)
                {
                    bundle.Unload(true);
                }
            }
            bundles.Clear();
        }
    }
}
