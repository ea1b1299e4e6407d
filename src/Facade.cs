using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs commands through the controller and keeps the managers, each a component of one
/// GameObject, under their names.
/// </summary>
public class Facade
{
    protected IController m_controller = new Controller();
    GameObject m_GameManager;
    Dictionary<string, object> m_Managers = new Dictionary<string, object>();

    GameObject AppGameManager
    {
        get
        {
            if (m_GameManager == null)
            {
                m_GameManager = GameObject.Find("GameManager") ?? new GameObject("GameManager");
            }
            return m_GameManager;
        }
    }

    public void RegisterCommand(string commandName, Type commandType)
    {
        m_controller.RegisterCommand(commandName, commandType);
    }

    public void RemoveCommand(string commandName)
    {
        m_controller.RemoveCommand(commandName);
    }

    public void SendMessageCommand(string message, object body = null)
    {
        m_controller.ExecuteCommand(new Message(message, body));
    }

    public T AddManager<T>(string typeName) where T : Component
    {
        object result;
        if (m_Managers.TryGetValue(typeName, out result) && (T)result != null)
        {
            return (T)result;
        }
        T c = AppGameManager.AddComponent<T>();
        m_Managers[typeName] = c;
        LogUtility.Log(false, "AppFacade: started " + typeName);
        return c;
    }

    public T GetManager<T>(string typeName) where T : class
    {
        object manager;
        if (!m_Managers.TryGetValue(typeName, out manager))
        {
            return null;
        }
        return manager as T;
    }
}
