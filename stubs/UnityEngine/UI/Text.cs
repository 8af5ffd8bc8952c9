// Stand-in for Unity's UI: Font, TextGenerator (fixed-advance layout, no rasteriser), Text.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
    public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }

    // No glyphs are rasterised: the font texture counts as rebuilt (textureRebuilt is raised) whenever
    // characters it has not held yet are requested, as text generation does.
    public sealed class Font : Object
    {
        public static event Action<Font> textureRebuilt;
        readonly HashSet<char> chars = new HashSet<char>();
        Material mat;
        public Font() { }
        public Font(string name) { this.name = name; }
        public Material material
        {
            get => mat ?? (mat = new Material(Shader.Find("UI/Default Font")) { name = "Font Material", mainTexture = new Texture2D(256, 256) { name = "Font Texture" } });
            set => mat = value;
        }
        public void RequestCharactersInTexture(string characters, int size = 0, FontStyle style = FontStyle.Normal)
        {
            bool added = false;
            foreach (var c in characters ?? "") added |= chars.Add(c);
            if (added) textureRebuilt?.Invoke(this);
        }
    }

    public struct UICharInfo { public Vector2 cursorPos; }
    public struct UILineInfo { public int height; }

    // Every character (newlines too, with no width) is one quad, fontSize wide and high, on lines
    // fontSize apart; lines break only at '\n'. The block is placed in the rect by the
    // alignment. Positions are in pixels (units times the canvas scale factor) relative to the pivot;
    // characters hold one more entry, the cursor after the last character.
    public sealed class TextGenerator
    {
        readonly List<UIVertex> v = new List<UIVertex>();
        readonly List<UICharInfo> ch = new List<UICharInfo>();
        readonly List<UILineInfo> ln = new List<UILineInfo>();
        public IList<UIVertex> verts => v;
        public UICharInfo[] GetCharactersArray() => ch.ToArray();
        public UILineInfo[] GetLinesArray() => ln.ToArray();

        internal void Populate(string s, Rect r, int fontSize, TextAnchor a, Color32 color, float ppu)
        {
            v.Clear(); ch.Clear(); ln.Clear();
            float em = fontSize * ppu, lh = em, x = 0, y = 0;
            var rows = s.Split('\n');
            float top = r.yMax * ppu - (r.height * ppu - rows.Length * lh) * ((int)a / 3) * 0.5f;
            for (int i = 0; i < rows.Length; i++)
            {
                y = top - i * lh;
                x = r.xMin * ppu + (r.width * ppu - rows[i].Length * em) * ((int)a % 3) * 0.5f;
                ln.Add(new UILineInfo { height = (int)lh });
                int n = rows[i].Length + (i < rows.Length - 1 ? 1 : 0);
                for (int k = 0; k < n; k++)
                {
                    float w = k < rows[i].Length ? em : 0;
                    ch.Add(new UICharInfo { cursorPos = new Vector2(x, y) });
                    Add(x, y, color); Add(x + w, y, color); Add(x + w, y - em, color); Add(x, y - em, color);
                    x += w;
                }
            }
            ch.Add(new UICharInfo { cursorPos = new Vector2(x, y) });
        }

        void Add(float x, float y, Color32 c)
        {
            var u = UIVertex.simpleVert;
            u.position = new Vector3(x, y);
            u.color = c;
            v.Add(u);
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : MaskableGraphic, ILayoutElement
    {
        [SerializeField] Font m_Font;
        [SerializeField] protected string m_Text = "";
        [SerializeField] int m_FontSize = 14;
        [SerializeField] TextAnchor m_Alignment;
        [NonSerialized] TextGenerator gen;

        public Font font { get => m_Font; set { if (m_Font == value) return; m_Font = value; SetAllDirty(); } }
        public virtual string text { get => m_Text; set { value = value ?? ""; if (m_Text == value) return; m_Text = value; SetVerticesDirty(); SetLayoutDirty(); } }
        public int fontSize { get => m_FontSize; set { m_FontSize = value; SetVerticesDirty(); SetLayoutDirty(); } }
        public TextAnchor alignment { get => m_Alignment; set { m_Alignment = value; SetVerticesDirty(); } }
        /// <summary>
        /// Setting the style marks nothing dirty, unlike Unity's Text, which rebuilds vertices and
        /// layout when fontStyle changes; the generator here never uses it.
        /// </summary>
        public FontStyle fontStyle { get; set; }
        public TextGenerator cachedTextGenerator => gen ?? (gen = new TextGenerator());
        public float pixelsPerUnit { get { var c = canvas; return c != null && c.scaleFactor > 0 ? c.scaleFactor : 1; } }

        string[] Rows => m_Text.Split('\n');
        /// <summary>
        /// Width is the longest line's character count times fontSize, and height is the line count
        /// times fontSize. Unity measures these from the font instead. Example: "ab\ncde" at size
        /// 14 gives 42 by 28.
        /// </summary>
        public virtual float preferredWidth { get { int m = 0; foreach (var r in Rows) m = Math.Max(m, r.Length); return m * m_FontSize; } }
        public virtual float preferredHeight => Rows.Length * m_FontSize;

        public override Texture mainTexture => m_Font != null && m_Font.material.mainTexture != null ? m_Font.material.mainTexture
            : material != null && material.mainTexture != null ? material.mainTexture : s_WhiteTexture;

        protected override void OnEnable() { base.OnEnable(); Font.textureRebuilt += Rebuilt; }
        protected override void OnDisable() { Font.textureRebuilt -= Rebuilt; base.OnDisable(); }
        void Rebuilt(Font f) { if (f == m_Font) FontTextureChanged(); }

        public void FontTextureChanged()
        {
            if (!this || !IsActive()) return;
            if (CanvasUpdateRegistry.IsRebuildingGraphics() || CanvasUpdateRegistry.IsRebuildingLayout()) UpdateGeometry();
            else SetAllDirty();
        }

        protected override void OnPopulateMesh(VertexHelper vh)
        {
            if (m_Font != null) m_Font.RequestCharactersInTexture(m_Text, m_FontSize, fontStyle);
            float ppu = pixelsPerUnit;
            var g = cachedTextGenerator;
            g.Populate(m_Text, rectTransform.rect, m_FontSize, m_Alignment, color, ppu);
            vh.Clear();
            for (int i = 0; i < g.verts.Count; i++)
            {
                var u = g.verts[i];
                u.position /= ppu;
                vh.AddVert(u);
                if (i % 4 == 3) { vh.AddTriangle(i - 3, i - 2, i - 1); vh.AddTriangle(i - 1, i, i - 3); }
            }
        }
    }
}
