/*
 * Connects a Unity game scene with the Lua side of the app. GameBase supplies virtual game-event
 * hooks, most of them empty. It also has helpers that send network data, turn seat indexes into
 * positions relative to the local player, and format amounts according to CommonBase.CurrencyRate.
 * LuaGameBase overrides the hooks and forwards each event to a same-named function in a Lua table
 * called LuaGameBase, through the LuaManager it caches in Awake. FileInit wraps a file-existence
 * check, and the static CshapTolLua class opens and closes Lua-built panels, either by calling Lua
 * functions by dotted name or by instantiating a hall prefab under a given parent.
 */
using System;
using System.IO;
using Common;
using LuaInterface;
using LuaFramework;
using UnityEngine;


/// <summary>
/// Base class for game scene scripts. Subclasses override the Action_ hooks, and each base version
/// either does nothing or calls a fixed Lua function.
/// </summary>
public class GameBase : CommonBase
{ 
    public GameBase()
    {

    }
    /// <summary>
    /// Installs a C# delegate at a Lua global path so Lua can call it like a function; calling it
    /// raises the LogicToUiRedDotRefresh event. A subclass that declares its own Awake must call
    /// this one, as LuaGameBase does, or the delegate is never installed.
    /// </summary>
    public void Awake()
    {
        LuaState lua = AppFacade.Instance.GetManager<LuaManager>("LuaScriptMgr").GetLua;
        lua["lobyUIRadio.GameChatTypeFunc"] = new EventDelegate(() => //lua里写成c#调用可以利用这种方式
        {
            EventManager.Instance.Excute(HallUIMsgDefine.LogicToUiRedDotRefresh);
        }); 

    }
   

    protected void GameBase_Init()
    {
        
    }
    /// <summary>
    /// Writes a log entry through LogUtility, then tells the Lua room script that game loading has
    /// finished.
    /// </summary>
    public virtual void GameBase_HideGameLoadingScene()
    {
        LogUtility.LogError(false, "GameBase_HideGameLoadingScene");
        LuaInter.CallLuaFunction("LobyUIRoom.LoadGameFinish");
    }
    public virtual void GameBase_StartListenData()
    {
        LuaInter.CallLuaFunction("LobyUIRoom.StartListenData");
    }
    /// <summary>
    /// Reads the saved music and sound switches, each defaulting to true when the key was never
    /// stored, and raises them as two separate audio events: background first, then effects.
    /// </summary>
    public virtual void Action_ResetBGVolume()
    {
        EventManager.Instance.Excute(AUDIOMANAGER.BGSOURCESWITCH, new EventParams(UICommonHelp.GetPlayerPrefsBool("is_open_music_game", true)));
        EventManager.Instance.Excute(AUDIOMANAGER.SOURCESWITCH, new EventParams(UICommonHelp.GetPlayerPrefsBool("is_open_sound_game", true)));
    }


    public virtual void Action_UserAgree(byte bDeskNO, 
                                            byte bDeskStation,
                                            byte bAgreeGame)
    {
    }

    public virtual void Action_Join_Queue()
    {

    }
    public virtual void CheckBankMoney(int Money)
    {

    }
    public virtual void Action_Requeue()
    {


    }

    public virtual void Action_ShowUserInfo()
    {
    }

    public virtual void Action_NO_MONEY_NOTI_GAME()
    {
        LuaInter.CallLuaFunction("GameSUserBaseInfo.KickOutOfThenRoom");
       
    }

    public virtual void Action_NoMoneyTickRoom()
    {
        
    }

    public virtual void Action_UserLeft(SUserBaseInfo userInfo)
    {
    }
    /// <summary>
    /// The default leave handling only asks Lua to quit. LuaGameBase makes the same call and then
    /// adds its own Lua notification.
    /// </summary>
    public virtual void Action_LeftGame()
    {
           GameBase_QuitGame();
    }
    public virtual void Action_NormalChat(CMD_GR_TalkData talkMsg)
    {

    }
    // 用户进入
    public virtual void Action_UserSit(SUserBaseInfo userInfo)
    {
    }
    // 断线
    public virtual void Action_UserCut(int deskStation)
    {
    }
    // 刷新用户信息
    public virtual void Action_RefleshUserInfo(SUserBaseInfo userInfo)
    {
    }

