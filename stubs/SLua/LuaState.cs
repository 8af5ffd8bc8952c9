// Stand-in for the SLua runtime: the server, the Lua state and the table/function handles, on KeraLua.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using KeraLua;
using LuaInterface;

namespace SLua
{
    public class LuaSvr
    {
        public LuaState luaState;

        // Creates the state, registers every [LuaBinder] list in binder order and every [OverloadLuaClass]'s
        // *_s functions, links each type to its base type, then calls complete.
        public void init(Action<int> tick, Action complete)
        {
            luaState = new LuaState();
            IntPtr l = luaState.L;
            var types = AppDomain.CurrentDomain.GetAssemblies()
                .Where(a => !a.IsDynamic && a.GetReferencedAssemblies().Any(n => n.Name == "SLua"))
                .SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null).ToArray(); } })
                .ToList();
            foreach (var t in types.Where(t => t.IsDefined(typeof(LuaBinderAttribute), false)).OrderBy(t => t.GetCustomAttribute<LuaBinderAttribute>().order))
                foreach (var reg in (Action<IntPtr>[])t.GetMethod("GetBindList").Invoke(null, null))
                    reg(l);
            foreach (var t in types)
            {
                var o = t.GetCustomAttribute<OverloadLuaClassAttribute>(false);
                if (o != null) LuaObject.overload(l, o.target, t);
            }
            LuaObject.link(l);
            complete?.Invoke();
        }
    }

    public class LuaState
    {
        public static Func<string, byte[]> loaderDelegate;
        public static Action<string> errorDelegate;
        internal static LuaState main;
        internal readonly Lua lua = new Lua();
        internal readonly List<int> dead = new List<int>();

        public IntPtr L => lua.Handle;
        public IntPtr handle => lua.Handle;

        public LuaState()
        {
            lua.Encoding = Encoding.UTF8;
            main = this;
            GC.SuppressFinalize(lua); // lua_close from the finalizer would call freed callbacks at exit
            LuaObject.init(lua);
        }

        // Runs the chunk and gives its first result; errors go to errorDelegate and give null.
        public object doString(string code, string name = "chunk")
        {
            int top = lua.GetTop();
            lua.RawGetInteger(LuaRegistry.Index, LuaObject.ErrorHandler);
            return LuaObject.pcall(lua, top, 0, typeof(object), lua.LoadString(code, name) == LuaStatus.OK);
        }
    }

    public class LuaTable : LuaVar, IEnumerable<LuaTable.TablePair>
    {
        public struct TablePair { public object key, value; }

        public LuaTable(LuaState s) : base(s.L, 0) { }
        internal LuaTable(IntPtr l, int p) : base(l, p) { }

        public object this[string k] { get => get(k); set => set(k, value); }
        public object this[int k] { get => get(k); set => set(k, value); }

        object get(object k)
        {
            var s = st.lua;
            push(st.L);
            LuaObject.pushValue(st.L, k);
            s.GetTable(-2);
            var r = LuaObject.val(st.L, -1);
            s.Pop(2);
            return r;
        }

        void set(object k, object v)
        {
            push(st.L);
            LuaObject.pushValue(st.L, k);
            LuaObject.pushValue(st.L, v);
            st.lua.SetTable(-3);
            st.lua.Pop(1);
        }

        public IEnumerator<TablePair> GetEnumerator()
        {
            var s = st.lua;
            var list = new List<TablePair>();
            push(st.L);
            s.PushNil();
            while (s.Next(-2))
            {
                list.Add(new TablePair { key = LuaObject.val(st.L, -2), value = LuaObject.val(st.L, -1) });
                s.Pop(1);
            }
            s.Pop(1);
            return list.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class LuaFunction : LuaVar
    {
        internal LuaFunction(IntPtr l, int p) : base(l, p) { }

        // Errors go to LuaState.errorDelegate and give null.
        public object call(params object[] args) => invoke(typeof(object), args);

        // Also the body of delegates made from Lua functions: the first result as rt.
        internal object invoke(Type rt, object[] args)
        {
            var s = st.lua;
            int top = s.GetTop();
            s.RawGetInteger(LuaRegistry.Index, LuaObject.ErrorHandler);
            push(st.L);
            foreach (var a in args) LuaObject.pushValue(st.L, a);
            return LuaObject.pcall(s, top, args.Length, rt);
        }
    }
}

namespace LuaInterface
{
    // A Lua value held in the registry (Ref). A finalized handle is released by the main thread on the
    // next handle it makes, as the finalizer thread may not touch the state.
    public abstract class LuaVar
    {
        internal readonly SLua.LuaState st = SLua.LuaState.main;
        public int Ref { get; private set; }

        // p is the stack index of the value; 0 makes a new table.
        internal LuaVar(IntPtr l, int p)
        {
            var s = Lua.FromIntPtr(l);
            if (p == 0) s.NewTable(); else s.PushCopy(p);
            Ref = s.Ref(LuaRegistry.Index);
            lock (st.dead)
            {
                foreach (var r in st.dead) s.Unref(LuaRegistry.Index, r);
                st.dead.Clear();
            }
        }

        internal void push(IntPtr l) => Lua.FromIntPtr(l).RawGetInteger(LuaRegistry.Index, Ref);

        ~LuaVar()
        {
            if (Ref > 0) lock (st.dead) st.dead.Add(Ref);
        }
    }
}
