// Stand-in for Unity's UI: UIVertex, VertexHelper, Graphic, MaskableGraphic, Image, mesh effects, DataUtility.
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public struct UIVertex
    {
        public Vector3 position;
        public Color32 color;
        public Vector2 uv0;
        public static UIVertex simpleVert = new UIVertex { color = Color.white };
    }
}

namespace UnityEngine.Sprites
{
    public static class DataUtility
    {
        // The sprite's texture rect as (xMin, yMin, xMax, yMax) in 0..1 texture coordinates.
        public static Vector4 GetOuterUV(Sprite sprite)
        {
            var t = sprite.texture;
            if (t == null || t.width == 0 || t.height == 0) return new Vector4(0, 0, 1, 1);
            var r = sprite.textureRect;
            return new Vector4(r.xMin / t.width, r.yMin / t.height, r.xMax / t.width, r.yMax / t.height);
        }
    }
}

namespace UnityEngine.UI
{
    using Sprites;

    public class VertexHelper : System.IDisposable
    {
        readonly List<UIVertex> v = new List<UIVertex>();
        readonly List<int> ix = new List<int>();
        public int currentVertCount => v.Count;
        public int currentIndexCount => ix.Count;
        public void Clear() { v.Clear(); ix.Clear(); }
        public void Dispose() => Clear();
        public void AddVert(UIVertex vertex) => v.Add(vertex);
        public void AddVert(Vector3 position, Color32 color, Vector2 uv0)
        {
            var u = UIVertex.simpleVert;
            u.position = position; u.color = color; u.uv0 = uv0;
            v.Add(u);
        }
        public void AddTriangle(int idx0, int idx1, int idx2) { ix.Add(idx0); ix.Add(idx1); ix.Add(idx2); }
        public void SetUIVertex(UIVertex vertex, int i) => v[i] = vertex;
        public void AddUIVertexTriangleStream(List<UIVertex> verts)
        {
            for (int i = 0; i < verts.Count; i++) { ix.Add(v.Count); v.Add(verts[i]); }
        }
        // One vertex per index: three per triangle, six per quad.
        public void GetUIVertexStream(List<UIVertex> stream)
        {
            stream.Clear();
            foreach (var i in ix) stream.Add(v[i]);
        }
        public void FillMesh(Mesh mesh)
        {
            mesh.Clear();
            var p = new Vector3[v.Count];
            var c = new Color[v.Count];
            var uv = new Vector2[v.Count];
            for (int i = 0; i < v.Count; i++) { p[i] = v[i].position; c[i] = v[i].color; uv[i] = v[i].uv0; }
            // Any vertex count is accepted in this stub. Unity's VertexHelper.FillMesh throws once
            // there are 65000 or more vertices.
            mesh.vertices = p; mesh.colors = c; mesh.uv = uv; mesh.triangles = ix.ToArray();
        }
    }

    public interface IMeshModifier { void ModifyMesh(VertexHelper verts); }
    public interface ILayoutElement { float preferredWidth { get; } float preferredHeight { get; } }

    [ExecuteInEditMode]
    public abstract class BaseMeshEffect : UIBehaviour, IMeshModifier
    {
        protected Graphic graphic => GetComponent<Graphic>();
        protected override void OnEnable() { if (graphic != null) graphic.SetVerticesDirty(); }
        protected override void OnDisable() { if (graphic != null) graphic.SetVerticesDirty(); }
        public abstract void ModifyMesh(VertexHelper vh);
    }

    // Rebuild (in the canvas pass) runs OnPopulateMesh, then every IMeshModifier on the object on the same
    // VertexHelper, and hands the result to the CanvasRenderer as a new Mesh.
    [DisallowMultipleComponent, RequireComponent(typeof(RectTransform)), RequireComponent(typeof(CanvasRenderer))]
    public abstract class Graphic : UIBehaviour
    {
        static Material s_DefaultUI;
        protected static Texture2D s_WhiteTexture => Texture2D.whiteTexture;
        public static Material defaultGraphicMaterial => s_DefaultUI ?? (s_DefaultUI = new Material(Shader.Find("UI/Default")) { name = "Default UI Material" });

