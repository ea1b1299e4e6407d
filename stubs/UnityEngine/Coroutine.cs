// Stand-in for the Unity engine's coroutines and yield instructions, run by Engine's frame loop.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator routine;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal string methodName;
        internal bool done;
        internal bool endOfFrame;
        object waitingFor;
        float resumeAt;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
            stack.Push(routine);
        }

        internal void Clear()
        {
            waitingFor = null;
            endOfFrame = false;
        }

        internal void Wait(object current)
        {
            if (current is WaitForSeconds w)
            {
                resumeAt = Time.time + w.seconds;
            }
            else if (current is WaitForEndOfFrame)
            {
                endOfFrame = true;
            }
            else
            {
                // WaitForFixedUpdate and any other value resume at the next coroutine pass after
                // Update, whereas Unity resumes WaitForFixedUpdate right after FixedUpdate.
                resumeAt = 0f;
                waitingFor = current;
            }
        }

        internal bool Ready()
        {
            if (Time.time + 0.0001f < resumeAt)
            {
                return false;
            }
            if (waitingFor is Coroutine c)
            {
                return c.done;
            }
            if (waitingFor is CustomYieldInstruction y)
            {
                return !y.keepWaiting;
            }
            if (waitingFor is AsyncOperation op)
            {
                return op.isDone;
            }
            return true;
        }

        internal void Finish()
        {
            done = true;
            owner.coroutines.Remove(this);
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public sealed class WaitForFixedUpdate : YieldInstruction
    {
    }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }

        public object Current
        {
            get { return null; }
        }

        public bool MoveNext()
        {
            return keepWaiting;
        }

        public void Reset()
        {
        }
    }

    public class AsyncOperation : YieldInstruction
    {
        public virtual bool isDone
        {
            // Always done in this stub, so yielding it resumes at the next pass, while a Unity
            // load reports done only once it has finished.
            get { return true; }
        }

        public virtual float progress
        {
            get { return isDone ? 1f : 0f; }
        }
    }
}
