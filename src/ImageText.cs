/*
 * Draws a string as a row of sprites from a UI atlas. Each character is appended to the prefix to
 * form a sprite name, and each sprite found becomes one quad, while characters with no sprite are
 * skipped when measuring and when drawing. The atlas descriptor and its textures are loaded by
 * bundle path in Awake or when the path changes, or they are assigned directly. Setters mark
 * vertices and layout dirty so that Unity's rebuild calls OnPopulateMesh. That method places the
 * run inside the rect using the preferred sizes and the alignment, and UpdateMaterial then pushes
 * the stored textures to the canvas renderer.
 */
using GameClient;
using UnityEngine;
using UnityEngine.Sprites;
using UnityEngine.UI;

public class ImageText : Image {
    /// <summary>
    /// These scratch vectors are shared by every instance and overwritten before each AddVert,
    /// which receives a copy because they are structs.
    /// </summary>
    protected static Vector3 Vertex = new Vector3();
    protected static Vector2 UV = new Vector2();
    /// <summary>
    /// This is the asset name looked up inside the bundle at _atlasBundlePath.
    /// </summary>
    protected readonly string atlasAssetName = "ui_atlas_desc";

    [SerializeField]
    protected string _atlasBundlePath = string.Empty;
    [SerializeField]
    protected UIAtlasDesc _atlasDesc;
    [SerializeField]
    protected Texture _mainTexture;
    [SerializeField]
    protected Texture _alphaTexture;
    [SerializeField]
    protected string _prefix = string.Empty;
    [SerializeField]
    protected string _text = string.Empty;
    [SerializeField]
    protected float _spacing;
    [SerializeField]
    protected TextAnchor _alignment = TextAnchor.LowerLeft;

    [SerializeField]
    protected bool _middleHeight;
    protected ImageText() {
        // Turning off legacy generation makes the base class route mesh building through
        // OnPopulateMesh with a VertexHelper.
        useLegacyMeshGeneration = false;
    }

    public virtual string atlasBundlePath {
        get { return _atlasBundlePath; }
        set {
            // The atlas reloads only on a real change, and because RefreshAtlas clears first, an
            // empty path leaves no atlas.
            if (_atlasBundlePath != value) {
                _atlasBundlePath = value;
                RefreshAtlas();
                SetVerticesDirty();
                SetLayoutDirty();
            }
        }
    }

    public UIAtlasDesc atlasDesc {
        get { return _atlasDesc; }
        set {
            _atlasDesc = value;
            // Assigning a descriptor directly leaves the bundle path untouched, and a null
            // descriptor clears both textures.
            _mainTexture = value ? value.GetMainTexture() : null;
            // The alpha texture is found by the main texture's name.
            _alphaTexture = _mainTexture != null ? value.GetAlphaTexture(_mainTexture.name) : null;
            SetAllDirty();
        }
    }

    public string prefix {
        get { return _prefix; }
        set {
           // Null becomes empty so that the comparison and the sprite-name concatenation stay
           // defined.
           value = value == null ? string.Empty : value;
           if (value != _prefix) {
               _prefix = value;
               SetVerticesDirty();
               SetLayoutDirty();
           }
        }
    }

    public string text {
        get { return _text; }
        set {
            value = value == null ? string.Empty : value;
            if (value != _text) {
                _text = value;
                SetVerticesDirty();
                SetLayoutDirty();
            }
        }
    }

    public float spacing {
        get { return _spacing; }
        set {
            if (_spacing != value) {
                _spacing = value;
                SetVerticesDirty();
                SetLayoutDirty();
            }
        }
    }

    public TextAnchor alignment {
        get { return _alignment; }
        set {
            if (_alignment != value) {
                _alignment = value;
                SetVerticesDirty();
                SetLayoutDirty();
            }
        }
    }

    public bool middleHeight {
        get { return _middleHeight; }
        // Unlike the other setters, this marks vertices dirty even when the value is unchanged,
        // and it leaves layout alone because preferred sizes do not depend on it.
        set { _middleHeight = value; SetVerticesDirty(); }
    }

