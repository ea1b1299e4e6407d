// Stand-in for the game server's framing: the frames of the client's NetSocket and Des3, written again here
// (stubs can't see src). A frame is plain (the 28-byte NetMessageHead, then the body) or encrypted: uint magic
// 0xFFFFFFFF, ushort total length, a 76-byte check block, the 28-byte head obfuscated with the key, then the body.
using System;
using System.Text;

static class GameFrame
{
    public const int HeadLength = 28;
    public const int EncryptHeadLength = 82;
    const uint Magic = 0xFFFFFFFF;

    // The same key text as the client's NetSocket, as it stands.
    static readonly byte[] Key = Encoding.UTF8.GetBytes("<DES_KEY_PLACEHOLDER>");

    // Des3.DataNewProEncrypt: its own inverse.
    static void Obfuscate(byte[] data, int offset, int length)
    {
        for (int i = 0; i < length / 2; i++)
        {
            byte pw = Key[(i + 2) % Key.Length];
            int a = offset + i;
            int b = offset + length - 1 - i;
            if ((pw & 0x01) > 0)
            {
                byte t = data[a];
                data[a] = data[b];
                data[b] = t;
            }
            data[a] ^= pw;
            data[b] ^= pw;
        }
    }

    // An encrypted frame with a blank check block (the client never reads it).
    public static byte[] Encode(uint main, uint sub, byte[] body)
    {
        byte[] frame = new byte[EncryptHeadLength + HeadLength + body.Length];
        BitConverter.GetBytes(Magic).CopyTo(frame, 0);
        BitConverter.GetBytes((ushort)frame.Length).CopyTo(frame, 4);
        BitConverter.GetBytes((uint)(HeadLength + body.Length)).CopyTo(frame, EncryptHeadLength);
        BitConverter.GetBytes(main).CopyTo(frame, EncryptHeadLength + 4);
        BitConverter.GetBytes(sub).CopyTo(frame, EncryptHeadLength + 8);
        Obfuscate(frame, EncryptHeadLength, HeadLength);
        body.CopyTo(frame, EncryptHeadLength + HeadLength);
        return frame;
    }

    // Reads the first frame of buffer[0..count): its length, 0 while it is incomplete, -1 when it is bad.
    public static int Decode(byte[] buffer, int count, out uint main, out uint sub, out byte[] body)
    {
        main = 0;
        sub = 0;
        body = null;
        if (count < 4)
        {
            return 0;
        }
        int length;
        int offset = 0;
        byte[] head = new byte[HeadLength];
        if (BitConverter.ToUInt32(buffer, 0) == Magic)
        {
            offset = EncryptHeadLength;
            if (count < 6)
            {
                return 0;
            }
            length = BitConverter.ToUInt16(buffer, 4);
            if (length < EncryptHeadLength + HeadLength)
            {
                return -1;
            }
            if (count < length)
            {
                return 0;
            }
            Array.Copy(buffer, EncryptHeadLength, head, 0, HeadLength);
            Obfuscate(head, 0, HeadLength);
            if (BitConverter.ToUInt32(head, 0) != length - EncryptHeadLength)
            {
                return -1;
            }
        }
        else
        {
            long size = BitConverter.ToUInt32(buffer, 0);
            if (size < HeadLength || size > buffer.Length)
            {
                return -1;
            }
            length = (int)size;
            if (count < length)
            {
                return 0;
            }
            Array.Copy(buffer, 0, head, 0, HeadLength);
        }
        main = BitConverter.ToUInt32(head, 4);
        sub = BitConverter.ToUInt32(head, 8);
        body = new byte[length - offset - HeadLength];
        Array.Copy(buffer, offset + HeadLength, body, 0, body.Length);
        return length;
    }
}
