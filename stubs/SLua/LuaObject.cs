// Stand-in for the SLua runtime: the glue between C# and Lua used by the generated bindings (values,
// objects as userdata, type tables, delegates made from Lua functions).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using KeraLua;
using KFunction = KeraLua.LuaFunction;

namespace SLua
{
    public class LuaObject
    {
        // Lua side of the glue. W wraps a C# function: its leading true returns the rest, false raises
        // the message. A type is a record {m methods, g/s getters/setters, sg/ss static ones, st its global
        // table, base}; st holds the statics and calls the constructor; the instance metatable looks up the
        // record, then its base. Static setters get the value as both argument 1 and 2.
        const string Boot = @"
local C = ...
local function chk(ok, ...) if ok then return ... end error((...), 2) end
local function W(f) return function(...) return chk(f(...)) end end
local gc, str, get, idx, call, log = W(C.gc), W(C.str), W(C.load), W(C.index), W(C.call), W(C.log)
function print(...)
  local t = table.pack(...)
  for i = 1, t.n do t[i] = tostring(t[i]) end
  log(table.concat(t, '\t'))
end
-- Objects of types with no binding, and arrays: members, the indexer and the count by reflection.
local mt0 = {__gc = gc, __tostring = str, __cs = true, __len = W(C.len), __index = function(u, k)
  local v, m = idx(u, k)
  if m then return function(self, ...) return call(self, k, ...) end end
  return v
end}
local B = {W = W, cache = setmetatable({}, {__mode = 'v'}), mt0 = mt0}
function B.tb(e) return debug.traceback(tostring(e), 2) end
table.insert(package.searchers, 2, function(n)
  local s = get(n)
  if not s then return '\n\tno script ' .. n end
  return assert(load(s:gsub('^\239\187\191', ''), '@' .. n:gsub('%.', '/') .. '.lua')), n
end)
function B.path(n)
  local t = _G
  for p in n:gmatch('[^.]+') do
    local s = rawget(t, p)
    if s == nil then s = {} rawset(t, p, s) end
    t = s
  end
  return t
end
function B.class(n) return {m = {}, g = {}, s = {}, sg = {}, ss = {}, st = B.path(n), n = n} end
function B.finish(c)
  setmetatable(c.st, {__call = c.ctor,
    __index = function(_, k)
      local x = c
      repeat
        local f = x.sg[k] if f then return f() end
        x = x.base
        if x then f = rawget(x.st, k) if f ~= nil then return f end end
      until not x
    end,
    __newindex = function(t, k, v)
      local x = c
      repeat local f = x.ss[k] if f then return f(v, v) end x = x.base until not x
      rawset(t, k, v)
    end})
  return {__gc = gc, __tostring = str, __cs = true, __name = c.n,
    __index = function(u, k)
      local x = c
      repeat
        local f = x.m[k] if f ~= nil then return f end
        f = x.g[k] if f then return f(u) end
        x = x.base
      until not x
      if type(k) ~= 'string' and c.m.getItem then return c.m.getItem(u, k) end
    end,
    __newindex = function(u, k, v)
      local x = c
      repeat local f = x.s[k] if f then return f(u, v) end x = x.base until not x
      if type(k) ~= 'string' and c.m.setItem then return c.m.setItem(u, k, v) end
      error('cannot set ' .. tostring(k) .. ' on ' .. c.n, 2)
    end}
end
return B";

        public static int ErrorHandler;
        internal static readonly object Bad = new object();
        static int boot, cache, mt0, next, lim = 256;
        // C# side of the objects Lua holds: userdata carry an index into objs, freed by __gc.
        static readonly Dictionary<int, object> objs = new Dictionary<int, object>();
        static readonly Dictionary<object, int> ids = new Dictionary<object, int>(new RefEq());
        static Dictionary<Type, int> mts, cls;
        static Dictionary<Type, Type> bases;
        static Dictionary<(IntPtr, Type), WeakReference> dels;
        static readonly List<KFunction> keep = new List<KFunction>();

        class RefEq : IEqualityComparer<object>
        {
            public new bool Equals(object a, object b) => ReferenceEquals(a, b);
            public int GetHashCode(object o) => RuntimeHelpers.GetHashCode(o);
        }

        static Lua S(IntPtr l) => Lua.FromIntPtr(l);

