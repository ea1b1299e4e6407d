/*
 * Routes named messages to two kinds of receiver. Each name maps to at most one command type,
 * which is created fresh and executed for every message with that name. Any number of views can
 * also get OnMessage for the names they registered.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Maps message names to command types and to the views that listen for them.
/// </summary>
public class Controller : IController
{
    readonly Dictionary<string, Type> m_commandMap = new Dictionary<string, Type>();
    readonly Dictionary<IView, List<string>> m_viewCmdMap = new Dictionary<IView, List<string>>();

    public void RegisterCommand(string messageName, Type commandType)
    {
        // Assigning through the indexer replaces an earlier type for the same name instead of
        // throwing.
        m_commandMap[messageName] = commandType;
    }

    public void RegisterViewCommand(IView view, string[] commandNames)
    {
        List<string> names;
        if (!m_viewCmdMap.TryGetValue(view, out names))
        {
            names = new List<string>();
            m_viewCmdMap.Add(view, names);
        }
        foreach (string name in commandNames)
        {
            if (!names.Contains(name))
            {
                names.Add(name);
            }
        }
    }

    public void ExecuteCommand(IMessage message)
    {
        Type commandType;
        if (m_commandMap.TryGetValue(message.Name, out commandType))
        {
            // A new command object per message means no command state carries over between
            // messages; the type needs a public parameterless constructor.
            ICommand command = (ICommand)Activator.CreateInstance(commandType);
            command.Execute(message);
        }
        // Iterating over a copy lets a view register or remove itself inside OnMessage without
        // breaking the enumeration.
        foreach (KeyValuePair<IView, List<string>> pair in new List<KeyValuePair<IView, List<string>>>(m_viewCmdMap))
        {
            if (pair.Value.Contains(message.Name))
            {
                pair.Key.OnMessage(message);
            }
        }
    }

    public void RemoveCommand(string messageName)
    {
        m_commandMap.Remove(messageName);
    }

    public void RemoveViewCommand(IView view, string[] commandNames)
    {
        List<string> names;
        if (m_viewCmdMap.TryGetValue(view, out names))
        {
            foreach (string name in commandNames)
            {
                names.Remove(name);
            }
            // Views with no names left are dropped, so ExecuteCommand stops visiting them.
            if (names.Count == 0)
            {
                m_viewCmdMap.Remove(view);
            }
        }
    }

    public bool HasCommand(string messageName)
    {
        return m_commandMap.ContainsKey(messageName);
    }
}
