using UnityEngine;

namespace LuaFramework
{
    public static class Util
    {
        /// <summary>
        /// The folder the game's files are read from and written to, ending with "/".
        /// </summary>
        public static string DataPath
        {
            get { return Application.persistentDataPath + "/"; }
        }
    }
}
