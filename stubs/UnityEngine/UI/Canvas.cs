// Stand-in for Unity's UI: Canvas, CanvasScaler, CanvasRenderer, CanvasGroup, GraphicRaycaster and the rebuild pass.
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
    public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }

    public interface ICanvasRaycastFilter { bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera); }

    // A root canvas in a screen-space mode is placed each update: its rect is the screen divided by
    // scaleFactor; overlay sits at the screen centre (screen space = world space), camera mode faces the
    // camera at planeDistance, scaled so that one canvas unit covers scaleFactor screen pixels.
    [RequireComponent(typeof(RectTransform))]
    public sealed class Canvas : Behaviour
    {
        internal static readonly List<Canvas> all = new List<Canvas>();
        RenderMode mode;
        Camera cam;
        float plane = 100, scale = 1;
        int order;

        public RenderMode renderMode { get => isRootCanvas ? mode : rootCanvas.renderMode; set { mode = value; UpdateRoot(); } }
        public Camera worldCamera { get => cam != null || isRootCanvas ? cam : rootCanvas.worldCamera; set { cam = value; UpdateRoot(); } }
        public float planeDistance { get => plane; set { plane = value; UpdateRoot(); } }
        public float scaleFactor { get => isRootCanvas ? scale : rootCanvas.scaleFactor; set { scale = value; UpdateRoot(); } }
        public int sortingOrder { get => isRootCanvas || overrideSorting ? order : Of(transform.parent).sortingOrder; set => order = value; }
        public bool overrideSorting { get; set; }
        public bool isRootCanvas => Of(transform.parent) == null;
        public Canvas rootCanvas { get { var c = this; for (var p = Of(transform.parent); p != null; p = Of(p.transform.parent)) c = p; return c; } }

        public static void ForceUpdateCanvases() => CanvasUpdateRegistry.PerformUpdate();

        // Nearest enabled canvas at or above t.
        internal static Canvas Of(Transform t)
        {
            for (; t != null; t = t.parent)
            {
                var c = t.GetComponent<Canvas>();
                if (c != null && c.enabled) return c;
            }
            return null;
        }

        void OnEnable() { all.Add(this); CanvasUpdateRegistry.Hook(); }
        void OnDisable() => all.Remove(this);

        internal void UpdateRoot()
        {
            if (!isActiveAndEnabled || !isRootCanvas || mode == RenderMode.WorldSpace) return;
            var cs = GetComponent<CanvasScaler>();
            if (cs != null && cs.isActiveAndEnabled) scale = cs.Compute();
            float sw = Screen.width, sh = Screen.height, s = scale, ws = s;
            var rt = (RectTransform)transform;
            rt.anchorMin = rt.anchorMax = Vector2.zero;
            rt.pivot = new Vector2(0.5f, 0.5f);
            rt.sizeDelta = new Vector2(sw / s, sh / s);
            if (mode == RenderMode.ScreenSpaceCamera && cam != null)
            {
                var ct = cam.transform;
                float h = cam.orthographic ? 2 * cam.orthographicSize : 2 * plane * Mathf.Tan(cam.fieldOfView * 0.5f * Mathf.Deg2Rad);
                ws = h / sh * s;
                rt.rotation = ct.rotation;
                rt.position = ct.position + ct.forward * plane;
            }
            else
            {
                rt.rotation = Quaternion.identity;
                rt.position = new Vector3(sw / 2, sh / 2, 0);
            }
            var pl = rt.parent != null ? rt.parent.lossyScale : Vector3.one;
            rt.localScale = new Vector3(ws / pl.x, ws / pl.y, ws / pl.z);
        }
    }

    // Keeps what graphics hand it; GetMesh, texture and alphaTexture read it back (stand-in only).
    public sealed class CanvasRenderer : Component
    {
        Material[] mats = new Material[1];
        public bool cull { get; set; }
        public int materialCount { get => mats.Length; set => Array.Resize(ref mats, value); }
        public void SetMaterial(Material material, int index) => mats[index] = material;
        public Texture texture { get; private set; }
        public Texture alphaTexture { get; private set; }
        public void SetTexture(Texture texture) => this.texture = texture;
        public void SetAlphaTexture(Texture texture) => alphaTexture = texture;
        Mesh mesh;
        public void SetMesh(Mesh mesh) => this.mesh = mesh;
        public Mesh GetMesh() => mesh;
        public void Clear() { mesh = null; texture = alphaTexture = null; }
    }

    /// <summary>
    /// Only blocksRaycasts and ignoreParentGroups exist here; Unity's CanvasGroup also has alpha
    /// and interactable.
    /// </summary>
    public sealed class CanvasGroup : Behaviour, ICanvasRaycastFilter
    {
        public bool blocksRaycasts { get; set; } = true;
        public bool ignoreParentGroups { get; set; }
        public bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera) => blocksRaycasts;
    }
}

namespace UnityEngine.UI
{
    public enum CanvasUpdate { Prelayout, Layout, PostLayout, PreRender, LatePreRender }

    // The per-frame pass (EngineHost.BeforeRender, Canvas.ForceUpdateCanvases): place root canvases,
    // run every enabled layout group and size fitter, then rebuild the dirty graphics.
    public class CanvasUpdateRegistry
    {
        static readonly List<Graphic> dirty = new List<Graphic>();
        static bool layout, graphics;
        public static bool IsRebuildingLayout() => layout;
        public static bool IsRebuildingGraphics() => graphics;

