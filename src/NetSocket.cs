/*
 * Keeps one TCP connection to a server and turns its byte stream into messages. Async_Connect
 * opens the socket, and ConnectCallBack starts the receive loop and sends an initial 1/1 message.
 * Each ReceiveCallback appends bytes to an 8 KB buffer, and DismantleData cuts complete packets
 * off its front. A packet is either an envelope starting with the encryption magic, whose inner
 * 28-byte header goes through Des3 with DEF_SELF_KEY, or a plain packet whose first 4 bytes give
 * its size. Each packet is passed to NetworkManager.AddEvent. Outgoing messages get a 28-byte
 * header and are sent asynchronously. CloseSocket resets the buffer and some shared login state.
 */
using System;
using System.Text;
using System.Net;
using System.Net.Sockets;
using LuaInterface;
using MyTyper = System.AttributeUsageAttribute;
using _Define;
using UnityEngine;

public class NetSocket
{
    /// <summary>
    /// Replaced on each connect and set to null by CloseSocket, so every use checks it for null
    /// first.
    /// </summary>
    public Socket ClientSocket;

    /// <summary>
    /// 缓冲数据大小
    /// </summary>
    private byte[] DataBuff = new byte[8192];

    /// <summary>
    /// 缓冲数据的长度
    /// </summary>
    private int CurDataLen = 0;

    /// <summary>
    /// 是否有加密
    /// </summary>
    private const bool IsNeedCrypt = true;

    /// <summary>
    /// 加密头大小
    /// </summary>
    public static int EncryptHeadLength;


    /// <summary>
    /// des加密 Key ， 登录服加密头的 加密KEY
    /// </summary>
    byte[] DEF_SELF_KEY = CommonManager.StringToByteArray("<DES_KEY_PLACEHOLDER>");
    private byte[] ByteCryPassDatas;

    /// <summary>
    /// Remember the last target so reconnect can repeat it. IP stays null until the first
    /// Async_Connect.
    /// </summary>
    private string IP;
    private int Port;

    /// <summary>
    /// EncryptHeadLength is static but set by each instance, from the packed size of CSEncryptHead.
    /// DismantleData relies on it for envelope offsets.
    /// </summary>
    public NetSocket()
    {
        ByteCryPassDatas = System.Text.Encoding.UTF8.GetBytes(LuaFramework.NetworkManager.MyPass);
        EncryptHeadLength = DataParse.GetStructLength<CSEncryptHead>();
    }

    /// <summary>
    /// Returns the host string unchanged and reports InterNetwork, whatever the input.
    /// </summary>
    static string GetIpV6(string hostOrHostName, out AddressFamily mIPType)
    {
        string HostStr = hostOrHostName;
        AddressFamily newAddressFamily = AddressFamily.InterNetwork;
        mIPType = newAddressFamily;
        return HostStr;
    }

    /// <summary>
    /// 异步连接
    /// </summary>
    /// <param name="ip"></param>
    /// <param name="port"></param>
    public void Async_Connect(string ip, int port)
    {
        try
        {
            // Closing a live socket first also clears the receive buffer, so the new connection
            // starts from an empty stream.
            if (IsConnect)
            {
                CloseSocket();
            }
            // Cleared even when no socket existed, so bytes left from a dropped connection are
            // never parsed together with new data.
            CurDataLen = 0;
            string StrIP = IP = ip;
            Port = port;
            AddressFamily newAddressFamily = AddressFamily.InterNetwork;
            // Resolves a host name or parses a literal address. A resolution failure throws and is
            // handled by the catch below.
            IPAddress[] ip_add = Dns.GetHostAddresses(IP);
            if (ip_add.Length < 0)
            {
                Debug.LogError("host invalid 主机地址无效");
                return;
            }
            // The first resolved address decides the socket family, so an IPv6-only host gets an
            // IPv6 socket. BeginConnect is given the host string and resolves it itself.
            if (ip_add[0].AddressFamily == AddressFamily.InterNetworkV6)//IsIPv6
            {
                newAddressFamily = AddressFamily.InterNetworkV6;
            }
            else
            {
                newAddressFamily = AddressFamily.InterNetwork;
            }
            ClientSocket = new Socket(newAddressFamily, SocketType.Stream, ProtocolType.Tcp);

            // The socket is passed as state, so the callback examines the exact socket this
            // attempt used.
            ClientSocket.BeginConnect(StrIP, Port, new AsyncCallback(ConnectCallBack), ClientSocket);//异步连接
        }
        catch (Exception e)
        {
            // Resolution or socket errors are reported to the Lua side as ConnectErro, and any
            // socket already created is released.
            LogUtility.Log(false, "连接失败  ex:" + e.Message);
            LuaFramework.NetworkManager.ConnectErro();
            CloseSocket();
        }
    }

