// Stand-in for Unity's engine (assets): reads one asset entry, the same for AssetBundle and Resources.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    static class AssetReader
    {
        const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

        // <name>.png is a Texture2D, <name>.json with a "type" a serialized object, any other entry a TextAsset;
        // each is named <name>. named(n) gives the asset n beside this one.
        internal static Object Read(string file, byte[] bytes, Func<string, Object> named)
        {
            var name = Path.GetFileNameWithoutExtension(file);
            var ext = Path.GetExtension(file).ToLowerInvariant();
            if (ext == ".png")
            {
                var t = new Texture2D(0, 0) { name = name };
                t.LoadImage(bytes);
                return t;
            }
            if (ext == ".json" && JToken.Parse(Encoding.UTF8.GetString(bytes)) is JObject j && j["type"] != null)
            {
                var o = Create(j, named);
                if (j["name"] == null) o.name = name;
                return o;
            }
            return new TextAsset(name, bytes);
        }

        static Object Create(JObject j, Func<string, Object> named)
        {
            var type = Find((string)j["type"]);
            if (type == typeof(GameObject)) return Prefab(j, named);
            var o = typeof(ScriptableObject).IsAssignableFrom(type) ? ScriptableObject.CreateInstance(type) : New(type);
            Fill(o, j, named);
            return o;
        }

        // A prefab and its children, in no scene; a Transform or RectTransform entry sets the transform the object has.
        static GameObject Prefab(JObject j, Func<string, Object> named)
        {
            var g = new GameObject((string)j["name"] ?? "") { asset = true, active = (bool?)j["active"] ?? true };
            foreach (JObject c in j["components"] ?? new JArray())
            {
                var t = Find((string)c["type"]);
                Fill(t.IsInstanceOfType(g.transform) ? g.transform : g.AddComponent(t), c, named);
            }
            foreach (JObject c in j["children"] ?? new JArray()) Prefab(c, named).transform.SetParent(g.transform, false);
            return g;
        }

        // Each member sets the field Unity serializes by that name (public or [SerializeField], base classes
        // included), else a settable property by that name (the engine stand-in keeps its fields internal).
        static void Fill(object o, JObject j, Func<string, Object> named)
        {
            foreach (var m in j.Properties())
            {
                if (m.Name == "type") continue;
                var f = Field(o.GetType(), m.Name);
                if (f != null) { f.SetValue(o, Value(m.Value, f.FieldType, named)); continue; }
                var p = o.GetType().GetProperties(Members).FirstOrDefault(x => x.Name == m.Name && x.CanWrite);
                p?.SetValue(o, Value(m.Value, p.PropertyType, named));
            }
        }

        static FieldInfo Field(Type t, string name)
        {
            for (; t != null; t = t.BaseType)
            {
                var f = t.GetField(name, Members | BindingFlags.DeclaredOnly);
                if (f != null && (f.IsPublic || f.IsDefined(typeof(SerializeField), false))) return f;
            }
            return null;
        }

        // An Object is a nested object with "type" made in place or the name of another asset beside it.
        static object Value(JToken v, Type t, Func<string, Object> named)
        {
            if (v.Type == JTokenType.Null) return null;
            if (typeof(Object).IsAssignableFrom(t)) return v.Type == JTokenType.String ? named((string)v) : Create((JObject)v, named);
            if (t.IsEnum) return v.Type == JTokenType.String ? Enum.Parse(t, (string)v) : Enum.ToObject(t, (long)v);
            if (t.IsArray || t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var e = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
                var items = v.Select(x => Value(x, e, named)).ToArray();
                var a = Array.CreateInstance(e, items.Length);
                Array.Copy(items, a, items.Length);
                return t.IsArray ? a : Activator.CreateInstance(t, new object[] { a });
            }
            if (v is JObject o)
            {
                var x = Activator.CreateInstance(t, true);
                Fill(x, o, named);
                return x;
            }
            return v.ToObject(t);
        }

        // A UnityEngine.Object type by its name, in the engine or an assembly built on it (the game's).
        static Type Find(string name)
        {
            if (!types.TryGetValue(name, out var t))
            {
                types[name] = t = AppDomain.CurrentDomain.GetAssemblies()
                    .Where(a => a == typeof(Object).Assembly || a.GetReferencedAssemblies().Any(r => r.Name == "UnityEngine"))
                    .SelectMany(a => a.GetTypes()).FirstOrDefault(x => x.Name == name && typeof(Object).IsAssignableFrom(x))
                    ?? throw new ArgumentException("No asset type " + name);
            }
            return t;
        }

        // Through the constructor with the fewest parameters, given their defaults (Material's shader, Texture2D's size).
        static Object New(Type t)
        {
            var c = t.GetConstructors(Members).OrderBy(x => x.GetParameters().Length).First();
            return (Object)c.Invoke(c.GetParameters().Select(p => p.ParameterType.IsValueType ? Activator.CreateInstance(p.ParameterType) : null).ToArray());
        }
    }
}
