// Stand-in for Unity's UI: RectOffset, layout groups, ContentSizeFitter, LayoutRebuilder.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    [Serializable]
    public class RectOffset
    {
        public int left, right, top, bottom;
        public RectOffset() { }
        public RectOffset(int left, int right, int top, int bottom) { this.left = left; this.right = right; this.top = top; this.bottom = bottom; }
        public int horizontal => left + right;
        public int vertical => top + bottom;
    }
}

namespace UnityEngine.UI
{
    // Groups place their active children (anchored to the top-left corner) and keep the children's own
    // sizes, except the grid, which gives each child its cell size. Children are not sized to fit.
    [DisallowMultipleComponent, RequireComponent(typeof(RectTransform))]
    public abstract class LayoutGroup : UIBehaviour, ILayoutElement
    {
        [SerializeField] protected RectOffset m_Padding = new RectOffset();
        public RectOffset padding { get => m_Padding; set => m_Padding = value; }
        public TextAnchor childAlignment { get; set; }
        public RectTransform rectTransform => transform as RectTransform;
        public abstract float preferredWidth { get; }
        public abstract float preferredHeight { get; }
        internal abstract void Place();
        protected override void OnEnable() => LayoutRebuilder.Track(this, true);
        protected override void OnDisable() => LayoutRebuilder.Track(this, false);

        protected List<RectTransform> rectChildren
        {
            get
            {
                var l = new List<RectTransform>();
                // Children with an ILayoutIgnorer whose ignoreLayout is true are still counted and
                // placed, unlike Unity, whose layout groups leave them out.
                foreach (Transform t in transform) if (t.gameObject.activeSelf && t is RectTransform r) l.Add(r);
                return l;
            }
        }

        // Padding plus the share of the free space that childAlignment puts before the content.
        protected float GetStartOffset(int axis, float requiredSpaceWithoutPadding)
        {
            float free = rectTransform.rect.size[axis] - requiredSpaceWithoutPadding - (axis == 0 ? m_Padding.horizontal : m_Padding.vertical);
            float align = (axis == 0 ? (int)childAlignment % 3 : (int)childAlignment / 3) * 0.5f;
            return (axis == 0 ? m_Padding.left : m_Padding.top) + free * align;
        }

        protected void SetChildAlongAxis(RectTransform rect, int axis, float pos, float size) =>
            rect.SetInsetAndSizeFromParentEdge(axis == 0 ? RectTransform.Edge.Left : RectTransform.Edge.Top, pos, size);
    }

    public abstract class HorizontalOrVerticalLayoutGroup : LayoutGroup
    {
        public float spacing { get; set; }
        internal abstract int axis { get; }

        float Total(int a)
        {
            var l = rectChildren;
            float s = 0;
            foreach (var c in l) s = a == axis ? s + c.rect.size[a] : Math.Max(s, c.rect.size[a]);
            return a == axis && l.Count > 1 ? s + spacing * (l.Count - 1) : s;
        }
        public override float preferredWidth => m_Padding.horizontal + Total(0);
        public override float preferredHeight => m_Padding.vertical + Total(1);

        internal override void Place()
        {
            float pos = GetStartOffset(axis, Total(axis));
            foreach (var c in rectChildren)
            {
                Vector2 size = c.rect.size;
                SetChildAlongAxis(c, axis, pos, size[axis]);
                SetChildAlongAxis(c, 1 - axis, GetStartOffset(1 - axis, size[1 - axis]), size[1 - axis]);
                pos += size[axis] + spacing;
            }
        }
    }

    public class HorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup { internal override int axis => 0; }
    public class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup { internal override int axis => 1; }

    public class GridLayoutGroup : LayoutGroup
    {
        public enum Corner { UpperLeft, UpperRight, LowerLeft, LowerRight }
        public enum Axis { Horizontal, Vertical }
        public enum Constraint { Flexible, FixedColumnCount, FixedRowCount }
        int count = 2;
        public Corner startCorner { get; set; }
        public Axis startAxis { get; set; }
        public Vector2 cellSize { get; set; } = new Vector2(100, 100);
        public Vector2 spacing { get; set; }
        public Constraint constraint { get; set; }
        public int constraintCount { get => count; set => count = Math.Max(1, value); }

        int Ceil(int n, int d) => Mathf.CeilToInt(n / (float)d - 0.001f);
        int Fit(int a) => Math.Max(1, (int)Math.Floor((rectTransform.rect.size[a] - (a == 0 ? m_Padding.horizontal : m_Padding.vertical) + spacing[a] + 0.001f) / (cellSize[a] + spacing[a])));

