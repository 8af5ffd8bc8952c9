/*
 * Runs queued asset tasks in the order they were added, within about 2 ms per Update call. Each
 * pass walks from the head of the list and keeps going past unfinished tasks only while they share
 * the task type of the one before them and are not marked solo. Finished tasks are reset and
 * unlinked, and their list nodes are kept for reuse by AddTask.
 */
using System.Collections.Generic;
using System.Diagnostics;

namespace GameClient
{
    [SLua.DoNotToLuaAttribute]
    public class AssetTaskManager
    {
        /// <summary>
        /// 资源任务列表
        /// </summary>
        private LinkedList<AssetTask> _taskList = new LinkedList<AssetTask>();

        /// <summary>
        /// 缓存资源任务节点
        /// </summary>
        private Stack<LinkedListNode<AssetTask>> _taskNodeCache = new Stack<LinkedListNode<AssetTask>>();

        /// <summary>
        /// 当前资源任务节点
        /// </summary>
        private LinkedListNode<AssetTask> _curTaskNode = null;

        /// <summary>
        /// 计时器
        /// </summary>
        private Stopwatch _watch = new Stopwatch();

        /// <summary>
        /// 添加资源任务
        /// </summary>
        /// <param name="task"></param>
        public void AddTask(AssetTask task)
        {
            if (_taskNodeCache.Count > 0)
            {
                LinkedListNode<AssetTask> node = _taskNodeCache.Pop();
                node.Value = task;
                _taskList.AddLast(node);
            }
            else
            {
                _taskList.AddLast(task);
            }
        }

        /// <summary>
        /// 执行资源任务
        /// </summary>
        public void Update()
        {
            // The watch restarts each call, so the 2 ms budget is per call and unused time is not
            // carried over.
            _watch.Reset();
            _watch.Start();

            _curTaskNode = _taskList.First;
            LinkedListNode<AssetTask> removeNode = null;
            // A task runs only if it is at the head, or if the unfinished task before it has the
            // same TaskType and it is not solo. Example: queue load, load, unload, load with the
            // first load unfinished; the second load runs, the unload's predecessor is a load, so
            // the pass stops there.
            while (_curTaskNode != null && !IsOverTime() && (_curTaskNode.Previous == null || (_curTaskNode.Previous.Value.TaskType ==
                _curTaskNode.Value.TaskType && !_curTaskNode.Value.IsSolo)))
            {
                // True means the task has finished; otherwise it stays in place and is updated
                // again next call.
                if (_curTaskNode.Value.Update())
                {
                    _curTaskNode.Value.Reset();
                    removeNode = _curTaskNode;
                    _curTaskNode = _curTaskNode.Next;
                    _taskList.Remove(removeNode);
                    // The value is cleared before pooling so the cached node holds no task.
                    removeNode.Value = null;
                    _taskNodeCache.Push(removeNode);
                }
                else
                {
                    _curTaskNode = _curTaskNode.Next;
                }
            }
        }

        /// <summary>
        /// 资源任务执行时间是否超时
        /// </summary>
        /// <returns></returns>
        private bool IsOverTime()
        {
            // ElapsedMilliseconds counts whole milliseconds, so the pass ends once 3 ms are
            // reached; since it is checked before each task, the first task always runs and one
            // slow task can exceed the budget.
            return _watch.ElapsedMilliseconds > 2;
        }

        /// <summary>
        /// 获取资源任务数量
        /// </summary>
        /// <returns></returns>
        public int GetTaskNum()
        {
            return _taskList.Count;
        }
    }
}