        [SerializeField] protected Material m_Material;
        [SerializeField] Color m_Color = Color.white;
        [System.NonSerialized] bool vertsDirty, matDirty;
        [System.NonSerialized] UnityAction onVerts;

        public virtual Color color { get => m_Color; set { if (m_Color == value) return; m_Color = value; SetVerticesDirty(); } }
        public virtual bool raycastTarget { get; set; } = true;
        protected bool useLegacyMeshGeneration { get; set; }
        public virtual Material defaultMaterial => defaultGraphicMaterial;
        public virtual Material material { get => m_Material != null ? m_Material : defaultMaterial; set { if (m_Material == value) return; m_Material = value; SetMaterialDirty(); } }
        /// <summary>
        /// Returns the material unchanged in this stub. Unity passes it through each
        /// IMaterialModifier on the object, such as masks.
        /// </summary>
        public virtual Material materialForRendering => material;
        public virtual Texture mainTexture => s_WhiteTexture;
        public Canvas canvas => Canvas.Of(transform);
        public CanvasRenderer canvasRenderer => GetComponent<CanvasRenderer>() ?? gameObject.AddComponent<CanvasRenderer>();
        public RectTransform rectTransform => transform as RectTransform;

        public virtual void SetAllDirty() { SetLayoutDirty(); SetVerticesDirty(); SetMaterialDirty(); }
        /// <summary>
        /// Does nothing in this stub. Unity marks the layout for rebuild and calls the registered
        /// layout-dirty callbacks.
        /// </summary>
        public virtual void SetLayoutDirty() { }
        public virtual void SetVerticesDirty()
        {
            if (!IsActive()) return;
            vertsDirty = true;
            CanvasUpdateRegistry.Register(this);
            onVerts?.Invoke();
        }
        public virtual void SetMaterialDirty()
        {
            if (!IsActive()) return;
            matDirty = true;
            CanvasUpdateRegistry.Register(this);
        }
        public void RegisterDirtyVerticesCallback(UnityAction action) => onVerts += action;
        public void UnregisterDirtyVerticesCallback(UnityAction action) => onVerts -= action;

        protected override void OnEnable() => SetAllDirty();
        protected override void OnDisable() => canvasRenderer.Clear();
        protected override void OnRectTransformDimensionsChange() { SetVerticesDirty(); SetLayoutDirty(); }
        protected override void OnTransformParentChanged() => SetAllDirty();

        public virtual void Rebuild(CanvasUpdate update)
        {
            if (update != CanvasUpdate.PreRender || canvasRenderer.cull) return;
            if (vertsDirty) { vertsDirty = false; UpdateGeometry(); }
            if (matDirty) { matDirty = false; UpdateMaterial(); }
        }

        protected virtual void UpdateMaterial()
        {
            if (!IsActive()) return;
            canvasRenderer.materialCount = 1;
            canvasRenderer.SetMaterial(materialForRendering, 0);
            canvasRenderer.SetTexture(mainTexture);
        }

        protected virtual void UpdateGeometry()
        {
            var vh = new VertexHelper();
            var r = rectTransform.rect;
            if (r.width >= 0 && r.height >= 0) OnPopulateMesh(vh);
            foreach (var m in GetComponents<IMeshModifier>()) m.ModifyMesh(vh);
            var mesh = new Mesh();
            vh.FillMesh(mesh);
            canvasRenderer.SetMesh(mesh);
        }

        protected virtual void OnPopulateMesh(VertexHelper vh)
        {
            var r = GetPixelAdjustedRect();
            vh.Clear();
            AddQuad(vh, new Vector4(r.xMin, r.yMin, r.xMax, r.yMax), color, new Vector4(0, 0, 1, 1));
        }

