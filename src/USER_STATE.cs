/// <summary>
/// 玩家状态
/// </summary>
public enum USER_STATE
{
    /// <summary>
    /// Numbered from 0 by position up to USER_WATCH_GAME (4); inserting a member shifts them.
    /// </summary>
    USER_NO_STATE   = 0 ,
    USER_LOOK_STATE,
    USER_SITTING ,
    USER_ARGEE  ,
    USER_WATCH_GAME ,
	USER_WATCH_SIT = 6,			//旁观坐下
	USER_DESK_AGREE	= 5,		//每桌同意标志
    USER_CUT_GAME   = 20, // 游戏中断线
    /// <summary>
    /// Takes 21 implicitly, one above USER_CUT_GAME.
    /// </summary>
    USER_PLAY_GAME                  // 游戏中状态
}
