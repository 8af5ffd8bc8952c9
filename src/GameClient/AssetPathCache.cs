/*
 * Resolves an asset bundle name to a full file path and a CRC from three sources: a zipped
 * built-in file list under StreamingAssetsPath, a SQLite table ResInfo under PersistentDataPath
 * that records downloaded bundles, and in-memory dictionaries that cache answers. GetBundlePath
 * checks its path cache, then the database, then the built-in list, and caches whichever source
 * answers. InitFileList fills the built-in maps, and InitDB opens the database and creates the
 * table; the database lookups and writes do nothing while it is closed. The CRC map starts from
 * the built-in list and is overlaid by database rows through UpdateBundleCrcMap and by
 * UpdateDBCache.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Data.Common;
using System.IO;

namespace GameClient
{
    public class AssetPathCache : Singleton<AssetPathCache>
    {
        private SqliteTool _sqlTool;
        private readonly string _dbName = "game.ndb";
        private readonly string _fileListName = "filelist.db";
        /// <summary>
        /// Resolved full paths, filled lazily by GetBundlePath and directly by UpdateDBCache;
        /// ClearPathCache empties it.
        /// </summary>
        private Dictionary<string, string> _bundlePathMap = new Dictionary<string, string>();
        /// <summary>
        /// Built-in list: bundle name to a path relative to StreamingAssetsPath.
        /// </summary>
        private Dictionary<string, string> _bundlePathInternalMap = new Dictionary<string, string>();
        /// <summary>
        /// Built-in CRCs, filled alongside _bundleCrcMap but not touched by ClearBundleCrcMap or by
        /// database updates.
        /// </summary>
        private Dictionary<string, string> _bundleCrcInternalMap = new Dictionary<string, string>();
        /// <summary>
        /// Current CRC per bundle: the built-in value first, then replaced by database rows and by
        /// UpdateDBCache.
        /// </summary>
        private Dictionary<string, string> _bundleCrcMap = new Dictionary<string, string>();

        public static AssetPathCache GetInstance()
        {
            return Singleton<AssetPathCache>.Instance;
        }

        /// <summary>
        /// 初始化内置FileList
        /// </summary>
        public void InitFileList()
        {
            string fileListPath = AssetConfig.StreamingAssetsPath + _fileListName;
            // If the file is missing or empty, nothing is added and every lookup goes to the
            // database or the StreamingAssetsPath fallback.
            byte[] fileListData = FileUtils.GetFileData(fileListPath);
            if (fileListData != null && fileListData.Length > 0)
            {
                byte[] unzipData = ZipUtility.UnzipData(fileListData);
                using (StreamReader sr = new StreamReader(new MemoryStream(unzipData)))
                {
                    while (!sr.EndOfStream)
                    {
                        string line = sr.ReadLine();
                        if (!string.IsNullOrEmpty(line))
                        {
                            // Each line holds five '|' fields: field 0 is the bundle name, field 1
                            // the relative path, field 3 the CRC; fields 2 and 4 are not read, and
                            // a line with any other field count is skipped.
                            string[] info = line.Split('|');
                            if (info.Length == 5)
                            {
                                // Dictionary.Add throws ArgumentException on a name already
                                // present, so the list must not repeat a bundle name and
                                // InitFileList must run only once.
                                _bundlePathInternalMap.Add(info[0], info[1]);
                                _bundleCrcInternalMap.Add(info[0], info[3]);
                                _bundleCrcMap.Add(info[0], info[3]);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 初始化并打开数据库
        /// </summary>
        public void InitDB()
        {
            // Opens once; a later call while the database is open does nothing.
            if (_sqlTool == null)
            {
                // Paths throughout this class are joined by plain concatenation, so each root path
                // must already end with a separator.
                string connectStr = "URI=file:" + AssetConfig.PersistentDataPath + _dbName;
                _sqlTool = new SqliteTool();
                if (!_sqlTool.OpenDB(connectStr))
                {
                    // Without a database, lookups fall through to the built-in file list.
                    _sqlTool = null;
                    return;
                }

                // The table is created only after a successful open, so a first run starts with an
                // empty ResInfo.
                CreateDB();
            }
        }

        public void CreateDB()
        {
            if (_sqlTool != null)
            {
                // BundleName is the primary key, which lets UpdateDBCache's REPLACE INTO overwrite
                // a bundle's row instead of adding a second one.
                string cmd = "CREATE TABLE IF NOT EXISTS ResInfo(" +
                            "BundleName char(256)," +
                            "FilePath char(256)," +
                            "Crc char(256), " +
                            "Version int," +
                            "PRIMARY KEY (BundleName))";
                if (!_sqlTool.ExecuteCmd(cmd))
                {
                    Debug.LogError("Create DB Fail!");
                }
            }
        }

        public void DropDB()
        {
            if (_sqlTool != null)
            {
                // Deletes every row but keeps the table; the in-memory path and CRC caches are
                // left as they are.
                string cmd = "DELETE FROM ResInfo";
                if (!_sqlTool.ExecuteCmd(cmd))
                {
                    Debug.LogError("DROP DB Fail!");
                }
            }
        }

        /// <summary>
        /// 关闭数据库
        /// </summary>
        public void CloseDB()
        {
            if (_sqlTool != null)
            {
                _sqlTool.CloseDB();
                // Set to null so lookups stop querying the database and InitDB can open it again.
                _sqlTool = null;
            }
        }

        public string GetFileListPath()
        {
            return AssetConfig.StreamingAssetsPath + _fileListName;
        }

        /// <summary>
        /// Never returns null: when no source knows the name it falls back to StreamingAssetsPath +
        /// bundleName, and that fallback is not cached, so a later database row or file list entry
        /// can still take effect.
        /// </summary>
        public string GetBundlePath(string bundleName)
        {
            string path = null;
            if (_bundlePathMap.TryGetValue(bundleName, out path))
            {
                return path;
            }

            path = GetBundlePathFromDB(bundleName);
            if (path != null)
            {
                _bundlePathMap.Add(bundleName, path);
                return path;
            }

            path = GetBundlePathInternal(bundleName);
            if (path != null)
            {
                _bundlePathMap.Add(bundleName, path);
                return path;
            }

            return AssetConfig.StreamingAssetsPath + bundleName;
        }

        private string GetBundlePathFromDB(string bundleName)
        {
            if (_sqlTool != null)
            {
                // The name is quote-escaped before being placed in the literal; at most one row
                // matches because BundleName is the key.
                string cmd = string.Format("SELECT FilePath, Version FROM ResInfo WHERE BundleName = '{0}'", EscapeSql(bundleName));
                using (DbDataReader reader = _sqlTool.ExecuteQuery(cmd))
                {
                    if (reader != null && reader.Read())
                    {
                        string path = reader.GetString(0);
                        int version = reader.GetInt32(1);
                        // Version above zero marks a downloaded file under PersistentDataPath;
                        // zero or less means the file ships under StreamingAssetsPath. Example:
                        // row ("ui.ab", "ui.ab", version 3) gives PersistentDataPath + "ui.ab".
                        if (version > 0)
                        {
                            path = AssetConfig.PersistentDataPath + path;
                        }
                        else
                        {
                            path = AssetConfig.StreamingAssetsPath + path;
                        }

                        return path;
                    }
                }
            }

            return null;
        }

        private string GetBundlePathInternal(string bundleName)
        {
            string path = null;
            if (_bundlePathInternalMap.TryGetValue(bundleName, out path))
            {
                return AssetConfig.StreamingAssetsPath + path;
            }

            return null;
        }

        /// <summary>
        /// Reads only the in-memory map; returns null for a bundle that is in neither the built-in
        /// list nor the database rows merged so far.
        /// </summary>
        public string GetFileCrc(string bundleName)
        {
            string crc = null;
            if (_bundleCrcMap.TryGetValue(bundleName, out crc))
            {
                return crc;
            }

            return null;
        }

        /// <summary>
        /// Updates both caches even when the database is closed; the return value reports only the
        /// SQL write, and is false when there is no database.
        /// </summary>
        public bool UpdateDBCache(string bundleName, string filePath, string crc, int version)
        {
            string path = null;
            // Same version rule as GetBundlePathFromDB, so the cached path matches what a later
            // database lookup would give.
            if (version > 0)
            {
                path = AssetConfig.PersistentDataPath + filePath;
            }
            else
            {
                path = AssetConfig.StreamingAssetsPath + filePath;
            }
            if (_bundlePathMap.ContainsKey(bundleName))
            {
                _bundlePathMap[bundleName] = path;
            }
            else
            {
                _bundlePathMap.Add(bundleName, path);
            }

            if (_bundleCrcMap.ContainsKey(bundleName))
            {
                _bundleCrcMap[bundleName] = crc;
            }
            else
            {
                _bundleCrcMap.Add(bundleName, crc);
            }

            if (_sqlTool != null)
            {
                // Version is written as an unquoted integer; the three string fields are escaped.
                string cmd = string.Format("REPLACE INTO ResInfo(BundleName, FilePath, Crc, Version) VALUES('{0}', '{1}', '{2}', {3})", EscapeSql(bundleName), EscapeSql(filePath), EscapeSql(crc), version);
                return _sqlTool.ExecuteCmd(cmd);
            }

            return false;
        }

        /// <summary>
        /// Forgets resolved paths only; the next GetBundlePath for each name reads the database and
        /// file list again.
        /// </summary>
        public void ClearPathCache()
        {
            _bundlePathMap.Clear();
        }

        /// <summary>
        /// 更新所有资源的Crc
        /// </summary>
        public void UpdateBundleCrcMap()
        {
            // Merges every ResInfo row into _bundleCrcMap, overwriting built-in CRCs of downloaded
            // bundles; bundles without a row keep their built-in value.
            if (_sqlTool != null)
            {
                string name = null;
                string crc = null;
                string cmd = "select BundleName,Crc from ResInfo";
                using (DbDataReader reader = _sqlTool.ExecuteQuery(cmd))
                {
                    while(reader != null && reader.Read())
                    {
                        name = reader.GetString(0);
                        crc = reader.GetString(1);
                        if (_bundleCrcMap.ContainsKey(name))
                        {
                            _bundleCrcMap[name] = crc;
                        }
                        else
                        {
                            _bundleCrcMap.Add(name, crc);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Also drops the values that came from the file list; UpdateBundleCrcMap refills only
        /// bundles that have database rows.
        /// </summary>
        public void ClearBundleCrcMap()
        {
            _bundleCrcMap.Clear();
        }

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        private static string EscapeSql(string value)
        {
            // Doubles each single quote, so it's becomes it''s inside the quoted SQL literal; null
            // stays null.
            return value == null ? null : value.Replace("'", "''");
        }
    }
}