        public override float preferredWidth
        {
            get
            {
                int n = rectChildren.Count;
                int cols = constraint == Constraint.FixedColumnCount ? count : constraint == Constraint.FixedRowCount ? Ceil(n, count) : Mathf.CeilToInt(Mathf.Sqrt(n));
                return m_Padding.horizontal + (cellSize.x + spacing.x) * cols - spacing.x;
            }
        }

        public override float preferredHeight
        {
            get
            {
                int n = rectChildren.Count;
                int rows = constraint == Constraint.FixedColumnCount ? Ceil(n, count) : constraint == Constraint.FixedRowCount ? count : Ceil(n, Fit(0));
                return m_Padding.vertical + (cellSize.y + spacing.y) * rows - spacing.y;
            }
        }

        internal override void Place()
        {
            var l = rectChildren;
            int n = l.Count, cx, cy;
            if (constraint == Constraint.FixedColumnCount) { cx = count; cy = Ceil(n, cx); }
            else if (constraint == Constraint.FixedRowCount) { cy = count; cx = Ceil(n, cy); }
            else { cx = Fit(0); cy = Fit(1); }
            bool h = startAxis == Axis.Horizontal;
            int main = h ? cx : cy, lines = Mathf.CeilToInt(n / (float)main);
            int ax = Mathf.Clamp(cx, 1, h ? n : lines), ay = Mathf.Clamp(cy, 1, h ? lines : n);
            float sx = GetStartOffset(0, ax * cellSize.x + (ax - 1) * spacing.x), sy = GetStartOffset(1, ay * cellSize.y + (ay - 1) * spacing.y);
            for (int i = 0; i < n; i++)
            {
                int px = h ? i % main : i / main, py = h ? i / main : i % main;
                if ((int)startCorner % 2 == 1) px = ax - 1 - px;
                if ((int)startCorner / 2 == 1) py = ay - 1 - py;
                SetChildAlongAxis(l[i], 0, sx + (cellSize.x + spacing.x) * px, cellSize.x);
                SetChildAlongAxis(l[i], 1, sy + (cellSize.y + spacing.y) * py, cellSize.y);
            }
        }
    }

    // Sets its rect's size to the preferred size of the layout elements on the object (MinSize is
    // treated as PreferredSize here).
    [RequireComponent(typeof(RectTransform))]
    public class ContentSizeFitter : UIBehaviour
    {
        public enum FitMode { Unconstrained, MinSize, PreferredSize }
        public FitMode horizontalFit { get; set; }
        public FitMode verticalFit { get; set; }
        protected override void OnEnable() => LayoutRebuilder.Track(this, true);
        protected override void OnDisable() => LayoutRebuilder.Track(this, false);

        internal void Fit()
        {
            for (int a = 0; a < 2; a++)
            {
                if ((a == 0 ? horizontalFit : verticalFit) == FitMode.Unconstrained) continue;
                float s = 0;
                // The largest preferred size of any active element wins, with no regard to
                // layoutPriority. Unity's LayoutUtility considers only the elements of the highest
                // priority.
                foreach (var e in GetComponents<ILayoutElement>())
                    if (!(e is Behaviour b) || b.isActiveAndEnabled) s = Math.Max(s, a == 0 ? e.preferredWidth : e.preferredHeight);
                ((RectTransform)transform).SetSizeWithCurrentAnchors((RectTransform.Axis)a, s);
            }
        }
    }

    // Layout runs deepest objects first, a fitter before the group on the same object, so sizes are known
    // before the children are placed. The canvas pass runs it every frame for all enabled groups.
    public class LayoutRebuilder
    {
        internal static readonly List<UIBehaviour> tracked = new List<UIBehaviour>();
        internal static void Track(UIBehaviour b, bool on) { tracked.Remove(b); if (on) { tracked.Add(b); CanvasUpdateRegistry.Hook(); } }

        public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot) =>
            Run(layoutRoot.GetComponentsInChildren<UIBehaviour>().Where(b => b is LayoutGroup || b is ContentSizeFitter));

        internal static void Run(IEnumerable<UIBehaviour> items)
        {
            foreach (var b in items.Where(b => b != null && b.IsActive()).OrderByDescending(b => Depth(b.transform)).ThenBy(b => b is LayoutGroup).ToArray())
                if (b is ContentSizeFitter f) f.Fit(); else ((LayoutGroup)b).Place();
        }

        static int Depth(Transform t) { int d = 0; for (; t != null; t = t.parent) d++; return d; }
    }
}
