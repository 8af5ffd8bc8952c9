/*
 * Tracks one bundle's load state and caches the assets loaded from it, keyed by asset name.
 * StartLoadAsset loads the bundle first if needed and then the named asset, using
 * AssetResourceLoader or AssetBundleLoader according to the mode fixed at construction;
 * AssetBundleLoader writes its outcomes back through SetAssetBundleResult and SetAssetResult. The
 * getters only read the cache and return null for anything not yet loaded. Unload clears the state
 * so the same info can be loaded again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SLua;

namespace GameClient
{
    [DoNotToLua]
    public class AssetInfo
    {
        private static readonly string AtlasDescAssetName = "ui_atlas_desc";
        private bool _resourceMode;
        private bool _atlasDescLoaded;
        /// <summary>
        /// Filled lazily by GetSprite from the asset map and cleared by Unload.
        /// </summary>
        private UIAtlasDesc _atlasDesc;

        /// <summary>
        /// Created on the first non-null asset result, so it stays null until then; every reader
        /// checks for that.
        /// </summary>
        private Dictionary<string, Object> _assetObjMap;

        public AssetInfo(string name, bool resMode)
        {
            _assetBundleName = name;
            _resourceMode = resMode;
            _assetBundleObj = null;
            _isLoaded = false;
            _isSuccess = false;
            _refCount = 0;
        }

        public int _refCount { get; set; }
        public bool _isLoaded { get; private set; }
        public bool _isSuccess { get; private set; }
        public string _assetBundleName { get; private set; }
        public AssetBundle _assetBundleObj { get; private set; }

        public Object GetAssetObj(string name)
        {
            if (_assetObjMap != null)
            {
                Object obj = null;
                _assetObjMap.TryGetValue(name, out obj);
                return obj;
            }
            return null;
        }

        public T GetAssetObjWithType<T>(string name) where T : class
        {
            if (_assetObjMap != null)
            {
                Object obj = null;
                if (_assetObjMap.TryGetValue(name, out obj))
                {
                    return (obj as T);
                }
            }
            return null;
        }

        public Sprite GetSprite(string name)
        {
            // The descriptor is looked up under the fixed name, and each call retries until it
            // appears in the map. Once found, the flag stays set even if the object is not a
            // UIAtlasDesc, in which case _atlasDesc is null and every later call returns null
            // without looking again.
            if (!_atlasDescLoaded && _assetObjMap != null)
            {
                Object uiDescObj = null;
                if (_assetObjMap.TryGetValue(AtlasDescAssetName, out uiDescObj))
                {
                    _atlasDescLoaded = true;
                    _atlasDesc = uiDescObj as UIAtlasDesc;
                }
            }

            if (_atlasDesc == null)
                return null;
            return _atlasDesc.GetSprite(name);
        }

        public bool IsAssetObjLoaded(string name)
        {
            return _assetObjMap != null ? _assetObjMap.ContainsKey(name) : false;
        }

        public IEnumerator StartLoadBundle()
        {
            if (_resourceMode)
            {
                if (!_isLoaded)
                {
                    yield return AssetResourceLoader.LoadAssetBundle(this);
                }
            }
            else
            {
                if (!_isLoaded)
                {
                    yield return AssetBundleLoader.LoadAssetBundle(this);
                }
            }
        }

        public IEnumerator StartLoadAsset(string assetName)
        {
            // A bundle that was tried and failed has _isLoaded true and _isSuccess false, so
            // neither a reload nor an asset load happens until Unload resets both flags.
            if (!_isLoaded)
            {
                yield return StartLoadBundle();
            }

            if (_isSuccess)
            {
                if (_resourceMode)
                {
                    yield return AssetResourceLoader.LoadAssetObj(this, assetName);
                }
                else
                {
                    yield return AssetBundleLoader.LoadAssetObj(this, assetName);
                }
            }
        }

        public void Unload()
        {
            // Does nothing unless a bundle result was recorded. Unload(true) also destroys the
            // objects loaded from the bundle, so cached references are dropped along with it.
            if (_isLoaded)
            {
                _isLoaded = false;
                _isSuccess = false;

                _assetObjMap = null;
                _atlasDescLoaded = false;
                _atlasDesc = null;

                if(_assetBundleObj)
                {
                    _assetBundleObj.Unload(true);
                    _assetBundleObj = null;
                }
            }            
        }

        public void SetAssetBundleResult(bool success, AssetBundle bundle)
        {
            _isLoaded = true;
            _isSuccess = success;
            _assetBundleObj = bundle;
        }

        public void SetAssetResult(string assetName, Object obj)
        {
            // Null results are not stored, so IsAssetObjLoaded stays false and a later
            // StartLoadAsset tries again; for a name already present, the first stored object is
            // kept.
            if (obj != null)
            {
                if (_assetObjMap == null)
                {
                    _assetObjMap = new Dictionary<string, Object>();
                }

                if (!_assetObjMap.ContainsKey(assetName))
                {
                    _assetObjMap.Add(assetName, obj);
                }
            }
        }
    }
}
