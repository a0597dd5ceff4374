using System.Collections.Generic;
using System.Data.SQLite;

namespace TuberankModels
{
    /// <summary>
    /// Opens connections to the one SQLite file that every model works on and builds the
    /// commands they run. Each connection creates any missing table first, so a new file works
    /// at once.
    /// </summary>
    public static class DBManager
    {
        /// <summary>
        /// The SQLite file the connections open; callers point it at their own file.
        /// </summary>
        public static string DBPath = "backend.db";

        private const string Schema =
            "CREATE TABLE IF NOT EXISTS groupvideo (ID INTEGER PRIMARY KEY AUTOINCREMENT, groupName TEXT);" +
            "CREATE TABLE IF NOT EXISTS groupTag (ID INTEGER PRIMARY KEY AUTOINCREMENT, groupName TEXT);" +
            "CREATE TABLE IF NOT EXISTS grouphashtag (ID INTEGER PRIMARY KEY AUTOINCREMENT, groupName TEXT);" +
            "CREATE TABLE IF NOT EXISTS groupchannel (ID INTEGER PRIMARY KEY AUTOINCREMENT, groupName TEXT);" +
            "CREATE TABLE IF NOT EXISTS favtag (ID INTEGER PRIMARY KEY AUTOINCREMENT, tag TEXT, groupid INTEGER);" +
            "CREATE TABLE IF NOT EXISTS favhashtag (ID INTEGER PRIMARY KEY AUTOINCREMENT, hashtag TEXT, groupid INTEGER);" +
            "CREATE TABLE IF NOT EXISTS favvideo (ID INTEGER PRIMARY KEY AUTOINCREMENT, title TEXT, description TEXT, keywords TEXT, hashtags TEXT, " +
            "viewcount INTEGER, likecount INTEGER, dislikecount INTEGER, commentcount INTEGER, publisheddate DATETIME, thumbnail TEXT, url TEXT, videoid TEXT, " +
            "groupid INTEGER, category TEXT, channelid TEXT, channeltitle TEXT);";

        /// <summary>
        /// Returns an open connection on DBPath; the caller disposes it.
        /// </summary>
        public static SQLiteConnection GetConnection()
        {
            var conn = new SQLiteConnection("Data Source=" + DBPath);
            conn.Open();
            GetCommand(Schema, conn).ExecuteNonQuery();
            return conn;
        }

        public static SQLiteCommand GetCommand(string sql, SQLiteConnection conn, Dictionary<string, object> parameters = null)
        {
            var cmd = new SQLiteCommand(sql, conn);
            if (parameters != null)
            {
                foreach (var p in parameters)
                {
                    cmd.Parameters.AddWithValue(p.Key, p.Value);
                }
            }
            return cmd;
        }

        /// <summary>
        /// The reader does not own the connection; the caller's using closes it.
        /// </summary>
        public static SQLiteDataReader GetReader(string sql, SQLiteConnection conn, Dictionary<string, object> parameters)
        {
            return GetCommand(sql, conn, parameters).ExecuteReader();
        }

        public static object ExecuteScalar(string sql, Dictionary<string, object> parameters)
        {
            using (SQLiteConnection conn = GetConnection())
            {
                return GetCommand(sql, conn, parameters).ExecuteScalar();
            }
        }

        /// <summary>
        /// Returns the number of rows the statement changed.
        /// </summary>
        public static int ExecuteNonQuery(string sql, Dictionary<string, object> parameters)
        {
            using (SQLiteConnection conn = GetConnection())
            {
                return GetCommand(sql, conn, parameters).ExecuteNonQuery();
            }
        }
    }
}