    /// <summary>
    /// 重连
    /// </summary>
    public void reconnect()
    {
        // There is no target to reconnect to before the first Async_Connect.
        if (IP == null)
        {
            return;
        }
        Async_Connect(IP, Port);
    }


    /// <summary>
    /// 异步连接回调处理  
    /// </summary>
    /// <param name="asyncConnect"></param>
    private void ConnectCallBack(IAsyncResult asyncConnect)
    {
        Socket mClientSocket = (Socket)asyncConnect.AsyncState;
        if (mClientSocket != null)
        {
            try
            {
                // The receive is posted before ConnectSuccess and before the first send, so a fast
                // reply from the server already has a buffer waiting.
                if (mClientSocket.Connected)
                {
                    Receive();   //开始接收数据
                    LuaFramework.NetworkManager.ConnectSuccess();

                    // Main and assistant id 1/1 with no body. The header-only SendData overload
                    // sends this pair unencrypted.
                    SendData(1, 1, 0u);   //发送服务器版本验证信息

                }
                else
                {
                    LuaFramework.NetworkManager.ConnectErro();

                    CloseSocket();
                }
            }
            catch (SocketException e)
            {
                LogUtility.LogError(false, " SocketException  ex:" + e.Message);
                LuaFramework.NetworkManager.ConnectErro();
                CloseSocket();
            }
            catch (Exception e)
            {
                LogUtility.Log(false, " Exception ex:" + e.ToString());
                LuaFramework.NetworkManager.ConnectErro();
                CloseSocket();
            }
        }
        else
        {
            LogUtility.LogError(false, "clientSocket is NULL!");
            LuaFramework.NetworkManager.ConnectErro();
            CloseSocket();
        }
    }

