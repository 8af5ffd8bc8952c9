// Stand-in for Unity's engine (assets): a bundle file is a zip whose entries load as assets (AssetReader);
// Resources reads files under Application.dataPath/Resources the same way.
using System;
using System.Collections.Generic;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        internal TextAsset(string name, byte[] bytes) { this.name = name; this.bytes = bytes; }
        public byte[] bytes { get; }
        public string text => System.Text.Encoding.UTF8.GetString(bytes);
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));
        /// <summary>
        /// Only the constructor runs here; Unity's CreateInstance also calls Awake and OnEnable on
        /// the new object.
        /// </summary>
        public static ScriptableObject CreateInstance(Type type) => (ScriptableObject)Activator.CreateInstance(type, true);
    }

    public class AssetBundleCreateRequest : AsyncOperation
    {
        public AssetBundle assetBundle { get; internal set; }
    }

    public class AssetBundleRequest : AsyncOperation
    {
        public Object asset { get; internal set; }
    }

    public class ResourceRequest : AsyncOperation
    {
        public Object asset { get; internal set; }
    }

    public class AssetBundle : Object
    {
        // As in Unity, one file cannot be loaded twice before it is unloaded.
        static readonly HashSet<string> open = new HashSet<string>();
        ZipFile zip;
        string path;
        readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        public static AssetBundleCreateRequest LoadFromFileAsync(string path)
        {
            // The archive is opened right here, synchronously, and only the request's completion
            // waits for EngineHost.Post, whereas Unity loads the bundle in the background.
            var rq = new AssetBundleCreateRequest { assetBundle = Open(path) };
            EngineHost.Post(rq.Finish);
            return rq;
        }

        static AssetBundle Open(string path)
        {
            try
            {
                path = Path.GetFullPath(path);
                if (open.Contains(path))
                {
                    Debug.LogError("The AssetBundle '" + path + "' can't be loaded because another AssetBundle with the same files is already loaded.");
                    return null;
                }
                var z = new ZipFile(path);
                open.Add(path);
                return new AssetBundle { zip = z, path = path, name = Path.GetFileName(path) };
            }
            catch (Exception)
            {
                Debug.LogError("Unable to open archive file: " + path);
                return null;
            }
        }

        public AssetBundleRequest LoadAssetAsync(string name)
        {
            var rq = new AssetBundleRequest { asset = Load(name) };
            EngineHost.Post(rq.Finish);
            return rq;
        }

        // An entry matches by its full name, its file name or its file name without extension.
        Object Load(string name)
        {
            if (zip != null && !(loaded.TryGetValue(name, out var o) && o != null))
                foreach (ZipEntry e in zip)
                    if (e.IsFile && (Same(e.Name, name) || Same(Path.GetFileName(e.Name), name) || Same(Path.GetFileNameWithoutExtension(e.Name), name)))
                    {
                        var m = new MemoryStream();
                        using (var s = zip.GetInputStream(e)) s.CopyTo(m);
                        loaded[name] = AssetReader.Read(e.Name, m.ToArray(), Load);
                        break;
                    }
            loaded.TryGetValue(name, out var a);
            return a;
        }

        // Host only (EngineHost.Reset): every bundle file may be loaded again.
        internal static void ForgetAll() => open.Clear();

        static bool Same(string a, string b) => string.Equals(a, b, StringComparison.OrdinalIgnoreCase);

        public void Unload(bool unloadAllLoadedObjects)
        {
            if (unloadAllLoadedObjects)
                foreach (var o in loaded.Values) Destroy(o);
            loaded.Clear();
            Close();
        }

        void Close()
        {
            if (zip == null) return;
            zip.Close();
            zip = null;
            open.Remove(path);
        }

        internal override void OnDestroyInternal() => Close();
    }

    public static class Resources
    {
        public static ResourceRequest LoadAsync(string path)
        {
            // Each call starts with an empty cache and reads the file again, so two loads of one
            // path give two different objects, while Unity returns the asset it already loaded.
            var rq = new ResourceRequest { asset = Load(Path.Combine(Application.dataPath, "Resources", path), new Dictionary<string, Object>()) };
            EngineHost.Post(rq.Finish);
            return rq;
        }

        // <full> names a file itself or a file <full>.<any extension>; an asset it names beside it is read once per load.
        static Object Load(string full, Dictionary<string, Object> read)
        {
            var dir = Path.GetDirectoryName(full);
            if (!File.Exists(full) && Directory.Exists(dir))
            {
                var f = Directory.GetFiles(dir, Path.GetFileName(full) + ".*");
                if (f.Length > 0) full = f[0];
            }
            if (!File.Exists(full)) return null;
            if (!read.TryGetValue(full, out var o)) read[full] = o = AssetReader.Read(full, File.ReadAllBytes(full), n => Load(Path.Combine(dir, n), read));
            return o;
        }

        public static AsyncOperation UnloadUnusedAssets()
        {
            // Nothing is unloaded; the operation only completes on a later EngineHost.Post, unlike
            // Unity, which frees unreferenced assets.
            var op = new AsyncOperation();
            EngineHost.Post(op.Finish);
            return op;
        }
    }
}
