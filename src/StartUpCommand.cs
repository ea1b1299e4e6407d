/*
 * Startup command that registers the core managers with AppFacade under their ManagerName keys,
 * with LuaManager first and GameManager last, and then starts JavaManager.
 */
using LuaFramework;
using UnityEngine;


/// <summary>
/// 初始化程序结构，进入游戏前的准备都在这里
/// </summary>
public class StartUpCommand : ControllerCommand {
    public StartUpCommand() {
    }

    public override void Execute(IMessage message) {

        //这些是核心的程序集

        //脚本调用管理
        AppFacade.Instance.AddManager<LuaManager>(ManagerName.Lua);

        // 声效管理
        AppFacade.Instance.AddManager<SoundManager>(ManagerName.Sound);

        //线程中调用
        AppFacade.Instance.AddManager<ThreadManager>(ManagerName.Thread);

        //web连接管理
        AppFacade.Instance.AddManager<NetworkManager>(ManagerName.Network);

        //资源加载管理
        AppFacade.Instance.AddManager<ResourceManager>(ManagerName.Resource);

        AppFacade.Instance.AddManager<GameResourceManager>(ManagerName.GameResource);

        // GameManager comes after LuaManager; its Start calls LuaManager.InitStart and its
        // OnDestroy closes LuaManager.
        AppFacade.Instance.AddManager<GameManager>(ManagerName.Game);

        JavaManager.StartUp();
    }
}
