/*
 * Loads a single file from Unity's streaming assets folder with WWW and exposes it as a texture or
 * text. State moves from Unload to Loading to Loaded through one coroutine. A reference count
 * guards unloading: TryUnload releases the WWW and returns to Unload only when no references
 * remain.
 */
using UnityEngine;
using System.IO;
using System.Collections;
using System;

namespace GameClient
{
    [SLua.DoNotToLuaAttribute]
    public class StreamingAssetInfo
    {
        public StreamingAssetInfo(string path)
        {
            AssetPath = path;
            State = AssetState.Unload;
        }

        public string AssetPath
        {
            get;
            private set;
        }

        public AssetState State
        {
            get;
            private set;
        }

        private WWW _www;

        /// <summary>
        /// Changed only by AddRef and DelRef; TryUnload refuses while it is above zero.
        /// </summary>
        private int _refCount;

        public void LoadAssetAsync()
        {
            // Only an unloaded asset starts a coroutine, so repeated calls while loading or loaded
            // start no second request.
            if (State == AssetState.Unload)
            {
                State = AssetState.Loading;
                AppInterface.StartCoroutine(LoadAssetCoroutine());
            }
        }

        private IEnumerator LoadAssetCoroutine()
        {
            // Path.Combine joins the streaming assets root with the relative AssetPath, so
            // AssetPath must not start with a separator.
            string path = Path.Combine(Application.streamingAssetsPath, AssetPath);
            _www = new WWW(path);
            yield return _www;

            // TryUnload during the wait has already released the request.
            if (_www == null)
            {
                yield break;
            }

            try
            {
                // The state becomes Loaded even when the request ended with an error; the getters
                // check error and return null in that case.
                if (_www.isDone)
                {
                    State = AssetState.Loaded;
                }
            }
            catch (Exception e)
            {
                UnityEngine.Debug.LogError("StreamingAssetInfo.LoadAssetCoroutine(): " + e);
                _www.Dispose();
                _www = null;
            }
        }

        /// <summary>
        /// Releases the WWW only once no references remain; false while the asset is still held.
        /// </summary>
        public bool TryUnload()
        {
            // A count of zero or below lets the unload go ahead.
            if (_refCount > 0)
            {
                return false;
            }

            _Unload();
            return true;
        }

        private void _Unload()
        {
            if (_www != null)
            {
                _www.Dispose();
                _www = null;
            }

            // Returning to Unload allows LoadAssetAsync to start a fresh load later.
            State = AssetState.Unload;
        }

        public void AddRef()
        {
            _refCount += 1;
        }

        public void DelRef()
        {
            // Nothing stops the count going below zero; TryUnload treats a negative count as no
            // references.
            _refCount -= 1;
        }

        public bool IsLoaded()
        {
            return State == AssetState.Loaded;
        }

        public bool IsUnloaded()
        {
            return State == AssetState.Unload;
        }

        public Texture2D GetTexture2D()
        {
            // Returns null while loading, after an unload, or when the request failed.
            if (IsLoaded() && _www != null && _www.error == null)
            {
                return _www.texture;
            }
            return null;
        }

        public string GetText()
        {
            if (IsLoaded() && _www != null && _www.error == null)
            {
                return _www.text;
            }
            return null;
        }

        [SLua.DoNotToLuaAttribute]
        public enum AssetState
        {
            Unload,
            Loading,
            Loaded,
        }
    }
}
