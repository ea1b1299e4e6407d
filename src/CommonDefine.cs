/*
 * Shared contracts: a controller registers command types under message names and binds views to
 * command names, commands execute against an IMessage carrying a name, body and type, and views
 * receive messages through OnMessage; also a point, a five-byte buffer and audio event IDs.
 */
using System;

public interface ICommand
{
    void Execute(IMessage message);
}

public interface IController
{
    void RegisterCommand(string messageName, Type commandType);
    void RegisterViewCommand(IView view, string[] commandNames);
    void ExecuteCommand(IMessage message);
    void RemoveCommand(string messageName);
    void RemoveViewCommand(IView view, string[] commandNames);
    bool HasCommand(string messageName);
}

public interface IMessage
{
    string Name { get; }
    object Body { get; set; }
    string Type { get; set; }
    string ToString();
}

public interface IView
{
    void OnMessage(IMessage message);
}

public delegate void PoolEnvent_Crea<T>(T t);
public delegate T PoolEnvent<T>(int ID);

public struct POINT
{
    public int x;
    public int y;
};

public struct BYTE_5
{
    [MyType(5)]
    public byte[] data;
};

//声音管理
public enum AUDIOMANAGER : ulong
{
    /// <summary>
    /// Audio IDs run 70101000 to 70101006, apart from the 10101xxx hall UI IDs.
    /// </summary>
    PLAYSOURCE      = 70101000,
    STOPSOMESOURCE  = 70101001,
    STOPALLSOURCE   = 70101002,
    PLAYBGSOURCE    = 70101003,
    STOPBGSOURCE    = 70101004,
    SOURCESWITCH    = 70101005,
    BGSOURCESWITCH  = 70101006,
}
