/*
 * Keeps objects in a grid of zone buckets and tells Lua which objects have entered or left each
 * watcher's view rectangle. InitAoiInfo sizes the grid and clears everything. AddObj, UpdateObj
 * and DelObj keep each object in exactly one bucket. AoiManager_Update compares each watcher's
 * current view with its Seen set and calls the registered Lua leave and enter functions.
 * RegisterLuaState and RegisterLuaHandler must come before any Lua call, because CallHandler and
 * GetAoiZoneObjs read the state and the registry refs that those two set.
 */
using System;
using System.Collections.Generic;
using KeraLua;

namespace GamePlugins
{
    /// <summary>
    /// The game's native area-of-interest plugin, written in C#. Objects sit in the zones of a grid;
    /// a watcher at (x, y) sees the objects within w/2 and h/2 of it whose type bit (1 << type) is in its mask.
    /// </summary>
    public static class AoiDll
    {
        class Obj
        {
            public int Id, X, Y, Type, UserData, Zone;
        }

        class Watcher
        {
            public int X, Y, W, H, Mask;
            public Dictionary<int, Obj> Seen = new Dictionary<int, Obj>();
        }

        class Aoi
        {
            public Lua LuaState;
            /// <summary>
            /// The defaults describe a single 1×1 zone, so objects can be placed before
            /// InitAoiInfo, and every coordinate then clamps into zone 0. NextId is shared by
            /// objects and watchers, so an object and a watcher never get the same id.
            /// </summary>
            public int ErrFunc, OnEnter, OnLeave, NextId, ZoneW = 1, ZoneH = 1, Cols = 1, Rows = 1;
            public HashSet<Obj>[] Zones = { new HashSet<Obj>() };
            public Dictionary<int, Obj> Objs = new Dictionary<int, Obj>();
            /// <summary>
            /// Sorted, so Update visits watchers in ascending id order and queues their Lua calls
            /// in that order.
            /// </summary>
            public SortedDictionary<int, Watcher> Watchers = new SortedDictionary<int, Watcher>();
        }

        static Aoi GetAoi(IntPtr p)
        {
            return GameToolDll.FromHandle<Aoi>(p);
        }

        public static IntPtr AoiManager_Create()
        {
            return GameToolDll.NewHandle(new Aoi());
        }

        public static void AoiManager_RegisterLuaState(IntPtr p, IntPtr l, int errFunc)
        {
            var a = GetAoi(p);
            a.LuaState = Lua.FromIntPtr(l);
            a.ErrFunc = errFunc;
        }

        public static void AoiManager_RegisterLuaHandler(IntPtr p, int enterFunc, int leaveFunc)
        {
            var a = GetAoi(p);
            a.OnEnter = enterFunc;
            a.OnLeave = leaveFunc;
        }

        /// <summary>
        /// Resets the grid, dropping all objects and watchers.
        /// </summary>
        public static void AoiManager_InitAoiInfo(IntPtr p, int width, int height, int zoneWidth, int zoneHeight)
        {
            var a = GetAoi(p);
            a.ZoneW = zoneWidth;
            a.ZoneH = zoneHeight;
            // Ceiling division with at least one column: width 100 and zoneWidth 30 give (100 +
            // 29) / 30 = 4 columns. zoneWidth and zoneHeight are divisors and must be positive.
            a.Cols = Math.Max(1, (width + zoneWidth - 1) / zoneWidth);
            a.Rows = Math.Max(1, (height + zoneHeight - 1) / zoneHeight);
            a.Zones = new HashSet<Obj>[a.Cols * a.Rows];
            // Clear fills the new array with empty sets; until then every slot is null.
            AoiManager_Clear(p);
        }

        public static void AoiManager_Clear(IntPtr p)
        {
            var a = GetAoi(p);
            for (int i = 0; i < a.Zones.Length; i++)
            {
                a.Zones[i] = new HashSet<Obj>();
            }
            a.Objs.Clear();
            a.Watchers.Clear();
        }

        static int ColumnOf(Aoi a, int x)
        {
            // Coordinates outside the grid clamp to the edge column. With ZoneW 30 and 4 columns,
            // x = 250 gives 8, clamped to 3, and x = -40 gives -1, clamped to 0.
            return Math.Min(Math.Max(x / a.ZoneW, 0), a.Cols - 1);
        }

        static int RowOf(Aoi a, int y)
        {
            return Math.Min(Math.Max(y / a.ZoneH, 0), a.Rows - 1);
        }

        static void Place(Aoi a, Obj o, int x, int y)
        {
            // Removing first keeps the object in one zone only. A new object still has Zone 0,
            // where it is not yet stored, so this Remove does nothing for it.
            a.Zones[o.Zone].Remove(o);
            o.X = x;
            o.Y = y;
            o.Zone = RowOf(a, y) * a.Cols + ColumnOf(a, x);
            a.Zones[o.Zone].Add(o);
        }

        public static int AoiManager_AddObj(IntPtr p, int x, int y, int type, int userData)
        {
            var a = GetAoi(p);
            var o = new Obj { Id = ++a.NextId, Type = type, UserData = userData };
            Place(a, o, x, y);
            // The id is also the key that Update and GetAoiZoneObjs report to Lua.
            a.Objs[o.Id] = o;
            return o.Id;
        }

