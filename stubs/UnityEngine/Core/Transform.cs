// Stand-in for Unity's engine: Transform (hierarchy and local/world space; local values are the source of truth).
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Transform par;
        internal readonly List<Transform> children = new List<Transform>();
        internal Vector3 lp, ls = Vector3.one;
        internal Quaternion lr = Quaternion.identity;
        protected Transform() { }

        public Vector3 localPosition { get => lp; set => lp = value; }
        public Vector3 localScale { get => ls; set => ls = value; }

        public Matrix4x4 localToWorldMatrix => par is null ? Matrix4x4.TRS(lp, lr, ls) : par.localToWorldMatrix * Matrix4x4.TRS(lp, lr, ls);
        public Vector3 position
        {
            get => par is null ? lp : par.TransformPoint(lp);
            set => localPosition = par is null ? value : par.InverseTransformPoint(value);
        }
        public Quaternion rotation
        {
            get => par is null ? lr : par.rotation * lr;
            set => lr = par is null ? value : Quaternion.Inverse(par.rotation) * value;
        }
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        /// <summary>
        /// Scales are multiplied component by component up the chain, with rotations ignored; Unity
        /// derives lossyScale from the world matrix, so the two differ where rotation meets
        /// non-uniform scale.
        /// </summary>
        public Vector3 lossyScale => par is null ? ls : Vector3.Scale(par.lossyScale, ls);
        public Vector3 right => rotation * Vector3.right;
        public Vector3 forward => rotation * Vector3.forward;

        public Vector3 TransformPoint(Vector3 p) => localToWorldMatrix.MultiplyPoint3x4(p);
        public Vector3 InverseTransformPoint(Vector3 p) => localToWorldMatrix.inverse.MultiplyPoint3x4(p);
        public void SetPositionAndRotation(Vector3 p, Quaternion r) { position = p; rotation = r; }

        public Transform parent { get => par; set => SetParent(value); }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();

        public Transform Find(string n)
        {
            var t = this;
            foreach (var part in n.Split('/'))
                if ((t = part == ".." ? t.par : t.children.FirstOrDefault(c => c.name == part)) == null) return null;
            return t;
        }

        public void SetParent(Transform p) => SetParent(p, true);
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p == par) return;
            var old = par;
            var wasActive = go.activeInHierarchy;
            Vector3 pos = position, scale = lossyScale; var rot = rotation;
            par?.children.Remove(this);
            par = p;
            p?.children.Add(this);
            if (worldPositionStays)
            {
                position = pos; rotation = rot;
                var ps = p is null ? Vector3.one : p.lossyScale;
                localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
            }
            ParentChanged(old, worldPositionStays);
            Broadcast("OnTransformParentChanged");
            if (go.activeInHierarchy != wasActive) { if (wasActive) go.Deactivate(); else go.Activate(); }
        }
        // Lets a subtype (RectTransform) adjust after the parent changed.
        internal virtual void ParentChanged(Transform oldParent, bool worldPositionStays) { }
        static float Div(float a, float b) => b == 0 ? a : a / b;
        void Broadcast(string m) { go.BroadcastInternal(m); foreach (var c in children.ToArray()) c.Broadcast(m); }

        public void SetSiblingIndex(int index)
        {
            // A root transform is left where it is here, whereas Unity reorders it among the
            // scene's root objects.
            if (par is null) return;
            var l = par.children;
            l.Remove(this);
            l.Insert(Mathf.Clamp(index, 0, l.Count), this);
            par.go.BroadcastInternal("OnTransformChildrenChanged");
        }
        public void SetAsFirstSibling() => SetSiblingIndex(0);
        public void SetAsLastSibling() => SetSiblingIndex(int.MaxValue);

        // AddComponent of a Transform subtype: the new transform takes this one's place, parent, children and local values.
        internal void ReplaceWith(Transform t)
        {
            t.go = go; t.lp = lp; t.lr = lr; t.ls = ls; t.par = par;
            if (par != null) par.children[par.children.IndexOf(this)] = t;
            t.children.AddRange(children);
            foreach (var c in children) c.par = t;
            children.Clear(); par = null;
            go.comps[go.comps.IndexOf(this)] = t;
            go.tr = t;
            destroyed = true;
        }
    }
}
