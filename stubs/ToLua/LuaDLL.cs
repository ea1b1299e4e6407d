// Stand-in for ToLua's LuaDLL (LuaInterface): the lua_*/luaL_*/tolua_* calls the code makes, over KeraLua.
using System;
using KeraLua;

namespace LuaInterface
{
    public static class LuaDLL
    {
        public static int lua_gettop(IntPtr L)
        {
            return Lua.FromIntPtr(L).GetTop();
        }

        public static void lua_pushinteger(IntPtr L, long n)
        {
            Lua.FromIntPtr(L).PushInteger(n);
        }

        public static void lua_pushnumber(IntPtr L, double number)
        {
            Lua.FromIntPtr(L).PushNumber(number);
        }

        public static void lua_pushstring(IntPtr L, string str)
        {
            LuaState.Api(L).PushString(str);
        }

        public static void tolua_pushint64(IntPtr L, long n)
        {
            // Pushes a plain Lua integer; ToLua's own call pushes its int64 userdata instead.
            Lua.FromIntPtr(L).PushInteger(n);
        }

        public static double luaL_checknumber(IntPtr L, int stackPos)
        {
            Lua l = Lua.FromIntPtr(L);
            if (!l.IsNumber(stackPos))
            {
                throw ArgError(l, stackPos, "number");
            }
            return l.ToNumber(stackPos);
        }

        public static bool luaL_checkboolean(IntPtr L, int stackPos)
        {
            Lua l = Lua.FromIntPtr(L);
            if (!l.IsBoolean(stackPos))
            {
                throw ArgError(l, stackPos, "boolean");
            }
            return l.ToBoolean(stackPos);
        }

        public static long tolua_checkint64(IntPtr L, int stackPos)
        {
            Lua l = Lua.FromIntPtr(L);
            long? n = l.ToIntegerX(stackPos);
            if (n == null)
            {
                if (!l.IsNumber(stackPos))
                {
                    throw ArgError(l, stackPos, "long");
                }
                return (long)l.ToNumber(stackPos);
            }
            return n.Value;
        }

        // Raises a Lua error with msg when the calling C# function returns the result.
        public static int tolua_error(IntPtr L, string msg)
        {
            LuaState.Api(L).PushString(msg);
            return LuaState.ErrorReturn;
        }

        public static int luaL_throw(IntPtr L, string msg)
        {
            return tolua_error(L, msg);
        }

        // With a null o, msg stands for the exception (the object being indexed was nil).
        public static int toluaL_exception(IntPtr L, Exception e, object o = null, string msg = null)
        {
            return tolua_error(L, o == null && msg != null ? msg : e.Message);
        }

        /// <summary>
        /// Thrown as a C# exception rather than raised as a Lua error, and the message leaves out
        /// the function name that Lua's own argument errors carry.
        /// </summary>
        internal static Exception ArgError(Lua l, int stackPos, string expected)
        {
            return new Exception(string.Format("bad argument #{0} ({1} expected, got {2})", stackPos, expected, l.TypeName(stackPos)));
        }
    }
}
