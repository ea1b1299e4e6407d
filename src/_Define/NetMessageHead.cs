using System;
/// <summary>
/// 服务器定义信息
/// </summary>
namespace _Define
{
    /// <summary>
    /// 数据包标识的结构体
    /// </summary>
    public struct NetMessageHead
    {
        /// <summary>
        /// 消息大小
        /// </summary>
        public UInt32 dwMessageSize;
        /// <summary>
        /// 主消息类型
        /// </summary>
        public UInt32 dwMainID;
        /// <summary>
        /// 副消息类型
        /// </summary>
        public UInt32 dwAssistantID;
        /// <summary>
        /// 处理代码
        /// </summary>
        public UInt32 dwHandleCode;
        /// <summary>
        /// 连接客户端的IP地址
        /// </summary>
        public UInt32 dwClientIP;
        /// <summary>
        /// 校验值
        /// </summary>
        public UInt32 dwCheck;
        /// <summary>
        /// 传输唯一标识
        /// </summary>
        public UInt32 uMsgSeq;
    }
}
