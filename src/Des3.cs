/*
 * Builds an encrypted packet for the socket layer. NewDataEncrypt fills a check-info header and
 * signs it with an MD5 digest over the login state, the message-head fields and the extension key.
 * It then passes both that header and the message body through DataNewProEncrypt, and joins magic,
 * length, header and body into the caller's buffer. The byte transform pairs position i with its
 * mirror n-1-i, may swap the pair, and XORs both bytes with the same key byte, so a second pass
 * with the same key restores the input.
 */
using UnityEngine;

using System;
using System.Text;
using LuaInterface;
using System.Security.Cryptography;

public class Des3
{

    public static bool NewDataEncrypt(_Define.NetMessageHead nethead, ref byte[] pOutputBuffer, byte[] pFixPwBuffer)
    {
        CSEncryptHead structMsgHead;
        structMsgHead = new CSEncryptHead();
        structMsgHead.dwMagic = DataParse.ENCRYPT_MAGIC;

        structMsgHead.sCheckData = new stCheckInfo();
        // Only an exactly empty login state gives user ID 0; a null login state fails this test
        // and reads the ID from MyUserInfo.
        if (CommonBase.szLoginState == string.Empty)
        {
            structMsgHead.sCheckData.unUserID = 0; //  解决魅族手机登陆时还没有ID号
        }
        else
        {
            structMsgHead.sCheckData.unUserID = (UInt32)CommonBase.MyUserInfo.uiUserID;
        }

        // Ticks counts 100-nanosecond intervals of local time; the same value goes into the struct
        // and into the digest string, so the two agree.
        structMsgHead.sCheckData.iMsgTime = System.DateTime.Now.Ticks;
        structMsgHead.sCheckData.szLoginState = new byte[32];
        structMsgHead.sCheckData.szMidInfo = new byte[32];

        // The sum is cast to ushort, so totals above 65535 wrap.
        structMsgHead.iPackMsgLen = (ushort)(NetSocket.EncryptHeadLength + nethead.dwMessageSize);

        // Only null skips the digest, and then both 32-byte fields keep the zero-filled arrays
        // allocated above; an empty login state still gets a digest.
        if (CommonBase.szLoginState != null)// 判断是否进行过登录
        {
            structMsgHead.sCheckData.szLoginState = CommonManager.StringToByteArray(CommonBase.szLoginState, 32);
            string strStd = string.Format("{0}|#|{1}|#|{2}|#|{3}|#|{4}|#|{5}|#|{6}|#|{7}|#|{8}|#|{9}|#|{10}",
                    CommonBase.szLoginState,
                    structMsgHead.sCheckData.iMsgTime,
                    structMsgHead.sCheckData.unUserID,
                    nethead.dwMessageSize,
                    nethead.dwMainID,
                    nethead.dwAssistantID,
                    nethead.dwHandleCode,
                    nethead.dwClientIP,
                    nethead.dwCheck,
                    nethead.uMsgSeq,
                    CommonManager.ByteArrayToString(pFixPwBuffer));        // pFixPwBuffer是扩展pw

            strStd = WebService.CommonUtil.MD5(strStd);
            structMsgHead.sCheckData.szMidInfo = CommonManager.StringToByteArray(strStd, 32);
        }

        // 对结构体CheckInfo进行加密
        byte[] szStructByte = DataParse.StructToBytes(structMsgHead.sCheckData);
        // pFixPwBuffer.Length is read here, so the key must be non-null; an empty key makes the
        // transform return false and no packet is built.
        if (!DataNewProEncrypt(ref szStructByte, pFixPwBuffer, pFixPwBuffer.Length))
        {
            return false;
        }

        // The body is transformed on a copy, so the caller's original array keeps its contents
        // after pOutputBuffer is replaced.
        byte[] szMsgData = new byte[pOutputBuffer.Length];//存储消息内容
        Array.Copy(pOutputBuffer, szMsgData, szMsgData.Length);
        if (!DataNewProEncrypt(ref szMsgData, pFixPwBuffer, pFixPwBuffer.Length))
        {
            return false;
        }

        // Layout written below: magic, the 2-byte ushort length, the encrypted check struct, then
        // the encrypted body; BitConverter uses machine byte order.
        pOutputBuffer = new byte[NetSocket.EncryptHeadLength + 28];

        int iSourceIndex = 0;

        byte[] szMagic = BitConverter.GetBytes(structMsgHead.dwMagic);
        Array.Copy(szMagic, 0, pOutputBuffer, iSourceIndex, szMagic.Length);
        iSourceIndex += szMagic.Length;

        byte[] szBytePackMsgLen = BitConverter.GetBytes(structMsgHead.iPackMsgLen);
        Array.Copy(szBytePackMsgLen, 0, pOutputBuffer, iSourceIndex, szBytePackMsgLen.Length);
        iSourceIndex += szBytePackMsgLen.Length;

        Array.Copy(szStructByte, 0, pOutputBuffer, iSourceIndex, szStructByte.Length);
        iSourceIndex += szStructByte.Length;

        Array.Copy(szMsgData, 0, pOutputBuffer, iSourceIndex, szMsgData.Length);

        return true;
    }

