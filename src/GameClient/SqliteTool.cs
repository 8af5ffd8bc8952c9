using System.Data.Common;
using UnityEngine;
using Mono.Data.Sqlite;

namespace GameClient
{
    /// <summary>
    /// 读取和写入SQLite,使用ADO.NET来访问SQlite。
    /// </summary>
    public class SqliteTool
    {
        private SqliteConnection _dbConnection;
        private SqliteCommand _dbCommand;
        private SqliteDataReader _dbReader;
        /// <summary>
        /// 打开数据库
        /// </summary>
        /// <param name="connectionString"></param>
        /// <returns>false when the database could not be opened</returns>
        public bool OpenDB(string connectionString)
        {
            try
            {
                _dbConnection = new SqliteConnection(connectionString);
                _dbConnection.Open();

                _dbCommand = _dbConnection.CreateCommand();
                Debug.Log("Sqlite: Connected to db");
                return true;
            }
            catch (System.Exception e)
            {
                Debug.LogError("Sqlite: " + e);
                CloseDB();
                return false;
            }
        }

        /// <summary>
        /// 关对数据库
        /// </summary>
        public void CloseDB()
        {
            // Command and reader are released before the connection that they depend on.
            if (_dbCommand != null)
            {
                _dbCommand.Dispose();
                _dbCommand = null;
            }

            if (_dbReader != null)
            {
                _dbReader.Close();
                _dbReader = null;
            }

            if (_dbConnection != null)
            {
                _dbConnection.Close();
                _dbConnection = null;
            }

        }

        /// <summary>
        /// 执行查询命名
        /// </summary>
        /// <param name="sqlQuery"></param>
        /// <returns></returns>
        public DbDataReader ExecuteQuery(string sqlQuery, params object[] args)
        {
            // A fresh command per query keeps ExecuteCmd's shared command intact; disposing it while
            // its reader is open releases it when the reader closes. Only the latest reader is
            // kept, so the caller closes earlier ones.
            using (SqliteCommand command = _dbConnection.CreateCommand())
            {
                command.CommandText = sqlQuery;
                AddParameters(command, args);
                _dbReader = command.ExecuteReader();
                return _dbReader;
            }
        }

        /// <summary>
        /// 执行命令
        /// </summary>
        /// <param name="sqlQuery"></param>
        /// <returns></returns>
        public bool ExecuteCmd(string sqlQuery, params object[] args)
        {
            _dbCommand.CommandText = sqlQuery;
            _dbCommand.Parameters.Clear();
            AddParameters(_dbCommand, args);
            // ExecuteNonQuery returns the affected row count, or -1 for statements that change no
            // rows; a failed statement throws, so any count means success.
            _dbCommand.ExecuteNonQuery();
            return true;
        }

        /// <summary>
        /// Binds the values to @0, @1, ... in order.
        /// </summary>
        private static void AddParameters(SqliteCommand command, object[] args)
        {
            for (int i = 0; i < args.Length; ++i)
            {
                command.Parameters.AddWithValue("@" + i, args[i]);
            }
        }
    }
}
