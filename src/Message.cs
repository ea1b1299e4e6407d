/// <summary>
/// A named message with a body, handed to commands and views.
/// </summary>
public class Message : IMessage
{
    public Message(string name, object body = null, string type = null)
    {
        Name = name;
        Body = body;
        Type = type;
    }

    public string Name { get; private set; }

    public object Body { get; set; }

    public string Type { get; set; }

    public override string ToString()
    {
        return "Notification Name: " + Name + " Body: " + (Body == null ? "null" : Body.ToString()) + " Type: " + (Type ?? "null");
    }
}
