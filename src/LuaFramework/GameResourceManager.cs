namespace LuaFramework
{
    /// <summary>
    /// Loads the resources of the game that is being played, whose id is GameId.
    /// </summary>
    public class GameResourceManager : ResourceManager
    {
        public static uint GameId;
    }
}
