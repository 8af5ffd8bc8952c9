/*
 * Builds a plain mesh, outside the UI canvas, that shows a string as a row of atlas sprites. Each
 * prefix plus character names a sprite, and each sprite found becomes a quad. Atlas descriptors
 * and materials made from a shared shader are cached per bundle path in static maps shared by all
 * instances. Setting atlasBundlePath fills those caches, assigns the material and rebuilds the
 * mesh. Changes to text, prefix and spacing rebuild the mesh, while a colour change only rewrites
 * vertex colours. Awake must run before any setter, because the setters use the cached MeshFilter
 * and MeshRenderer.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;
using GameClient;
using UnityEngine.Rendering;
using UnityEngine.Sprites;

[ExecuteInEditMode]
[DisallowMultipleComponent]
[RequireComponent(typeof(MeshFilter),typeof(MeshRenderer))]
public class ImgText : MonoBehaviour {
    private static readonly string AtlasAssetName = "ui_atlas_desc";
    private static readonly string ShaderName = "Shader/ImgText";

    /// <summary>
    /// These scratch buffers are shared by all instances and cleared before each rebuild, and Add
    /// copies the current struct value.
    /// </summary>
    private static Vector3 sVertice = new Vector3();
    private static Vector2 sUV = new Vector2();
    private static List<Vector3> sVertices = new List<Vector3>();
    private static List<Vector2> sUVs = new List<Vector2>();
    private static List<Color> sColors = new List<Color>();
    private static List<int> sTriangles = new List<int>();
    /// <summary>
    /// These maps are keyed by bundle path, so a path's descriptor is loaded and its material
    /// created once while the entry stays.
    /// </summary>
    public static Dictionary<string, UIAtlasDesc> sAtlasDescMap = new Dictionary<string, UIAtlasDesc>();
    public static Dictionary<string, Material> sMaterialMap = new Dictionary<string, Material>();

    private Mesh _mesh;
    private MeshFilter _meshFilter;
    private MeshRenderer _meshRenderer;

    [SerializeField]
    private string _atlasBundlePath;
    [SerializeField]
    private float _spacing;
    [SerializeField]
    private Color _color = Color.white;
    [SerializeField]
    private string _prefix = string.Empty;
    [SerializeField]
    private string _text = string.Empty;
    [SerializeField]
    private TextAnchor _alignment = TextAnchor.LowerLeft;
   
	public string atlasBundlePath {
        get { return _atlasBundlePath; }
        set {
            // Only an empty path or one starting with "ui/" and ending with ".ab" is accepted, and
            // anything else is ignored. The same path is applied again when the renderer has no
            // material.
            if (string.IsNullOrEmpty(value) || (value.StartsWith("ui/") && value.EndsWith(".ab"))) {
                if (_atlasBundlePath != value || _meshRenderer.sharedMaterial == null) {
                    SetAtlasBundlePath(value);
                }
            }
        }
    }

    public Color color {
        get { return _color; }
        set {
            if (_color != value) {
                _color = value;
                // Only the vertex colours change, and the geometry stays as it is.
                UpdateMeshColor();
            }
        }
    }

    public string prefix {
        get { return _prefix; }
        set {
            value = value == null ? string.Empty : value;
            if (value != _prefix) {
                _prefix = value;
                UpdateMesh();
            }
        }
    }

    public string text {
        get { return _text; }
        set {
            value = value == null ? string.Empty : value;
            if (value != _text) {
                _text = value;
                UpdateMesh();
            }
        }
    }

    public float spacing {
        get { return _spacing; }
        set {
            if (_spacing != value) {
                _spacing = value;
                UpdateMesh();
            }
        }
    }

    public TextAnchor alignment {
        get { return _alignment; }
        set {
            if (_alignment != value) {
                _alignment = value;
            }
        }
    }

    private void Awake() {
        _meshFilter = gameObject.GetComponent<MeshFilter>();
        _meshRenderer = gameObject.GetComponent<MeshRenderer>();
        // The text mesh takes no part in light probes, reflection probes, shadows or motion
        // vectors.
        _meshRenderer.lightProbeUsage = LightProbeUsage.Off;
        _meshRenderer.reflectionProbeUsage = ReflectionProbeUsage.Off;
        _meshRenderer.shadowCastingMode = ShadowCastingMode.Off;
        _meshRenderer.receiveShadows = false;
        _meshRenderer.motionVectorGenerationMode = MotionVectorGenerationMode.ForceNoMotion;
    }

    private void UpdateMesh() {
        // The mesh is created once and marked dynamic because it is rebuilt on each change.
        // Clearing it before the checks means an empty path or text leaves an empty mesh.
        if (_mesh == null) {
            _mesh = new Mesh();
            _mesh.MarkDynamic();
            _meshFilter.mesh = _mesh;
        }
        _mesh.Clear();

        if (string.IsNullOrEmpty(_atlasBundlePath)) {
            return;
        }

        UIAtlasDesc atlasDesc = null;
        // This depends on SetAtlasBundlePath having cached the descriptor, and a failed load
        // leaves no entry, so nothing is drawn.
        sAtlasDescMap.TryGetValue(_atlasBundlePath,out atlasDesc);
        if (!string.IsNullOrEmpty(_text) && atlasDesc != null) {
            Sprite sprite = null;
            Vector2 size;
            // One builder is reused to form each prefix-plus-character sprite name.
            var sb = new StringBuilder();
            var textLength = _text.Length;

            int offset = 0;
            int offsetWidth;
            int offsetHeight;
            // index counts only found sprites, so missing characters leave no gaps, and
            // bufferIndex is the first vertex of the current quad.
            int index = -1;
            int bufferIndex;
            Vector4 outUv = Vector4.zero;

            // clear collection
            sVertices.Clear();
            sUVs.Clear();
            sColors.Clear();
            sTriangles.Clear();

            for (int i = 0; i < textLength; i++) {
                sb.Remove(0, sb.Length);
                sb.Append(_prefix).Append(_text[i]);
                sprite = atlasDesc.GetSprite(sb.ToString());
                if(sprite ==null) {
                    continue;
                }
                outUv = DataUtility.GetOuterUV(sprite);
                index ++;
                bufferIndex = index * 4;
                size = sprite.rect.size;
                // Quads run from x = 0 along y = 0 in local space, with corners bottom-left,
                // top-left, top-right and bottom-right. For widths 20.4 and 30 with spacing 2, the
                // first quad spans 0 to 20, the offset becomes 22, and the second spans 22 to 52.
                offsetWidth = offset + Mathf.RoundToInt(size.x);
                offsetHeight = Mathf.RoundToInt(size.y);
                sVertice.Set(offset, 0, 0);
                sVertices.Add (sVertice);
                sVertice.Set(offset, offsetHeight, 0);
                sVertices.Add (sVertice);
                sVertice.Set(offsetWidth, offsetHeight, 0);
                sVertices.Add (sVertice);
                sVertice.Set(offsetWidth, 0, 0);
                sVertices.Add (sVertice);

                sUV.Set(outUv.x, outUv.y);
                sUVs.Add (sUV);
                sUV.Set(outUv.x, outUv.w);
                sUVs.Add (sUV);
                sUV.Set(outUv.z, outUv.w);
                sUVs.Add (sUV);
                sUV.Set(outUv.z, outUv.y);
                sUVs.Add (sUV);

                sColors.Add (_color);
                sColors.Add (_color);
                sColors.Add (_color);
                sColors.Add (_color);

                sTriangles.Add (bufferIndex);
                sTriangles.Add (bufferIndex + 1);
                sTriangles.Add (bufferIndex + 2);

                sTriangles.Add (bufferIndex + 2);
                sTriangles.Add (bufferIndex + 3);
                sTriangles.Add (bufferIndex);

                offset += Mathf.RoundToInt(size.x + _spacing);
            }

            // Vertices are assigned before triangles because Unity checks triangle indices against
            // the current vertex count.
            _mesh.vertices = sVertices.ToArray();
            _mesh.uv = sUVs.ToArray();
            _mesh.colors = sColors.ToArray();
            _mesh.triangles = sTriangles.ToArray();
        }
    }

    private void UpdateMeshColor() {
        if(string.IsNullOrEmpty(_text) || _mesh == null) {
            return;
        }
        // Mesh.colors returns a copy, so the array is edited and then assigned back.
        var list = _mesh.colors;
        for (int i = 0; i < list.Length; i++)
        {
            list[i] = _color;
        }
        _mesh.colors = list;
    }
    private void UpdateMaterial() {
        if (string.IsNullOrEmpty(_atlasBundlePath))
        {
            // An empty path leaves the renderer without a material, and otherwise the cached
            // material is used, which is null if none was created.
            _meshRenderer.material = null;
        }
        else {
            Material mat = null;
            sMaterialMap.TryGetValue(_atlasBundlePath,out mat);
            _meshRenderer.material = mat;
        }
    }

    private void SetAtlasBundlePath(string bundlePath) {
        _atlasBundlePath = bundlePath;
        if (!string.IsNullOrEmpty(_atlasBundlePath)) {
            // A descriptor is loaded once per path, and a failed load adds no entry, so a later
            // set tries again.
            if (!sAtlasDescMap.ContainsKey(bundlePath)) {
                UIAtlasDesc desc = GetUIAtlasDesc(bundlePath);
                if (desc != null) {
                    sAtlasDescMap.Add(bundlePath,desc);
                }
            }

            // A material is built only for a cached descriptor without a material. Its alpha
            // texture is looked up by the main texture's name and is null when there is no main
            // texture.
            if (sAtlasDescMap.ContainsKey(bundlePath) && !sMaterialMap.ContainsKey (bundlePath)) {
                UIAtlasDesc atlasDesc = sAtlasDescMap [bundlePath];
                // The shader comes from a fixed shader bundle, and GetShader returns null when
                // that bundle's descriptor is missing.
                var shader = GetShader(ShaderName);
                var mat = new Material(shader);
                var mainTexture = atlasDesc.GetMainTexture();
                var alphaTexture = mainTexture == null ? null : atlasDesc.GetAlphaTexture(mainTexture.name);
                mat.SetTexture("_MainTex", mainTexture);
                mat.SetTexture("_AlphaTex", alphaTexture);
                sMaterialMap.Add (bundlePath, mat);
            }
        }
        // The material is applied before the mesh is rebuilt, and both read the caches filled
        // above.
        UpdateMaterial();
        UpdateMesh();
    }

    private UIAtlasDesc GetUIAtlasDesc(string atlasBundlePath) {
        return AssetManager.Instance.GetUIAtlasDesc(atlasBundlePath, AtlasAssetName);
    }
    private Shader GetShader(string shaderName) {
        var shaderDesc = AssetManager.Instance.GetShaderDesc("shader.ab","shader_desc");
        if(shaderDesc != null) {
            return shaderDesc.GetShader(shaderName);
        }
        return null;
    }
}
