/*
 * A reusable load request that holds a reference on its bundle info from Init until Reset and
 * reports completion through a callback. Init must run before Reset, because Reset releases that
 * reference through BundleInfo and then clears it.
 */
using System;
using SLua;

namespace GameClient
{
    [DoNotToLua]
    public class AssetLoadRequest
    {
        private Action<AssetLoadRequest> _callback;

        public int RequestID { get; private set; }
        public string AssetName { get; private set; }
        public AssetBundleInfo BundleInfo { get; private set; }
        public bool IsRunning { get; private set; }
        public bool IsSuccess { get; private set; }
        public bool IsCancel { get; set; }

        public void Init(int reqID, AssetBundleInfo bundleInfo, string assetName, Action<AssetLoadRequest> callback)
        {
            RequestID = reqID;
            AssetName = assetName;
            BundleInfo = bundleInfo;
            _callback = callback;
            IsCancel = false;
            IsSuccess = false;
            IsRunning = true;
            BundleInfo.AddRef();
        }

        public void Reset()
        {
            BundleInfo.DelRef();
            BundleInfo = null;
            _callback = null;
        }

        public void OnLoadFinish(bool isSuccess)
        {
            // IsRunning is cleared before the callback runs, so the callback can free this request
            // at once.
            IsRunning = false;
            IsSuccess = isSuccess;
            if (_callback != null)
            {
                _callback(this);
            }
        }
    }
}
