/*
 * Header record made of a magic number, a message length and an 8-byte array. Its constructor
 * fills in DataParse.ENCRYPT_MAGIC and allocates the array.
 */
using MyTyper = MyTypeAttribute;
using _Define;
using LuaInterface;

public struct EncryptHead {
    public uint dwMagic;
    public int dwEncryptMsgLen;
    [MyTyper(8)]
    public byte[] szEncryptPw2;

    public EncryptHead(int v) {
        this.dwMagic = DataParse.ENCRYPT_MAGIC;
        this.dwEncryptMsgLen = 0;
        this.szEncryptPw2 = new byte[8];
    }
}