        internal static void init(Lua s)
        {
            mts = new Dictionary<Type, int>();
            cls = new Dictionary<Type, int>();
            bases = new Dictionary<Type, Type>();
            dels = new Dictionary<(IntPtr, Type), WeakReference>();
            s.LoadString(Boot, "=slua");
            s.NewTable();
            s.PushCFunction(tramp(gc)); s.SetField(-2, "gc");
            s.PushCFunction(tramp(str)); s.SetField(-2, "str");
            s.PushCFunction(tramp(load)); s.SetField(-2, "load");
            s.PushCFunction(tramp(index)); s.SetField(-2, "index");
            s.PushCFunction(tramp(call)); s.SetField(-2, "call");
            s.PushCFunction(tramp(len)); s.SetField(-2, "len");
            s.PushCFunction(tramp(log)); s.SetField(-2, "log");
            s.Call(1, 1);
            boot = s.Ref(LuaRegistry.Index);
            ErrorHandler = refBootField(s, "tb");
            cache = refBootField(s, "cache");
            mt0 = refBootField(s, "mt0");
        }

        static int refBootField(Lua s, string k) { pushBootField(s, k); return s.Ref(LuaRegistry.Index); }

        static void pushBootField(Lua s, string k)
        {
            s.RawGetInteger(LuaRegistry.Index, boot);
            s.GetField(-1, k);
            s.Remove(-2);
        }

        // Every C# function given to Lua goes through here: an exception becomes false + message.
        static KFunction tramp(LuaCSFunction f)
        {
            KFunction k = l => { try { return f(l); } catch (Exception e) { return error(l, (e as TargetInvocationException)?.InnerException ?? e); } };
            keep.Add(k);
            return k;
        }

        static void pushFn(IntPtr l, LuaCSFunction f)
        {
            var s = S(l);
            pushBootField(s, "W");
            s.PushCFunction(tramp(f));
            s.Call(1, 1);
        }

        static int gc(IntPtr l)
        {
            int i = Marshal.ReadInt32(S(l).ToUserData(1));
            if (objs.TryGetValue(i, out var o))
            {
                objs.Remove(i);
                if (ids.TryGetValue(o, out int j) && j == i) ids.Remove(o);
            }
            pushValue(l, true);
            return 1;
        }

        static int str(IntPtr l)
        {
            var o = checkSelf(l);
            pushValue(l, true);
            pushValue(l, o.ToString());
            return 2;
        }

        static int load(IntPtr l)
        {
            var b = LuaState.loaderDelegate?.Invoke(S(l).ToString(1, false));
            pushValue(l, true);
            pushValue(l, b);
            return 2;
        }

        // A string key names a public field, property (its value) or method (nil, true); any other key,
        // or a name no member has, goes to the indexer: an array's, or the one whose parameter fits.
        static int index(IntPtr l)
        {
            var o = checkSelf(l);
            var s = S(l);
            var t = o.GetType();
            var m = s.Type(2) != LuaType.String ? null : t.GetMember(s.ToString(2, false), BindingFlags.Public | BindingFlags.Instance)
                .FirstOrDefault(x => x is FieldInfo || x is MethodInfo || x is PropertyInfo p && p.GetIndexParameters().Length == 0);
            object r = m is FieldInfo f ? f.GetValue(o) : (m as PropertyInfo)?.GetValue(o);
            if (m == null && o is Array a)
            {
                var i = to(l, 2, typeof(int));
                if (i != Bad) r = a.GetValue((int)i);
            }
            else if (m == null)
            {
                var ix = t.GetProperties(BindingFlags.Public | BindingFlags.Instance).FirstOrDefault(p => p.GetIndexParameters().Length == 1 && to(l, 2, p.GetIndexParameters()[0].ParameterType, true) != Bad);
                if (ix != null) r = ix.GetValue(o, new[] { to(l, 2, ix.GetIndexParameters()[0].ParameterType) });
            }
            pushValue(l, true);
            pushValue(l, r);
            if (!(m is MethodInfo)) return 2;
            pushValue(l, true);
            return 3;
        }

        // Calls the public method named by argument 2 whose parameters fit the arguments from 3 on.
        static int call(IntPtr l)
        {
            var o = checkSelf(l);
            var s = S(l);
            var k = s.ToString(2, false);
            int n = s.GetTop() - 2;
            var m = o.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance).FirstOrDefault(x => x.Name == k
                && x.GetParameters().Length == n && x.GetParameters().Select((p, i) => to(l, i + 3, p.ParameterType, true) != Bad).All(b => b));
            if (m == null) throw new ArgumentException($"no method {k} takes these {n} arguments");
            var r = m.Invoke(o, m.GetParameters().Select((p, i) => to(l, i + 3, p.ParameterType)).ToArray());
            pushValue(l, true);
            if (m.ReturnType == typeof(void)) return 1;
            pushValue(l, r);
            return 2;
        }

