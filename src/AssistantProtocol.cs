/// <summary>
/// Three header layouts: a size-and-type head, a five-uint IPC message head, and an
/// encrypted-packet head with magic, length and check data.
/// </summary>
public struct AssistantHead
{
    public uint uSize;
    public uint bDataType;
};

//IPC消息头
public struct IPCNetMessageHead
{
    public uint dwMessageSize;
    public uint dwMainID;
    public uint dwAssistantID;
    public uint dwHandleCode;
    public uint nVersion;
};

//加密包头
public struct CSEncryptHead
{
    public uint dwMagic;
    public ushort iPackMsgLen;
    public stCheckInfo sCheckData;
};
