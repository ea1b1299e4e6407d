using LuaFramework;

/// <summary>
/// The application's facade: StartUp runs StartUpCommand, which adds the managers.
/// </summary>
public class AppFacade : Facade
{
    public const string START_UP = "StartUp";

    static AppFacade instance;

    public static AppFacade Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new AppFacade();
            }
            return instance;
        }
    }

    public void StartUp()
    {
        RegisterCommand(START_UP, typeof(StartUpCommand));
        SendMessageCommand(START_UP);
        RemoveCommand(START_UP);
    }
}
