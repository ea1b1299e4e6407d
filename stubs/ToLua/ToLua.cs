// Stand-in for ToLua's ToLua class (LuaInterface): moves values between C# and the Lua stack.
using System;
using KeraLua;

namespace LuaInterface
{
    public static class ToLua
    {
        // Strings, numbers (as double), booleans, LuaTable, LuaFunction, or the C# object of a userdata.
        public static object ToObject(IntPtr L, int stackPos)
        {
            return LuaState.Get(L).ToAny(LuaState.Api(L), stackPos);
        }

        // Strings, numbers, booleans, enums (as integers), LuaTable and LuaFunction go as Lua values;
        // any other object (arrays included) as a userdata.
        public static void Push(IntPtr L, object obj)
        {
            LuaState.Get(L).PushAny(LuaState.Api(L), obj);
        }

        public static void PushObject(IntPtr L, object obj)
        {
            LuaState.Get(L).PushObject(Lua.FromIntPtr(L), obj);
        }

        public static string CheckString(IntPtr L, int stackPos)
        {
            Lua l = LuaState.Api(L);
            switch (l.Type(stackPos))
            {
                case LuaType.String:
                    return l.ToString(stackPos, false);
                case LuaType.Number:
                    l.PushCopy(stackPos);
                    string s = l.ToString(-1, false);
                    l.Pop(1);
                    return s;
                case LuaType.Nil:
                    return null;
                case LuaType.UserData:
                    string obj = LuaState.Get(L).ToObject(l, stackPos) as string;
                    if (obj != null)
                    {
                        return obj;
                    }
                    break;
            }
            throw LuaDLL.ArgError(l, stackPos, "string");
        }

        public static void CheckArgsCount(IntPtr L, int count)
        {
            int n = Lua.FromIntPtr(L).GetTop();
            if (n != count)
            {
                throw new Exception(string.Format("no overload for method takes '{0}' arguments", n));
            }
        }

        public static LuaTable CheckLuaTable(IntPtr L, int stackPos)
        {
            Lua l = Lua.FromIntPtr(L);
            switch (l.Type(stackPos))
            {
                case LuaType.Table:
                    return (LuaTable)LuaState.Get(L).ToAny(l, stackPos);
                case LuaType.Nil:
                    return null;
            }
            throw LuaDLL.ArgError(l, stackPos, "LuaTable");
        }

        // A Lua string's bytes, or a byte[] pushed from C#.
        public static byte[] CheckByteBuffer(IntPtr L, int stackPos)
        {
            Lua l = Lua.FromIntPtr(L);
            switch (l.Type(stackPos))
            {
                case LuaType.String:
                    return l.ToBuffer(stackPos, false);
                case LuaType.Nil:
                    return null;
                case LuaType.UserData:
                    byte[] bytes = LuaState.Get(L).ToObject(l, stackPos) as byte[];
                    if (bytes != null)
                    {
                        return bytes;
                    }
                    break;
            }
            throw LuaDLL.ArgError(l, stackPos, "byte[]");
        }

        // A Lua table of numbers (read from 1 to #t), or a T[] pushed from C#.
        public static T[] CheckNumberArray<T>(IntPtr L, int stackPos) where T : struct
        {
            Lua l = Lua.FromIntPtr(L);
            stackPos = l.AbsIndex(stackPos);
            switch (l.Type(stackPos))
            {
                case LuaType.Table:
                    LuaState state = LuaState.Get(L);
                    T[] array = new T[l.RawLen(stackPos)];
                    for (int i = 0; i < array.Length; i++)
                    {
                        l.RawGetInteger(stackPos, i + 1);
                        object value = null;
                        bool ok = l.Type(-1) == LuaType.Number && LuaReflection.TryConvert(state, l, -1, typeof(T), out value);
                        l.Pop(1);
                        if (!ok)
                        {
                            throw LuaDLL.ArgError(l, stackPos, typeof(T).Name + "[]");
                        }
                        array[i] = (T)value;
                    }
                    return array;
                case LuaType.Nil:
                    return null;
                case LuaType.UserData:
                    T[] obj = LuaState.Get(L).ToObject(l, stackPos) as T[];
                    if (obj != null)
                    {
                        return obj;
                    }
                    break;
            }
            throw LuaDLL.ArgError(l, stackPos, typeof(T).Name + "[]");
        }

        public static int op_ToString(IntPtr L)
        {
            object obj = ToObject(L, 1);
            LuaState.Api(L).PushString(obj == null ? null : obj.ToString());
            return 1;
        }
    }
}
