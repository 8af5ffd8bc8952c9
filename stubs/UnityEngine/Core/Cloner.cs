// Stand-in for Unity's engine: the copying behind Instantiate of a GameObject hierarchy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;

namespace UnityEngine
{
    static class Cloner
    {
        sealed class RefEq : IEqualityComparer<object>
        {
            bool IEqualityComparer<object>.Equals(object a, object b) => ReferenceEquals(a, b);
            public int GetHashCode(object o) => RuntimeHelpers.GetHashCode(o);
        }

        // Copies the hierarchy without waking it; returns the map from originals to copies.
        internal static Dictionary<object, object> CloneGameObject(GameObject src)
        {
            var map = new Dictionary<object, object>(new RefEq());
            var originals = new List<Component>();
            Build(src, null, map, originals);
            foreach (var c in originals) CopyFields(c, map[c], map);
            return map;
        }

        static void Build(GameObject s, Transform parent, Dictionary<object, object> map, List<Component> originals)
        {
            var g = new GameObject(s.tr.GetType(), s.name) { active = s.active, layer = s.layer, tag = s.tag };
            Transform st = s.tr, t = g.tr;
            t.lp = st.lp; t.lr = st.lr; t.ls = st.ls;
            if (parent != null) { t.par = parent; parent.children.Add(t); }
            map[s] = g; map[st] = t; originals.Add(st);
            foreach (var c in s.comps)
            {
                if (c == st) continue;
                var n = (Component)Activator.CreateInstance(c.GetType(), true);
                g.Attach(n);
                if (c is Behaviour b) ((Behaviour)n).enabled = b.enabled;
                map[c] = n; originals.Add(c);
            }
            foreach (var ch in st.children) Build(ch.go, t, map, originals);
        }

        static readonly Assembly engine = typeof(Object).Assembly;

        // Engine types copy every field but [NonSerialized] ones; the game's types copy what Unity serializes (public or [SerializeField]).
        static void CopyFields(object src, object dst, Dictionary<object, object> map)
        {
            for (var t = src.GetType(); t != typeof(object) && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Transform) && t != typeof(Object); t = t.BaseType)
            {
                var all = t.Assembly == engine;
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsNotSerialized || !all && (f.IsInitOnly || !f.IsPublic && !f.IsDefined(typeof(SerializeField), true))) continue;
                    if (Copy(f.GetValue(src), map, all, out var v)) f.SetValue(dst, v);
                }
            }
        }

        static bool Copy(object v, Dictionary<object, object> map, bool all, out object r)
        {
            r = v;
            // A null plain-class field stays null in the copy here, whereas Unity's serializer
            // gives such a field a new instance with default values.
            if (v == null || v is string) return true;
            if (v is Object o) { if (map.TryGetValue(o, out var m)) r = m; return true; }
            var t = v.GetType();
            if (t.IsValueType) return true;
            // Reusing a copy already made means two fields that share one plain object still share
            // one copy; Unity, unless [SerializeReference] is used, gives each field its own
            // separate copy.
            if (map.TryGetValue(v, out r)) return true;
            if (v is Array a)
            {
                var n = (Array)a.Clone();
                map[v] = r = n;
                for (int i = 0; i < a.Length; i++) if (Copy(a.GetValue(i), map, all, out var e)) n.SetValue(e, i);
                return true;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var l = (IList)Activator.CreateInstance(t);
                map[v] = r = l;
                foreach (var e in (IList)v) l.Add(Copy(e, map, all, out var x) ? x : null);
                return true;
            }
            if (t.IsSerializable && !(v is Delegate) && !(t.Namespace ?? "").StartsWith("System"))
            {
                map[v] = r = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                    ? Activator.CreateInstance(t, true) : FormatterServices.GetUninitializedObject(t);
                CopyFields(v, r, map);
                return true;
            }
            r = v;
            return all;
        }
    }
}
