/*
 * Manages the resource-update pipeline: fetch the remote version number, fetch and unzip the
 * matching file list, compare it against locally cached CRCs to build a map of bundles that need
 * downloading, then queue and download a chosen subset. The caller starts the phases in order with
 * StartGetVersion, StartGetFileList, StartCompareFileList and StartDownload, and polls each
 * phase's Finish/Success flags before starting the next one. The file-list fetch reads NewVersion,
 * and the compare reads _fileListData, so each phase depends on the one before it. A coroutine
 * started in the constructor runs every frame and passes queued tasks to the ResDownloader. The
 * downloader's callbacks update both the per-batch counters and the overall ResUpdate totals.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using SLua;

namespace GameClient
{
    public class ResDownloadMgr : Singleton<ResDownloadMgr>
    {
        public delegate void FileFinishDelegate(string bundlePath, bool isSuccess);

        /// <summary>
        /// Each fetch phase is attempted this many times in total, because the failure handlers
        /// increment the counter before comparing it; with 3 the request runs at most three times.
        /// </summary>
        private readonly int MaxRetryCount = 3;
        /// <summary>
        /// Tasks waiting to be passed to the downloader for the current batch. The list is sorted
        /// ascending by priority, so the last element always has the highest priority.
        /// </summary>
        private List<ResDownloadTask> _taskList = new List<ResDownloadTask>();
        /// <summary>
        /// Bundles still needing download, keyed by bundle name. An entry leaves only on a
        /// successful finish, so a failed bundle stays here and a later StartDownload can queue it
        /// again.
        /// </summary>
        private Dictionary<string, ResDownloadTask> _taskMap = new Dictionary<string, ResDownloadTask>();
        private int _getVersionRetryCount = 0;
        /// <summary>
        /// Unzipped file list from the last successful fetch. StartGetFileList clears it, so a
        /// compare run after a failed fetch finishes with failure.
        /// </summary>
        private byte[] _fileListData = null;

        public int _getFileListRetryCount = 0;
        /// <summary>
        /// Copy of the map's keys taken when a compare finishes. It is not updated as bundles
        /// complete, which is why AddPriorityByPath checks each key against the map again.
        /// </summary>
        private List<string> _taskKeys = null;

        [DoNotToLua]
        public ResUpdate _resUpdateInfo;
        public ResDownloader _resDownloader { get; private set; }

        public ResDownloadMgr()
        {
            _resUpdateInfo = new ResUpdate();
            // All counters start at zero; Version stays zero until SetCurVersion is called.
            _resUpdateInfo.CurSize = _resUpdateInfo.TotalSize = _resUpdateInfo.CurNum = _resUpdateInfo.TotalNum = _resUpdateInfo.Version = 0;
            _resDownloader = new ResDownloader();
            // Both callbacks are registered before Start. The pump coroutine below runs for as
            // long as the host keeps coroutines running.
            _resDownloader.SetReceiveDataCallback(OnDownloadData);
            _resDownloader.SetDownloadFinishCallback(OnDownloadFinish);
            _resDownloader.Start();
            AppInterface.StartCoroutine(OnUpdate());
        }

        public static ResDownloadMgr GetInstance()
        {
            return Singleton<ResDownloadMgr>.Instance;
        }

        /// <summary>
        /// Each frame, the downloader is updated first, then at most one task is handed over, and
        /// only while the downloader reports spare capacity. Taking from the end of the sorted list
        /// sends the highest priority first: for priorities [1, 3, 5], the task with 5 goes first.
        /// </summary>
        private IEnumerator OnUpdate()
        {
            while(true)
            {
                _resDownloader.Update();

                if (_taskList.Count > 0 && !_resDownloader.IsFullWork())
                {
                    int lastIndex = _taskList.Count - 1;
                    ResDownloadTask task = _taskList[lastIndex];
                    // Marking the task as in flight keeps StartDownload from queueing it again
                    // until it finishes.
                    task._isDownloading = true;
                    _taskList.RemoveAt(lastIndex);
                    _resDownloader.AddDownloadTask(task);
                }

                yield return null;
            }
        }

        /// <summary>
        /// Received bytes count toward the current batch only when the tag matches. Data for tasks
        /// that belong to an earlier StartDownload batch is ignored.
        /// </summary>
        void OnDownloadData(int length, int tag)
        {
            if (tag == _downloadTag)
            {
                DataCurLength += length;
            }            
        }

        /// <summary>
        /// When the tag matches, the batch counters advance on both success and failure, and they
        /// add the declared file size rather than the bytes received. Removal from the map and the
        /// overall ResUpdate totals happen only on success. The file-finish callback fires for
        /// every finish, including names that are not in the map.
        /// </summary>
        void OnDownloadFinish(string bundleName, bool success)
        {
            ResDownloadTask task = null;
            if (_taskMap.TryGetValue(bundleName, out task))
            {
                task._isDownloading = false;
                if (task._tag == _downloadTag)
                {
                    DownloadCurNum++;
                    DownloadCurLength += task._fileSize;
                }
            }

            // ContainsKey here also guarantees that task was found by TryGetValue above.
            if (success && _taskMap.ContainsKey(bundleName))
            {                
                _taskMap.Remove(bundleName);
                _resUpdateInfo.CurNum++;
                _resUpdateInfo.CurSize += task._fileSize;
            }

            if (_fileFinishCallback != null)
            {
                _fileFinishCallback(bundleName, success);
            }           
        }

        /// <summary>
        /// Sums the declared sizes of every bundle still in the map, including bundles currently
        /// downloading and bundles that failed.
        /// </summary>
        public int GetTotalDownloadLength()
        {
            int total = 0;
            foreach (var pair in _taskMap)
            {
                total += pair.Value._fileSize;
            }

            return total;
        }

        /// <summary>
        /// Counts only bundles at or above the given priority. For example, sizes 10 (priority 1)
        /// and 20 (priority 3) with priority 2 give 20.
        /// </summary>
        public int GetDownloadLengthByPriority(int priority)
        {
            int total = 0;
            foreach (var pair in _taskMap)
            {
                if (pair.Value._priority >= priority)
                {
                    total += pair.Value._fileSize;
                }
            }

            return total;
        }

        public void SetCurVersion(int version)
        {
            _resUpdateInfo.Version = version;
        }

        //version
        public int NewVersion { get; private set; }       
        public bool IsGetVersionFinish { get; private set; }
        public bool IsGetVersionSuccess { get; private set; }

        public void StartGetVersion()
        {
            _getVersionRetryCount = 0;

            IsGetVersionFinish = false;
            IsGetVersionSuccess = false;
            AppInterface.StartCoroutine(GetVersionCoroutine(1));
        }

        /// <summary>
        /// Waits delay seconds before sending the request; both the first attempt and each retry
        /// use a one-second delay.
        /// </summary>
        IEnumerator GetVersionCoroutine(int delay)
        {
            yield return new WaitForSeconds(delay);

            string versionUrl = GameConfig.GetServerConfig("version_url");
            versionUrl += "android/" + "version";
            // Appends the milliseconds elapsed since 1970 as a query parameter, so each request
            // URL is different.
            versionUrl = string.Format("{0}?n={1}", versionUrl, (DateTime.Now - new DateTime(1970, 1, 1, 0, 0, 0)).TotalMilliseconds);

            Debug.LogFormat("Version Url: {0}", versionUrl);
            yield return HttpRequest.CreateGetRequestCoroutine(versionUrl, OnGetResVersionSuccess, OnGetResVersionFail);
        }

        /// <summary>
        /// A successful request always ends the phase. A body that does not parse as an integer
        /// gives failure without a retry; retries happen only when the request itself fails.
        /// </summary>
        void OnGetResVersionSuccess(byte[] versionData)
        {
            IsGetVersionFinish = true;
            string versionStr = System.Text.Encoding.UTF8.GetString(versionData);
            Debug.LogFormat("VersionStr: {0}", versionStr);
            int version = 0;
            if (int.TryParse(versionStr, out version))
            {
                NewVersion= version;
                IsGetVersionSuccess = true;
            }
            else
            {
                IsGetVersionSuccess = false;
            }
        }

        /// <summary>
        /// Example: on the third failure the counter becomes 3, which is not below MaxRetryCount,
        /// so the phase ends with failure.
        /// </summary>
        void OnGetResVersionFail(string msg)
        {
            Debug.LogFormat("Get ResVersion Fail : {0}", msg);
            _getVersionRetryCount++;
            if (_getVersionRetryCount < MaxRetryCount)
            {
                AppInterface.StartCoroutine(GetVersionCoroutine(1));
            }
            else
            {
                IsGetVersionFinish = true;
                IsGetVersionSuccess = false;
            }
        }

        //filelist
        public bool IsGetFileListFinish { get; private set; }
        public bool IsGetFileListSuccess { get; private set; }

        public void StartGetFileList()
        {
            _getFileListRetryCount = 0;
            _fileListData = null;

            IsGetFileListFinish = false;
            IsGetFileListSuccess = false;
            AppInterface.StartCoroutine(GetFileListCoroutine(1));
        }

        IEnumerator GetFileListCoroutine(int delay)
        {
            yield return new WaitForSeconds(delay);

            string fileListUrl = GameConfig.GetServerConfig("res_url");
            fileListUrl += "android/";
            // The name is built from NewVersion, so the version phase must have succeeded first;
            // otherwise NewVersion is 0.
            fileListUrl += string.Format("filelist_{0}.db", NewVersion);

            yield return HttpRequest.CreateGetRequestCoroutine(fileListUrl, OnGetFileListSuccess, OnGetFileListFail);
        }

        /// <summary>
        /// A null or empty unzip result is handled as a request failure, so it uses up one retry
        /// attempt.
        /// </summary>
        void OnGetFileListSuccess(byte[] fileListData)
        {
            byte[] data = ZipUtility.UnzipData(fileListData);
            if (data == null || data.Length == 0)
            {
                OnGetFileListFail("FileList Data Not Correct!");
                return;
            }
            _fileListData = data;
            IsGetFileListFinish = true;
            IsGetFileListSuccess = true;
        }

        void OnGetFileListFail(string msg)
        {
            Debug.LogFormat("Get ResVersion Fail : {0}", msg);
            _getFileListRetryCount++;
            if (_getFileListRetryCount < MaxRetryCount)
            {
                AppInterface.StartCoroutine(GetFileListCoroutine(1));
            }
            else
            {
                IsGetFileListFinish = true;
                IsGetFileListSuccess = false;
            }
        }

        //compare
        public bool IsCompareFileListFinish { get; private set; }
        public bool IsCompareFileListSuccess { get; private set; }
        public bool HasNewFileNeedDownload { get; private set; }

        public void StartCompareFileList()
        {           
            IsCompareFileListFinish = false;
            IsCompareFileListSuccess = false;
            HasNewFileNeedDownload = false;
            AppInterface.StartCoroutine(CompareFileListCoroutine());
        }

        IEnumerator CompareFileListCoroutine()
        {
            if (_fileListData == null)
            {
                IsCompareFileListFinish = true;
                IsCompareFileListSuccess = false;
                yield break;
            }

            string resUrl = GameConfig.GetServerConfig("res_url");
            resUrl += "android/";            
            // Replaces the task map and its totals, so any pending bundles from an earlier compare
            // are dropped.
            _taskMap = new Dictionary<string, ResDownloadTask>();
            _resUpdateInfo.CurSize = _resUpdateInfo.TotalSize = _resUpdateInfo.CurNum = _resUpdateInfo.TotalNum = 0;

            int count = 0;
            using (StreamReader stream = new StreamReader(new MemoryStream(_fileListData)))
            {
                while (!stream.EndOfStream)
                {
                    // Each line must have exactly five '|'-separated fields: bundle name, relative
                    // file path, size, CRC, priority. Lines with any other field count are skipped
                    // silently.
                    string txt = stream.ReadLine();
                    if (!string.IsNullOrEmpty(txt))
                    {
                        string[] strs = txt.Split(new char[] { '|' });
                        if (strs.Length == 5)
                        {
                            string crcStr = AssetPathCache.GetInstance().GetFileCrc(strs[0]);
                            // A bundle is skipped when the locally cached CRC text equals the
                            // list's CRC field. A null local CRC means the bundle is not cached,
                            // so it is downloaded.
                            if (crcStr != null && crcStr == strs[3])
                            {
                                continue;
                            }

                            ResDownloadTask task = new ResDownloadTask();
                            task._bundleName = strs[0];
                            task._filePath = strs[1];
                            task._url = resUrl + strs[1];
                            // Fields that fail to parse leave size, CRC or priority at 0 rather
                            // than rejecting the line.
                            int.TryParse(strs[2], out task._fileSize);
                            ulong.TryParse(strs[3], out task._crc32);
                            int.TryParse(strs[4], out task._priority);
                            task._isDownloading = false;
                            task._tag = 0;

                            // If a bundle name appears twice, the first line wins, and totals
                            // count it once.
                            if (!_taskMap.ContainsKey(task._bundleName))
                            {
                                _taskMap.Add(task._bundleName, task);
                                _resUpdateInfo.TotalNum++;
                                _resUpdateInfo.TotalSize += task._fileSize;
                            }
                        }

                        // Yields one frame per roughly 1000 non-empty lines so a large list is
                        // spread over frames. Skipped and malformed lines count toward the 1000
                        // too.
                        if (++count > 1000)
                        {
                            count = 0;
                            yield return null;
                        }
                    }
                }
            }
            yield return null;
            _taskKeys = new List<string>(_taskMap.Keys);
            IsCompareFileListFinish = true;
            IsCompareFileListSuccess = true;
            HasNewFileNeedDownload = _taskMap.Count > 0;
        }

        //download
        private int _downloadTag = 0;

        /// <summary>
        /// Incrementing the tag separates this batch from earlier ones. Tasks still in flight are
        /// excluded and keep their old tag, so their completions do not advance this batch's
        /// counters. Only bundles at or above the priority threshold are queued.
        /// </summary>
        public void StartDownload(int priority)
        {
            _downloadTag++;
            DataCurLength = 0;
            DownloadCurLength = 0;
            DownloadCurNum = 0;
            DownloadTotalLength = 0;
            DownloadTotalNum = 0;
            _taskList.Clear();
            foreach (var pair in _taskMap)
            {
                if (!pair.Value._isDownloading && pair.Value._priority >= priority)
                {
                    DownloadTotalNum++;
                    DownloadTotalLength += pair.Value._fileSize;
                    pair.Value._tag = _downloadTag;
                    _taskList.Add(pair.Value);
                }
            }
            SortTaskByPriority();
        }

        void SortTaskByPriority()
        {
            // Sorts ascending so that OnUpdate, which takes from the end of the list, sends the
            // highest priority first.
            _taskList.Sort(delegate (ResDownloadTask a, ResDownloadTask b) {
                return a._priority.CompareTo(b._priority);
            });
        }

        public void SetCoroutineNum(int num)
        {
            if (_resDownloader != null)
            {
                _resDownloader.SetCoroutineNum(num);
            }
        }

        /// <summary>
        /// Raises the stored priority of a pending bundle and does nothing for unknown names. The
        /// queue is sorted only in StartDownload, so the new value affects ordering only from the
        /// next StartDownload.
        /// </summary>
        public void AddPriority(string bundleName, int priority)
        {
            ResDownloadTask task = null;
            if (_taskMap.TryGetValue(bundleName, out task))
            {
                task._priority += priority;
            }
        }

        /// <summary>
        /// Every pending bundle whose name starts with path is raised, together with each of its
        /// dependencies. A bundle that matches and is also a dependency of another match is raised
        /// more than once. Dependencies not in the map are ignored by AddPriority.
        /// </summary>
        public void AddPriorityByPath(string path, int priority)
        {
            if (_taskKeys == null)
            {
                return;
            }

            string key = null;
            List<string> dependencyList = null;

            for (int i = 0; i < _taskKeys.Count; i++)
            {
                key = _taskKeys[i];
                if (key.StartsWith(path) && _taskMap.ContainsKey(key))
                {
                    dependencyList = AssetManager.GetInstance().GetDependency(key);
                    if (dependencyList != null && dependencyList.Count > 0)
                    {
                        for (int j = 0; j < dependencyList.Count; j++)
                        {
                            AddPriority(dependencyList[j], priority);
                        }
                    }
                    AddPriority(key, priority);
                }
            }
        }

        /// <summary>
        /// True while the bundle has not yet downloaded successfully in the current task map.
        /// </summary>
        public bool NeedDownload(string bundleName)
        {
            return _taskMap.ContainsKey(bundleName);
        }

        /// <summary>
        /// DataCurLength counts raw bytes received in the batch, while DownloadCurLength sums the
        /// declared sizes of finished tasks; the two can differ.
        /// </summary>
        public int DataCurLength { get; private set; }
        public int DownloadCurLength { get; private set; }
        public int DownloadTotalLength { get; private set; }
        public int DownloadCurNum { get; private set; }
        public int DownloadTotalNum { get; private set; }

        public ResUpdate ResUpdateInfo
        {
            get
            {
                return _resUpdateInfo;
            }
        }

        private FileFinishDelegate _fileFinishCallback;
        public void SetFileFinishCallback(FileFinishDelegate callback)
        {
            _fileFinishCallback = callback;
        }

        [DoNotToLua]
        public List<string> GetDownloadList()
        {
            List<string> list = new List<string>();
            foreach (var pair in _taskMap)
            {
                list.Add(pair.Key);
            }
            return list;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        [UnityEngine.Scripting.Preserve]
        static public int GetDownloadList(IntPtr l)
        {
            ResDownloadMgr self = (ResDownloadMgr)LuaObject.checkSelf(l);
            List<string> retList = self.GetDownloadList();
            LuaObject.pushValue(l, true);
            LuaDLL.lua_newtable(l);
            for(int i = 0;i < retList.Count; i++)
            {
                LuaDLL.lua_pushinteger(l, (i + 1));
                LuaDLL.lua_pushstring(l, retList[i]);
                LuaDLL.lua_settable(l, -3);
            }
            return 2;
        }
    }
}