    /// <summary>
    /// Clears the cached atlas and both textures, then reloads from the bundle path. The material
    /// is marked dirty only when a main texture was found, otherwise the fields stay null.
    /// </summary>
    private void RefreshAtlas() {
        _atlasDesc = null;
        _mainTexture = _alphaTexture = null;
        if (!string.IsNullOrEmpty(_atlasBundlePath)) {
            _atlasDesc = AssetManager.Instance.GetUIAtlasDesc(_atlasBundlePath, atlasAssetName);
            if (_atlasDesc) {
                var mainTexture = atlasDesc.GetMainTexture();
                if (mainTexture != null) {
                    var alphaTexture = atlasDesc.GetAlphaTexture(mainTexture.name);
                    _mainTexture = mainTexture;
                    _alphaTexture = alphaTexture;
                    SetMaterialDirty();
                }
            }
        }
    }

    public override float preferredWidth {
        get {
            // An empty prefix still measures here, although OnPopulateMesh draws nothing in that
            // case.
            if (_atlasDesc == null || _prefix == null || _text == null) {
                return 0;
            }
            float width = 0;
            Sprite sp = null;
            for (int i = 0; i < _text.Length; i++) {
                var spriteName = _prefix + _text[i];
                sp = _atlasDesc.GetSprite(spriteName);
                if (sp == null) {
                    continue;
                }
                // Each found sprite adds its width plus _spacing, the last one included: widths 20
                // and 30 with spacing 2 give 54.
                width += sp.rect.size.x + _spacing;
            }
            return width;
        }
    }

    public override float preferredHeight {
        get {
            if (_atlasDesc == null || _prefix == null || _text == null) {
                return 0;
            }
            float prefHeight = 0;
            Sprite sp = null;
            for (int i = 0; i < _text.Length; i++) {
                var spriteName = _prefix + _text[i];
                sp = _atlasDesc.GetSprite(spriteName);
                if (sp == null) {
                    continue;
                }
                // The preferred height is the height of the tallest found sprite, or 0 when none
                // is found.
                prefHeight = prefHeight < sp.rect.size.y ? sp.rect.size.y : prefHeight;
            }
            return prefHeight;
        }
    }

    public override Texture mainTexture {
        get {
            // Without an atlas the texture falls back to the material's texture, then to white.
            // With an atlas it is asked from the descriptor on each read rather than taken from
            // _mainTexture.
            if(_atlasDesc == null) {
                if (material != null && material.mainTexture != null) {
                    return material.mainTexture;
                }
                return s_WhiteTexture;
            }
            return _atlasDesc.GetMainTexture();
        }
    }

    protected override void Awake() {
        base.Awake();
        RefreshAtlas();
      
    }

    // Return x: 起始横坐标 y：起始纵坐标 z:结束横坐标 w:结束纵坐标
    private Vector4 GetDrawingDimensions(Sprite sp, Vector2 startPos) {
        // Sizes are rounded to whole pixels, and a null sprite gives a zero-size box at startPos:
        // a 20.4 by 31.6 sprite at (5, 0) gives (5, 0, 25, 32).
        var finalSize = sp == null ? Vector2.zero : sp.rect.size;

        int w = Mathf.RoundToInt(finalSize.x);
        int h = Mathf.RoundToInt(finalSize.y);

        return new Vector4(startPos.x, startPos.y, startPos.x + w, startPos.y + h);
    }