        internal static void Hook() { EngineHost.BeforeRender -= PerformUpdate; EngineHost.BeforeRender += PerformUpdate; }
        internal static void Register(Graphic g) { Hook(); if (!dirty.Contains(g)) dirty.Add(g); }

        internal static void UpdateCanvases()
        {
            foreach (var c in Canvas.all.ToArray()) if (c != null) c.UpdateRoot();
        }

        internal static void PerformUpdate()
        {
            if (layout || graphics) return;
            UpdateCanvases();
            layout = true;
            try { LayoutRebuilder.Run(LayoutRebuilder.tracked); } finally { layout = false; }
            graphics = true;
            try
            {
                var l = dirty.ToArray();
                dirty.Clear();
                // Each dirty graphic gets a single Rebuild with PreRender here; Unity's registry
                // also calls it with LatePreRender and then calls GraphicUpdateComplete.
                foreach (var g in l)
                    try { if (g != null) g.Rebuild(CanvasUpdate.PreRender); } catch (Exception e) { Debug.LogException(e); }
            }
            finally { graphics = false; }
        }
    }

    public class CanvasScaler : UIBehaviour
    {
        public enum ScaleMode { ConstantPixelSize, ScaleWithScreenSize, ConstantPhysicalSize }
        ScaleMode sm;
        Vector2 res = new Vector2(800, 600);
        float match;
        public ScaleMode uiScaleMode { get => sm; set { sm = value; UpdateCanvas(); } }
        public Vector2 referenceResolution { get => res; set { res = value; UpdateCanvas(); } }
        public float matchWidthOrHeight { get => match; set { match = value; UpdateCanvas(); } }
        void UpdateCanvas() => GetComponent<Canvas>()?.UpdateRoot();

        internal float Compute()
        {
            // ConstantPixelSize and ConstantPhysicalSize both give 1 here, while Unity uses the
            // scaler's own scaleFactor for the first and derives a factor from screen DPI for the
            // second; with no screenMatchMode, the log-space blend of width and height is the only
            // ScaleWithScreenSize rule.
            if (sm != ScaleMode.ScaleWithScreenSize) return 1;
            float w = Screen.width / res.x, h = Screen.height / res.y;
            return (float)Math.Pow(2, Mathf.Lerp((float)Math.Log(w, 2), (float)Math.Log(h, 2), match));
        }
    }

    // Hits the raycast-target graphics of its own canvas (nested canvases need their own raycaster, as in
    // Unity); depth is the drawing order from the root canvas, so later siblings and children are on top.
    [RequireComponent(typeof(Canvas))]
    public class GraphicRaycaster : BaseRaycaster
    {
        Canvas canvas => GetComponent<Canvas>();

        public override Camera eventCamera
        {
            get
            {
                var c = canvas;
                if (c.renderMode == RenderMode.ScreenSpaceOverlay || c.renderMode == RenderMode.ScreenSpaceCamera && c.worldCamera == null) return null;
                return c.worldCamera != null ? c.worldCamera : Camera.main;
            }
        }

        public override int sortOrderPriority => canvas.renderMode == RenderMode.ScreenSpaceOverlay ? canvas.sortingOrder : int.MinValue;

        public override void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList)
        {
            var c = canvas;
            if (c == null || !c.isActiveAndEnabled) return;
            var cam = eventCamera;
            var hits = new List<RaycastResult>();
            int n = 0;
            Walk(c.rootCanvas.transform, null, c, cam, eventData.position, ref n, hits);
            hits.Sort((a, b) => b.depth.CompareTo(a.depth));
            foreach (var h in hits)
            {
                var r = h;
                r.index = resultAppendList.Count;
                resultAppendList.Add(r);
            }
        }

        void Walk(Transform t, Canvas owner, Canvas c, Camera cam, Vector2 sp, ref int n, List<RaycastResult> hits)
        {
            if (!t.gameObject.activeInHierarchy) return;
            var cv = t.GetComponent<Canvas>();
            if (cv != null && cv.enabled) owner = cv;
            foreach (var g in t.GetComponents<Graphic>())
            {
                n++;
                if (owner != c || !g.raycastTarget || !g.isActiveAndEnabled || g.canvasRenderer.cull) continue;
                // Unity's GraphicRaycaster also skips graphics that face away from the camera or
                // lie behind it, and it honours blockingObjects; none of these filters run here.
                if (!RectTransformUtility.RectangleContainsScreenPoint(g.rectTransform, sp, cam) || !g.Raycast(sp, cam)) continue;
                RectTransformUtility.ScreenPointToWorldPointInRectangle(g.rectTransform, sp, cam, out var wp);
                hits.Add(new RaycastResult
                {
                    gameObject = g.gameObject, module = this, depth = n,
                    distance = cam != null ? Vector3.Dot(wp - cam.transform.position, cam.transform.forward) : 0,
                    sortingOrder = c.sortingOrder
                });
            }
            for (int i = 0; i < t.childCount; i++) Walk(t.GetChild(i), owner, c, cam, sp, ref n, hits);
        }
    }
}
