// Stand-in for ToLua's LuaFunction (LuaInterface): a Lua function called through KeraLua.
namespace LuaInterface
{
    public class LuaFunction : LuaBaseRef
    {
        internal LuaFunction(int reference, LuaState state) : base(reference, state)
        {
        }

        public void Call()
        {
            State.CallRef(Reference, null);
        }

        public void Call<T1>(T1 arg1)
        {
            State.CallRef(Reference, new object[] { arg1 });
        }

        public void Call<T1, T2>(T1 arg1, T2 arg2)
        {
            State.CallRef(Reference, new object[] { arg1, arg2 });
        }

        public void Call<T1, T2, T3>(T1 arg1, T2 arg2, T3 arg3)
        {
            State.CallRef(Reference, new object[] { arg1, arg2, arg3 });
        }

        // Returns the function's results (numbers as double, tables as LuaTable, ...).
        public object[] Call(params object[] args)
        {
            return State.CallRef(Reference, args);
        }
    }
}
