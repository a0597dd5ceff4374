/*
 * Keeps a per-group list of saved tags in the favtag table, with the same shape as the hashtag
 * model: check, add, search, list, fetch one and delete. Each public method sends one
 * parameterized statement through DBManager. Reads are turned into FavTag objects by the private
 * Get, so all queries depend on its column names.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;

namespace TuberankModels
{
    public static class FavTagModel
    {
    
            /// <summary>
            /// One favtag row. ID stays 0 until it is filled from the database, because Add returns
            /// the new id instead of storing it here.
            /// </summary>
            public class FavTag
            {
                public int ID;
                public string Tag;
                public int GroupID;
            }

        /// <summary>
        /// Exact text match scoped to one group. A tag saved in a different group is not reported
        /// as existing.
        /// </summary>
        public static bool IsExisting(string favtag,int groupid)
            {
                var s = DBManager.ExecuteScalar("SELECT COUNT(tag) FROM favtag WHERE tag=@favtag AND groupid=@groupid",
                    new Dictionary<string, object>()
                    {
                        {"favtag", favtag },
                        {"groupid",groupid }
                    });
                return Convert.ToInt32(s) > 0;
            }
            /// <summary>
            /// Inserts without a duplicate check, so pair it with IsExisting when each tag should
            /// appear once per group. The trailing SELECT LAST_INSERT_ROWID() yields the id of the
            /// inserted row, which is what the method returns.
            /// </summary>
            public static int Add(FavTag favTag)
            {
                string sql = "INSERT INTO favtag (tag, groupid) VALUES(@tag, @groupid);" +
                    "SELECT LAST_INSERT_ROWID()";
                var id = DBManager.ExecuteScalar(sql, new Dictionary<string, object>()
                {

                    { "tag", favTag.Tag },
                    { "groupid", favTag.GroupID }
                });
                return Convert.ToInt32(id);
            }

            /// <summary>
            /// Substring search within one group. For txt "ab", the pattern becomes %ab%, so tags
            /// such as "cab" and "abc" both match. A null txt is sent as the empty string, which
            /// matches every non-null tag of the group. The result is an empty list when nothing
            /// matches.
            /// </summary>
            public static List<FavTag> Search(string txt, int groupid)
            {
                string sql = "SELECT * FROM favtag WHERE groupid=@groupid AND (tag LIKE '%' || @txt || '%') COLLATE NOCASE";
                var list = new List<FavTag>();
                using (SQLiteConnection conn = DBManager.GetConnection())
                using (SQLiteDataReader rdr = DBManager.GetReader(sql, conn, new Dictionary<string, object>() { { "groupid", groupid }, { "txt", txt ?? string.Empty } }))
                {
                    if (rdr.HasRows)
                    {
                        while (rdr.Read())
                        {
                            list.Add(Get(rdr));
                        }
                    }
                }
                return list;
            }

        /// <summary>
        /// Lists all tags of the group without any ORDER BY, so callers should not rely on the
        /// order. A group with no tags gives an empty list.
        /// </summary>
        public static List<FavTag> GetList(int groupid)
        {
            string sql = "SELECT * FROM favtag WHERE groupid=@groupid";
            var list = new List<FavTag>();
            using (SQLiteConnection conn = DBManager.GetConnection())
            using (SQLiteDataReader rdr = DBManager.GetReader(sql, conn, new Dictionary<string, object>() { { "groupid", groupid } }))
            {
                if (rdr.HasRows)
                {
                    while (rdr.Read())
                    {
                        list.Add(Get(rdr));
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// When no row matches, it returns a FavTag with ID 0 and a null Tag rather than null;
        /// a database error is passed on to the caller.
        /// </summary>
        public static FavTag GetTag(int id)
            {
                string sql = "SELECT * FROM favtag WHERE id=@id";
                var t = new FavTag();
                using (SQLiteConnection conn = DBManager.GetConnection())
                {
                    SQLiteCommand cmd = new SQLiteCommand(sql, conn);
                    cmd.Parameters.AddWithValue("id", id);
                    using (SQLiteDataReader rdr = cmd.ExecuteReader())
                    {
                        if (rdr.HasRows)
                        {
                            // The loop keeps only the last row it reads. Since the lookup is by
                            // id, normally at most one row arrives.
                            while (rdr.Read())
                            {
                                t = Get(rdr);

                            }
                        }
                    }
                    conn.Close();
                }
                return t;

            }

            /// <summary>
            /// Requires the reader to be positioned on a row. A column name not present in the
            /// result makes the indexer throw.
            /// </summary>
            private static FavTag Get(SQLiteDataReader rdr)
            {
                return new FavTag()
                {
                    ID = Convert.ToInt32(rdr["ID"].ToString()),
                    Tag = rdr["tag"].ToString(),
                    GroupID = Convert.ToInt32(rdr["groupid"])
                };
            }
            /// <summary>
            /// Deletes the single row with this id. A missing id leaves the table unchanged.
            /// </summary>
            public static void Delete(int id)
            {

                DBManager.ExecuteNonQuery("DELETE FROM favtag WHERE id = @id;", new Dictionary<string, object>()
                {
                    { "id", id }
                });

            }

            /// <summary>
            /// Deletes every favtag row carrying the group id, affecting only the favtag table.
            /// </summary>
            public static void DeleteGroupTag(int groupid)
            {

                DBManager.ExecuteNonQuery("DELETE FROM favtag WHERE groupid = @groupid;", new Dictionary<string, object>()
                {
                    { "groupid", groupid }
                });

            }
    }

}
