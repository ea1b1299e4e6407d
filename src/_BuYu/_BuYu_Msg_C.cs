/// <summary>
/// 捕鱼C#
/// </summary>
namespace _BuYu
{
    //鱼轨迹
    public struct CMD_S_FishTrace
    {
        public byte btFishKind;               //物体类型
        public byte FishKindGroup1;
        public byte FishKindGroup2;
        public uint dwFishID;                //物体 ID
        public short nInitCount;                //初始化数量
    }

    /// 软件设置代理
    public delegate void mydelegate(long mytotalMoney);
}
