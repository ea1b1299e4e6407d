namespace EnumUtils
{
    /// <summary>
    /// 列表数据发送状态
    /// </summary>
    public enum E_ListDataInfo : int
    {
        /// <summary>
        /// Starts at 1, so 0 is not a defined state.
        /// </summary>
        SendMsgList_Part    = 1, //部分列表
        SendMsgList_Finish  = 2  //全部列表
    };
}
