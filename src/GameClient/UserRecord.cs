using System.Data.Common;

namespace GameClient
{
    /// <summary>
    /// Player values kept across launches in a key/value table of user.ndb under the persistent
    /// data path. Values are stored as text and bound as parameters.
    /// </summary>
    public class UserRecord : Singleton<UserRecord>
    {
        private SqliteTool _db;

        public static UserRecord GetInstance()
        {
            return Singleton<UserRecord>.Instance;
        }

        /// <summary>
        /// Does nothing while the database is open; CloseDB lets a later call reopen it.
        /// </summary>
        public void InitDB()
        {
            if (_db == null)
            {
                _db = new SqliteTool();
                _db.OpenDB("URI=file:" + AssetConfig.PersistentDataPath + "user.ndb");
                _db.ExecuteCmd("CREATE TABLE IF NOT EXISTS UserRecord(Key TEXT PRIMARY KEY, Value TEXT)");
            }
        }

        public void CloseDB()
        {
            if (_db != null)
            {
                _db.CloseDB();
                _db = null;
            }
        }

        public string GetString(string key, string defaultValue)
        {
            using (DbDataReader reader = _db.ExecuteQuery("SELECT Value FROM UserRecord WHERE Key = @0", key))
            {
                return reader.Read() ? reader.GetString(0) : defaultValue;
            }
        }

        public void SetString(string key, string value)
        {
            _db.ExecuteCmd("REPLACE INTO UserRecord(Key, Value) VALUES(@0, @1)", key, value);
        }

        public int GetInt(string key, int defaultValue)
        {
            int value;
            return int.TryParse(GetString(key, null), out value) ? value : defaultValue;
        }

        public void SetInt(string key, int value)
        {
            SetString(key, value.ToString());
        }
    }
}
