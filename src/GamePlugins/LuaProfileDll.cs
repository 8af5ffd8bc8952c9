using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using KeraLua;

namespace GamePlugins
{
    /// <summary>
    /// The game's native Lua profiler, written in C#: a call/return hook times every Lua function call.
    /// </summary>
    public static class LuaProfileDll
    {
        class Profile
        {
            public Lua LuaState;
            /// <summary>
            /// Kept here, so the native side's delegate stays alive.
            /// </summary>
            public LuaHookFunction Hook;
            public Stopwatch Clock = new Stopwatch();
            public Dictionary<IntPtr, Stack<(string func, long start, bool tail, int depth)>> Stacks = new Dictionary<IntPtr, Stack<(string, long, bool, int)>>();
            /// <summary>
            /// Per function: its calls and total ticks.
            /// </summary>
            public Dictionary<string, long[]> Stats = new Dictionary<string, long[]>();
            public Dictionary<string, string> Names = new Dictionary<string, string>();
            public Dictionary<string, string> UserData = new Dictionary<string, string>();
        }

        static Profile GetProfile(IntPtr p)
        {
            return GameToolDll.FromHandle<Profile>(p);
        }

        public static IntPtr LuaProfile_Create()
        {
            var p = new Profile();
            p.Hook = (l, ar) => OnHook(p, l, ar);
            return GameToolDll.NewHandle(p);
        }

        /// <summary>
        /// Starts a new profile: the timings so far are dropped, the user data is kept.
        /// </summary>
        public static void LuaProfile_Start(IntPtr ptr, IntPtr l)
        {
            var p = GetProfile(ptr);
            p.LuaState = Lua.FromIntPtr(l);
            p.Stacks.Clear();
            p.Stats.Clear();
            p.Clock.Restart();
            p.LuaState.SetHook(p.Hook, LuaHookMask.Call | LuaHookMask.Return, 0);
        }

        public static void LuaProfile_Stop(IntPtr ptr)
        {
            var p = GetProfile(ptr);
            p.Clock.Stop();
            p.LuaState?.SetHook(null, LuaHookMask.Disabled, 0);
        }

        static void OnHook(Profile p, IntPtr state, IntPtr ar)
        {
            // Coroutines made while profiling keep the hook after Stop.
            if (!p.Clock.IsRunning)
            {
                return;
            }
            if (!p.Stacks.TryGetValue(state, out var stack))
            {
                p.Stacks[state] = stack = new Stack<(string, long, bool, int)>();
            }
            long now = p.Clock.ElapsedTicks;
            var ev = LuaDebug.FromIntPtr(ar).Event;
            // The hooked frame's depth in the Lua stack.
            int depth = 0;
            var level = new LuaDebug();
            while (Lua.FromIntPtr(state).GetStack(depth + 1, ref level) != 0)
            {
                depth++;
            }
            if (ev == LuaHookEvent.Return)
            {
                // Deeper entries are frames an error unwound, which get no return event: they are
                // dropped. A tail call returns for the caller it replaced as well.
                while (stack.Count > 0 && stack.Peek().depth >= depth)
                {
                    var e = stack.Pop();
                    if (e.depth > depth)
                    {
                        continue;
                    }
                    if (!p.Stats.TryGetValue(e.func, out var s))
                    {
                        p.Stats[e.func] = s = new long[2];
                    }
                    s[0]++;
                    s[1] += now - e.start;
                    if (!e.tail)
                    {
                        break;
                    }
                }
                return;
            }
            Lua.FromIntPtr(state).GetInfo("nS", ar);
            var d = LuaDebug.FromIntPtr(ar);
            // Lua functions are known by where they are defined (a tail call loses the name), C ones by name.
            string func = d.ShortSource + ":" + d.LineDefined;
            if (d.What == "C")
            {
                func = d.Name + " [C]";
            }
            else if (d.Name != null)
            {
                p.Names[func] = d.Name;
            }
            stack.Push((func, p.Clock.ElapsedTicks, ev == LuaHookEvent.TailCall, depth));
        }

        /// <summary>
        /// Writes the profiled time, the user data and, per function, its calls and total milliseconds.
        /// </summary>
        public static void LuaProfile_Save(IntPtr ptr, string filename)
        {
            var p = GetProfile(ptr);
            var sb = new StringBuilder("time_ms\t" + p.Clock.ElapsedMilliseconds + "\n");
            foreach (var u in p.UserData)
            {
                sb.Append(u.Key + "\t" + u.Value + "\n");
            }
            sb.Append("\ncalls\ttotal_ms\tfunction\n");
            foreach (var s in p.Stats.OrderByDescending(s => s.Value[1]))
            {
                sb.AppendFormat("{0}\t{1:F3}\t{2}{3}\n", s.Value[0], s.Value[1] * 1000.0 / Stopwatch.Frequency, s.Key, p.Names.TryGetValue(s.Key, out var name) ? " " + name : "");
            }
            File.WriteAllText(filename, sb.ToString());
        }

        public static void LuaProfile_AddUserData(IntPtr ptr, string key, string value)
        {
            GetProfile(ptr).UserData[key] = value;
        }

        public static int LuaProfile_GetProfileTime(IntPtr ptr)
        {
            return (int)GetProfile(ptr).Clock.ElapsedMilliseconds;
        }
    }
}
