/*
 * An asset-queue task that runs Resources.UnloadUnusedAssets and finishes once that operation is
 * done. Being solo, it runs only at the head of the queue. Reset drops the operation, so the next
 * start begins a new one.
 */
using UnityEngine;

namespace GameClient
{
    [SLua.DoNotToLuaAttribute]
    public class UnloadUnuseAssetTask : AssetTask
    {
        private AsyncOperation _asyncOperate;

        protected override bool OnStart()
        {
            _asyncOperate = Resources.UnloadUnusedAssets();
            return true;
        }

        protected override bool OnUpdate()
        {
            return _asyncOperate.isDone;
        }

        protected override void OnEnd()
        {

        }

        protected override void OnReset()
        {
            _asyncOperate = null;
        }

        public override int TaskType
        {
            get
            {
                return 3;
            }
        }

        public override bool IsSolo
        {
            get
            {
                return true;
            }
        }
    }
}
