/*
 * Lazily created singleton that dispatches events keyed by enum values. Handlers with and without
 * an EventParams argument share one list per key, and Excute calls them in the order they were
 * registered. Keys are converted to ulong, so members of different enums with the same numeric
 * value share one list. No locking is used.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 界面与逻辑之间的消息：按枚举键（AUDIOMANAGER、HallUIMsgDefine 等）注册、派发、注销
/// </summary>
public class EventManager
{
    private static EventManager instance;
    public static EventManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new EventManager();
            }
            return instance;
        }
    }

    private readonly Dictionary<ulong, List<Delegate>> handlers = new Dictionary<ulong, List<Delegate>>();

    /// <summary>
    /// isOnly 为 true 时同一个处理函数只注册一次
    /// </summary>
    public void Regist(Enum key, Action<EventParams> handler, bool isOnly = false)
    {
        Add(key, handler, isOnly);
    }

    public void Regist(Enum key, Action handler, bool isOnly = false)
    {
        Add(key, handler, isOnly);
    }

    public void UnRegist(Enum key, Action<EventParams> handler)
    {
        Remove(key, handler);
    }

    public void UnRegist(Enum key, Action handler)
    {
        Remove(key, handler);
    }

    public void Excute(Enum key)
    {
        Excute(key, new EventParams());
    }

    public void Excute(Enum key, EventParams args)
    {
        List<Delegate> list;
        // An unregistered key does nothing and raises no error.
        if (!handlers.TryGetValue(Convert.ToUInt64(key), out list))
        {
            return;
        }
        // 处理函数里可能注册或注销，按副本派发
        foreach (Delegate d in list.ToArray())
        {
            Action<EventParams> withArgs = d as Action<EventParams>;
            if (withArgs != null)
            {
                // Every stored delegate comes from one of the two Regist overloads, so anything
                // that is not an Action<EventParams> is a plain Action.
                withArgs(args);
            }
            else
            {
                ((Action)d)();
            }
        }
    }

    private void Add(Enum key, Delegate handler, bool isOnly)
    {
        // Convert.ToUInt64 throws OverflowException for an enum member with a negative value.
        ulong id = Convert.ToUInt64(key);
        List<Delegate> list;
        if (!handlers.TryGetValue(id, out list))
        {
            list = new List<Delegate>();
            handlers.Add(id, list);
        }
        // Without isOnly the same handler can be added twice and then runs twice on each Excute.
        if (isOnly && list.Contains(handler))
        {
            return;
        }
        list.Add(handler);
    }

    private void Remove(Enum key, Delegate handler)
    {
        List<Delegate> list;
        if (handlers.TryGetValue(Convert.ToUInt64(key), out list))
        {
            // RemoveAll drops every copy of the handler, including duplicates; delegate equality
            // compares target and method.
            list.RemoveAll(d => d.Equals(handler));
        }
    }
}