    /// <summary>
    /// 处理缓存中的数据
    /// </summary>
    public void DismantleData()
    {
        // Loops so that several packets arriving together are all dispatched. An incomplete packet
        // returns early and waits for the next receive.
        while (CurDataLen > 4)
        {
            // The first 4 bytes are either the encryption magic or, for a plain packet, its total
            // size.
            UInt32 dwHead = BitConverter.ToUInt32(DataBuff, 0);
            //是否开启加密
            if (IsNeedCrypt && dwHead == DataParse.ENCRYPT_MAGIC)
            {
                //数据长度不够加密头长度，等待下一次接收完整的数据
                if (CurDataLen < EncryptHeadLength)
                {
                    return;
                }
                // The envelope length is read as 16 bits at offset 4, and it must also fit within
                // the 8192-byte buffer.
                UInt16 dwEncryptMsgLen = BitConverter.ToUInt16(DataBuff, 4);
                //包大小异常
                if (dwEncryptMsgLen < EncryptHeadLength + 28 || dwEncryptMsgLen > DataBuff.Length)
                {
                    LogUtility.LogError(false, "数据异常!!!");
                    LuaFramework.NetworkManager.DissConnect();
                    CloseSocket();
                    return;
                }
                //加密头会包含后面数据总大小，接收数据长度不够数据总大小等待下一次接收完整的数据
                if (CurDataLen < dwEncryptMsgLen)
                {
                    return;
                }
                // The 28 bytes just after the envelope header are the message header. They pass
                // through Des3.DataNewProEncrypt in place before being parsed.
                int len = 28;
                byte[] bytes = new byte[len];
                Array.Copy(DataBuff, EncryptHeadLength, bytes, 0, len);

                bool b = Des3.DataNewProEncrypt(ref bytes, DEF_SELF_KEY, DEF_SELF_KEY.Length);

                //解密大厅报文头
                if (!b)
                {
                    return;
                }
                NetMessageHead myHead = DataParse.BytesToStruct<NetMessageHead>(bytes);
                //报文大小需在加密包范围内
                if (myHead.dwMessageSize < 28 || (long)EncryptHeadLength + myHead.dwMessageSize > dwEncryptMsgLen)
                {
                    LogUtility.LogError(false, "数据异常!!!");
                    LuaFramework.NetworkManager.DissConnect();
                    CloseSocket();
                    return;
                }
                //剩余数据大小
                dwHead = myHead.dwMessageSize - 28;
                byte[] mainMsg = new byte[dwHead];
                Array.Copy(DataBuff, EncryptHeadLength + 28, mainMsg, 0, dwHead);
                netdata netData = new netdata
                {
                    headStruct = myHead,
                    mainMsg = mainMsg
                };
                // The header and body are queued together as one event; the whole envelope is then
                // consumed below, including any bytes past the message.
                LuaFramework.NetworkManager.AddEvent(netData);
                //清空信息包的信息
                Array.Clear(DataBuff, 0, dwEncryptMsgLen);
                //处理完毕的数据缓存清空，将剩余数据向前移，待处理的数据代销减少
                int beishengyu = CurDataLen - dwEncryptMsgLen;

                // Unconsumed bytes move to the front so the next packet starts at offset 0. For
                // example, 300 buffered bytes and a 120-byte envelope leave 180 bytes moved down.
                if (beishengyu > 0)
                {
                    DataParse.MemCpy(DataBuff, DataBuff, 0, dwEncryptMsgLen, beishengyu);
                }
                CurDataLen = beishengyu;
            }
            else if (CurDataLen >= 28)
            {
                //减去一个包的长度，等待下一次接收完整的包
                int beishengyu = CurDataLen - (int)dwHead;
                // In a plain packet, dwHead is the total size including the 28-byte header. If
                // fewer bytes are buffered, the loop waits for more.
                if (beishengyu < 0)
                {
                    return;
                }
                //待接收的包大小异常。引发断线
                if (dwHead < 28 || dwHead > DataBuff.Length)
                {
                    LogUtility.LogError(false, "数据异常!!!");
                    LuaFramework.NetworkManager.DissConnect();
                    CloseSocket();
                    return;
                }
                byte[] ReceiveData = new byte[dwHead];
                //复制接收的数据包
                Array.Copy(DataBuff, ReceiveData, dwHead);
                byte[] mainMsg;
                byte[] netHead = DataParse.ReceiveData(ReceiveData, out mainMsg,28);

                NetMessageHead myHead = DataParse.BytesToStruct<NetMessageHead>(netHead);
                netdata netData = new netdata
                {
                    headStruct = myHead,
                    mainMsg = mainMsg
                };

                LuaFramework.NetworkManager.AddEvent(netData);
                //接收数据缓存清空，将剩余数据向前移，待处理的数据代销减少
                Array.Clear(DataBuff, 0, (int)dwHead);
                // Leftover bytes shift down by the packet size, as in the encrypted path.
                if (beishengyu > 0)
                {
                    DataParse.MemCpy(DataBuff, DataBuff, 0, (int)dwHead, beishengyu);
                }
                CurDataLen = beishengyu;
            }
            else
            {
                // Not an envelope and fewer than 28 bytes buffered, so wait for more data.
                return;
            }
        }
    }

    /// <summary>
    /// 异步发送，从lua层执行的方法
    /// </summary>
    /// <param name="sendBuffer"></param>
    public void Async_Send(byte[] sendBuffer)
    {
        // When there is no connected socket, the send is skipped without notice. Only errors
        // raised by BeginSend itself are caught here; later ones surface in SendCallback.
        try
        {
            if (ClientSocket != null && ClientSocket.Connected)
            {
                IAsyncResult result = ClientSocket.BeginSend(sendBuffer, 0, sendBuffer.Length, SocketFlags.None, new AsyncCallback(SendCallback), ClientSocket);
            }
        }
        catch (Exception e)
        {
            LogUtility.Log(false, "发送数据时出现异常 " + e.ToString());
            LuaFramework.NetworkManager.DissConnect();
            CloseSocket();

        }
    }


