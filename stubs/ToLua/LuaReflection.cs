// Part of the ToLua stand-in (LuaInterface): reflection access to C# objects whose type has no
// registered wrap (fields, properties, methods, list elements, delegate calls), where ToLua would use
// a generated wrap.
using System;
using System.Collections;
using System.Reflection;
using KeraLua;

namespace LuaInterface
{
    static class LuaReflection
    {
        const BindingFlags Flags = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static;

        // (obj, key) -> (false, value) for a field, property or list element; (true) for a method.
        internal static int Member(IntPtr L)
        {
            Lua l = LuaState.Api(L);
            LuaState state = LuaState.Get(L);
            object obj = Self(state, l);
            if (l.Type(2) == LuaType.Number)
            {
                IList list = obj as IList;
                if (list == null)
                {
                    throw new Exception(string.Format("{0} is not indexed by numbers", obj.GetType().Name));
                }
                l.PushBoolean(false);
                state.PushAny(l, list[(int)l.ToNumber(2)]);
                return 2;
            }
            string name = l.ToString(2, false);
            Type t = obj.GetType();
            PropertyInfo p = FindProperty(t, name);
            if (p != null && p.CanRead)
            {
                l.PushBoolean(false);
                state.PushAny(l, p.GetValue(obj, null));
                return 2;
            }
            FieldInfo f = t.GetField(name, Flags);
            if (f != null)
            {
                l.PushBoolean(false);
                state.PushAny(l, f.GetValue(obj));
                return 2;
            }
            foreach (MethodInfo m in t.GetMethods(Flags))
            {
                if (m.Name == name)
                {
                    l.PushBoolean(true);
                    return 1;
                }
            }
            throw new Exception(string.Format("field or property {0} does not exist", name));
        }

        // (obj, key, value): sets a field, property or list element.
        internal static int SetMember(IntPtr L)
        {
            Lua l = LuaState.Api(L);
            LuaState state = LuaState.Get(L);
            object obj = Self(state, l);
            object value;
            if (l.Type(2) == LuaType.Number)
            {
                IList list = obj as IList;
                if (list == null)
                {
                    throw new Exception(string.Format("{0} is not indexed by numbers", obj.GetType().Name));
                }
                PropertyInfo item = list.GetType().GetProperty("Item", new Type[] { typeof(int) });
                Type elementType = obj is Array ? obj.GetType().GetElementType() : item != null ? item.PropertyType : typeof(object);
                list[(int)l.ToNumber(2)] = Convert(state, l, 3, elementType);
                return 0;
            }
            string name = l.ToString(2, false);
            Type t = obj.GetType();
            PropertyInfo p = FindProperty(t, name);
            if (p != null && p.CanWrite)
            {
                value = Convert(state, l, 3, p.PropertyType);
                p.SetValue(obj, value, null);
                return 0;
            }
            FieldInfo f = t.GetField(name, Flags);
            if (f != null && !f.IsInitOnly && !f.IsLiteral)
            {
                value = Convert(state, l, 3, f.FieldType);
                f.SetValue(obj, value);
                return 0;
            }
            throw new Exception(string.Format("field or property {0} does not exist", name));
        }

        // (obj, name, args...): calls the first public method of that name whose parameters take the args.
        internal static int Invoke(IntPtr L)
        {
            Lua l = LuaState.Api(L);
            LuaState state = LuaState.Get(L);
            object obj = Self(state, l);
            string name = l.ToString(2, false);
            int n = l.GetTop() - 2;
            foreach (MethodInfo m in obj.GetType().GetMethods(Flags))
            {
                object[] args;
                if (m.Name != name || m.ContainsGenericParameters || !TryArgs(state, l, 3, m.GetParameters(), n, out args))
                {
                    continue;
                }
                object result = Run(m, m.IsStatic ? null : obj, args);
                if (m.ReturnType == typeof(void))
                {
                    return 0;
                }
                state.PushAny(l, result);
                return 1;
            }
            throw new Exception(string.Format("no overload of {0}.{1} takes these {2} arguments", obj.GetType().Name, name, n));
        }

