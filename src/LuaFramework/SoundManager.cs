namespace LuaFramework
{
    /// <summary>
    /// The sound manager registered on AppFacade; the games play their sounds through AudioGameManager.
    /// </summary>
    public class SoundManager : Manager
    {
    }
}
