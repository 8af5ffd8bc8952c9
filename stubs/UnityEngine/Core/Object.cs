// Stand-in for Unity's engine: the object model (Object, GameObject, Component, Behaviour, MonoBehaviour).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace UnityEngine
{
    public class Object
    {
        static int lastId;
        internal int id = Interlocked.Increment(ref lastId);
        internal bool destroyed;
        string nm = "";
        internal virtual Object NameOwner => this;
        public string name { get => NameOwner.nm; set => NameOwner.nm = value; }
        public override int GetHashCode() => id;
        public override bool Equals(object o) => o is Object x ? this == x : o == null && !Alive(this);
        public override string ToString() => $"{name} ({GetType().FullName})";
        static bool Alive(Object o) => (object)o != null && !o.destroyed;
        public static implicit operator bool(Object o) => Alive(o);
        public static bool operator ==(Object a, Object b) => ReferenceEquals(a, b) || (a is null ? !Alive(b) : b is null && !Alive(a));
        public static bool operator !=(Object a, Object b) => !(a == b);

        public static void Destroy(Object obj) => Destroy(obj, 0);
        public static void Destroy(Object obj, float t) { if (Alive(obj)) EngineHost.destroys.Add((obj, Time.time + t)); }
        // No scene is ever unloaded here, so every object already survives.
        public static void DontDestroyOnLoad(Object target) { }

        /// <summary>
        /// The base copy is shallow, so a list or array field is shared between original and copy
        /// and non-serialized fields keep their values; Unity copies such an object through
        /// serialization instead.
        /// </summary>
        internal virtual Object CloneInternal()
        {
            var c = (Object)MemberwiseClone();
            c.id = Interlocked.Increment(ref lastId);
            return c;
        }
        internal virtual void OnDestroyInternal() { }

        public static T Instantiate<T>(T original) where T : Object => (T)Instantiate((Object)original);

        public static Object Instantiate(Object original)
        {
            if (!Alive(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            var srcGo = original as GameObject ?? (original as Component)?.gameObject;
            if (srcGo == null)
            {
                var c = original.CloneInternal();
                c.name = original.name + "(Clone)";
                return c;
            }
            var map = Cloner.CloneGameObject(srcGo);
            var go = (GameObject)map[srcGo];
            go.name = srcGo.name + "(Clone)";
            if (go.activeInHierarchy) go.Activate();
            return (Object)map[original];
        }

        public static Object FindObjectOfType(Type type) => FindObjectsOfType(type).FirstOrDefault();
        /// <summary>
        /// Only components on active objects are searched, so asking for GameObject or any other
        /// non-component type finds nothing here, unlike Unity.
        /// </summary>
        public static Object[] FindObjectsOfType(Type type) =>
            EngineHost.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.comps).Where(c => type.IsInstanceOfType(c) && !c.destroyed).ToArray<Object>();
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> comps = new List<Component>();
        internal Transform tr;
        // A prefab read from an asset entry is in no scene: inactive in the hierarchy until Instantiate copies it.
        internal bool active = true, dying, asset;
        /// <summary>
        /// Any layer number is accepted here, while Unity logs an error for a layer outside 0 to
        /// 31.
        /// </summary>
        public int layer;
        /// <summary>
        /// Any string is accepted as a tag here, whereas Unity throws a UnityException when the tag
        /// is not defined in the project.
        /// </summary>
        public string tag = "Untagged";

        internal GameObject(Type transformType, string name)
        {
            this.name = name;
            tr = (Transform)Activator.CreateInstance(transformType ?? typeof(Transform), true);
            tr.go = this;
            comps.Add(tr);
            EngineHost.objects.Add(this);
        }
        public GameObject() : this(null, "New Game Object") { }
        public GameObject(string name) : this(null, name) { }
        public GameObject(string name, params Type[] components) : this(null, name) { foreach (var t in components) AddComponent(t); }

        public Transform transform => tr;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && !asset && !dying && !destroyed && (tr.parent is null || tr.parent.go.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (value == active) return;
            var was = activeInHierarchy;
            active = value;
            if (activeInHierarchy != was) { if (value) Activate(); else Deactivate(); }
        }

        // Awake (once) and OnEnable down the newly active subtree.
        internal void Activate()
        {
            foreach (var c in comps.ToArray())
                if (c is Behaviour b && !b.destroyed && activeInHierarchy)
                {
                    if (!b.awoken) { b.awoken = true; EngineHost.Message(b, "Awake"); }
                    b.Refresh();
                }
            foreach (var t in tr.children.ToArray()) if (t.go.active && activeInHierarchy) t.go.Activate();
        }

        internal void Deactivate()
        {
            foreach (var c in comps.ToArray())
                if (c is Behaviour b) { b.Refresh(); if (b is MonoBehaviour m) m.StopAllCoroutines(); }
            foreach (var t in tr.children.ToArray()) if (t.go.active) t.go.Deactivate();
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (var t in new[] { r.m_Type0, r.m_Type1 })
                    if (t != null && GetComponent(t) == null) AddComponent(t);
            var c = (Component)Activator.CreateInstance(type, true);
            if (c is Transform nt) { tr.ReplaceWith(nt); return nt; }
            Attach(c);
            if (c is Behaviour b && activeInHierarchy) { b.awoken = true; EngineHost.Message(b, "Awake"); b.Refresh(); }
            return c;
        }

        internal void Attach(Component c)
        {
            c.go = this;
            comps.Add(c);
            if (c is MonoBehaviour m) EngineHost.behaviours.Add(m);
        }

        public Component GetComponent(Type type) => comps.FirstOrDefault(type.IsInstanceOfType);
        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public T[] GetComponents<T>() => comps.OfType<T>().ToArray();

        IEnumerable<GameObject> Below(bool inactive)
        {
            if (!inactive && !activeInHierarchy) yield break;
            yield return this;
            foreach (var t in tr.children.ToArray())
                foreach (var g in t.go.Below(inactive)) yield return g;
        }
        IEnumerable<GameObject> Above(bool inactive)
        {
            for (var t = tr; t != null; t = t.parent)
                if (inactive || t.go.activeInHierarchy) yield return t.go;
        }
        public T GetComponentInChildren<T>(bool includeInactive = false) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => Below(includeInactive).SelectMany(g => g.comps.OfType<T>()).ToArray();
        public T GetComponentInParent<T>(bool includeInactive = false) => GetComponentsInParent<T>(includeInactive).FirstOrDefault();
        public T[] GetComponentsInParent<T>(bool includeInactive = false) => Above(includeInactive).SelectMany(g => g.comps.OfType<T>()).ToArray();

        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            if (!activeInHierarchy) return;
            var any = false;
            foreach (var c in comps.OfType<MonoBehaviour>().ToArray())
                any |= EngineHost.Message(c, methodName, value);
            if (!any && options == SendMessageOptions.RequireReceiver)
                Debug.LogError($"SendMessage {methodName} has no receiver!");
        }
        // Engine-side callbacks (e.g. OnTransformParentChanged) to this object's awoken behaviours, enabled or not.
        internal void BroadcastInternal(string message, params object[] args)
        {
            foreach (var c in comps.OfType<Behaviour>().ToArray()) if (c.awoken && !c.destroyed) EngineHost.Message(c, message, args);
        }

        public static GameObject Find(string name)
        {
            if (!name.Contains("/")) return EngineHost.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
            var path = name.TrimStart('/');
            var i = path.IndexOf('/');
            foreach (var g in EngineHost.objects.ToArray())
            {
                if (g.destroyed || g.name != path.Substring(0, i) || name[0] == '/' && g.tr.parent != null) continue;
                var t = g.tr.Find(path.Substring(i + 1));
                if (t != null && t.go.activeInHierarchy) return t.go;
            }
            return null;
        }
    }

    public class Component : Object
    {
        internal GameObject go;
        internal override Object NameOwner => (Object)go ?? this;
        public GameObject gameObject => go;
        public Transform transform => go?.tr;
        public T GetComponent<T>() => go.GetComponent<T>();
        public T[] GetComponents<T>() => go.GetComponents<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => go.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => go.GetComponentsInChildren<T>(includeInactive);
        public T GetComponentInParent<T>() => go.GetComponentInParent<T>();
    }

    public class Behaviour : Component
    {
        bool en = true;
        internal bool awoken, started, live;
        public bool enabled { get => en; set { if (en == value) return; en = value; Refresh(); } }
        public bool isActiveAndEnabled => en && go != null && go.activeInHierarchy;
        // Sends OnEnable/OnDisable when the enabled-and-active state changes.
        internal void Refresh(bool dying = false)
        {
            var now = !dying && en && awoken && !destroyed && go.activeInHierarchy;
            if (now == live) return;
            live = now;
            EngineHost.Message(this, now ? "OnEnable" : "OnDisable");
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (!go.activeInHierarchy)
            {
                Debug.LogError($"Coroutine couldn't be started because the the game object '{name}' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = this };
            c.stack.Push(routine);
            EngineHost.coroutines.Add(c);
            EngineHost.Step(c);
            return c;
        }
        public void StopCoroutine(Coroutine routine) { if (routine?.owner == this) routine.done = true; }
        public void StopAllCoroutines() { foreach (var c in Mine()) c.done = true; }
        IEnumerable<Coroutine> Mine() => EngineHost.coroutines.Where(c => c.owner == (object)this);
    }
}
