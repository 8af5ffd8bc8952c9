/*
 * Queued task that starts loading one asset bundle asynchronously, reports done when the operation
 * completes, and then notifies the bundle info. Its type 1 lets the manager run it in the same
 * pass as asset loads.
 */
using UnityEngine;

namespace GameClient
{
    [SLua.DoNotToLuaAttribute]
    public class LoadBundleTask : AssetTask
    {
        private AssetBundleInfo _bundleInfo;
        private AsyncOperation _asyncOperate;

        public LoadBundleTask(AssetBundleInfo bundleInfo)
        {
            _bundleInfo = bundleInfo;
        }

        protected override bool OnStart()
        {
            _asyncOperate = _bundleInfo.LoadAssetBundleAsync();
            // Starting never waits on anything, unlike LoadAssetTask, which waits for
            // dependencies.
            return true;
        }

        protected override bool OnUpdate()
        {
            // A null operation counts as finished, so OnAssetBundleLoaded is still called and the
            // bundle info decides the result.
            if (_asyncOperate != null)
            {
                return _asyncOperate.isDone;
            }

            return true;
        }

        protected override void OnEnd()
        {
            _bundleInfo.OnAssetBundleLoaded();
        }

        protected override void OnReset()
        {
            _asyncOperate = null;
            _bundleInfo = null;
        }

        /// <summary>
        /// Same type as LoadAssetTask; UnloadBundleTask's type 2 stops a pass at the boundary when
        /// the task before is unfinished.
        /// </summary>
        public override int TaskType
        {
            get
            {
                return 1;
            }
        }
    }
}