    public virtual void Action_UpateExpLevel(MSG_GR_UpdateLevel updateExpLevelInfo)
    {

    }

  
    /// <summary>
    /// Sends a message made of the two ids with no body, after logging them.
    /// </summary>
    public void SendGameData(int mainID, int assitID)
    {        
		LogUtility.LogError(false, "mainID = " + mainID + "   assitID = " + assitID);	
        NetworkManager.Instance.SendData(mainID, assitID);
    }


    /// <summary>
    /// data.Length is read for the log before sending, so a null array throws here rather than
    /// inside NetworkManager.
    /// </summary>
    public void SendGameData(byte[] data, int mainID, int assitID)
    {
        
        LogUtility.LogError(false, "mainID = " + mainID + "   assitID = " + assitID + "   data = " + data.Length);	
        NetworkManager.Instance.SendData(data, mainID, assitID);
    }

    /// <summary>
    /// Hands the struct to NetworkManager's generic send without logging; the struct constraint
    /// keeps reference types out.
    /// </summary>
    public void SendGameData<T>(T t, int mainID, int assitID) where T : struct
    {  
        NetworkManager.Instance.SendData<T>(t, mainID, assitID);
    }


    /// <summary>
    /// 消息体比结构体短时丢弃
    /// </summary>
    protected bool IsMatchLength<T>(byte[] dataMsg)
    {
        // Only a shorter message is rejected and a longer one passes. For example, with a 12-byte
        // struct, a 10-byte message returns false and a 16-byte one returns true.
        int length = DataParse.GetStructLength<T>();
        if (dataMsg.Length < length)
        {
            Debug.LogError("len not match! clent=" + length + " server=" + dataMsg.Length);
            return false;
        }
        return true;
    }

    /// <summary>
    /// Turns an absolute seat index into one relative to the local player's seat, wrapping by
    /// uDeskPeople. With uDeskPeople 4 and own seat 2, seat 2 gives 0, seat 3 gives 1, and seat 1
    /// gives -1 + 4 = 3.
    /// </summary>
    public int GetPlayerDirectionView(int deskIndex)
    {
        var ret = deskIndex - MyUserInfo.iDeskStation;
        if (ret < 0)
        {
            return uDeskPeople + ret;
        }
        return ret;
    }

    public void GameBase_QuitGame()
    {
        LuaInter.CallLuaFunction("LobyUIRoom.QuitGame");
    }

    /// <summary>
    /// At a CurrencyRate of 10000 the number is printed as is; any other rate is passed to
    /// CommonManager.ParseDataToUi together with the isDecimal flag.
    /// </summary>
    public static string ParseValue(double v, bool isDecimal = false)
    {
        if (CommonBase.CurrencyRate == 10000)
        {
            return v.ToString();
        }
        return CommonManager.ParseDataToUi(v, CommonBase.CurrencyRate, isDecimal);
    }

    /// <summary>
    /// 返回double类型的本位币
    /// </summary>
    /// <param name="v">V.</param>
    public static double ParseValueToDouble(double v, bool isDecimal = false)
    {
        if (CommonBase.CurrencyRate == 10000)
        {
            return v;
        }
        // At rate 1 the value is formatted through the UI string formatter and parsed back, so the
        // number matches the UI text. If that string does not parse, 0 is returned.
        if (CommonBase.CurrencyRate == 1)
        {
            var result = 0d;
            var str = CommonManager.ParseDataToUi(v, CommonBase.CurrencyRate, isDecimal);
            if (double.TryParse(str, out result))
            {
                return result;
            }
            return 0;
        }
        // With rate 100, v = 12345 gives 123.45.
        return v * CommonBase.CurrencyRate / 10000d;
    }

    /// <summary>
    /// At rate 10000 the string comes back untouched, without any check that it is numeric.
    /// </summary>
    public static string ParseValue(string v, bool isDecimal = false)
    {
        if (CommonBase.CurrencyRate == 10000)
        {
            return v;
        }

        if (CommonBase.CurrencyRate == 1)
        {
            return CommonManager.ParseDataToUi(v, CommonBase.CurrencyRate, isDecimal);
        }
        // double.Parse throws on non-numeric input. As in the double overload, fractions are
        // kept.
        return (double.Parse(v) * CommonBase.CurrencyRate / 10000d).ToString();
    }
    /// <summary>
    /// 返回转换货币且去到两位小数的本位币<格式参考  90.87  87.23  87.00 >
    /// </summary>
    /// <param name="v"></param>
    public static string ParseValueAddDot(double v)
    {
        // At rate 10000 the plain ToString form is returned, so 87 shows as "87" with no two fixed
        // decimals.
        if (CommonBase.CurrencyRate == 10000)
        {
            return v.ToString();
        }

        // Rate 1 and every other rate except 10000 end in the same ParseDataAddDot call.
        if (CommonBase.CurrencyRate == 1)
        {
            return CommonManager.ParseDataAddDot(v, CommonBase.CurrencyRate);
        }
        // Other rates scale by rate / 10000 and cut to two decimals, for example 12345 at rate 100
        // shows as "123.45".
        return CommonManager.ParseDataAddDot(v, CommonBase.CurrencyRate);
    }
}