    /// <summary>
    /// Returns the bottom-left corner of the run. Centre alignments take half of the leftover space
    /// and right or upper alignments take all of it. With a rect 100 wide, a preferred width of 54
    /// and LowerCenter, x is 23 before the offset.
    /// </summary>
    private void CalcStartPos(out Vector2 pos) {
        var rect = GetPixelAdjustedRect();
        float pw = preferredWidth;
        float ph = preferredHeight;
        switch (_alignment) {
            case TextAnchor.LowerCenter:
                pos.x = (rect.width - preferredWidth) / 2;
                pos.y = 0;
                break;
            case TextAnchor.LowerLeft:
                pos = Vector2.zero;
                break;
            case TextAnchor.LowerRight:
                pos.x =  rect.width - preferredWidth;
                pos.y = 0;
                break;
            case TextAnchor.MiddleCenter:
                pos.x = (rect.width - preferredWidth) / 2;
                pos.y = (rect.height - preferredHeight) / 2;
                break;
            case TextAnchor.MiddleLeft:
                pos.x = 0;
                pos.y = (rect.height - preferredHeight) / 2;
                break;
            case TextAnchor.MiddleRight:
                pos.x = rect.width - preferredWidth;
                pos.y = (rect.height - preferredHeight) / 2;
                break;
            case TextAnchor.UpperCenter:
                pos.x = (rect.width - preferredWidth) / 2;
                pos.y = rect.height - preferredHeight;
                break;
            case TextAnchor.UpperLeft:
                pos.x = 0;
                pos.y = rect.height - preferredHeight;
                break;
            case TextAnchor.UpperRight:
                pos.x = rect.width - preferredWidth;
                pos.y = rect.height - preferredHeight;
                break;
            default:
                pos = Vector2.zero;
                break;
        }
        // The pixel-adjusted rect is relative to the pivot, so its position shifts the local start
        // onto the rect's lower-left corner.
        pos = pos + rect.position;
    }

    protected override void OnPopulateMesh(VertexHelper toFill) {
        var vert = toFill;
        vert.Clear();

        // The vertex helper is already cleared, so returning here leaves an empty mesh.
        if (_atlasDesc == null || string.IsNullOrEmpty(_prefix) || string.IsNullOrEmpty(_text)) {
            return;
        }
        Vector2 startPos = Vector2.zero;
        CalcStartPos(out startPos);

        // fixHeight keeps the aligned line. With _middleHeight, each sprite is lowered by half its
        // own height so its vertical centre sits on that line, and the next start moves to the
        // right edge plus _spacing.
        float fixHeight = startPos.y;
        var start = 0;

        Sprite sp = null;

        for (var i = 0; i < _text.Length; i++) {
            // 获得当前图片
            sp = _atlasDesc.GetSprite(_prefix + _text[i]);
            if (sp == null) {
                continue;
            }
            if (_middleHeight) {
                var spRect = sp.rect;
                startPos.y = fixHeight - spRect.height * 0.5f;
            }
            // 得到坐标
            var dimension = GetDrawingDimensions(sp, startPos);
            // 重新设定起始坐标
            startPos.Set(dimension.z + _spacing, dimension.y);

            // 求该图片在纹理中的UV值
            Vector4 outerUVs = sp != null ? DataUtility.GetOuterUV(sp) : Vector4.zero;

            // 添加顶点数据
            Vertex.Set(dimension.x, dimension.y, 0);
            // Corners are added bottom-left, top-left, top-right and bottom-right, each paired
            // with the matching corner of the sprite's outer UV rect, where x and y are the
            // minimum and z and w the maximum.
            UV.Set(outerUVs.x, outerUVs.y);
            vert.AddVert(Vertex, color, UV);

            Vertex.Set(dimension.x, dimension.w, 0);
            UV.Set(outerUVs.x, outerUVs.w);
            vert.AddVert(Vertex, color, UV);

            Vertex.Set(dimension.z, dimension.w, 0);
            UV.Set(outerUVs.z, outerUVs.w);
            vert.AddVert(Vertex, color, UV);

            Vertex.Set(dimension.z, dimension.y, 0);
            UV.Set(outerUVs.z, outerUVs.y);
            vert.AddVert(Vertex, color, UV);

            // 添加索引
            vert.AddTriangle(start, 1 + start, 2 + start);
            // Each quad is two triangles, 0-1-2 and 2-3-0, relative to its first vertex. start
            // moves by 4, so the second quad uses 4 to 7.
            vert.AddTriangle(2 + start, 3 + start, start);
            start += 4;
        }
    }

    protected override void UpdateMaterial() {
        // The base call sets the material and the texture chosen by mainTexture. The stored
        // _mainTexture then replaces that texture, and the alpha texture is added.
        base.UpdateMaterial();
        canvasRenderer.SetTexture(_mainTexture);
        canvasRenderer.SetAlphaTexture(_alphaTexture);
    }
}