        static int len(IntPtr l)
        {
            if (!(checkSelf(l) is ICollection c)) throw new ArgumentException("attempt to get length of a userdata value");
            pushValue(l, true);
            pushValue(l, c.Count);
            return 2;
        }

        // SLua prints through the engine's log.
        static int log(IntPtr l)
        {
            UnityEngine.Debug.Log(S(l).ToString(1, false));
            pushValue(l, true);
            return 1;
        }

        // Protected call of the function above the error handler pushed at top + 1.
        internal static object pcall(Lua s, int top, int n, Type rt, bool ok = true)
        {
            string e = null;
            object r = Bad;
            if (ok && s.PCall(n, 1, top + 1) == LuaStatus.OK) r = to(s.Handle, -1, rt);
            else e = s.ToString(-1, false);
            s.SetTop(top);
            if (e != null) LuaState.errorDelegate?.Invoke(e);
            return r != Bad ? r : rt.IsValueType ? Activator.CreateInstance(rt) : null;
        }

        public static int error(IntPtr l, Exception e)
        {
            pushValue(l, false);
            pushValue(l, e is ArgumentException ? e.Message : e.ToString());
            return 2;
        }

        public static void pushValue(IntPtr l, object o)
        {
            var s = S(l);
            switch (o)
            {
                case null: s.PushNil(); break;
                case bool b: s.PushBoolean(b); break;
                case string t: s.PushString(t); break;
                case byte[] a: s.PushBuffer(a); break;
                case LuaInterface.LuaVar v: v.push(l); break;
                case LuaCSFunction f: pushFn(l, f); break;
                case UnityEngine.Object u when !u: s.PushNil(); break;
                case IConvertible c when c.GetTypeCode() >= TypeCode.Char && c.GetTypeCode() <= TypeCode.UInt64: s.PushInteger(Convert.ToInt64(o)); break;
                case IConvertible c when c.GetTypeCode() >= TypeCode.Single && c.GetTypeCode() <= TypeCode.Decimal: s.PushNumber(Convert.ToDouble(o)); break;
                default: pushObj(s, o); break;
            }
        }

        // One userdata per live object (a weak cache in Lua), with its type's metatable or the plain one.
        static void pushObj(Lua s, object o)
        {
            var t = o.GetType();
            s.RawGetInteger(LuaRegistry.Index, cache);
            if (!t.IsValueType && ids.TryGetValue(o, out int i))
            {
                if (s.RawGetInteger(-1, i) == LuaType.UserData) { s.Remove(-2); return; }
                s.Pop(1);
            }
            objs[i = ++next] = o;
            if (!t.IsValueType) ids[o] = i;
            Marshal.WriteInt32(s.NewUserData(4), i);
            s.RawGetInteger(LuaRegistry.Index, mtOf(t));
            s.SetMetaTable(-2);
            s.PushCopy(-1);
            s.RawSetInteger(-3, i);
            s.Remove(-2);
        }

        static int mtOf(Type t)
        {
            for (var x = t; x != null; x = x.BaseType)
                if (mts.TryGetValue(x, out int r)) return mts[t] = r;
            return mts[t] = mt0;
        }

        static object obj(IntPtr l, int p)
        {
            var s = S(l);
            if (s.Type(p) != LuaType.UserData || !s.GetMetaTable(p)) return Bad;
            bool ours = s.GetField(-1, "__cs") == LuaType.Boolean;
            s.Pop(2);
            return ours && objs.TryGetValue(Marshal.ReadInt32(s.ToUserData(p)), out var o) ? o : Bad;
        }

        internal static object val(IntPtr l, int p)
        {
            var o = to(l, p, typeof(object));
            return o == Bad ? null : o;
        }

