/*
 * Moves work onto Unity's main thread. Any thread may queue an Action with AddAction, and one
 * persistent NetSocketFun object runs at most one queued action per frame in Update. The queue is
 * static and guarded by a lock. The component is created on first access through Instance or
 * StartUp and survives scene loads.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LuaInterface;

public class NetSocketFun : MonoBehaviour {

    private static NetSocketFun instance_t;
    static Queue<Action> messagequeue = new Queue<Action>();

    public static NetSocketFun Instance
    {  
        get
        {  
            // Creating a GameObject here means the first access must happen on Unity's main
            // thread.
            if (instance_t == null) 
			{  
                GameObject tempObj = new GameObject();

                instance_t = tempObj.AddComponent<NetSocketFun>();  
                tempObj.name = "NetSocketFun";  
                DontDestroyOnLoad(tempObj);  
            }  
            return instance_t;  
        }  
    }


    /// <summary>
    /// 启动
    /// </summary>
    public static NetSocketFun StartUp()
    {
        return Instance;
    }


    /// <summary>
    /// 加入操作
    /// </summary>
    /// <param name="callback"></param>
    public static void AddAction(Action callback)
    {
        lock (messagequeue)
        {
            messagequeue.Enqueue(callback);
        }
    }

    public static void CleanAction() {
        lock (messagequeue)
        {
            messagequeue.Clear();
        }
    }

    void Update()
    {
        // Count is checked outside the lock only as a quick test, and the locked recheck covers a
        // clear in between. The action runs after the lock is released, so it can queue more work.
        // Because one action runs per frame, a backlog drains over several frames.
        if (messagequeue.Count>0)
        {
            try
            {
                System.Action data;
                lock (messagequeue)
                {
                    data = messagequeue.Count > 0 ? messagequeue.Dequeue() : null;
                }
                if (data != null)
                    data();
            }
            catch (InvalidOperationException e)
            {
                LogUtility.LogError(false, "NetSocketFun:{0}", e.Message);
            }
        }
    }

    /// <summary>
    /// Queued actions are discarded when the component is destroyed.
    /// </summary>
    void OnDestroy()
    {
        CleanAction();
    }
}
