// Stand-in for Unity's engine (rendering): meshes and renderers keep their values; nothing is drawn.
using UnityEngine.Rendering;

namespace UnityEngine
{
    public class Mesh : Object
    {
        Vector3[] v = new Vector3[0];
        Vector2[] u = new Vector2[0];
        Color[] c = new Color[0];
        int[] t = new int[0];

        // Arrays are copied in and out, as Unity does, so a copied mesh never shares them.
        static T[] CopyOf<T>(T[] a) => a == null ? new T[0] : (T[])a.Clone();
        /// <summary>
        /// No setter checks array lengths or triangle indices against the vertex count, unlike
        /// Unity, which logs an error when uv, colors or triangles do not fit the vertices.
        /// </summary>
        public Vector3[] vertices { get => CopyOf(v); set => v = CopyOf(value); }
        public Vector2[] uv { get => CopyOf(u); set => u = CopyOf(value); }
        public Color[] colors { get => CopyOf(c); set => c = CopyOf(value); }
        public int[] triangles { get => CopyOf(t); set => t = CopyOf(value); }

        public void Clear() { v = new Vector3[0]; u = new Vector2[0]; c = new Color[0]; t = new int[0]; }
        public void MarkDynamic() { }
    }

    public class MeshFilter : Component
    {
        public Mesh mesh { get; set; }
    }

    public class Renderer : Component
    {
        Material[] mats = new Material[0];

        public Material sharedMaterial { get => mats.Length > 0 ? mats[0] : null; set => mats = new[] { value }; }
        public Material[] sharedMaterials { get => (Material[])mats.Clone(); set => mats = value == null ? new Material[0] : (Material[])value.Clone(); }

        // Reading material(s) gives this renderer its own instances, as Unity does.
        public Material material { get => Own(0); set => sharedMaterial = value; }
        public Material[] materials
        {
            get { var a = new Material[mats.Length]; for (int i = 0; i < a.Length; i++) a[i] = Own(i); return a; }
            set => sharedMaterials = value;
        }

        Material Own(int i)
        {
            if (i >= mats.Length) return null;
            var m = mats[i];
            if (m != null && m.owner != this)
            {
                var n = m.name;
                m = (Material)Instantiate(m);
                m.name = n + " (Instance)";
                m.owner = this;
                mats = (Material[])mats.Clone(); // a copied renderer may share the old array
                mats[i] = m;
            }
            return m;
        }

        public ShadowCastingMode shadowCastingMode { get; set; } = ShadowCastingMode.On;
        public bool receiveShadows { get; set; } = true;
        public LightProbeUsage lightProbeUsage { get; set; } = LightProbeUsage.BlendProbes;
        public ReflectionProbeUsage reflectionProbeUsage { get; set; } = ReflectionProbeUsage.BlendProbes;
        public MotionVectorGenerationMode motionVectorGenerationMode { get; set; } = MotionVectorGenerationMode.Object;
    }

    public class MeshRenderer : Renderer { }

    public class SkinnedMeshRenderer : Renderer
    {
        public Mesh sharedMesh { get; set; }
    }

    public enum MotionVectorGenerationMode { Camera, Object, ForceNoMotion }
}

namespace UnityEngine.Rendering
{
    /// <summary>
    /// Only Off and On exist here; Unity's ShadowCastingMode also has TwoSided and ShadowsOnly.
    /// </summary>
    public enum ShadowCastingMode { Off, On }
    public enum LightProbeUsage { Off, BlendProbes }
    public enum ReflectionProbeUsage { Off, BlendProbes }
}