        // The Lua value at p as type t, or Bad when it does not fit; test only checks (no handles made).
        internal static object to(IntPtr l, int p, Type t, bool test = false)
        {
            var s = S(l);
            p = s.AbsIndex(p);
            var u = Nullable.GetUnderlyingType(t) ?? t;
            var c = Type.GetTypeCode(u);
            switch (s.Type(p))
            {
                case LuaType.None:
                case LuaType.Nil:
                    return u.IsValueType && u == t ? Bad : null;
                case LuaType.Boolean:
                    return u.IsAssignableFrom(typeof(bool)) ? (object)s.ToBoolean(p) : Bad;
                case LuaType.Number:
                    if (u == typeof(object)) return s.IsInteger(p) ? (object)s.ToInteger(p) : s.ToNumber(p);
                    if (c == TypeCode.String) return s.ToString(p, false);
                    if (c >= TypeCode.Single && c <= TypeCode.Decimal) return Convert.ChangeType(s.ToNumber(p), u);
                    var n = s.ToIntegerX(p);
                    if (n == null || c < TypeCode.Char || c > TypeCode.UInt64) return Bad;
                    return u.IsEnum ? Enum.ToObject(u, n.Value) : Convert.ChangeType(n.Value, u);
                case LuaType.String:
                    if (u == typeof(byte[])) return s.ToBuffer(p, false);
                    return u.IsAssignableFrom(typeof(string)) ? s.ToString(p, false) : Bad;
                case LuaType.Table:
                    if (u.IsArray)
                    {
                        var e = u.GetElementType();
                        var a = Array.CreateInstance(e, s.RawLen(p));
                        for (int i = 0; i < a.Length; i++)
                        {
                            s.RawGetInteger(p, i + 1);
                            var v = to(l, -1, e, test);
                            s.Pop(1);
                            if (v == Bad) return Bad;
                            a.SetValue(v, i);
                        }
                        return a;
                    }
                    return !u.IsAssignableFrom(typeof(LuaTable)) ? Bad : test ? u : new LuaTable(l, p);
                case LuaType.Function:
                    if (u.IsSubclassOf(typeof(Delegate))) return test ? u : mkDelegate(l, p, u);
                    return !u.IsAssignableFrom(typeof(LuaFunction)) ? Bad : test ? u : new LuaFunction(l, p);
                default:
                    var o = obj(l, p);
                    return o != Bad && u.IsInstanceOfType(o) ? o : Bad;
            }
        }

        // Any delegate type over a Lua function, via an expression calling LuaFunction.invoke. The same
        // function gives the same delegate while it lives, so -= finds what += added.
        static object mkDelegate(IntPtr l, int p, Type t)
        {
            var k = (S(l).ToPointer(p), t);
            if (dels.TryGetValue(k, out var w) && w.Target is Delegate d) return d;
            if (dels.Count > lim)
            {
                foreach (var x in dels.Where(x => !x.Value.IsAlive).ToList()) dels.Remove(x.Key);
                lim = dels.Count * 2 + 256;
            }
            var m = t.GetMethod("Invoke");
            var rt = m.ReturnType == typeof(void) ? typeof(object) : m.ReturnType;
            var ps = m.GetParameters().Select(x => Expression.Parameter(x.ParameterType)).ToArray();
            Expression b = Expression.Call(Expression.Constant(new LuaFunction(l, p)),
                typeof(LuaFunction).GetMethod("invoke", BindingFlags.NonPublic | BindingFlags.Instance),
                Expression.Constant(rt), Expression.NewArrayInit(typeof(object), ps.Select(x => Expression.Convert(x, typeof(object)))));
            d = Expression.Lambda(t, m.ReturnType == typeof(void) ? b : Expression.Convert(b, rt), ps).Compile();
            dels[k] = new WeakReference(d);
            return d;
        }

        static object chk(IntPtr l, int p, Type t)
        {
            var o = to(l, p, t);
            if (o == Bad) throw new ArgumentException($"bad argument #{p}: {t.Name} expected, got {S(l).TypeName(p)}");
            return o;
        }

        public static object checkSelf(IntPtr l)
        {
            var o = obj(l, 1);
            if (o == Bad) throw new ArgumentException("no object at argument #1 (call methods with ':')");
            return o;
        }

        public static void checkType<T>(IntPtr l, int p, out T v) => v = (T)chk(l, p, typeof(T));
        public static void checkValueType<T>(IntPtr l, int p, out T v) => v = (T)chk(l, p, typeof(T));
        public static void checkEnum<T>(IntPtr l, int p, out T v) => v = (T)chk(l, p, typeof(T));
        public static void checkArray<T>(IntPtr l, int p, out T[] v) => v = (T[])chk(l, p, typeof(T[]));

        // The arguments from p to the top, for a params parameter.
        public static void checkParams<T>(IntPtr l, int p, out T[] v)
        {
            v = new T[Math.Max(0, S(l).GetTop() - p + 1)];
            for (int i = 0; i < v.Length; i++) checkType(l, p + i, out v[i]);
        }

