/*
 * Downloads resource files with three coroutines and saves them on a background thread.
 * AddDownloadTask queues tasks. While the active count is below the limit set by SetCoroutineNum,
 * a coroutine takes a task, tries it up to three times, and on a CRC match hands it to
 * _resSaveList. The save thread writes the bytes under the persistent data path and moves the task
 * to _resFinishList. Update, on the main thread, takes at most one finished task per call, records
 * its CRC in AssetPathCache and reports through the finish callback, while failed downloads are
 * reported by the coroutine. Start must run first, and a limit of 0 stops new pickups.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using System.IO;
using UnityEngine;
using UnityEngine.Networking;
using SLua;

namespace GameClient
{
    [DoNotToLua]
    public class ResDownloader
    {
        [DoNotToLua]
        public class ResDataInfo
        {
            public string _resPath;
            public byte[] _resData;
        }

        /// <summary>
        /// Attempts per task, including the first.
        /// </summary>
        private static readonly int MaxRetryCount = 3;
        private static readonly int MaxCoroutineNum = 3;

        /// <summary>
        /// Changed only inside the coroutines, which Unity runs on the main thread.
        /// </summary>
        private int _curWorkCoroutineNum;
        private int _maxWorkCoroutineNum;
        private Coroutine[] _coroutines;
        /// <summary>
        /// Passed as the preallocated receive buffer to each ResDownloadHandler.
        /// </summary>
        private byte[] _preAllocBuffer = new byte[65536];

        private Action<int, int> _receiveCallback = null;
        private Action<string, bool> _downloadFinishCallback = null;

        private Queue<ResDownloadTask> _downloadTaskQueue = new Queue<ResDownloadTask>();
        /// <summary>
        /// Shared with the save thread; guarded by _resSaveLock.
        /// </summary>
        private Queue<ResDownloadTask> _resSaveList = new Queue<ResDownloadTask>();
        /// <summary>
        /// Filled by the save thread and drained by Update; guarded by _resFinishLock.
        /// </summary>
        private Queue<ResDownloadTask> _resFinishList = new Queue<ResDownloadTask>();

        private Thread _resSaveThread = null;
        private static readonly object _resSaveLock = new object();
        private static readonly object _resFinishLock = new object();

        public ResDownloader()
        {

        }

        public void Start()
        {
            if (_resSaveThread == null)
            {
                _resSaveThread = new Thread(UpdateSaveRes);
                _resSaveThread.IsBackground = true;
                _resSaveThread.Start();
            }

            if (_coroutines == null)
            {
                _curWorkCoroutineNum = 0;
                _coroutines = new Coroutine[MaxCoroutineNum];
                for (int i = 0; i < MaxCoroutineNum; ++i)
                {
                    _coroutines[i] = AppInterface.StartCoroutine(DownloadResCoroutineFunc());
                }
            }

        }

        public void Update()
        {
            ResDownloadTask task = null;
            // TryEnter keeps the main thread from blocking while the save thread holds the lock; a
            // busy lock just defers the task to a later call.
            if (Monitor.TryEnter(_resFinishLock))
            {
                if (_resFinishList.Count > 0)
                {
                    task = _resFinishList.Dequeue();
                }

                Monitor.Exit(_resFinishLock);
            }

            if (task != null)
            {
                bool ret = false;
                if (task._result)
                {
                    // 更新本地文件版本号
                    if (Singleton<AssetPathCache>.Instance.UpdateDBCache(task._bundleName, task._filePath, task._crc32.ToString(), 1))
                    {
                        ret = true;
                    }
                }

                // The callback receives false when the write failed or the cache update returned
                // false.
                if (_downloadFinishCallback != null)
                {
                    _downloadFinishCallback(task._bundleName, ret);
                }
            }
        }

        public void SetCoroutineNum(int num)
        {
            _maxWorkCoroutineNum = num;
        }

        public void AddDownloadTask(ResDownloadTask task)
        {
            _downloadTaskQueue.Enqueue(task);
        }

        public void SetReceiveDataCallback(Action<int, int> callback)
        {
            _receiveCallback = callback;
        }

        public void SetDownloadFinishCallback(Action<string, bool> callback)
        {
            _downloadFinishCallback = callback;
        }

        public int GetTaskNum()
        {
            return _downloadTaskQueue.Count;
        }

        /// <summary>
        /// Compares queued tasks, not active downloads: with a limit of 3, three waiting tasks
        /// already count as full.
        /// </summary>
        public bool IsFullWork()
        {
            return _downloadTaskQueue.Count >= _maxWorkCoroutineNum;
        }

        private ResDownloadTask PickDownloadTask()
        {
            if (_downloadTaskQueue.Count > 0)
            {
                return _downloadTaskQueue.Dequeue();
            }

            return null;
        }

        private void UpdateSaveRes()
        {
            ResDownloadTask task = null;
            while (true)
            {
                // Only the dequeue happens under the lock; the file write runs outside it so
                // coroutines can keep enqueueing.
                Monitor.Enter(_resSaveLock);
                if (_resSaveList.Count > 0)
                {
                    task = _resSaveList.Dequeue();
                }
                Monitor.Exit(_resSaveLock);
                
                if (task != null)
                {
                    if (task._data != null)
                    {
                        string filePath = AssetConfig.PersistentDataPath + task._filePath;
                        
                        // The file is written off the main thread. The data is released afterwards
                        // to free memory; a failed write reports the task as failed.
                        try
                        {
                            File.WriteAllBytes(filePath, task._data);
                            task._result = true;
                        }
                        catch (Exception)
                        {
                            task._result = false;
                        }
                        task._data = null;
                    }
                    else
                    {
                        task._result = false;
                    }

                    // Every task goes to the finish list, success or not, so Update reports each
                    // one.
                    Monitor.Enter(_resFinishLock);
                    _resFinishList.Enqueue(task);
                    Monitor.Exit(_resFinishLock);
                    task = null;
                }
                else
                {
                    // With nothing to save, the thread polls every 200 ms.
                    Thread.Sleep(200);
                }
            }
        }
        
        private IEnumerator DownloadResCoroutineFunc()
        {
            ResDownloadTask task = null;
            // The lambda reads _receiveCallback at call time, so a callback set after Start still
            // receives chunk sizes.
            Action<int, int> callback = new Action<int,int>((length, tag)=>{
                if (_receiveCallback != null)
                {
                    _receiveCallback(length, tag);
                }
                });
            
            while (true)
            {
                // The limit is checked every frame. Lowering it to 0 lets in-flight downloads
                // finish but stops new pickups.
                if (_curWorkCoroutineNum >= _maxWorkCoroutineNum)
                {
                    yield return null;
                }
                else
                {
                    task = PickDownloadTask();
                    if (task == null)
                    {
                        yield return null;
                    }
                    else
                    {
                        ++_curWorkCoroutineNum;

                        string filePath = AssetConfig.PersistentDataPath + task._filePath;
                        string dirPath = Path.GetDirectoryName(filePath);
                        // The directory is created here because the save thread writes the file
                        // directly under this path.
                        if (!Directory.Exists(dirPath))
                        {
                            Directory.CreateDirectory(dirPath);
                        }

                        bool isSuccess = false;

                        // A successful attempt breaks out before the wait. Each failed attempt,
                        // including the third, is followed by a one-second wait.
                        for (int i = 0; i < MaxRetryCount; ++i)
                        {
                            using (UnityWebRequest www = new UnityWebRequest())
                            {
                                ResDownloadHandler handler = new ResDownloadHandler(_preAllocBuffer, task._fileSize, task._tag);
                                handler.RegisterReceiveDataCallback(callback);

                                www.downloadHandler = handler;
                                www.url = task._url;
                                Debug.LogFormat("StartDownload {0} {1}", task._url, task._priority);

                                yield return www.Send();

                                // Only network errors are caught here; an HTTP error body falls
                                // through to the CRC check and counts as failed when its checksum
                                // does not match.
                                if (www.isNetworkError)
                                {
                                    Debug.LogWarning(www.error);
                                }
                                else
                                {
                                    if (handler.GetCrc() == task._crc32)
                                    {
                                        isSuccess = true;

                                        task._data = handler.GetDownloadData();

                                        Monitor.Enter(_resSaveLock);
                                        _resSaveList.Enqueue(task);
                                        Monitor.Exit(_resSaveLock);

                                        break;
                                    }
                                }
                            }

                            yield return new WaitForSeconds(1);
                        }

                        // Only failures are reported here; successes are reported later by Update,
                        // after the file is saved.
                        if (!isSuccess)
                        {
                            if (_downloadFinishCallback != null)
                            {
                                _downloadFinishCallback(task._bundleName, isSuccess);
                            }
                        }

                        --_curWorkCoroutineNum;

                        yield return null;
                    }
                }
            }
        }
    }
}