        public static void AoiManager_UpdateObj(IntPtr p, int id, int x, int y)
        {
            var a = GetAoi(p);
            if (a.Objs.TryGetValue(id, out var o))
            {
                Place(a, o, x, y);
            }
        }

        public static void AoiManager_DelObj(IntPtr p, int id)
        {
            var a = GetAoi(p);
            if (a.Objs.TryGetValue(id, out var o))
            {
                a.Zones[o.Zone].Remove(o);
            }
            // Watchers that saw the object still hold it in Seen, so the next Update sends them a
            // leave call with its last type and user data.
            a.Objs.Remove(id);
        }

        public static int AoiManager_AddWatcher(IntPtr p, int x, int y, int w, int h, int mask)
        {
            var a = GetAoi(p);
            a.Watchers[++a.NextId] = new Watcher { X = x, Y = y, W = w, H = h, Mask = mask };
            return a.NextId;
        }

        public static void AoiManager_UpdateWatcher(IntPtr p, int id, int x, int y)
        {
            if (GetAoi(p).Watchers.TryGetValue(id, out var w))
            {
                w.X = x;
                w.Y = y;
            }
        }

        public static void AoiManager_DelWatcher(IntPtr p, int id)
        {
            // The watcher's Seen set goes with it, and no leave calls are made for the objects it
            // was seeing.
            GetAoi(p).Watchers.Remove(id);
        }

        static Dictionary<int, Obj> GetVisibleObjs(Aoi a, Watcher w)
        {
            var r = new Dictionary<int, Obj>();
            // Half extents round down and the tests below are inclusive: W = 7 gives hw = 3, so
            // objects up to 3 away in x are seen. Only the zones overlapping the rectangle, after
            // clamping, are scanned.
            int hw = w.W / 2, hh = w.H / 2;
            for (int row = RowOf(a, w.Y - hh); row <= RowOf(a, w.Y + hh); row++)
            {
                for (int col = ColumnOf(a, w.X - hw); col <= ColumnOf(a, w.X + hw); col++)
                {
                    foreach (var o in a.Zones[row * a.Cols + col])
                    {
                        // Bit number Type of Mask selects the kinds a watcher sees, so Mask 0b101
                        // sees types 0 and 2. The exact distance test is still needed because a
                        // zone can reach past the rectangle.
                        if ((w.Mask >> o.Type & 1) != 0 && Math.Abs(o.X - w.X) <= hw && Math.Abs(o.Y - w.Y) <= hh)
                        {
                            r[o.Id] = o;
                        }
                    }
                }
            }
            return r;
        }

        static void CallHandler(Aoi a, int func, int watcherId, Obj o)
        {
            var l = a.LuaState;
            GameToolDll.CallLua(l, a.ErrFunc, func, 4, () =>
            {
                l.PushInteger(watcherId);
                l.PushInteger(o.Id);
                l.PushInteger(o.Type);
                l.PushInteger(o.UserData);
            });
        }

        /// <summary>
        /// For each watcher, leave(watcherId, objId, type, userData) for every object lost since the last
        /// Update, then enter(...) with the same arguments for every object gained.
        /// </summary>
        public static void AoiManager_Update(IntPtr p)
        {
            var a = GetAoi(p);
            var calls = new List<(int func, int watcherId, Obj o)>();
            foreach (var kv in a.Watchers)
            {
                var seen = kv.Value.Seen;
                // Seen is replaced before any Lua runs, so the handlers never see a half-done
                // pass. A watcher that a handler deletes still gets the calls already queued for
                // it.
                var now = kv.Value.Seen = GetVisibleObjs(a, kv.Value);
                foreach (var o in seen.Values)
                {
                    if (!now.ContainsKey(o.Id))
                    {
                        // For each watcher, its leave calls are queued before its enter calls.
                        calls.Add((a.OnLeave, kv.Key, o));
                    }
                }
                foreach (var o in now.Values)
                {
                    if (!seen.ContainsKey(o.Id))
                    {
                        calls.Add((a.OnEnter, kv.Key, o));
                    }
                }
            }
            // Called after the pass, so the Lua functions may change objects and watchers.
            foreach (var c in calls)
            {
                CallHandler(a, c.func, c.watcherId, c.o);
            }
        }

        /// <summary>
        /// Calls func(watcherId, {[objId] = userData, ...}) with the objects the watcher sees now.
        /// </summary>
        public static void AoiManager_GetAoiZoneObjs(IntPtr p, int id, int func)
        {
            var a = GetAoi(p);
            if (!a.Watchers.TryGetValue(id, out var w))
            {
                return;
            }
            var l = a.LuaState;
            GameToolDll.CallLua(l, a.ErrFunc, func, 2, () =>
            {
                l.PushInteger(id);
                l.NewTable();
                // The set is computed fresh and Seen is left unchanged, so this does not affect
                // what the next Update reports.
                foreach (var o in GetVisibleObjs(a, w).Values)
                {
                    l.PushInteger(o.UserData);
                    // RawSetInteger sets table[o.Id] to the pushed user data and pops it, leaving
                    // the table on top for the next entry.
                    l.RawSetInteger(-2, o.Id);
                }
            });
        }
    }
}
