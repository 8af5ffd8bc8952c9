// Stand-in for the SLua runtime: the raw Lua calls the project makes, mapped onto KeraLua (Lua 5.4),
// plus the delegate, GC options and attributes the bindings use.
using System;
using KeraLua;

namespace SLua
{
    public delegate int LuaCSFunction(IntPtr l);

    /// <summary>
    /// Only four collector options are named in this stub, while SLua's LuaGCOptions also names
    /// LUA_GCRESTART, LUA_GCCOUNTB, LUA_GCSETPAUSE and LUA_GCSETSTEPMUL; lua_gc below casts
    /// whatever it gets straight through to KeraLua's LuaGC.
    /// </summary>
    public enum LuaGCOptions { LUA_GCSTOP = 0, LUA_GCCOLLECT = 2, LUA_GCCOUNT = 3, LUA_GCSTEP = 5 }

    public static class LuaDLL
    {
        static Lua S(IntPtr l) => Lua.FromIntPtr(l);
        public static int lua_gettop(IntPtr l) => S(l).GetTop();
        public static void lua_pop(IntPtr l, int n) => S(l).Pop(n);
        public static void lua_remove(IntPtr l, int i) => S(l).Remove(i);
        public static void lua_pushnil(IntPtr l) => S(l).PushNil();
        public static void lua_pushinteger(IntPtr l, long n) => S(l).PushInteger(n);
        public static void lua_pushnumber(IntPtr l, double n) => S(l).PushNumber(n);
        public static void lua_pushstring(IntPtr l, string s) => S(l).PushString(s);
        public static void lua_newtable(IntPtr l) => S(l).NewTable();
        public static void lua_settable(IntPtr l, int i) => S(l).SetTable(i);
        public static void lua_setfield(IntPtr l, int i, string k) => S(l).SetField(i, k);
        public static void lua_getfield(IntPtr l, int i, string k) => S(l).GetField(i, k);
        public static void lua_getglobal(IntPtr l, string k) => S(l).GetGlobal(k);
        public static bool lua_isfunction(IntPtr l, int i) => S(l).IsFunction(i);
        public static bool lua_istable(IntPtr l, int i) => S(l).IsTable(i);
        public static int lua_next(IntPtr l, int i) => S(l).Next(i) ? 1 : 0;
        public static string lua_tostring(IntPtr l, int i) => S(l).ToString(i, false);
        public static void lua_call(IntPtr l, int args, int results) => S(l).Call(args, results);
        public static int lua_gc(IntPtr l, LuaGCOptions o, int data) => S(l).GarbageCollector((LuaGC)o, data);
    }

    public class DoNotToLuaAttribute : Attribute { }
    public class CustomLuaClassAttribute : Attribute { }
    public class MonoPInvokeCallbackAttribute : Attribute { public MonoPInvokeCallbackAttribute(Type t) { } }

    public class LuaBinderAttribute : Attribute
    {
        public int order;
        public LuaBinderAttribute(int order) { this.order = order; }
    }

    public class OverloadLuaClassAttribute : Attribute
    {
        public Type target;
        public OverloadLuaClassAttribute(Type target) { this.target = target; }
    }
}
