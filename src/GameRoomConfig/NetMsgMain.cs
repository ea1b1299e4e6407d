namespace GameRoomConfig
{
    /// <summary>
    /// 游戏房间的主消息ID
    /// </summary>
    public enum NetMsgMain : uint
    {
        /// <summary>
        /// GameManager.HandleData drops every message whose main ID differs from this.
        /// </summary>
        ASS_GR_GAME_BASE = 2000180,     //游戏消息（MAIN_MSG_TYPE.MDM_GM_GAME_NOTIFY）
    }
}
