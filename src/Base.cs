using LuaFramework;
using UnityEngine;

/// <summary>
/// The MonoBehaviour that managers and views derive from: it finds the LuaManager on the facade.
/// </summary>
public class Base : MonoBehaviour
{
    LuaManager m_LuaMgr;

    protected LuaManager LuaManager
    {
        get
        {
            if (m_LuaMgr == null)
            {
                m_LuaMgr = AppFacade.Instance.GetManager<LuaManager>(ManagerName.Lua);
            }
            return m_LuaMgr;
        }
    }
}