        // Stores a changed struct back into the userdata at argument 1.
        public static void setBack(IntPtr l, object o) => objs[Marshal.ReadInt32(S(l).ToUserData(1))] = o;

        // A function or nil sets (0); {'+=', f} adds (1); {'-=', f} removes (2).
        public static int checkDelegate<T>(IntPtr l, int p, out T v)
        {
            var s = S(l);
            int op = 0;
            if (s.Type(p) == LuaType.Table)
            {
                s.RawGetInteger(p, 1);
                op = s.ToString(-1, false) == "-=" ? 2 : 1;
                s.RawGetInteger(p, 2);
                p = s.GetTop();
            }
            checkType(l, p, out v);
            if (op > 0) s.Pop(2);
            return op;
        }

        // Registration: getTypeTable pushes the type's record, addMember fills it, createTypeMetatable
        // finishes and pops it. getEnumTable pushes the (nested global) table; the caller pops it.
        public static void getTypeTable(IntPtr l, string name)
        {
            var s = S(l);
            pushBootField(s, "class");
            s.PushString(name);
            s.Call(1, 1);
        }

        public static void getEnumTable(IntPtr l, string name)
        {
            var s = S(l);
            pushBootField(s, "path");
            s.PushString(name);
            s.Call(1, 1);
        }

        static void put(IntPtr l, string part, string key, LuaCSFunction f)
        {
            if (f == null) return;
            var s = S(l);
            s.GetField(-1, part);
            s.PushString(key);
            pushFn(l, f);
            s.RawSet(-3);
            s.Pop(1);
        }

        // Named after the method; a *_s method is static and loses the suffix.
        public static void addMember(IntPtr l, LuaCSFunction f) => addMember(l, f, !f.Method.Name.EndsWith("_s"));

        public static void addMember(IntPtr l, LuaCSFunction f, bool instance)
        {
            var n = f.Method.Name;
            put(l, instance ? "m" : "st", n.EndsWith("_s") ? n.Remove(n.Length - 2) : n, f);
        }

        public static void addMember(IntPtr l, string name, LuaCSFunction get, LuaCSFunction set, bool instance)
        {
            put(l, instance ? "g" : "sg", name, get);
            put(l, instance ? "s" : "ss", name, set);
        }

        public static void addMember(IntPtr l, int v, string name)
        {
            var s = S(l);
            s.PushInteger(v);
            s.SetField(-2, name);
        }

        // The constructor is called with the type table as argument 1 and its arguments from 2 on.
        public static void createTypeMetatable(IntPtr l, LuaCSFunction ctor, Type t, Type baseType = null)
        {
            var s = S(l);
            if (ctor != null)
            {
                pushFn(l, ctor);
                s.SetField(-2, "ctor");
            }
            pushBootField(s, "finish");
            s.PushCopy(-2);
            s.Call(1, 1);
            mts[t] = s.Ref(LuaRegistry.Index);
            cls[t] = s.Ref(LuaRegistry.Index);
            bases[t] = baseType;
        }

        internal static void overload(IntPtr l, Type target, Type ext)
        {
            var s = S(l);
            getEnumTable(l, target.FullName.Replace('+', '.'));
            foreach (var m in ext.GetMethods(BindingFlags.Public | BindingFlags.Static | BindingFlags.DeclaredOnly).Where(m => m.Name.EndsWith("_s")))
            {
                s.PushString(m.Name.Remove(m.Name.Length - 2));
                pushFn(l, (LuaCSFunction)m.CreateDelegate(typeof(LuaCSFunction)));
                s.RawSet(-3);
            }
            s.Pop(1);
        }

        // Each registered type falls back to its nearest registered ancestor.
        internal static void link(IntPtr l)
        {
            var s = S(l);
            foreach (var kv in bases)
            {
                var x = kv.Value ?? kv.Key.BaseType;
                while (x != null && !cls.ContainsKey(x)) x = x.BaseType;
                if (x == null || x == kv.Key) continue;
                s.RawGetInteger(LuaRegistry.Index, cls[kv.Key]);
                s.RawGetInteger(LuaRegistry.Index, cls[x]);
                s.SetField(-2, "base");
                s.Pop(1);
            }
        }
    }

    public static class LuaDelegation
    {
        public static int checkDelegate<T>(IntPtr l, int p, out T d) => LuaObject.checkDelegate(l, p, out d);
    }
}
