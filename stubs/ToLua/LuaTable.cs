// Stand-in for ToLua's LuaTable (LuaInterface): a Lua table read and written through KeraLua.
namespace LuaInterface
{
    public class LuaTable : LuaBaseRef
    {
        internal LuaTable(int reference, LuaState state) : base(reference, state)
        {
        }

        public object this[string key]
        {
            get { return State.GetField(Reference, key); }
            set { State.SetField(Reference, key, value); }
        }

        public object this[int key]
        {
            get { return State.GetField(Reference, key); }
            set { State.SetField(Reference, key, value); }
        }

        // The raw length (#t without metamethods), as ToLua's lua_objlen.
        public int Length
        {
            get { return State.RawLength(Reference); }
        }
    }
}
