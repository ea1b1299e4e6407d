/// <summary>
/// 心跳包包体
/// </summary>
public struct stCheckInfo
{
    public long iMsgTime;						/**< 服务器向客户端发送心跳回执时的时间. */
    public uint unUserID;						/**< 当前在线的用户ID. */
    /// <summary>
    /// In a new struct this array is null until something assigns it.
    /// </summary>
    [MyType(32)]
    public byte[] szLoginState;					/**< 登录状态. */
    [MyType(32)]
    public byte[] szMidInfo;					/**< 服务器向客户端发送心跳回执时的游戏ID. */
}
