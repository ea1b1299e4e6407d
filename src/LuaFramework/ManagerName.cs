/*
 * String keys under which managers are registered with, and looked up from, AppFacade.
 */
namespace LuaFramework {
    public class ManagerName {
        /// <summary>
        /// StartUpCommand registers with this key, and TemLuaBehaviour uses it to reach the
        /// LuaState.
        /// </summary>
        public const string Lua = "LuaScriptMgr";
        public const string Game = "GameManager";
        public const string Timer = "TimeManager";
        public const string Sound = "SoundManager";
        public const string Panel = "PanelManager";
        public const string Network = "NetworkManager";
        public const string Resource = "ResourceManager";
        public const string GameResource = "GameResourceManager";
        public const string Thread = "ThreadManager";
        public const string ObjectPool = "ObjectPoolManager";
    }
}
