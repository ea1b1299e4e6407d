// Stand-in for NGUI's EventDelegate: a callback, or a method named on a MonoBehaviour, kept in lists and executed.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

[Serializable]
public class EventDelegate
{
    public delegate void Callback();

    // The target and method name are what a copy (Instantiate) keeps; the callback is found again from them.
    [SerializeField] MonoBehaviour mTarget;
    [SerializeField] string mMethodName;
    [NonSerialized] Callback mCallback;

    // For copies made by Instantiate.
    EventDelegate()
    {
    }

    public EventDelegate(Callback call)
    {
        if (call != null)
        {
            mCallback = call;
            mTarget = call.Target as MonoBehaviour;
            mMethodName = call.Method.Name;
        }
    }

    public EventDelegate(MonoBehaviour target, string methodName)
    {
        mTarget = target;
        mMethodName = methodName;
    }

    Callback Resolve()
    {
        if (mCallback == null && mTarget != null && !string.IsNullOrEmpty(mMethodName))
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = mTarget.GetType(); t != null && mCallback == null; t = t.BaseType)
            {
                // Only a parameterless void method is found; NGUI's EventDelegate can also call a
                // method with parameters, which here logs an error instead.
                MethodInfo m = t.GetMethod(mMethodName, flags, null, Type.EmptyTypes, null);
                if (m != null && m.ReturnType == typeof(void))
                {
                    mCallback = (Callback)Delegate.CreateDelegate(typeof(Callback), mTarget, m);
                }
            }
            if (mCallback == null)
            {
                Debug.LogError("EventDelegate: no method " + mTarget.GetType().Name + "." + mMethodName + "()");
            }
        }
        return mCallback;
    }

    public bool Execute()
    {
        Callback call = Resolve();
        if (call == null)
        {
            return false;
        }
        call();
        return true;
    }

    bool Matches(Callback call)
    {
        if (call == null)
        {
            return false;
        }
        if (mCallback != null)
        {
            return mCallback == call;
        }
        return ReferenceEquals(mTarget, call.Target) && mMethodName == call.Method.Name;
    }

    public override bool Equals(object obj)
    {
        if (obj is Callback call)
        {
            return Matches(call);
        }
        if (obj is EventDelegate other)
        {
            if (mCallback != null && other.mCallback != null)
            {
                return mCallback == other.mCallback;
            }
            return ReferenceEquals(mTarget, other.mTarget) && mMethodName == other.mMethodName;
        }
        return false;
    }

    public override int GetHashCode()
    {
        return mMethodName == null ? 0 : mMethodName.GetHashCode();
    }

    public override string ToString()
    {
        return mTarget != null ? mTarget.GetType().Name + "/" + mMethodName : mMethodName ?? "[delegate]";
    }

    // Runs each delegate of the list; one may change the list while it runs.
    public static void Execute(List<EventDelegate> list)
    {
        if (list == null)
        {
            return;
        }
        // Unlike NGUI, there are no one-shot delegates to drop after they run, and because a copy
        // is walked, a delegate added during the run waits for the next call.
        foreach (EventDelegate del in list.ToArray())
        {
            if (del != null)
            {
                del.Execute();
            }
        }
    }

    public static EventDelegate Set(List<EventDelegate> list, Callback callback)
    {
        if (list == null)
        {
            return null;
        }
        EventDelegate del = new EventDelegate(callback);
        list.Clear();
        list.Add(del);
        return del;
    }

    public static void Set(List<EventDelegate> list, EventDelegate del)
    {
        if (list != null)
        {
            list.Clear();
            list.Add(del);
        }
    }

    public static EventDelegate Add(List<EventDelegate> list, Callback callback)
    {
        if (list == null)
        {
            return null;
        }
        foreach (EventDelegate existing in list)
        {
            if (existing != null && existing.Matches(callback))
            {
                return existing;
            }
        }
        EventDelegate del = new EventDelegate(callback);
        list.Add(del);
        return del;
    }

    public static void Add(List<EventDelegate> list, EventDelegate del)
    {
        if (list == null || del == null)
        {
            return;
        }
        foreach (EventDelegate existing in list)
        {
            if (existing != null && existing.Equals(del))
            {
                return;
            }
        }
        list.Add(del);
    }

    public static bool Remove(List<EventDelegate> list, Callback callback)
    {
        // Removes every matching delegate, where NGUI removes only the first one it finds.
        return list != null && list.RemoveAll(d => d != null && d.Matches(callback)) > 0;
    }

    public static bool Remove(List<EventDelegate> list, EventDelegate del)
    {
        return list != null && list.RemoveAll(d => d != null && d.Equals(del)) > 0;
    }
}