        internal static void AddQuad(VertexHelper vh, Vector4 v, Color32 c, Vector4 uv)
        {
            int i = vh.currentVertCount;
            vh.AddVert(new Vector3(v.x, v.y), c, new Vector2(uv.x, uv.y));
            vh.AddVert(new Vector3(v.x, v.w), c, new Vector2(uv.x, uv.w));
            vh.AddVert(new Vector3(v.z, v.w), c, new Vector2(uv.z, uv.w));
            vh.AddVert(new Vector3(v.z, v.y), c, new Vector2(uv.z, uv.y));
            vh.AddTriangle(i, i + 1, i + 2);
            vh.AddTriangle(i + 2, i + 3, i);
        }

        /// <summary>
        /// Returns the raw rect in this stub. Unity snaps it to screen pixels when the canvas is
        /// pixel perfect in a screen-space mode.
        /// </summary>
        public Rect GetPixelAdjustedRect() => rectTransform.rect;

        // Asks each ICanvasRaycastFilter on this object and its parents (up to an override-sorting canvas);
        // a CanvasGroup with ignoreParentGroups stops groups above it from being asked.
        public virtual bool Raycast(Vector2 sp, Camera eventCamera)
        {
            if (!isActiveAndEnabled) return false;
            bool ignoreGroups = false;
            for (var t = transform; t != null; t = t.parent)
            {
                bool stop = false;
                foreach (var c in t.GetComponents<Component>())
                {
                    if (c is Canvas cv && cv.enabled && cv.overrideSorting) stop = true;
                    if (!(c is ICanvasRaycastFilter f) || c is Behaviour b && !b.enabled) continue;
                    if (c is CanvasGroup g) { if (ignoreGroups) continue; ignoreGroups = g.ignoreParentGroups; }
                    if (!f.IsRaycastLocationValid(sp, eventCamera)) return false;
                }
                if (stop) break;
            }
            return true;
        }
    }

    public abstract class MaskableGraphic : Graphic { }

    public class Image : MaskableGraphic, ICanvasRaycastFilter, ILayoutElement
    {
        [SerializeField] Sprite m_Sprite;
        [System.NonSerialized] Sprite m_OverrideSprite;

        public Sprite sprite { get => m_Sprite; set { if (m_Sprite == value) return; m_Sprite = value; SetAllDirty(); } }
        public Sprite overrideSprite { get => m_OverrideSprite != null ? m_OverrideSprite : m_Sprite; set { m_OverrideSprite = value; SetAllDirty(); } }
        public float alphaHitTestMinimumThreshold { get; set; }
        /// <summary>
        /// Fixed at 1 in this stub. Unity divides the sprite's pixels per unit by the canvas
        /// reference value, so preferred sizes can differ.
        /// </summary>
        public float pixelsPerUnit => 1;
        public virtual float preferredWidth => overrideSprite != null ? overrideSprite.rect.width / pixelsPerUnit : 0;
        public virtual float preferredHeight => overrideSprite != null ? overrideSprite.rect.height / pixelsPerUnit : 0;

        public override Texture mainTexture
        {
            get
            {
                if (overrideSprite != null) return overrideSprite.texture;
                return material != null && material.mainTexture != null ? material.mainTexture : s_WhiteTexture;
            }
        }

        // No pixels are read here: a threshold above 1 blocks every hit, any other lets it through.
        public virtual bool IsRaycastLocationValid(Vector2 screenPoint, Camera eventCamera) => alphaHitTestMinimumThreshold <= 1;

        // One quad over the rect with the sprite's UVs.
        protected override void OnPopulateMesh(VertexHelper vh)
        {
            var s = overrideSprite;
            // Unity's Image also has sliced, tiled and filled types and trims the quad by sprite
            // padding. Every sprite here is drawn as the plain Simple type.
            if (s == null) { base.OnPopulateMesh(vh); return; }
            var r = GetPixelAdjustedRect();
            vh.Clear();
            AddQuad(vh, new Vector4(r.xMin, r.yMin, r.xMax, r.yMax), color, DataUtility.GetOuterUV(s));
        }
    }
}
