// Stand-in for ToLua's LuaState (LuaInterface), over KeraLua's real Lua 5.4.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;
using KeraLua;

namespace LuaInterface
{
    public class LuaState
    {
        // The C# side of a registered function returns this (after pushing the message) to raise a Lua
        // error; the Lua wrapper around every registered function then calls error() with it, so no
        // longjmp ever crosses managed frames.
        internal const int ErrorReturn = -1;

        static readonly Dictionary<IntPtr, LuaState> states = new Dictionary<IntPtr, LuaState>();

        // Run once per state with the raw C# callbacks: makes the wrapper that turns a (false, message)
        // return into a Lua error, the class tables' __index/__newindex (registered getters and setters
        // up the base chain, then reflection: on a class table its type's static members), ToLua's
        // typeof, the dotted-path helpers and require's searcher.
        const string BootChunk = @"
local gc, member, setmember, invoke, call, tostr, readfile, smember, ssetmember, sinvoke = ...
local rawget, rawset, type, getmetatable, setmetatable, error = rawget, rawset, type, getmetatable, setmetatable, error

local function check(ok, ...)
    if ok then
        return ...
    end
    error((...), 0)
end

local function wrap(cf)
    return function(...)
        return check(cf(...))
    end
end

member, setmember, invoke, call, tostr, readfile = wrap(member), wrap(setmember), wrap(invoke), wrap(call), wrap(tostr), wrap(readfile)
smember, ssetmember, sinvoke = wrap(smember), wrap(ssetmember), wrap(sinvoke)

local methods = {}

local function index(self, key)
    local istable = type(self) == 'table'
    local c = istable and self or getmetatable(self)
    while c do
        local v = rawget(c, key)
        if v ~= nil then
            return v
        end
        local get = rawget(c, '.get')
        get = get and get[key]
        if get then
            return get(self)
        end
        c = rawget(c, '.base')
    end
    if istable then
        local t = rawget(self, '.type')
        if t == nil or type(key) ~= 'string' then
            return nil
        end
        local ismethod, v = smember(t, key)
        if ismethod then
            return function(...)
                return sinvoke(t, key, ...)
            end
        end
        return v
    end
    local ismethod, v = member(self, key)
    if ismethod then
        local f = methods[key]
        if f == nil then
            f = function(obj, ...)
                return invoke(obj, key, ...)
            end
            methods[key] = f
        end
        return f
    end
    return v
end

local function newindex(self, key, value)
    local istable = type(self) == 'table'
    local c = istable and self or getmetatable(self)
    while c do
        local set = rawget(c, '.set')
        set = set and set[key]
        if set then
            set(self, value)
            return
        end
        c = rawget(c, '.base')
    end
    if istable then
        local t = rawget(self, '.type')
        if t == nil or type(key) ~= 'string' or not ssetmember(t, key, value) then
            rawset(self, key, value)
        end
    else
        setmember(self, key, value)
    end
end

local classmeta = { __index = index, __newindex = newindex }

local function newclass(name)
    local c = { ['.tolua'] = true, ['.get'] = {}, ['.set'] = {}, __index = index, __newindex = newindex, __gc = gc, __name = name }
    return setmetatable(c, classmeta)
end

function typeof(class)
    return rawget(class, '.type')
end

local generic = newclass('System.Object')
generic.__tostring = tostr
generic.__call = call

local function getpath(path)
    local v = _G
    for part in string.gmatch(path, '[^%.]+') do
        if type(v) ~= 'table' then
            return nil
        end
        v = v[part]
    end
    return v
end

local function setpath(path, value)
    local parts = {}
    for part in string.gmatch(path, '[^%.]+') do
        parts[#parts + 1] = part
    end
    local t = _G
    for i = 1, #parts - 1 do
        local v = t[parts[i]]
        if v == nil then
            v = {}
            t[parts[i]] = v
        elseif type(v) ~= 'table' then
            error(table.concat(parts, '.', 1, i) .. ' not a Lua table', 0)
        end
        t = v
    end
    t[parts[#parts]] = value
end

table.insert(package.searchers, 2, function(name)
    local data, path = readfile(name)
    if data == nil then
        return '\n\tno file \'' .. path .. '\' in LuaFileUtils'
    end
    local f, err = load(data, '@' .. path)
    if f == nil then
        error(string.format('error loading module \'%s\' from file \'%s\':\n\t%s', name, path, err), 0)
    end
    return f, path
end)

return {
    wrap = wrap,
    newclass = newclass,
    generic = generic,
    getpath = getpath,
    setpath = setpath,
    get = function(t, k) return t[k] end,
    set = function(t, k, v) t[k] = v end,
    traceback = function(msg) return debug.traceback(tostring(msg), 2) end,
    ubox = setmetatable({}, { __mode = 'v' }),
}
";

        Lua lua;
        IntPtr handle;
        bool closing;

        // Every delegate handed to native Lua stays here until the state is closed.
        readonly List<KeraLua.LuaFunction> callbacks = new List<KeraLua.LuaFunction>();

        // The object table: userdata hold an id into it.
        readonly Dictionary<int, object> objects = new Dictionary<int, object>();
        readonly Dictionary<object, int> objectIds = new Dictionary<object, int>(ReferenceEqualityComparer.Instance);
        int nextId;

        readonly ConcurrentQueue<int> finalizedRefs = new ConcurrentQueue<int>();

        int wrapRef, newclassRef, genericRef, getpathRef, setpathRef, getRef, setRef, tracebackRef, uboxRef;

        readonly Dictionary<Type, int> classRefs = new Dictionary<Type, int>();
        readonly Dictionary<Type, Type> baseTypes = new Dictionary<Type, Type>();
        readonly Dictionary<Type, int> metaCache = new Dictionary<Type, int>();
        readonly Stack<int> modules = new Stack<int>();
        int currentClass = -1;

        public LuaState()
        {
            lua = new Lua(true);
            lua.Encoding = Encoding.UTF8;
            handle = lua.Handle;
            lock (states)
            {
                states[handle] = this;
            }

            byte[] chunk = Encoding.UTF8.GetBytes(BootChunk);
            if (lua.LoadBuffer(chunk, "=[ToLua]") != LuaStatus.OK)
            {
                throw new Exception(lua.ToString(-1, false));
            }
            lua.PushCFunction(Keep(Gc));
            PushNative(LuaReflection.Member);
            PushNative(LuaReflection.SetMember);
            PushNative(LuaReflection.Invoke);
            PushNative(LuaReflection.Call);
            PushNative(ToLua.op_ToString);
            PushNative(ReadFile);
            PushNative(LuaReflection.StaticMember);
            PushNative(LuaReflection.SetStatic);
            PushNative(LuaReflection.StaticInvoke);
            if (lua.PCall(10, 1, 0) != LuaStatus.OK)
            {
                throw new Exception(lua.ToString(-1, false));
            }
            wrapRef = FieldRef("wrap");
            newclassRef = FieldRef("newclass");
            genericRef = FieldRef("generic");
            getpathRef = FieldRef("getpath");
            setpathRef = FieldRef("setpath");
            getRef = FieldRef("get");
            setRef = FieldRef("set");
            tracebackRef = FieldRef("traceback");
            uboxRef = FieldRef("ubox");
            lua.SetTop(0);
        }

        // ToLua opens its libraries here; this state has them from the constructor on.
        public void Start()
        {
        }

        public void DoFile(string fileName)
        {
            byte[] buffer = LuaFileUtils.Instance.ReadFile(fileName);
            if (buffer == null)
            {
                throw new Exception(string.Format("cannot open {0}: No such file or directory", fileName));
            }
            string chunkName = fileName.EndsWith(".lua") ? fileName : fileName + ".lua";
            DoBuffer(buffer, "@" + chunkName);
        }

        public void DoString(string chunk, string chunkName = "LuaState.cs")
        {
            DoBuffer(Encoding.UTF8.GetBytes(chunk), chunkName);
        }

        public LuaFunction GetFunction(string name, bool beLogMiss = true)
        {
            Ready();
            int top = lua.GetTop();
            PushRef(lua, getpathRef);
            lua.PushString(name);
            ProtectedCall(1, 1);
            if (lua.Type(-1) == LuaType.Function)
            {
                int reference = lua.Ref(LuaRegistry.Index);
                lua.SetTop(top);
                // Each call takes a new registry reference and returns a new LuaFunction; ToLua
                // keeps one function per name and returns that same object again.
                return new LuaFunction(reference, this);
            }
            lua.SetTop(top);
            if (beLogMiss)
            {
                // A missing function is written to the console here; ToLua logs it through its own
                // Debugger class instead.
                Console.WriteLine("Lua function {0} not exists", name);
            }
            return null;
        }

        public object this[string fullPath]
        {
            get
            {
                Ready();
                int top = lua.GetTop();
                PushRef(lua, getpathRef);
                lua.PushString(fullPath);
                ProtectedCall(1, 1);
                object value = ToAny(lua, -1);
                lua.SetTop(top);
                return value;
            }
            set
            {
                Ready();
                int top = lua.GetTop();
                PushRef(lua, setpathRef);
                lua.PushString(fullPath);
                PushAny(lua, value);
                ProtectedCall(2, 0);
                lua.SetTop(top);
            }
        }

        public LuaTable NewTable(int narr = 0, int nrec = 0)
        {
            Ready();
            lua.CreateTable(narr, nrec);
            return new LuaTable(lua.Ref(LuaRegistry.Index), this);
        }

        public void BeginModule(string name)
        {
            PushModule();
            if (name == null)
            {
                lua.Pop(1);
                lua.PushGlobalTable();
            }
            else
            {
                lua.PushString(name);
                if (lua.RawGet(-2) != LuaType.Table)
                {
                    lua.Pop(1);
                    lua.NewTable();
                    lua.PushString(name);
                    lua.PushCopy(-2);
                    lua.RawSet(-4);
                }
                lua.Remove(-2);
            }
            modules.Push(lua.Ref(LuaRegistry.Index));
        }

        public void EndModule()
        {
            if (modules.Count > 0)
            {
                lua.Unref(LuaRegistry.Index, modules.Pop());
            }
        }

        public void BeginClass(Type t, Type baseType, string name = null)
        {
            if (name == null)
            {
                name = t.Name;
            }
            int reference;
            if (classRefs.TryGetValue(t, out reference))
            {
                PushRef(lua, reference);
            }
            else
            {
                PushRef(lua, newclassRef);
                lua.PushString(name);
                ProtectedCall(1, 1);
                lua.PushString(".type");
                PushObject(lua, t);
                lua.RawSet(-3);
                lua.PushCopy(-1);
                reference = lua.Ref(LuaRegistry.Index);
                classRefs[t] = reference;
                baseTypes[t] = baseType;
            }
            PushModule();
            lua.PushString(name);
            lua.PushCopy(-3);
            lua.RawSet(-3);
            lua.Pop(2);
            currentClass = reference;
        }

        public void RegFunction(string name, Func<IntPtr, int> func)
        {
            if (currentClass >= 0)
            {
                PushRef(lua, currentClass);
            }
            else
            {
                PushModule();
            }
            lua.PushString(name);
            PushCallback(func);
            lua.RawSet(-3);
            lua.Pop(1);
        }

        // For an already made delegate of src's LuaCSFunction type (int (IntPtr)), which this assembly
        // cannot name.
        public void RegFunction(string name, Delegate func)
        {
            RegFunction(name, ToFunc(func));
        }

        public void RegVar(string name, Func<IntPtr, int> get, Func<IntPtr, int> set)
        {
            if (currentClass < 0)
            {
                throw new InvalidOperationException("RegVar outside BeginClass/EndClass");
            }
            PushRef(lua, currentClass);
            if (get != null)
            {
                lua.PushString(".get");
                lua.RawGet(-2);
                lua.PushString(name);
                PushCallback(get);
                lua.RawSet(-3);
                lua.Pop(1);
            }
            if (set != null)
            {
                lua.PushString(".set");
                lua.RawGet(-2);
                lua.PushString(name);
                PushCallback(set);
                lua.RawSet(-3);
                lua.Pop(1);
            }
            lua.Pop(1);
        }

        public void RegVar(string name, Delegate get, Delegate set)
        {
            RegVar(name, ToFunc(get), ToFunc(set));
        }

        public void EndClass()
        {
            // Links each class to its nearest registered base, whichever order they came in.
            foreach (KeyValuePair<Type, int> pair in classRefs)
            {
                Type b = baseTypes[pair.Key] ?? pair.Key.BaseType;
                while (b != null && !classRefs.ContainsKey(b))
                {
                    b = b.BaseType;
                }
                PushRef(lua, pair.Value);
                lua.PushString(".base");
                if (b == null)
                {
                    lua.PushNil();
                }
                else
                {
                    PushRef(lua, classRefs[b]);
                }
                lua.RawSet(-3);
                lua.Pop(1);
            }
            metaCache.Clear();
            currentClass = -1;
        }

        // Releases the references of LuaFunction and LuaTable objects collected by .NET.
        public void Collect()
        {
            int reference;
            while (lua != null && finalizedRefs.TryDequeue(out reference))
            {
                lua.Unref(LuaRegistry.Index, reference);
            }
        }

        public void Dispose()
        {
            if (lua == null)
            {
                return;
            }
            closing = true;
            lock (states)
            {
                states.Remove(handle);
            }
            lua.Close();
            lua = null;
            objects.Clear();
            objectIds.Clear();
            callbacks.Clear();
        }

        // The state that owns L (the main thread or one of its coroutines).
        internal static LuaState Get(IntPtr L)
        {
            Lua l = Lua.FromIntPtr(L);
            LuaState state;
            lock (states)
            {
                states.TryGetValue(l.MainThread.Handle, out state);
            }
            if (state == null)
            {
                throw new Exception("no LuaState for this lua_State");
            }
            return state;
        }

        // The KeraLua view of L, reading and writing strings as UTF-8.
        internal static Lua Api(IntPtr L)
        {
            Lua l = Lua.FromIntPtr(L);
            l.Encoding = Encoding.UTF8;
            return l;
        }

        internal void QueueUnref(int reference)
        {
            finalizedRefs.Enqueue(reference);
        }

        internal void Unref(int reference)
        {
            if (lua != null)
            {
                lua.Unref(LuaRegistry.Index, reference);
            }
        }

        internal static void PushRef(Lua l, int reference)
        {
            l.RawGetInteger(LuaRegistry.Index, reference);
        }

        // Calls the function (below nargs arguments) on the main thread; a Lua error becomes an exception.
        internal void ProtectedCall(int nargs, int nresults)
        {
            int func = lua.GetTop() - nargs;
            PushRef(lua, tracebackRef);
            lua.Insert(func);
            if (lua.PCall(nargs, nresults, func) != LuaStatus.OK)
            {
                string msg = lua.ToString(-1, false) ?? "(error object is not a string)";
                lua.SetTop(func - 1);
                // A Lua error reaches C# as a plain System.Exception holding the message and
                // traceback; ToLua throws its own LuaException, so code that catches LuaException
                // will not see errors from this stub.
                throw new Exception(msg);
            }
            lua.Remove(func);
        }

        internal object[] CallRef(int reference, object[] args)
        {
            CheckAlive(reference);
            Ready();
            int top = lua.GetTop();
            PushRef(lua, reference);
            int n = args == null ? 0 : args.Length;
            for (int i = 0; i < n; i++)
            {
                PushAny(lua, args[i]);
            }
            ProtectedCall(n, -1);
            object[] results = new object[lua.GetTop() - top];
            for (int i = 0; i < results.Length; i++)
            {
                results[i] = ToAny(lua, top + 1 + i);
            }
            lua.SetTop(top);
            return results;
        }

        internal object GetField(int reference, object key)
        {
            CheckAlive(reference);
            Ready();
            int top = lua.GetTop();
            PushRef(lua, getRef);
            PushRef(lua, reference);
            PushAny(lua, key);
            ProtectedCall(2, 1);
            object value = ToAny(lua, -1);
            lua.SetTop(top);
            return value;
        }

        internal void SetField(int reference, object key, object value)
        {
            CheckAlive(reference);
            Ready();
            int top = lua.GetTop();
            PushRef(lua, setRef);
            PushRef(lua, reference);
            PushAny(lua, key);
            PushAny(lua, value);
            ProtectedCall(3, 0);
            lua.SetTop(top);
        }

        internal int RawLength(int reference)
        {
            CheckAlive(reference);
            PushRef(lua, reference);
            int n = lua.RawLen(-1);
            lua.Pop(1);
            return n;
        }

        internal void PushAny(Lua l, object o)
        {
            // Equals(null) is true for destroyed engine objects, as ToLua checks.
            if (o == null || o.Equals(null))
            {
                l.PushNil();
                return;
            }
            switch (Type.GetTypeCode(o.GetType()))
            {
                case TypeCode.String:
                    l.PushString((string)o);
                    return;
                case TypeCode.Boolean:
                    l.PushBoolean((bool)o);
                    return;
                case TypeCode.Char:
                case TypeCode.SByte:
                case TypeCode.Byte:
                case TypeCode.Int16:
                case TypeCode.UInt16:
                case TypeCode.Int32:
                case TypeCode.UInt32:
                case TypeCode.Int64:
                    // Long values, like the smaller integral types, become native Lua 5.4 integers
                    // here, and ulong values become doubles; ToLua pushes both as its own int64
                    // and uint64 values.
                    l.PushInteger(Convert.ToInt64(o));
                    return;
                case TypeCode.UInt64:
                case TypeCode.Single:
                case TypeCode.Double:
                case TypeCode.Decimal:
                    l.PushNumber(Convert.ToDouble(o));
                    return;
            }
            if (o is LuaBaseRef)
            {
                LuaBaseRef r = (LuaBaseRef)o;
                CheckAlive(r.Reference);
                PushRef(l, r.Reference);
            }
            else if (o is IntPtr)
            {
                l.PushLightUserData((IntPtr)o);
            }
            else
            {
                PushObject(l, o);
            }
        }

        internal void PushObject(Lua l, object obj)
        {
            if (obj == null || obj.Equals(null))
            {
                l.PushNil();
                return;
            }
            bool byRef = !obj.GetType().IsValueType;
            int id;
            if (byRef && objectIds.TryGetValue(obj, out id))
            {
                PushRef(l, uboxRef);
                if (l.RawGetInteger(-1, id) == LuaType.UserData)
                {
                    l.Remove(-2);
                    return;
                }
                l.Pop(2);
            }
            id = ++nextId;
            objects[id] = obj;
            if (byRef)
            {
                objectIds[obj] = id;
            }
            IntPtr p = l.NewUserData(sizeof(int));
            Marshal.WriteInt32(p, id);
            PushRef(l, MetaRef(obj.GetType()));
            l.SetMetaTable(-2);
            PushRef(l, uboxRef);
            l.PushCopy(-2);
            l.RawSetInteger(-2, id);
            l.Pop(1);
        }

        internal object ToAny(Lua l, int index)
        {
            switch (l.Type(index))
            {
                case LuaType.Boolean:
                    return l.ToBoolean(index);
                case LuaType.Number:
                    return l.ToNumber(index);
                case LuaType.String:
                    return l.ToString(index, false);
                case LuaType.Table:
                    l.PushCopy(index);
                    return new LuaTable(l.Ref(LuaRegistry.Index), this);
                case LuaType.Function:
                    l.PushCopy(index);
                    return new LuaFunction(l.Ref(LuaRegistry.Index), this);
                case LuaType.UserData:
                    return ToObject(l, index);
                case LuaType.LightUserData:
                    return l.ToUserData(index);
                default:
                    return null;
            }
        }

        // The C# object of a userdata that this state made, else null.
        internal object ToObject(Lua l, int index)
        {
            if (l.Type(index) != LuaType.UserData || !l.GetMetaTable(index))
            {
                return null;
            }
            l.PushString(".tolua");
            bool ours = l.RawGet(-2) == LuaType.Boolean;
            l.Pop(2);
            if (!ours)
            {
                return null;
            }
            object obj;
            objects.TryGetValue(Marshal.ReadInt32(l.ToUserData(index)), out obj);
            return obj;
        }

        // Throws once the state is disposed; releases finalized references.
        void Ready()
        {
            if (lua == null)
            {
                throw new ObjectDisposedException("LuaState");
            }
            Collect();
        }

        void CheckAlive(int reference)
        {
            if (lua == null || reference <= 0)
            {
                throw new ObjectDisposedException("LuaState", "the Lua state or reference is disposed");
            }
        }

        void DoBuffer(byte[] buffer, string chunkName)
        {
            Ready();
            int top = lua.GetTop();
            if (lua.LoadBuffer(buffer, chunkName) != LuaStatus.OK)
            {
                string msg = lua.ToString(-1, false);
                lua.SetTop(top);
                throw new Exception(msg);
            }
            ProtectedCall(0, 0);
            lua.SetTop(top);
        }

        int FieldRef(string name)
        {
            lua.GetField(-1, name);
            return lua.Ref(LuaRegistry.Index);
        }

        void PushModule()
        {
            if (modules.Count > 0)
            {
                PushRef(lua, modules.Peek());
            }
            else
            {
                lua.PushGlobalTable();
            }
        }

        int MetaRef(Type t)
        {
            int reference;
            if (metaCache.TryGetValue(t, out reference))
            {
                return reference;
            }
            reference = genericRef;
            for (Type b = t; b != null; b = b.BaseType)
            {
                if (classRefs.TryGetValue(b, out reference))
                {
                    break;
                }
                reference = genericRef;
            }
            metaCache[t] = reference;
            return reference;
        }

        KeraLua.LuaFunction Keep(KeraLua.LuaFunction f)
        {
            callbacks.Add(f);
            return f;
        }

        // Pushes the C# callback as a raw C function returning (true, results...) or (false, message).
        void PushNative(Func<IntPtr, int> func)
        {
            lua.PushCFunction(Keep(L => Trampoline(func, L)));
        }

        // Pushes the C# callback wrapped in the Lua function that raises its errors.
        void PushCallback(Func<IntPtr, int> func)
        {
            PushRef(lua, wrapRef);
            PushNative(func);
            ProtectedCall(1, 1);
        }

        static int Trampoline(Func<IntPtr, int> func, IntPtr L)
        {
            int n;
            try
            {
                n = func(L);
            }
            catch (Exception e)
            {
                n = LuaDLL.tolua_error(L, e.Message);
            }
            try
            {
                Lua l = Lua.FromIntPtr(L);
                n = Math.Min(n, l.GetTop());
                if (n < 0)
                {
                    l.PushBoolean(false);
                    l.Insert(-2);
                    return 2;
                }
                l.PushBoolean(true);
                l.Insert(-(n + 1));
                return n + 1;
            }
            catch
            {
                return 0;
            }
        }

        int Gc(IntPtr L)
        {
            if (closing)
            {
                return 0;
            }
            try
            {
                IntPtr p = Lua.FromIntPtr(L).ToUserData(1);
                if (p != IntPtr.Zero)
                {
                    int id = Marshal.ReadInt32(p);
                    object obj;
                    if (objects.TryGetValue(id, out obj))
                    {
                        objects.Remove(id);
                        int current;
                        if (obj != null && objectIds.TryGetValue(obj, out current) && current == id)
                        {
                            objectIds.Remove(obj);
                        }
                    }
                }
            }
            catch
            {
            }
            return 0;
        }

        // require's searcher: (name) -> (file bytes or nil, path).
        static int ReadFile(IntPtr L)
        {
            Lua l = Api(L);
            string name = l.ToString(1, false).Replace('.', '/');
            byte[] buffer = LuaFileUtils.Instance.ReadFile(name);
            if (buffer == null)
            {
                l.PushNil();
            }
            else
            {
                l.PushBuffer(buffer);
            }
            l.PushString(name + ".lua");
            return 2;
        }

        static Func<IntPtr, int> ToFunc(Delegate d)
        {
            if (d == null)
            {
                return null;
            }
            Func<IntPtr, int> f = d as Func<IntPtr, int>;
            return f ?? (Func<IntPtr, int>)Delegate.CreateDelegate(typeof(Func<IntPtr, int>), d, "Invoke");
        }
    }
}
