// Stand-in for Unity's UI: RectTransform (rect layout over Transform) and RectTransformUtility.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    // localPosition stays the source of truth: anchoredPosition is the pivot's offset from the anchor
    // reference point (the anchors inside the parent's rect, interpolated by the pivot). Changing anchors,
    // pivot, size or parent keeps the anchoredPosition of this rect and of every rect below it, as Unity
    // does, and sends OnRectTransformDimensionsChange to those whose size changed.
    public sealed class RectTransform : Transform
    {
        public enum Edge { Left, Right, Top, Bottom }
        public enum Axis { Horizontal, Vertical }
        Vector2 amin = new Vector2(0.5f, 0.5f), amax = new Vector2(0.5f, 0.5f), sd = new Vector2(100, 100), pv = new Vector2(0.5f, 0.5f);

        Rect ParentRect => par is RectTransform p ? p.rect : default;
        Vector2 Size => Vector2.Scale(ParentRect.size, amax - amin) + sd;
        Vector2 Ref { get { var r = ParentRect; return r.position + Vector2.Scale(r.size, amin + Vector2.Scale(amax - amin, pv)); } }

        public Rect rect { get { var s = Size; return new Rect(-Vector2.Scale(pv, s), s); } }
        public Vector2 anchoredPosition { get => (Vector2)lp - Ref; set { var r = Ref; localPosition = new Vector3(r.x + value.x, r.y + value.y, lp.z); } }
        public Vector2 anchorMin { get => amin; set { if (amin != value) Change(() => amin = value); } }
        public Vector2 anchorMax { get => amax; set { if (amax != value) Change(() => amax = value); } }
        public Vector2 sizeDelta { get => sd; set { if (sd != value) Change(() => sd = value); } }
        public Vector2 pivot { get => pv; set { if (pv != value) Change(() => pv = value); } }

        public void SetSizeWithCurrentAnchors(Axis axis, float size)
        {
            int a = (int)axis;
            var s = sd;
            s[a] = size - ParentRect.size[a] * (amax[a] - amin[a]);
            sizeDelta = s;
        }

        public void SetInsetAndSizeFromParentEdge(Edge edge, float inset, float size)
        {
            int a = edge == Edge.Top || edge == Edge.Bottom ? 1 : 0;
            bool end = edge == Edge.Top || edge == Edge.Right;
            Vector2 mn = amin, mx = amax, s = sd;
            mn[a] = mx[a] = end ? 1 : 0;
            s[a] = size;
            anchorMin = mn; anchorMax = mx; sizeDelta = s;
            var p = anchoredPosition;
            p[a] = end ? -inset - size * (1 - pv[a]) : inset + size * pv[a];
            anchoredPosition = p;
        }

        public void GetLocalCorners(Vector3[] fourCornersArray)
        {
            // A null array, or one shorter than four, throws here, whereas Unity logs an error and
            // returns without touching the array.
            var r = rect;
            fourCornersArray[0] = new Vector3(r.xMin, r.yMin);
            fourCornersArray[1] = new Vector3(r.xMin, r.yMax);
            fourCornersArray[2] = new Vector3(r.xMax, r.yMax);
            fourCornersArray[3] = new Vector3(r.xMax, r.yMin);
        }

        public void GetWorldCorners(Vector3[] fourCornersArray)
        {
            GetLocalCorners(fourCornersArray);
            for (int i = 0; i < 4; i++) fourCornersArray[i] = TransformPoint(fourCornersArray[i]);
        }

        internal override void ParentChanged(Transform oldParent, bool worldPositionStays)
        {
            var np = par;
            par = oldParent;
            var s = Snap();
            par = np;
            Restore(s, !worldPositionStays);
        }

        void Change(Action a)
        {
            var s = Snap();
            a();
            Restore(s, true);
        }

        List<(RectTransform r, Vector2 ap, Vector2 size)> Snap()
        {
            var l = new List<(RectTransform, Vector2, Vector2)>();
            void Add(Transform t)
            {
                if (t is RectTransform r) l.Add((r, r.anchoredPosition, r.Size));
                foreach (var c in t.children) Add(c);
            }
            Add(this);
            return l;
        }

        static void Restore(List<(RectTransform r, Vector2 ap, Vector2 size)> l, bool self)
        {
            for (int i = self ? 0 : 1; i < l.Count; i++) l[i].r.anchoredPosition = l[i].ap;
            foreach (var e in l) if (e.r.Size != e.size) e.r.go.BroadcastInternal("OnRectTransformDimensionsChange");
        }
    }

    // Screen points become rays (from the camera, or straight along +z when there is none, so that
    // screen space is world space) that meet the rect's plane.
    public static class RectTransformUtility
    {
        public static Ray ScreenPointToRay(Camera cam, Vector2 screenPos) =>
            cam != null ? cam.ScreenPointToRay(screenPos) : new Ray(new Vector3(screenPos.x, screenPos.y, -100), Vector3.forward);

        public static bool ScreenPointToWorldPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector3 worldPoint)
        {
            worldPoint = Vector2.zero;
            var ray = ScreenPointToRay(cam, screenPoint);
            var n = rect.rotation * Vector3.back;
            float d = Vector3.Dot(ray.direction, n);
            if (Math.Abs(d) < 1e-6f) return false;
            float t = Vector3.Dot(rect.position - ray.origin, n) / d;
            if (t < 0) return false;
            worldPoint = ray.GetPoint(t);
            return true;
        }

        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            localPoint = Vector2.zero;
            if (!ScreenPointToWorldPointInRectangle(rect, screenPoint, cam, out var w)) return false;
            localPoint = rect.InverseTransformPoint(w);
            return true;
        }

        public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint, Camera cam) =>
            ScreenPointToLocalPointInRectangle(rect, screenPoint, cam, out var p) && rect.rect.Contains(p);
    }
}