    /// <summary>
    /// 加密数据
    /// </summary>
    /// <param name="pInputBuffer"> 来源缓冲区</param>
    /// <param name="nInputLen"> 来源缓冲区长度</param>
    /// <param name="pOutputBuffer"> 目的缓冲区</param>
    /// <param name="pFixPwBuffer"> BYTE: 固定密钥缓冲区（指针）</param>
    /// <param name="nFixPwLen"> int: 固定密钥缓冲区长度</param>
    public static bool DataNewProEncrypt(byte[] pInputBuffer, int nInputLen, ref byte[] pOutputBuffer, byte[] pFixPwBuffer, int nFixPwLen)
    {
        //加密数据
        if (nInputLen <= 0 || nFixPwLen <= 0)
        {
            return false;
        }

        // The output is a fresh array of nInputLen bytes; only that prefix of pInputBuffer is
        // read, and pInputBuffer itself is not changed.
        byte[] tmp;
        tmp = new byte[nInputLen];
        pOutputBuffer = tmp;

        Array.Copy(pInputBuffer, 0, tmp, 0, nInputLen);

        // The loop runs n/2 times on the pair (i, n-1-i). With n=5 it touches (0,4) and (1,3) and
        // leaves index 2 unchanged. With a 3-byte key, step 0 uses key[2] and step 1 uses key[0].
        for (int i = 0; i < nInputLen / 2; i++)
        {
            byte cbPW = pFixPwBuffer[(i + 2) % nFixPwLen];
            // An odd key byte swaps the pair first; since both bytes are then XORed with the same
            // value, swap and XOR commute and a second pass undoes both.
            if ((cbPW & 0x01) > 0)
            {
                byte cbTemp = tmp[i];
                tmp[i] = tmp[nInputLen - 1 - i];
                tmp[nInputLen - 1 - i] = cbTemp;
            }

            tmp[i] ^= cbPW;
            tmp[nInputLen - 1 - i] ^= cbPW;
        }

        return true;
    }

    /// <summary>
    /// 加密数据
    /// </summary>
    /// <param name="pOutputBuffer"> 目的缓冲区</param>
    /// <param name="pFixPwBuffer"> BYTE: 固定密钥缓冲区（指针）</param>
    /// <param name="nFixPwLen"> int: 固定密钥缓冲区长度</param>
    public static bool DataNewProEncrypt(ref byte[] pOutputBuffer, byte[] pFixPwBuffer, int nFixPwLen)
    {
        //加密数据
        int nInputLen = pOutputBuffer.Length;

        // This is the same transform as the overload above, but it works in place on the passed
        // array; an empty array or a non-positive key length returns false with nothing changed.
        if (nInputLen <= 0 || nFixPwLen <= 0)
        {
            return false;
        }

        for (int i = 0; i < nInputLen / 2; i++)
        {
            byte cbPW = pFixPwBuffer[(i + 2) % nFixPwLen];
            if ((cbPW & 0x01) > 0)
            {
                byte cbTemp = pOutputBuffer[i];
                 pOutputBuffer[i] = pOutputBuffer[nInputLen - 1 - i];
                 pOutputBuffer[nInputLen - 1 - i] = cbTemp;
            }

            pOutputBuffer[i] ^= cbPW;
            pOutputBuffer[nInputLen - 1 - i] ^= cbPW;
        }

        return true;
    }
}
