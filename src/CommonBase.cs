using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base of every game's message receiver: NetworkManager hands it the messages of the game's
/// server. The statics hold the player and the room that the hall sets.
/// </summary>
public class CommonBase : MonoBehaviour
{
    public static SUserBaseInfo MyUserInfo = new SUserBaseInfo();

    /// <summary>
    /// 10000 shows amounts as they are.
    /// </summary>
    public static int CurrencyRate = 10000;

    public static string szLoginState = string.Empty;
    public static bool IsShowChat;
    public static bool IsShowBank;
    public static bool IsShowBankTransfer;
    public static long iLessMoney2Enter;
    public static string szGameRoomName = string.Empty;
    public static int iBasePoint;
    public static uint dwRoomRule;

    /// <summary>
    /// 桌子人数
    /// </summary>
    public int uDeskPeople;

    /// <summary>
    /// 房间内的玩家
    /// </summary>
    public List<SUserBaseInfo> UserBaseInfo = new List<SUserBaseInfo>();

    public virtual void HandleData(_Define.NetMessageHead headStruct, byte[] dataMsg)
    {
    }

    public virtual void HandlePaoDian(_Define.NetMessageHead headStruct, byte[] mainData)
    {
    }

    public virtual void OnApplicationQuit()
    {
    }

    /// <summary>
    /// Keeps UserBaseInfo in the seat events of the games that read it: a player sits down.
    /// </summary>
    protected void KeepUserSit(SUserBaseInfo userInfo)
    {
        KeepUserLeft(userInfo);
        UserBaseInfo.Add(userInfo);
    }

    protected void KeepUserLeft(SUserBaseInfo userInfo)
    {
        UserBaseInfo.RemoveAll(u => u.uiUserID == userInfo.uiUserID);
    }

    /// <summary>
    /// null when the user is not in UserBaseInfo.
    /// </summary>
    public SUserBaseInfo GetUserItemInfoById(int userId)
    {
        foreach (SUserBaseInfo user in UserBaseInfo)
        {
            if (user.uiUserID == userId)
            {
                return user;
            }
        }
        return null;
    }
}
