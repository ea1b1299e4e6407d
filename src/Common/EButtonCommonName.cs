namespace Common
{
    /// <summary>
    /// 按钮下常用子节点的名字
    /// </summary>
    public enum EButtonCommonName
    {
        Background,
    }
}
