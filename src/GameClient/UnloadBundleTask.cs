/*
 * Queued task that unloads one asset bundle. It retries TryUnload on each manager update until it
 * succeeds, and it has its own task type 2 so it is never run in the same pass right after an
 * unfinished load task.
 */
namespace GameClient
{
    [SLua.DoNotToLuaAttribute]
    public class UnloadBundleTask : AssetTask
    {
        private AssetBundleInfo _bundleInfo;

        public UnloadBundleTask(AssetBundleInfo bundleInfo)
        {
            _bundleInfo = bundleInfo;
        }

        protected override bool OnStart()
        {
            return true;
        }

        protected override bool OnUpdate()
        {
            // False keeps the task queued and retried next frame; its type also stops load tasks
            // queued behind it from running in the meantime.
            return _bundleInfo.TryUnload();
        }

        protected override void OnEnd()
        {

        }

        protected override void OnReset()
        {
            _bundleInfo = null;
        }

        public override int TaskType
        {
            get
            {
                // Type 2 differs from both load tasks, so the manager treats unloads as a separate
                // group.
                return 2;
            }
        }
    }
}
