// Stand-in for the vp_Timer library: delayed and repeating callbacks run on the engine's frame loop.
using System;
using System.Collections.Generic;
using UnityEngine;

public class vp_Timer : MonoBehaviour
{
    public class Handle
    {
        internal Action callback;
        internal float due;
        internal float interval;
        internal int iterations;

        public bool Active
        {
            get { return callback != null; }
        }

        public void Cancel()
        {
            callback = null;
        }
    }

    static GameObject s_host;
    static readonly List<Handle> s_timers = new List<Handle>();

    // Calls back after delay seconds, then every delay seconds again: iterations times in all (-1 for ever).
    public static void In(float delay, Action callback, int iterations, Handle timerHandle)
    {
        if (s_host == null)
        {
            s_host = new GameObject("Timers");
            s_host.AddComponent<vp_Timer>();
            DontDestroyOnLoad(s_host);
        }
        Handle h = timerHandle ?? new Handle();
        h.callback = callback;
        h.interval = delay;
        h.due = Time.time + delay;
        h.iterations = iterations == 0 ? 1 : iterations;
        if (!s_timers.Contains(h))
        {
            s_timers.Add(h);
        }
    }

    void Update()
    {
        foreach (Handle h in s_timers.ToArray())
        {
            if (!h.Active)
            {
                s_timers.Remove(h);
                continue;
            }
            if (Time.time + 0.0001f < h.due)
            {
                continue;
            }
            Action call = h.callback;
            if (h.iterations > 0 && --h.iterations == 0)
            {
                h.Cancel();
            }
            h.due += Mathf.Max(h.interval, Time.deltaTime);
            call();
        }
    }
}
