/*
 * Queued task that loads one named asset from a bundle once the bundle and its dependencies are
 * loaded. It starts the asynchronous load, reports done when that operation finishes, then tells
 * the bundle info and the request whether the asset is now available. It shares task type 1 with
 * LoadBundleTask, so AssetTaskManager can run both kinds in one pass.
 */
using UnityEngine;

namespace GameClient
{
    [SLua.DoNotToLuaAttribute]
    public class LoadAssetTask : AssetTask
    {
        /// <summary>
        /// 加载资源
        /// </summary>
        private AssetBundleInfo _bundleInfo;

        /// <summary>
        /// 异步请求对象
        /// </summary>
        private AsyncOperation _asyncOperate;

        /// <summary>
        /// 资源请求
        /// </summary>
        private AssetLoadRequest _request;

        public LoadAssetTask(AssetBundleInfo bundleInfo, AssetLoadRequest request)
        {
            _bundleInfo = bundleInfo;
            _request = request;
        }

        protected override bool OnStart()
        {
            // Returns false while the bundle or any dependency is not loaded, so no load operation
            // is issued yet.
            if (_bundleInfo.IsLoaded && _bundleInfo.IsDependencyLoaded)
            {
                _asyncOperate = _bundleInfo.LoadAssetAsync(_request.AssetName);
                return true;
            }

            return false;
        }

        protected override bool OnUpdate()
        {
            // A null operation counts as finished, so the task never waits on a load that was not
            // started.
            if (_asyncOperate == null || _asyncOperate.isDone)
            {
                return true;
            }

            return false;
        }

        protected override void OnEnd()
        {
            _bundleInfo.OnAssetObjLoaded(_request.AssetName);
            // The request gets whatever the bundle info now reports, so a failed load is passed on
            // as false.
            _request.OnLoadFinish(_bundleInfo.IsAssetObjLoaded(_request.AssetName));
        }

        protected override void OnReset()
        {
            _bundleInfo = null;
            // Clears all references after completion.
            _asyncOperate = null;
            _request = null;
        }

        /// <summary>
        /// Type 1 matches LoadBundleTask, so bundle and asset loads can follow each other in one
        /// manager pass.
        /// </summary>
        public override int TaskType
        {
            get
            {
                return 1;
            }
        }

        public AssetLoadRequest LoadRequest
        {
            get
            {
                return _request;
            }
        }

        public AssetBundleInfo BundleInfo
        {
            get
            {
                return _bundleInfo;
            }
        }
    }
}
