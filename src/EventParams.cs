/// <summary>
/// EventManager 事件的参数
/// </summary>
public class EventParams
{
    public object[] Args { get; private set; }

    public EventParams(params object[] args)
    {
        // An explicit null argument is turned into an empty array, so Args is never null.
        Args = args ?? new object[0];
    }

    public object this[int index]
    {
        get { return Args[index]; }
    }
}
