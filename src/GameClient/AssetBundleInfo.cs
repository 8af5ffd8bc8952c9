/*
 * Tracks one bundle, or in resource mode one Resources folder, through loading, asset loads and
 * unloading, all by queuing tasks on AssetManager. StartLoadAsset queues the bundle's load, then
 * its dependencies' loads, then the asset task. AddRef and DelRef reach the dependencies only when
 * the count crosses zero. LoadAssetBundleAsync and OnAssetBundleLoaded start and finish the bundle
 * load, LoadAssetAsync and OnAssetObjLoaded do the same per asset, and TryUnload decides whether a
 * queued unload goes ahead.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using SLua;

namespace GameClient
{
    /// <summary>
    /// A bundle driven by the asset task queue. While referenced it holds one reference on each
    /// dependency; the last release queues an UnloadBundleTask.
    /// </summary>
    [DoNotToLua]
    public class AssetBundleInfo : AssetInfo
    {
        /// <summary>
        /// Bundles loaded with success and not yet unloaded: raised in OnAssetBundleLoaded, lowered
        /// in TryUnload.
        /// </summary>
        public static int AssetBundleNum { get; private set; }

        private bool _resMode;
        /// <summary>
        /// A LoadBundleTask is queued and has not ended yet.
        /// </summary>
        private bool _loading;
        private List<AssetBundleInfo> _depList;
        private AssetBundleCreateRequest _bundleReq;
        private Dictionary<string, AsyncOperation> _assetReqMap = new Dictionary<string, AsyncOperation>();

        public AssetBundleInfo(string name, bool resMode) : base(name, resMode)
        {
            _resMode = resMode;
        }

        public void InitDependency(List<string> depList)
        {
            if (depList != null)
            {
                // Should run before the first AddRef or LoadBundle, since both walk _depList; a
                // null list leaves the bundle without dependencies.
                _depList = depList.ConvertAll(AssetManager.Instance.GetBundleInfo);
            }
        }

        public bool IsLoaded
        {
            get
            {
                return _isLoaded;
            }
        }

        public bool IsDependencyLoaded
        {
            get
            {
                // Checks only direct dependencies, not theirs.
                return _depList == null || _depList.TrueForAll(dep => dep.IsLoaded);
            }
        }

        public void StartLoadAsset(AssetLoadRequest request)
        {
            LoadBundle();
            AssetManager.Instance.AddTask(new LoadAssetTask(this, request));
        }

        private void LoadBundle()
        {
            // Repeated requests queue one LoadBundleTask until it ends. _loading is set before
            // recursing, so a dependency cycle stops instead of looping.
            if (!_isLoaded && !_loading)
            {
                _loading = true;
                AssetManager.Instance.AddTask(new LoadBundleTask(this));
                if (_depList != null)
                {
                    _depList.ForEach(dep => dep.LoadBundle());
                }
            }
        }

        public void AddRef()
        {
            // Example: refs 0→1 adds one reference to each dependency; 1→2 adds none, so each
            // dependency counts this bundle once.
            if (++_refCount == 1 && _depList != null)
            {
                _depList.ForEach(dep => dep.AddRef());
            }
        }

        public void DelRef()
        {
            // Mirror of AddRef: only 1→0 queues an unload and releases the dependencies.
            if (--_refCount == 0)
            {
                AssetManager.Instance.AddTask(new UnloadBundleTask(this));
                if (_depList != null)
                {
                    _depList.ForEach(dep => dep.DelRef());
                }
            }
        }

        /// <summary>
        /// Null in resource mode, where OnAssetBundleLoaded records success as AssetResourceLoader does.
        /// </summary>
        public AsyncOperation LoadAssetBundleAsync()
        {
            _bundleReq = _resMode ? null : AssetBundle.LoadFromFileAsync(AssetPathCache.Instance.GetBundlePath(_assetBundleName));
            return _bundleReq;
        }

        public void OnAssetBundleLoaded()
        {
            // In resource mode _bundleReq is null, so success comes from _resMode alone.
            AssetBundle bundle = _bundleReq != null ? _bundleReq.assetBundle : null;
            SetAssetBundleResult(_resMode || bundle != null, bundle);
            _bundleReq = null;
            // Cleared here so a TryUnload waiting on this load can proceed.
            _loading = false;
            if (_isSuccess)
            {
                AssetBundleNum++;
            }
        }

        /// <summary>
        /// Null when the bundle failed or the asset is cached. Loads of one name share one operation.
        /// </summary>
        public AsyncOperation LoadAssetAsync(string name)
        {
            AsyncOperation req = null;
            if (_isSuccess && !IsAssetObjLoaded(name) && !_assetReqMap.TryGetValue(name, out req))
            {
                if (_resMode)
                {
                    // Example: bundle "default.ab" and asset "default" give the Resources path
                    // "default/default".
                    req = Resources.LoadAsync(_assetBundleName.Remove(_assetBundleName.LastIndexOf(".")) + "/" + name);
                }
                else
                {
                    req = _assetBundleObj.LoadAssetAsync(name);
                }
                _assetReqMap.Add(name, req);
            }
            return req;
        }

        public void OnAssetObjLoaded(string name)
        {
            AsyncOperation req = null;
            // Names with no pending operation are ignored; any request that is not a
            // ResourceRequest is cast to AssetBundleRequest.
            if (_assetReqMap.TryGetValue(name, out req))
            {
                _assetReqMap.Remove(name);
                ResourceRequest resReq = req as ResourceRequest;
                SetAssetResult(name, resReq != null ? resReq.asset : ((AssetBundleRequest)req).asset);
            }
        }

        /// <summary>
        /// Keeps a bundle referenced again since the unload was queued; waits for a running load.
        /// </summary>
        public bool TryUnload()
        {
            if (_refCount > 0)
            {
                return true;
            }

            // False means the load is still running and nothing is unloaded yet.
            if (_loading)
            {
                return false;
            }

            if (_isSuccess)
            {
                AssetBundleNum--;
            }
            Unload();
            return true;
        }

        public Texture GetAlphaTexture(string name)
        {
            // Null when ui_atlas_desc is not found as a UIAtlasDesc.
            UIAtlasDesc atlasDesc = GetAssetObjWithType<UIAtlasDesc>("ui_atlas_desc");
            return atlasDesc != null ? atlasDesc.GetAlphaTexture(name) : null;
        }

        public void DebugInfo(StringBuilder builder)
        {
            builder.AppendFormat("{0} ref:{1} loaded:{2} success:{3}\n", _assetBundleName, _refCount, _isLoaded, _isSuccess);
        }
    }
}
