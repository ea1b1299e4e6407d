/*
 * Declares two plain data holders. One holds a player's id, avatar number, frame, name, balance
 * and signature. The other is a pool notice made of three display strings: amount, winner name and
 * time.
 */
using System.Runtime.InteropServices;
namespace _313
{
    #region 奔驰宝马光与暗（8结构）0-7

    /// <summary>
    /// 客户端通用信息数据
    /// </summary>
    /// 
    [StructLayout(LayoutKind.Sequential)]
    public struct PlayerInfo
    {
        public int UserId;
        public uint UserImageNO;
        public uint iPhotoFrame;
        public string UserName;
        public long UserMoney;
        public string szGameSign;
    };

    /// <summary>
    /// 通知报池
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct BaoChiInfo
    {
        public string WinMoney;
        public string UserName;
        public string DataTime;
    };
    #endregion
}
