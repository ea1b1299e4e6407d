using _Define;

/// <summary>
/// One message of the game's server: its head and its body, as NetSocket cuts them.
/// </summary>
public class netdata
{
    public NetMessageHead headStruct;
    public byte[] mainMsg;
}
