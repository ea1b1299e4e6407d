// Stand-in for ToLua's MonoPInvokeCallbackAttribute (LuaInterface): marks AOT callbacks; no effect on .NET.
using System;

namespace LuaInterface
{
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class MonoPInvokeCallbackAttribute : Attribute
    {
        public MonoPInvokeCallbackAttribute(Type type)
        {
        }
    }
}
