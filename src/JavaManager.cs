/// <summary>
/// The bridge to the Android side of the app. This build runs on a PC, where PcManager is its
/// counterpart.
/// </summary>
public class JavaManager
{
    public static void StartUp()
    {
        PcManager.StartUp();
    }
}