/// <summary>
/// Game base whose hooks forward to functions in the Lua table LuaGameBase. Most handlers do
/// nothing while luamanager is still null, that is, before Awake has run.
/// </summary>
public class LuaGameBase : GameBase
{
    /// <summary>
    /// Set in Awake. The null checks in the handlers guard against calls made before that.
    /// </summary>
    LuaManager luamanager;
    /// <summary>
    /// Cache for the Lua HandleData function, filled only by a lookup that finds it.
    /// </summary>
    LuaFunction func;
    public LuaGameBase()
    {
       
    }
    /// <summary>
    /// Unity calls this Awake instead of GameBase.Awake, so base.Awake() is called explicitly to
    /// keep the chat delegate registration.
    /// </summary>
    void Awake()
    {
        base.Awake();
        luamanager = AppFacade.Instance.GetManager<LuaManager>("LuaScriptMgr");
    }

    public override void GameBase_HideGameLoadingScene()
    {
        base.GameBase_HideGameLoadingScene();
    }
    public override void GameBase_StartListenData()
    {
        base.GameBase_StartListenData();
    }

    /// <summary>
    /// The base class handles the message first; header and body then go to Lua packed in one
    /// netdata object. The lookup is cached only when it succeeds, so a missing Lua function is
    /// looked up again on the next message.
    /// </summary>
    public override void HandleData(_Define.NetMessageHead headStruct,byte[] dataMsg)
    {
        base.HandleData(headStruct, dataMsg);
        LuaState lua = luamanager.GetLua;
        if (func == null)
        {
             func = lua.GetFunction ("LuaGameBase.HandleData");
        }
        if (func != null) 
        {
            func.Call(new netdata(){headStruct=headStruct,mainMsg=dataMsg});
        }
    }

    public override void HandlePaoDian(_Define.NetMessageHead headStruct, byte[] mainData)
    {
        base.HandlePaoDian(headStruct, mainData);
        LuaState lua = luamanager.GetLua;
        // This local variable shadows the cached field, so the lookup runs on every call and
        // leaves the HandleData cache untouched.
        LuaFunction func = lua.GetFunction("LuaGameBase.HandlePaoDian");
        if (func != null)
        {
            func.Call(new netdata() { headStruct = headStruct, mainMsg = mainData });
        }
    }

    public override void OnApplicationQuit()
    {
        base.OnApplicationQuit();
        if (luamanager!=null )
        {
            luamanager.CallLuaFunction ("LuaGameBase.OnApplicationQuit");
        }
    }

    /// <summary>
    /// Does not call the base version, so the C# audio events are not raised here; the Lua function
    /// does the volume reset instead.
    /// </summary>
    public override void Action_ResetBGVolume()
    {
        if (luamanager != null)
        {
            luamanager.CallLuaFunction("LuaGameBase.Action_ResetBGVolume");
        }
    }

    public override void Action_UserAgree(byte bDeskNO, 
                                            byte bDeskStation,
                                            byte bAgreeGame)
    {
        if (luamanager !=null )
        {
            LuaState lua = luamanager.GetLua;
            LuaFunction func = lua.GetFunction("LuaGameBase.Action_UserAgree");
            // Passes the three bytes to Lua in the same order as the parameters.
            func.Call(bDeskNO,bDeskStation,bAgreeGame);
        }
    }

    public override void Action_Join_Queue()
    {
        if (luamanager !=null)
        {
            luamanager.CallLuaFunction("LuaGameBase.Action_Join_Queue");
        }
    }
    public override void CheckBankMoney(int Money)
    {
        if (luamanager != null)
        {
            luamanager.CallLuaFunction("LuaGameBase.CheckBankMoney",Money);
        }
    }
    public override void Action_Requeue()
    {
        if (luamanager != null)
        {
            luamanager.CallLuaFunction("LuaGameBase.Action_Requeue");
        }

    }

