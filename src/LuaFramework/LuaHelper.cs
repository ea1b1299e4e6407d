/*
 * Gives Lua static accessors that fetch the resource, game and game-resource managers from
 * AppFacade under their ManagerName keys, so scripts need no generic call.
 */
namespace LuaFramework
{
    public static class LuaHelper
    {
        public static ResourceManager GetResManager()
        {
            return AppFacade.Instance.GetManager<ResourceManager>(ManagerName.Resource);
        }

        public static GameManager GetGameManager()
        {
            return AppFacade.Instance.GetManager<GameManager>(ManagerName.Game);
        }

        public static GameResourceManager GetGameResManager()
        {
            return AppFacade.Instance.GetManager<GameResourceManager>(ManagerName.GameResource);
        }
    }
}
