// Part of the ToLua stand-in (LuaInterface): reflection access to C# objects whose type has no
// registered wrap (fields, properties, methods, list elements, delegate calls, Lua functions given as
// delegates), and to the static members and constructors (New) of a class registered without wrap
// functions, where ToLua would use a generated wrap.
using System;
using System.Collections;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using KeraLua;

namespace LuaInterface
{
    static class LuaReflection
    {
        const BindingFlags Flags = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static;
        const BindingFlags StaticFlags = BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy;

        // (obj, key) -> (false, value) for a field, property or list element; (true) for a method.
        internal static int Member(IntPtr L)
        {
            return Member(L, false);
        }

        // (type, key) -> the same for the type's static members, New standing for its constructors;
        // (false, nil) when it has none of that name.
        internal static int StaticMember(IntPtr L)
        {
            return Member(L, true);
        }

        static int Member(IntPtr L, bool statics)
        {
            Lua l = LuaState.Api(L);
            LuaState state = LuaState.Get(L);
            object obj = Self(state, l);
            Type t = statics ? (Type)obj : obj.GetType();
            BindingFlags flags = statics ? StaticFlags : Flags;
            if (!statics && l.Type(2) == LuaType.Number)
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
            PropertyInfo p = FindProperty(t, name, flags);
            if (p != null && p.CanRead)
            {
                l.PushBoolean(false);
                state.PushAny(l, p.GetValue(statics ? null : obj, null));
                return 2;
            }
            FieldInfo f = t.GetField(name, flags);
            if (f != null)
            {
                l.PushBoolean(false);
                state.PushAny(l, f.GetValue(statics ? null : obj));
                return 2;
            }
            foreach (MethodInfo m in t.GetMethods(flags))
            {
                if (m.Name == name)
                {
                    l.PushBoolean(true);
                    return 1;
                }
            }
            if (statics)
            {
                l.PushBoolean(name == "New");
                l.PushNil();
                return 2;
            }
            throw new Exception(string.Format("field or property {0} does not exist", name));
        }

        // (obj, key, value): sets a field, property or list element.
        internal static int SetMember(IntPtr L)
        {
            return SetMember(L, false);
        }

        // (type, key, value) -> true when it set a static field or property of the type, else false.
        internal static int SetStatic(IntPtr L)
        {
            return SetMember(L, true);
        }

        static int SetMember(IntPtr L, bool statics)
        {
            Lua l = LuaState.Api(L);
            LuaState state = LuaState.Get(L);
            object obj = Self(state, l);
            Type t = statics ? (Type)obj : obj.GetType();
            BindingFlags flags = statics ? StaticFlags : Flags;
            object value;
            if (!statics && l.Type(2) == LuaType.Number)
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
            PropertyInfo p = FindProperty(t, name, flags);
            if (p != null && p.CanWrite)
            {
                value = Convert(state, l, 3, p.PropertyType);
                p.SetValue(statics ? null : obj, value, null);
                return Set(l, statics, true);
            }
            FieldInfo f = t.GetField(name, flags);
            if (f != null && !f.IsInitOnly && !f.IsLiteral)
            {
                value = Convert(state, l, 3, f.FieldType);
                f.SetValue(statics ? null : obj, value);
                return Set(l, statics, true);
            }
            if (statics)
            {
                return Set(l, statics, false);
            }
            throw new Exception(string.Format("field or property {0} does not exist", name));
        }

        // (obj, name, args...): calls the first public method of that name whose parameters take the args.
        internal static int Invoke(IntPtr L)
        {
            return Invoke(L, false);
        }

        // (type, name, args...): the same for the type's static methods; New calls a constructor.
        internal static int StaticInvoke(IntPtr L)
        {
            return Invoke(L, true);
        }

        static int Invoke(IntPtr L, bool statics)
        {
            Lua l = LuaState.Api(L);
            LuaState state = LuaState.Get(L);
            object obj = Self(state, l);
            Type t = statics ? (Type)obj : obj.GetType();
            string name = l.ToString(2, false);
            int n = l.GetTop() - 2;
            object[] args;
            // overloads that take a Lua function as it is (LuaFunction) before those that make it a delegate
            MethodInfo[] methods = t.GetMethods(statics ? StaticFlags : Flags)
                .OrderBy(x => x.GetParameters().Count(p => typeof(Delegate).IsAssignableFrom(p.ParameterType))).ToArray();
            foreach (MethodInfo m in methods)
            {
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
            if (statics && name == "New")
            {
                foreach (ConstructorInfo c in t.GetConstructors())
                {
                    if (TryArgs(state, l, 3, c.GetParameters(), n, out args))
                    {
                        state.PushAny(l, Run(c, null, args));
                        return 1;
                    }
                }
                if (t.IsValueType && n == 0)
                {
                    state.PushAny(l, Activator.CreateInstance(t));
                    return 1;
                }
            }
            throw new Exception(string.Format("no overload of {0}.{1} takes these {2} arguments", t.Name, name, n));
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
                    // A Lua function becomes a delegate only when the delegate type returns void,
                    // so a Lua function passed for a delegate with a return value stays a
                    // LuaFunction and does not convert; ToLua's DelegateFactory also makes
                    // delegates that return values.
                    if (value is LuaFunction && typeof(Delegate).IsAssignableFrom(t) && t.GetMethod("Invoke").ReturnType == typeof(void))
                    {
                        value = ToDelegate((LuaFunction)value, t);
                    }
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

        // A delegate of type t (returning nothing) that calls the Lua function with its arguments, as
        // ToLua's DelegateFactory makes.
        static Delegate ToDelegate(LuaFunction func, Type t)
        {
            ParameterInfo[] ps = t.GetMethod("Invoke").GetParameters();
            ParameterExpression[] args = new ParameterExpression[ps.Length];
            Expression[] boxed = new Expression[ps.Length];
            for (int i = 0; i < ps.Length; i++)
            {
                args[i] = Expression.Parameter(ps[i].ParameterType);
                boxed[i] = Expression.Convert(args[i], typeof(object));
            }
            MethodInfo call = typeof(LuaFunction).GetMethod("Call", new Type[] { typeof(object[]) });
            Expression body = Expression.Call(Expression.Constant(func), call, Expression.NewArrayInit(typeof(object), boxed));
            return Expression.Lambda(t, body, args).Compile();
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

        static PropertyInfo FindProperty(Type t, string name, BindingFlags flags)
        {
            foreach (PropertyInfo p in t.GetProperties(flags))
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
                // A method with a ref or out parameter never matches here, so such overloads
                // cannot be called from Lua through this path; ToLua's generated wraps call them
                // and return the out values as extra results.
                if (ps[i].ParameterType.IsByRef || !TryConvert(state, l, first + i, ps[i].ParameterType, out args[i]))
                {
                    return false;
                }
            }
            return true;
        }

        // A static setter's answer: whether it set the member.
        static int Set(Lua l, bool statics, bool done)
        {
            if (!statics)
            {
                return 0;
            }
            l.PushBoolean(done);
            return 1;
        }

        static object Run(MethodBase m, object target, object[] args)
        {
            try
            {
                ConstructorInfo c = m as ConstructorInfo;
                return c != null ? c.Invoke(args) : m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                throw e.InnerException ?? e;
            }
        }
    }
}