    public override void Action_ShowUserInfo()
    {
        if (luamanager !=null)
        {
            luamanager.CallLuaFunction("LuaGameBase.Action_ShowUserInfo");
        }
    }

    public override void Action_NO_MONEY_NOTI_GAME()
    {
        if (luamanager !=null)
        {
            luamanager.CallLuaFunction("LuaGameBase.Action_NO_MONEY_NOTI_GAME");
        }
    }

    public override void Action_NoMoneyTickRoom()
    {
        if (luamanager != null)
        {
            luamanager.CallLuaFunction("LuaGameBase.Action_NoMoneyTickRoom");
        }
    }

    public override void Action_UserLeft(SUserBaseInfo userInfo)
    {
        // Unlike most handlers here, this one has no luamanager check, so Awake must have run
        // first.
        LuaState lua = luamanager.GetLua;
        LuaFunction func = lua.GetFunction("LuaGameBase.Action_UserLeft");
        if (func != null)
        {
            func.Call(userInfo);
        }
    }
    public override void Action_LeftGame()
    {
        // The lobby script gets the quit request first, and the Lua game handler is notified
        // afterwards.
        GameBase_QuitGame();
        if (luamanager != null)
        {
            luamanager.CallLuaFunction("LuaGameBase.Action_LeftGame");
        }
    }
    public override void Action_NormalChat(CMD_GR_TalkData talkMsg)
    {
        if (luamanager != null)
        {
            luamanager.CallLuaFunction("LuaGameBase.Action_NormalChat", talkMsg);
        }
    }
    // 用户进入
    public override void Action_UserSit(SUserBaseInfo userInfo)
    {
        // Same as Action_UserLeft: there is no luamanager check, and the call is skipped only when
        // the Lua function is missing.
        LuaState lua = luamanager.GetLua;
        LuaFunction func = lua.GetFunction("LuaGameBase.Action_UserSit");
        if (func != null)
        {
            func.Call(userInfo);
        }
    }

    public override void Action_UserCut(int deskStation)
    {
        if (luamanager !=null)
        {
            luamanager.CallLuaFunction("LuaGameBase.Action_UserCut", deskStation);
        }
    }
    public override void Action_RefleshUserInfo(SUserBaseInfo userInfo)
    {
        if (luamanager !=null)
        {
            luamanager.CallLuaFunction("LuaGameBase.Action_RefleshUserInfo",userInfo);
        }

    }
    public override void Action_UpateExpLevel(MSG_GR_UpdateLevel updateExpLevelInfo)
    {
        if (luamanager !=null)
        {
            luamanager.CallLuaFunction("LuaGameBase.Action_UpateExpLevel", updateExpLevelInfo);
        }
        
    }
}

/**
 * C#做自己特有的功能
 * **/
public class FileInit
{
    /**
     * 文件是否存在
     * */
    public static bool FileExists(string path)
    {
        // File.Exists already returns false for null, empty or inaccessible paths, so this returns
        // exactly its result.
        if (File.Exists(path))
        {
            return true;
        }
        return false;
    }
}

/**
 * 给lua调用的欧相关的函数
 * **/
public static class CshapTolLua
{

    /// <summary>
    /// 显示messagebox
    /// </summary>
    public static void ShowMessageBox(string mestr,Action okbtn=null,Action cancel=null)
    {
        // Looks the Lua function up on every call. If MessageBox.Show is not defined, nothing is
        // shown and neither callback can ever run.
        LuaState lua = AppFacade.Instance.GetManager<LuaManager>("LuaScriptMgr").GetLua;
        LuaFunction func = lua.GetFunction("MessageBox.Show");
        if (func !=null)
        {
            EventDelegate okbutton = null;
            EventDelegate cancelbtn = null;
            // Each C# Action is wrapped in an EventDelegate so Lua can invoke it; a callback that
            // was not given stays null and reaches Lua as null.
            if (okbtn !=null)
            {
                okbutton = new EventDelegate(() => {
                    okbtn();
                });
            }

            if (cancel != null)
            {
                cancelbtn = new EventDelegate(() => {
                    cancel();
                });
            }

            func.Call(mestr, okbutton, cancelbtn);
        }
    }
    /// <summary>
    /// 关闭提示框
    /// </summary>
    public static void HideMessageBox()
    {
       
        LuaInter.CallLuaFunction("MessageBox.Close");
    }
    /// <summary>
    /// 设置Lbl活动文本
    /// </summary>
    public static void ShowLblMsgText(string mestr)
    {
        LuaState lua = AppFacade.Instance.GetManager<LuaManager>("LuaScriptMgr").GetLua;
        LuaFunction func = lua.GetFunction("LblMsgText.Show");
        if (func != null)
        {
            func.Call(mestr);
        }
    }

