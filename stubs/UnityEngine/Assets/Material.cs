// Stand-in for Unity's engine (rendering): shaders are names, materials keep their property values.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Shader : Object
    {
        static readonly Dictionary<string, int> ids = new Dictionary<string, int>();
        static readonly Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();

        public static int PropertyToID(string name)
        {
            if (!ids.TryGetValue(name, out var id)) ids[name] = id = ids.Count + 1;
            return id;
        }

        // No shader is compiled here: Find gives one shader object per name.
        public static Shader Find(string name)
        {
            // Any name yields a shader here, unlike Unity, whose Shader.Find gives null for a
            // shader it does not have.
            if (!shaders.TryGetValue(name, out var s) || s == null) shaders[name] = s = new Shader { name = name };
            return s;
        }
    }

    // A property exists once it has a value (HasProperty); ints are kept as floats, as Unity does.
    public class Material : Object
    {
        Dictionary<int, object> props = new Dictionary<int, object>();
        internal Renderer owner;

        public Material(Shader shader) { this.shader = shader; }

        internal override Object CloneInternal()
        {
            var m = (Material)base.CloneInternal();
            m.props = new Dictionary<int, object>(props);
            m.owner = null;
            return m;
        }

        public Shader shader { get; set; }
        public Texture mainTexture { get => GetTexture("_MainTex"); set => SetTexture("_MainTex", value); }

        /// <summary>
        /// An unset property reads as the type's default (0, a zero color, null), whereas Unity
        /// falls back to the shader's declared default.
        /// </summary>
        T Get<T>(int id) => props.TryGetValue(id, out var v) && v is T t ? t : default;
        static int Id(string name) => Shader.PropertyToID(name);

        public bool HasProperty(int id) => props.ContainsKey(id);
        public void SetFloat(int id, float value) => props[id] = value;
        public float GetFloat(int id) => Get<float>(id);
        public void SetInt(int id, int value) => props[id] = (float)value;
        public void SetInt(string name, int value) => SetInt(Id(name), value);
        public int GetInt(int id) => (int)Get<float>(id);
        public void SetColor(int id, Color value) => props[id] = value;
        public Color GetColor(int id) => Get<Color>(id);
        public void SetVector(int id, Vector4 value) => props[id] = value;
        public Vector4 GetVector(int id) => Get<Vector4>(id);
        public void SetVectorArray(string name, Vector4[] values) => props[Id(name)] = values.Clone();
        public void SetTexture(int id, Texture value) => props[id] = value;
        public void SetTexture(string name, Texture value) => SetTexture(Id(name), value);
        public Texture GetTexture(int id) => Get<Texture>(id);
        public Texture GetTexture(string name) => GetTexture(Id(name));
    }
}
