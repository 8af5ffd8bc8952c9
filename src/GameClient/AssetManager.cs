/*
 * Central asset service that maps bundle names to shared AssetBundleInfo objects, hands out
 * integer IDs for asynchronous asset loads, and lets callers poll for finished IDs instead of
 * receiving callbacks. Start must run before Update or AddTask, since it creates the task manager
 * and reads the resource-mode flag. Load requests are pooled: a finished request is freed when the
 * caller unloads its ID, and a cancelled one is freed when it finishes. A parallel set of tables
 * handles streaming-asset files by path, with shared per-path infos, one ID per load call, and a
 * check on each Update that moves completed loads to a finished queue.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;
using UnityEngine.AI;
using SLua;
using UEObject = UnityEngine.Object;


namespace GameClient
{
    public class AssetManager : Singleton<AssetManager>
    {
        /// <summary>
        /// Passed to each AssetBundleInfo at creation, so infos created before Start use the
        /// default false.
        /// </summary>
        private bool _isResourceMode = false;

        /// <summary>
        /// One info per bundle name; entries are added on first lookup and never removed here.
        /// </summary>
        private Dictionary<string, AssetBundleInfo> _bundleInfoMap = new Dictionary<string, AssetBundleInfo>();

        private AssetTaskManager _assetTaskManager;

        /// <summary>
        /// Pre-incremented before use, so the first ID is 1 and 0 can mean no result in
        /// GetFinishRequest.
        /// </summary>
        private int _assetReqID = 0;
        private Dictionary<int, AssetLoadRequest> _assetRequestMap = new Dictionary<int, AssetLoadRequest>();
        /// <summary>
        /// Freed requests waiting to be reused by CreateLoadRequest.
        /// </summary>
        private Queue<AssetLoadRequest> _assetRequestCache = new Queue<AssetLoadRequest>();

        /// <summary>
        /// IDs may be stale by the time they are dequeued; GetFinishRequest skips any whose request
        /// has been freed.
        /// </summary>
        private Queue<int> _finishRequestQueue = new Queue<int>();

        /// <summary>
        /// Read only when an AssetBundleInfo is created, so a dependency added after that does not
        /// reach the existing info.
        /// </summary>
        private Dictionary<string, List<string>> _dependencyMap = new Dictionary<string, List<string>>();

        /// <summary>
        /// One shared info per path; several request IDs can point at the same entry.
        /// </summary>
        private Dictionary<string, StreamingAssetInfo> _streamingAssetInfoDict = new Dictionary<string, StreamingAssetInfo>();

        private int _streamingAssetReqId = 0;
        /// <summary>
        /// Every live streaming request ID, kept until UnloadStreamingAsset.
        /// </summary>
        private Dictionary<int, StreamingAssetInfo> _streamingAssetReqDict = new Dictionary<int, StreamingAssetInfo>();

        /// <summary>
        /// Subset of request IDs whose load has not yet been seen as complete.
        /// </summary>
        private Dictionary<int, StreamingAssetInfo> _loadingStreamingReqDict = new Dictionary<int, StreamingAssetInfo>();

        private Queue<int> _finishStreamingReqQueue = new Queue<int>();

        /// <summary>
        /// Scratch list reused each frame to hold IDs removed after enumeration.
        /// </summary>
        private List<int> _loadedReqIdList = new List<int>();

        public static AssetManager GetInstance()
        {
            return Singleton<AssetManager>.Instance;
        }

        [DoNotToLua]
        public void Start()
        {
            _assetTaskManager = new AssetTaskManager();
            _isResourceMode = GameConfig.GetClientConfigBool("ResRawMode", false);
        }

        /// <summary>
        /// Advances queued asset tasks, then checks pending streaming loads; throws if Start has
        /// not created the task manager.
        /// </summary>
        [DoNotToLua]
        public void Update()
        {
            _assetTaskManager.Update();

            CheckStreamingRequests();
        }

               
        [DoNotToLua]
        public void Stop()
        {

        }

        [DoNotToLua]
        public void AddDependency(string bundleName, List<string> depList)
        {
            // The first registration for a bundle wins; later calls for the same name are ignored.
            if (!_dependencyMap.ContainsKey(bundleName))
            {
                _dependencyMap.Add(bundleName, depList);
            }
        }

        [DoNotToLua]
        public List<string> GetDependency(string bundleName)
        {
            if (_dependencyMap.ContainsKey(bundleName))
            {
                return _dependencyMap[bundleName];
            }
            return null;
        }

        [DoNotToLua]
        public void AddTask(AssetTask task)
        {
            _assetTaskManager.AddTask(task);
        }

        public int GetTaskNum()
        {
            return _assetTaskManager.GetTaskNum();
        }

        /// <summary>
        /// Sets a static limit on AssetTask, so it applies to all tasks rather than to this manager
        /// alone.
        /// </summary>
        public void SetMaxTaskNum(int value)
        {
            AssetTask.SetMaxTaskNum(value);
        }

        /// <summary>
        /// Creates the bundle info if needed and registers the request before starting it. The
        /// returned ID is at least 1; the caller polls GetFinishRequest for it and later passes it
        /// to Unload to return the request to the pool.
        /// </summary>
        public int LoadAssetAsync(string bundleName, string assetName)
        {
            AssetBundleInfo bundleInfo = GetBundleInfo(bundleName);
            AssetLoadRequest request = CreateLoadRequest(bundleInfo, assetName);
            bundleInfo.StartLoadAsset(request);
            return request.RequestID;
        }

        /// <summary>
        /// Unknown or already freed IDs are ignored. A running request is only flagged, and
        /// OnRequestFinish frees it when it completes; a finished one is freed now, releasing its
        /// bundle reference.
        /// </summary>
        public void Unload(int reqID)
        {
            AssetLoadRequest request = GetAssetLoadRequest(reqID);
            if (request != null)
            {
                request.IsCancel = true;
                if (!request.IsRunning)
                {
                    FreeLoadRequest(request);
                }
            }
        }

        public void UnloadUnusedAsset()
        {
            var task = new UnloadUnuseAssetTask();
            Singleton<AssetManager>.Instance.AddTask(task);
        }

        /// <summary>
        /// Returns one finished ID per call, oldest first, dropping IDs whose requests were freed
        /// meanwhile. Example: the queue holds 3 then 5 and request 3 was unloaded, so the first
        /// call discards 3 and returns 5, and the next returns 0 with success false.
        /// </summary>
        public int GetFinishRequest(out bool success)
        {
            while (_finishRequestQueue.Count > 0)
            {
                int reqID = _finishRequestQueue.Dequeue();

                AssetLoadRequest request = GetAssetLoadRequest(reqID);
                if (request != null)
                {
                    success = request.IsSuccess;
                    return reqID;
                }
            }

            success = false;
            return 0;
        }

        /// <summary>
        /// Callback given to every request: cancelled requests go straight back to the pool and are
        /// never reported, others wait in the finished queue for polling.
        /// </summary>
        private void OnRequestFinish(AssetLoadRequest request)
        {
            if (request.IsCancel)
            {
                FreeLoadRequest(request);
            }
            else
            {
                _finishRequestQueue.Enqueue(request.RequestID);
            }
        }

        private AssetLoadRequest GetAssetLoadRequest(int reqID)
        {
            AssetLoadRequest request = null;
            _assetRequestMap.TryGetValue(reqID, out request);
            return request;
        }

        private AssetLoadRequest CreateLoadRequest(AssetBundleInfo bundleInfo, string assetName)
        {
            AssetLoadRequest request = null;
            if (_assetRequestCache.Count > 0)
            {
                request = _assetRequestCache.Dequeue();
            }
            else
            {
                request = new AssetLoadRequest();
            }

            // Init takes a fresh ID and adds a reference on the bundle info, which FreeLoadRequest
            // later releases through Reset.
            request.Init(++_assetReqID, bundleInfo, assetName, OnRequestFinish);

            _assetRequestMap.Add(request.RequestID, request);
            return request;
        }

        /// <summary>
        /// Removes the ID first so later lookups, Unload and GetFinishRequest treat it as gone,
        /// then releases the bundle reference and pools the object.
        /// </summary>
        private void FreeLoadRequest(AssetLoadRequest request)
        {
            if (_assetRequestMap.ContainsKey(request.RequestID))
            {
                _assetRequestMap.Remove(request.RequestID);
            }

            request.Reset();
            _assetRequestCache.Enqueue(request);
        }

        public int GetBundleNum()
        {
            return AssetBundleInfo.AssetBundleNum;
        }

        /// <summary>
        /// Always returns an info, creating one on first use with the current mode and any
        /// registered dependencies, so even a plain getter call for an unknown bundle adds an
        /// entry.
        /// </summary>
        public AssetBundleInfo GetBundleInfo(string bundleName)
        {
            AssetBundleInfo bundleInfo = null;
            if (_bundleInfoMap.TryGetValue(bundleName, out bundleInfo))
            {
                return bundleInfo;
            }

            bundleInfo = new AssetBundleInfo(bundleName, _isResourceMode);
            _bundleInfoMap.Add(bundleName, bundleInfo);
            List<string> depList = null;
            _dependencyMap.TryGetValue(bundleName, out depList);
            bundleInfo.InitDependency(depList);
            
            return bundleInfo;
        }

        /// <summary>
        /// Reads only what is already cached; returns null until the asset has finished loading.
        /// </summary>
        public UEObject GetAssetObj(string bundleName, string assetName)
        {
            AssetBundleInfo bundleInfo = GetBundleInfo(bundleName);
            if (bundleInfo != null)
            {
                return bundleInfo.GetAssetObj(assetName);
            }
            return null;
        }

        public T GetAssetObjWithType<T>(string bundleName, string assetName) where T : class
        {
            AssetBundleInfo bundleInfo = GetBundleInfo(bundleName);
            if (bundleInfo != null)
            {
                return bundleInfo.GetAssetObjWithType<T>(assetName);
            }
            return null;
        }

        public Sprite GetSprite(string bundleName, string spriteName)
        {
            AssetBundleInfo bundleInfo = GetBundleInfo(bundleName);
            if (bundleInfo != null)
            {
                return bundleInfo.GetSprite(spriteName);
            }
            return null;
        }

        public Texture GetAlphaTexture(string bundleName, string name)
        {
            AssetBundleInfo bundleInfo = GetBundleInfo(bundleName);
            if (bundleInfo != null)
            {
                return bundleInfo.GetAlphaTexture(name);
            }
            return null;
        }

        public Texture2D GetTexture2D(string bundleName, string assetName)
        {
            return GetAssetObjWithType<Texture2D>(bundleName, assetName);
        }

        public Material GetMaterial(string bundleName, string assetName)
        {
            return GetAssetObjWithType<Material>(bundleName, assetName);
        }

        public UIPrefabDesc GetUIPrefabDesc(string bundleName, string assetName)
        {
            return GetAssetObjWithType<UIPrefabDesc>(bundleName, assetName);
        }

        public UIAtlasDesc GetUIAtlasDesc(string bundleName, string assetName)
        {
            return GetAssetObjWithType<UIAtlasDesc>(bundleName, assetName);
        }


        public ModelPrefabDesc GetModelPrefabDesc(string bundleName, string assetName)
        {
            return GetAssetObjWithType<ModelPrefabDesc>(bundleName, assetName);
        }

        public ParticleDesc GetParticleDesc(string bundleName, string assetName)
        {
            return GetAssetObjWithType<ParticleDesc>(bundleName, assetName);
        }

        public ShaderDesc GetShaderDesc(string bundleName, string assetName)
        {
            return GetAssetObjWithType<ShaderDesc>(bundleName, assetName);
        }

        public GameObject GetGameObject(string bundleName, string assetName)
        {
            return GetAssetObjWithType<GameObject>(bundleName, assetName);
        }

        public Font GetFont(string bundleName, string assetName)
        {
            return GetAssetObjWithType<Font>(bundleName, assetName);
        }

        public Mesh GetMesh(string bundleName, string assetName)
        {
            return GetAssetObjWithType<Mesh>(bundleName, assetName);
        }

        public TextAsset GetTextAsset(string bundleName, string assetName)
        {
            return GetAssetObjWithType<TextAsset>(bundleName, assetName);
        }

        public NavMeshData GetNavMeshData(string bundleName, string assetName)
        {
            return GetAssetObjWithType<NavMeshData>(bundleName, assetName);
        }

        public AudioClip GetAudioClip(string bundleName, string assetName)
        {
            return GetAssetObjWithType<AudioClip>(bundleName, assetName);
        }

        public RuntimeAnimatorController GetAnimatorController(string bundleName, string assetName)
        {
            return GetAssetObjWithType<RuntimeAnimatorController>(bundleName, assetName);
        }

        /// <summary>
        /// Matches are collected during the loop and removed afterwards, because changing a
        /// Dictionary while enumerating it throws. Each completed ID is queued exactly once, since
        /// it leaves the loading set here.
        /// </summary>
        public void CheckStreamingRequests()
        {
            foreach (var iter in _loadingStreamingReqDict)
            {
                if (iter.Value.IsLoaded())
                {
                    _finishStreamingReqQueue.Enqueue(iter.Key);
                    _loadedReqIdList.Add(iter.Key);
                }
            }

            for (int i = 0; i < _loadedReqIdList.Count; i++)
            {
                if (_loadingStreamingReqDict.ContainsKey(_loadedReqIdList[i]))
                {
                    _loadingStreamingReqDict.Remove(_loadedReqIdList[i]);
                }
            }
            _loadedReqIdList.Clear();
        }

        /// <summary>
        /// Every call adds a reference and issues a new ID, even for a path already loading or
        /// loaded; completion is picked up by the next CheckStreamingRequests.
        /// </summary>
        public int LoadStreamingAssetAsync(string assetPath)
        {
            var info = GetStreamingAssetInfo(assetPath);
            info.AddRef();
            info.LoadAssetAsync();

            _streamingAssetReqId++;

            _streamingAssetReqDict[_streamingAssetReqId] = info;

            //检查是否已经加载完成
            _loadingStreamingReqDict[_streamingAssetReqId] = info;

            return _streamingAssetReqId;
        }

        /// <summary>
        /// Releases the reference taken for this ID. The shared path entry is removed only when the
        /// info reports itself unloaded; otherwise it stays for other IDs on the same path.
        /// </summary>
        public void UnloadStreamingAsset(int id)
        {
            StreamingAssetInfo assetInfo = null;
            if (_streamingAssetReqDict.TryGetValue(id, out assetInfo))
            {
                assetInfo.DelRef();

                assetInfo.TryUnload();

                if (assetInfo.IsUnloaded() && _streamingAssetInfoDict.ContainsKey(assetInfo.AssetPath))
                {
                    _streamingAssetInfoDict.Remove(assetInfo.AssetPath);
                }
                _streamingAssetReqDict.Remove(id);

                // Removing the ID from the pending set stops an unloaded request from reaching the
                // finished queue later.
                if (_loadingStreamingReqDict.ContainsKey(id))
                {
                    _loadingStreamingReqDict.Remove(id);
                }
            }
        }

        /// <summary>
        /// Same polling rules as GetFinishRequest: IDs unloaded after completion are skipped, and
        /// success is read from IsLoaded at the time of polling.
        /// </summary>
        public int GetFinishStreamingRequest(out bool success)
        {
            while (_finishStreamingReqQueue.Count > 0)
            {
                int reqID = _finishStreamingReqQueue.Dequeue();

                StreamingAssetInfo romReqInfo = null;
                _streamingAssetReqDict.TryGetValue(reqID, out romReqInfo);
                if (romReqInfo != null)
                {
                    success = romReqInfo.IsLoaded();
                    return reqID;
                }
            }

            success = false;
            return 0;
        }

        /// <summary>
        /// Shares one info per path, creating and registering it on first request.
        /// </summary>
        public StreamingAssetInfo GetStreamingAssetInfo(string assetPath)
        {
            StreamingAssetInfo assetInfo = null;
            if (_streamingAssetInfoDict.TryGetValue(assetPath, out assetInfo))
            {
                return assetInfo;
            }

            assetInfo = new StreamingAssetInfo(assetPath);
            _streamingAssetInfoDict.Add(assetPath, assetInfo);
            return assetInfo;
        }
        
        /// <summary>
        /// Does not create an entry, so a path that was never requested, or whose info was dropped,
        /// returns null.
        /// </summary>
        public Texture2D GetTexture2D_StreamingAsset(string assetPath)
        {
            StreamingAssetInfo assetInfo = null;
            if (_streamingAssetInfoDict.TryGetValue(assetPath, out assetInfo))
            {
                return assetInfo.GetTexture2D();
            }
            return null;
        }

        public string GetText_StreamingAsset(string assetPath)
        {
            StreamingAssetInfo assetInfo = null;
            if (_streamingAssetInfoDict.TryGetValue(assetPath, out assetInfo))
            {
                return assetInfo.GetText();
            }
            return null;
        }

        public void Debug()
        {
            // Writes the bundle count and each bundle's debug info to a file, overwriting it on
            // every call.
            StringBuilder builder = new StringBuilder();

            builder.AppendFormat("Asset Bundle Num: {0}\n", AssetBundleInfo.AssetBundleNum);
            foreach (var iter in _bundleInfoMap)
            {
                iter.Value.DebugInfo(builder);
            }
            
            // The relative path resolves against the process working directory.
            FileStream fs = new FileStream("asset_debug.txt", FileMode.Create);
            StreamWriter s = new StreamWriter(fs);
            s.Write(builder.ToString());
            s.Flush();
            s.Close();
            fs.Close();
        }

        /// <summary>
        /// Lua entry point expecting self at index 1, a bundle name at 2 and a table of dependency
        /// names at 3; any other argument count returns false without registering anything.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        [UnityEngine.Scripting.Preserve]
        public static int InitDependency(System.IntPtr l)
        {
            int num = LuaDLL.lua_gettop(l);
            if (num != 3)
            {
                LuaObject.pushValue(l, false);
                return 1;
            }

            AssetManager obj = (AssetManager)LuaObject.checkSelf(l);
            string name = null;
            LuaObject.checkType(l, 2, out name);

            List<string> depList = new List<string>();
            // If the third argument is not a table, an empty dependency list is registered
            // instead.
            if (LuaDLL.lua_istable(l, 3))
            {
                // Standard Lua table walk: nil is pushed as the starting key, each lua_next pushes
                // a key and value, and popping the value leaves the key for the next step;
                // traversal order is not defined.
                LuaDLL.lua_pushnil(l);
                while (LuaDLL.lua_next(l, 3) != 0)
                {
                    string entry = LuaDLL.lua_tostring(l, -1);
                    depList.Add(entry);
                    LuaDLL.lua_pop(l, 1);
                }
            }

            // Goes through AddDependency, so a bundle already registered keeps its first list even
            // though true is still returned.
            obj.AddDependency(name, depList);

            LuaObject.pushValue(l, true);
            return 1;
        }
    }
}