        // (delegate, args...): calls a C# delegate from Lua.
        internal static int Call(IntPtr L)
        {
            Lua l = LuaState.Api(L);
            LuaState state = LuaState.Get(L);
            Delegate d = Self(state, l) as Delegate;
            if (d == null)
            {
                throw new Exception("attempt to call a C# object that is not a delegate");
            }
            MethodInfo m = d.GetType().GetMethod("Invoke");
            object[] args;
            if (!TryArgs(state, l, 2, m.GetParameters(), l.GetTop() - 1, out args))
            {
                throw new Exception("wrong arguments to delegate " + d.GetType().Name);
            }
            object result = Run(m, d, args);
            if (m.ReturnType == typeof(void))
            {
                return 0;
            }
            state.PushAny(l, result);
            return 1;
        }

        // The Lua value at index as a value of type t (numbers: integral types truncate), if it fits.
        internal static bool TryConvert(LuaState state, Lua l, int index, Type t, out object value)
        {
            value = null;
            Type u = Nullable.GetUnderlyingType(t) ?? t;
            switch (l.Type(index))
            {
                case LuaType.None:
                case LuaType.Nil:
                    return !t.IsValueType || u != t;
                case LuaType.Boolean:
                    value = l.ToBoolean(index);
                    return u == typeof(bool) || t == typeof(object);
                case LuaType.Number:
                    if (t == typeof(object))
                    {
                        value = l.ToNumber(index);
                        return true;
                    }
                    if (!u.IsPrimitive && !u.IsEnum && u != typeof(decimal) || u == typeof(bool) || u == typeof(IntPtr) || u == typeof(UIntPtr))
                    {
                        return false;
                    }
                    double d = l.ToNumber(index);
                    try
                    {
                        if (u.IsEnum)
                        {
                            value = Enum.ToObject(u, (long)d);
                        }
                        else if (u == typeof(float) || u == typeof(double) || u == typeof(decimal))
                        {
                            value = System.Convert.ChangeType(d, u);
                        }
                        else
                        {
                            object whole = l.IsInteger(index) ? (object)l.ToInteger(index) : Math.Truncate(d);
                            value = System.Convert.ChangeType(whole, u);
                        }
                        return true;
                    }
                    catch (OverflowException)
                    {
                        return false;
                    }
                case LuaType.String:
                    if (t == typeof(byte[]))
                    {
                        value = l.ToBuffer(index, false);
                        return true;
                    }
                    value = l.ToString(index, false);
                    return t == typeof(string) || t == typeof(object);
                case LuaType.Table:
                case LuaType.Function:
                    value = state.ToAny(l, index);
                    return t.IsInstanceOfType(value);
                case LuaType.UserData:
                    value = state.ToObject(l, index);
                    return value != null && u.IsInstanceOfType(value);
                case LuaType.LightUserData:
                    value = l.ToUserData(index);
                    return t == typeof(IntPtr) || t == typeof(object);
            }
            return false;
        }

        static object Convert(LuaState state, Lua l, int index, Type t)
        {
            object value;
            if (!TryConvert(state, l, index, t, out value))
            {
                throw new Exception(string.Format("cannot convert a Lua {0} to {1}", l.TypeName(index), t.Name));
            }
            return value;
        }

        static object Self(LuaState state, Lua l)
        {
            object obj = state.ToObject(l, 1);
            if (obj == null)
            {
                throw new Exception("attempt to index a nil C# object");
            }
            return obj;
        }

        static PropertyInfo FindProperty(Type t, string name)
        {
            foreach (PropertyInfo p in t.GetProperties(Flags))
            {
                if (p.Name == name && p.GetIndexParameters().Length == 0)
                {
                    return p;
                }
            }
            return null;
        }

        static bool TryArgs(LuaState state, Lua l, int first, ParameterInfo[] ps, int n, out object[] args)
        {
            args = new object[ps.Length];
            if (ps.Length != n)
            {
                return false;
            }
            for (int i = 0; i < n; i++)
            {
                if (ps[i].ParameterType.IsByRef || !TryConvert(state, l, first + i, ps[i].ParameterType, out args[i]))
                {
                    return false;
                }
            }
            return true;
        }

        static object Run(MethodInfo m, object target, object[] args)
        {
            try
            {
                return m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                throw e.InnerException ?? e;
            }
        }
    }
}
