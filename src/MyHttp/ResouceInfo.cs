namespace MyHttp
{
    /// <summary>
    /// 一个游戏的资源版本，ResouceInfo.gm 里每条4字节：gameid, version
    /// </summary>
    public class ResouceInfo
    {
        public ushort gameid; //游戏ID
        public ushort version; //资源版本
    }
}
