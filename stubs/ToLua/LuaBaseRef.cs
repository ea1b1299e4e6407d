// Stand-in for ToLua's LuaBaseRef (LuaInterface): a registry reference to a Lua value of a LuaState.
using System;

namespace LuaInterface
{
    public abstract class LuaBaseRef : IDisposable
    {
        internal int Reference;
        internal LuaState State;

        internal LuaBaseRef(int reference, LuaState state)
        {
            Reference = reference;
            State = state;
        }

        ~LuaBaseRef()
        {
            if (Reference > 0)
            {
                State.QueueUnref(Reference);
            }
        }

        public void Dispose()
        {
            if (Reference > 0)
            {
                State.Unref(Reference);
                Reference = -1;
            }
            GC.SuppressFinalize(this);
        }
    }
}
