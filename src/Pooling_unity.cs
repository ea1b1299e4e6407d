/*
 * Keeps per-ID queues of reusable objects of type T, with one shared instance per T. Get returns a
 * pooled object or falls back to the creation callback, and Add puts objects back. Quit can pass
 * every pooled object to a callback before it empties the pool and drops the instance.
 */
using UnityEngine;
using System.Collections.Generic;
using System;


public class Pooling_unity<T>
{

    private Dictionary<int, Queue<T>> Object_Dic = new Dictionary<int, Queue<T>>();

    /// <summary>
    /// The field is static per closed generic type, so Pooling_unity&lt;A&gt; and
    /// Pooling_unity&lt;B&gt; keep separate pools.
    /// </summary>
    static Pooling_unity<T> Pooling_T = null;
    public static Pooling_unity<T> Instance
    {
        get
        {
            if (Pooling_T == null)
            {
                Pooling_T = new Pooling_unity<T>();
            }
            return Pooling_T;
        }
    }
    public void Add(int ID, T t)
    {
        if (Object_Dic.ContainsKey(ID))
        {
            Object_Dic[ID].Enqueue(t);
        }
        else
        {
            Queue<T> q = new Queue<T>();
            q.Enqueue(t);
            Object_Dic.Add(ID, q);
        }
    }
    public T Get(int ID, PoolEnvent<T> CreatObject)
    {
        T T_Value;
        try
        {
            if (Object_Dic.ContainsKey(ID))
            {
                if (Object_Dic[ID].Count > 0)
                {
                    T_Value = Object_Dic[ID].Dequeue();

                }
                else
                {
                    T_Value = CreatObject(ID);
                }
            }
            else
            {
                T_Value = CreatObject(ID);
            }
        }
        catch (Exception)
        {
            // Any exception during the lookup falls back to creating a new object.
            T_Value = CreatObject(ID);
        }
        return T_Value;
    }

    public void Quit(PoolEnvent_Crea<T> CreatObject)
    {
        if (CreatObject == null)
        {
            Object_Dic.Clear();
            // With the instance cleared, the next read of Instance builds a fresh, empty pool.
            Pooling_T = null;
            return;
        }

        foreach (Queue<T> Q in Object_Dic.Values)
        {
            foreach (T T in Q)
            {
                CreatObject(T);
            }
        }
        Object_Dic.Clear();
        Pooling_T = null;
    }
}