    /// <summary>
    /// lua层不会调用此方法 不再用
    /// </summary>
    public void SendData<T>(T t, int mainId, int assistantID) where T : struct
    {
        // Packs the struct with DataParse and passes the bytes to the byte-array overload.
        byte[] msgdata = DataParse.StructToBytes(t);

        SendData(msgdata, mainId, assistantID);
    }

    public void SendData(byte[] mainMsg, int mainId, int assistantID)
    {
        NetMessageHead myhead = new NetMessageHead();
        // Size counts the 28-byte header plus the body, so a 12-byte body gives 40.
        myhead.dwMessageSize = (uint)(28 + mainMsg.Length);
        myhead.dwMainID = (uint)mainId;
        myhead.dwAssistantID = (uint)assistantID;
        myhead.dwClientIP = LuaFramework.NetworkManager.MyIp;
        //外部采用的 了特定的Check
        myhead.dwCheck = 20170601;
        //header
        byte[] headmsg = DataParse.StructToBytes(myhead);
        // Rewrites headmsg in place. If it reports failure, the message is dropped without being
        // sent and nobody is notified.
        bool b = Des3.NewDataEncrypt(myhead, ref headmsg, DEF_SELF_KEY);
        if (!b)
        {
            return;
        }
        // Header and body are joined into one buffer so they go out in a single BeginSend.
        byte[] sendByte = new byte[headmsg.Length + mainMsg.Length];

        Array.Copy(headmsg, 0, sendByte, 0x00, headmsg.Length);
        Array.Copy(mainMsg, 0, sendByte, headmsg.Length, mainMsg.Length);

        Async_Send(sendByte);
    }

    public void SendData(int mainId, int assistantID, uint uCheck = 0)
    {
        NetMessageHead myhead = new NetMessageHead();
        // The header alone is the whole message, so its size is 28.
        myhead.dwMessageSize = 28;
        myhead.dwMainID = (uint)mainId;
        myhead.dwAssistantID = (uint)assistantID;
        myhead.dwCheck = uCheck;
        myhead.dwClientIP = LuaFramework.NetworkManager.MyIp;
        //外部采用的 了特定的Check
        myhead.dwCheck = 20170601;
        //header
        byte[] headmsg = DataParse.StructToBytes(myhead);
        // Only the 1/1 message is sent with a plain header; every other id pair is encrypted
        // first.
        if (mainId != 1 || assistantID != 1)
        {
            bool b = Des3.NewDataEncrypt(myhead, ref headmsg, DEF_SELF_KEY);
            if (!b)
            {
                return;
            }
        }

        Async_Send(headmsg);
    }

    /// <summary>
    /// 发送回调函数
    /// </summary>
    /// <param name="asyncSend"></param>
    private void SendCallback(IAsyncResult asyncSend)
    {
        try
        {
            // This local shadows the field, so EndSend completes the socket the send was started
            // on.
            Socket ClientSocket = (Socket)asyncSend.AsyncState;
            if (ClientSocket != null && ClientSocket.Connected)
            {
                ClientSocket.EndSend(asyncSend);
            }
            else
                LogUtility.Log(false, "  发送消息出错");
        }
        catch (Exception e)
        {
            LogUtility.Log(false, "  发送消息出错 ex:" + e.ToString());
        }
    }


    /// <summary>
    /// Formats 4 bytes as IPv4 text or 16 bytes as IPv6 text; any other length makes IPAddress
    /// throw.
    /// </summary>
    public string GetIPByBytes(byte[] byteData)
    {
        IPAddress address = new IPAddress(byteData);
        return address.ToString();
    }

