namespace GameClient
{
    /// <summary>
    /// One step of the asset queue. At most the max task number run (started, not ended) at once.
    /// </summary>
    [SLua.DoNotToLuaAttribute]
    public abstract class AssetTask
    {
        private static int _maxTaskNum = 10;
        private static int _runningNum = 0;
        private bool _started;

        protected abstract bool OnStart();
        protected abstract bool OnUpdate();
        protected abstract void OnEnd();
        protected abstract void OnReset();

        public abstract int TaskType { get; }

        /// <summary>
        /// A solo task runs only at the head of the queue.
        /// </summary>
        public virtual bool IsSolo
        {
            get
            {
                return false;
            }
        }

        public static void SetMaxTaskNum(int value)
        {
            _maxTaskNum = value;
        }

        /// <summary>
        /// A task that cannot start yet (OnStart false, or too many running) retries on the next call.
        /// </summary>
        public bool Update()
        {
            if (!_started)
            {
                if (_runningNum >= _maxTaskNum || !OnStart())
                {
                    return false;
                }
                _started = true;
                _runningNum++;
            }

            if (!OnUpdate())
            {
                return false;
            }

            _runningNum--;
            OnEnd();
            return true;
        }

        public void Reset()
        {
            _started = false;
            OnReset();
        }
    }
}