    public static void ShowLoadingMsg(string mestr)
    {
        LuaState lua = AppFacade.Instance.GetManager<LuaManager>("LuaScriptMgr").GetLua;
        LuaFunction func = lua.GetFunction("LoadingMsg.Show");
        if (func != null)
        {
            func.Call(mestr);
        }
    }

    public static void HildLoadingMsg()
    {
       
        LuaInter.CallLuaFunction("LoadingMsg.Hied");
    }

    /// <summary>
    /// 打开设置界面
    /// </summary>
    public static void OpenGameSet()
    {
       
        LuaInter.CallLuaFunction("LobyUIGameLoad.OpenGameSet");
    }
    /// <summary>
    /// 打开聊天界面
    /// </summary>
    public static void OpenChat(Transform parents=null)
    {
        // With a parent, the chat prefab is instantiated under it; without one, the lobby hall
        // manager opens chat through its button handler.
        if (parents != null)
        {
            CreateObj("UIRadio", parents);
        }
        else
        {
            LuaInter.CallLuaFunction("LobyHallUIManager.OnBtnChat");
        }
    }
    /// <summary>
    /// 打开银行界面
    /// </summary>
    public static void OpenBank(Transform parents=null)
    {
        // Same choice as OpenChat, using the bank prefab or the hall's bank button handler.
        if (parents != null)
        {
            CreateObj("UIBank", parents);
        }
        else
        {
            LuaInter.CallLuaFunction("LobyHallUIManager.OnBtnBank");
        }
    }

    public static void CloseChat()
    {
      
        LuaInter.CallLuaFunction("lobyUIRadio.OnMBtnClose");
    }
    public static void CloseBank()
    {
       
        LuaInter.CallLuaFunction("LobyUIBank.OnBtnClose");
    }
    /// <summary>
    /// 打开充值界面
    /// </summary>
    public static void OpenRecharge(Transform parents=null)
    {
        // Same choice as OpenChat, using the recharge prefab or the hall's recharge button
        // handler.
        if (parents != null)
        {
            CreateObj("UIRecharge", parents);
        }
        else
        {
            LuaInter.CallLuaFunction("LobyHallUIManager.OnBtnRecharge");
        }
    }

    static void CreateObj(string abname, Transform parents)
    {
        var resmanager = LuaHelper.GetResManager();
        // The bundle path embeds LuaInter.HallSkin as two digits, so skin 3 gives
        // Hall_03/Phone/Prefab/ui.u3d; abname picks the prefab inside it.
        resmanager.LoadPrefab(string.Format("Hall_{0}/Phone/Prefab/ui.u3d", LuaInter.HallSkin.ToString("00")),abname, objs =>
            {
                // Only the first loaded object is used; a null or empty result creates nothing.
                if (objs != null && objs.Length > 0)
                {
                    var obj = GameObject.Instantiate(objs[0]) as GameObject;
                    // Setting transform.parent keeps the world position, so local position and
                    // scale are reset afterwards to put the copy at the parent's origin at scale
                    // 1.
                    obj.transform.parent = parents;
                    obj.transform.transform.localPosition = Vector3.zero;
                    obj.transform.transform.localScale = Vector3.one;
                }
            });
    }

    /// <summary>
    /// 微信登录完成
    /// </summary>
    public static void LoginByWXToGame(string uniqueId, string nName, string sex)
    {
        // Forwards the three login values to Lua in order; nothing happens if
        // LobyLogin.LoginByWXToGame is not defined.
        LuaState lua = AppFacade.Instance.GetManager<LuaManager>("LuaScriptMgr").GetLua;
        LuaFunction func = lua.GetFunction("LobyLogin.LoginByWXToGame");
        if (func != null)
        {
            func.Call(uniqueId, nName, sex);
        }
    }

    public static void SetChatDotAction()
    {

    }

    public static void HideUIGameLoad()
    {

       
        LuaInter.CallLuaFunction("LobyUIGameLoad.Hied");
    }
    public static void OpenUIGameLoad()
    {
        
        LuaInter.CallLuaFunction("LobyUIGameLoad.Show");
    }

}