    /// <summary>
    /// 接收数据方法
    /// </summary>
    private void Receive()
    {
        if (ClientSocket != null && ClientSocket.Connected)
        {
            try
            {          
                
                // Each receive gets a new 2048-byte buffer, so one read delivers at most 2048
                // bytes for ReceiveCallback to copy into DataBuff.
                StateObject state = new StateObject(2048, ClientSocket);
                //一定要把下面代码放在StateObject实例化之后  
                ClientSocket.BeginReceive(state.sBuffer , 0, state.sBuffer.Length, SocketFlags.None, new AsyncCallback(ReceiveCallback), state);
            }
            catch (Exception e)
            {
                System.Net.IPEndPoint ipe = (System.Net.IPEndPoint)ClientSocket.RemoteEndPoint;
                LogUtility.LogError(false, "Receive 服务断开连接！{0} ip:{1} port:{2}", e.Message, ipe.Address, ipe.Port);
            }
        }
    }

    /// <summary>
    /// Pairs the buffer a receive fills with the socket it was posted on, and is passed as the
    /// async state.
    /// </summary>
    private class StateObject
    {
        //注意这两行的位置  
        internal byte[] sBuffer;
        internal Socket sSocket;

        internal StateObject(int size, Socket sock)
        {
            sBuffer = new byte[size];
            sSocket = sock;
        }
    }

    /// <summary>
    /// 接收回调处理
    /// </summary>
    /// <param name="asyncReceive"></param>
    private void ReceiveCallback(IAsyncResult asyncReceive)
    {
        try
        {
            StateObject mStruct = (StateObject)asyncReceive.AsyncState;
            if (mStruct.sSocket == null)
            {
                LogUtility.Log(false, "套接字为空，获得消息失败");
                LuaFramework.NetworkManager.ConnectErro();
                CloseSocket();
                return;
            }

            if (!mStruct.sSocket.Connected)
            {
                LogUtility.Log(false, "连接断开");
                LuaFramework.NetworkManager.DissConnect();
                CloseSocket();
                return;
            }
            // EndReceive returns 0 once the peer has closed the connection, which is handled below
            // as a disconnect.
            int length = mStruct.sSocket.EndReceive(asyncReceive);
            if (length <= 0)
            {
                LogUtility.LogError(false, "length error  接收到的数据小于0");
                LuaFramework.NetworkManager.DissConnect();
                CloseSocket();
                return;
            }
            if (length + CurDataLen > DataBuff.Length)
            {
                LogUtility.LogError(false, "缓冲太小  length:" + length + "  CurDataLen:" + CurDataLen + "  DataBuff.Length:" + DataBuff.Length);
                return;
            }
            // New bytes go after those already buffered. For example, 100 pending plus 60 received
            // makes CurDataLen 160, and then every complete packet is dispatched.
            DataParse.MemCpy(DataBuff, mStruct.sBuffer, CurDataLen, 0, length);
            CurDataLen += length;
            DismantleData();


            // The next receive is posted only after parsing, so receive callbacks on this socket
            // do not overlap while DataBuff is being changed.
            Receive();

        }
        catch (Exception e)
        {
            LuaFramework.NetworkManager.DissConnect();
            CloseSocket();
            LogUtility.LogError(false, "   ReceiveCallback:" + e.Message);
        }
    }

    /// <summary>
    /// False when there is no socket; otherwise the socket's Connected flag, which reflects its
    /// last I/O operation.
    /// </summary>
    public bool IsConnect
    {
        get
        {
            if (ClientSocket == null)
            {
                return false;
            }
            return ClientSocket.Connected;
        }
    }


    public void CloseSocket()
    {
        try
        {
            // The buffer and shared login state are reset before the null check, so they are
            // cleared even when no socket exists.
            DataBuff = new byte[8192];
            CurDataLen = 0;
            CommonBase.szLoginState = string.Empty;
            CommonBase.MyUserInfo.iDeskStation = 255;
            if (ClientSocket == null)
            {
                return;
            }
            if (IsConnect)
            {
                // Shutdown is attempted only while connected, because it throws on an unconnected
                // socket.
                ClientSocket.Shutdown(SocketShutdown.Both);
            }
            ClientSocket.Close();
            // Nulling the field makes IsConnect false and lets the next Async_Connect create a new
            // socket.
            ClientSocket = null;
        }
        catch (Exception e)
        {
            LogUtility.LogError(false, "   CloseSocket Erro:" + e.Message);
        }
    }

}
