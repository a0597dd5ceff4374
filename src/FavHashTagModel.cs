/*
 * Stores, finds and removes saved hashtags in the favhashtag table, each tied to a group id. Each
 * public method sends one parameterized SQL statement through DBManager. Row reads all pass
 * through the private Get, so lookups share one column mapping. Add returns the new row id, and
 * the deletes drop either one row by id or every row of a group.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;


namespace TuberankModels
{
   public static class FavHashTagModel
    {
     
            /// <summary>
            /// One favhashtag row. ID is the id the database assigns. Add does not write the new id
            /// back into this object, so callers take it from Add's return value.
            /// </summary>
            public class FavHashTag
            {
                public int ID;
                public string HashTag;
                public int GroupID;
            
            }

            /// <summary>
            /// Matches the hashtag text exactly and only within the given group, so the same
            /// hashtag saved under another group does not count. The SQL count is converted to int
            /// before the greater-than-zero test.
            /// </summary>
            public static bool IsExisting(string favhashtag,int groupid)
            {
                var s = DBManager.ExecuteScalar("SELECT COUNT(hashtag) FROM favhashtag WHERE hashtag=@favhashtag AND groupid=@groupid",
                    new Dictionary<string, object>()
                    {
                        {"favhashtag", favhashtag },
                        {"groupid",groupid }
                    });
                return Convert.ToInt32(s) > 0;
            }
            /// <summary>
            /// Nothing here prevents duplicates, so a caller wanting one row per hashtag and group
            /// checks IsExisting first. The batch ends with last_insert_rowid(), whose value is the
            /// id of the row just inserted, and that id is converted to int and returned.
            /// </summary>
            public static int Add(FavHashTag favHashTag)
            {
                string sql = "INSERT INTO favhashtag (hashtag, groupid) VALUES(@favhashtag, @groupid);" +
                    "SELECT last_insert_rowid()";
                var id = DBManager.ExecuteScalar(sql, new Dictionary<string, object>()
                {
                    { "favhashtag", favHashTag.HashTag },
                    { "groupid", favHashTag.GroupID }
                });

                return Convert.ToInt32(id);
            }

            /// <summary>
            /// Finds the group's hashtags that contain txt anywhere. The % wildcards are joined to
            /// the parameter inside SQL, so txt is still passed as a value and not spliced into the
            /// text. A null txt becomes the empty string, giving the pattern %%, which matches
            /// every non-null hashtag of the group. A % or _ typed in txt acts as a wildcard. An
            /// empty list, not null, comes back when nothing matches.
            /// </summary>
            public static List<FavHashTag> Search(string txt,int groupid)
            {
                string sql = "SELECT * FROM favhashtag WHERE groupid=@groupid AND (hashtag LIKE '%' || @txt || '%') COLLATE NOCASE";
                var list = new List<FavHashTag>();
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
            /// Returns every hashtag of the group in whatever order SQLite yields them, since there
            /// is no ORDER BY. An unknown group gives an empty list.
            /// </summary>
            public static List<FavHashTag> GetList(int groupid)
            {
                string sql = "SELECT * FROM favhashtag WHERE groupid=@groupid";
                var list = new List<FavHashTag>();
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
            /// Returns an empty FavHashTag with ID 0 when no row matches; a database error is
            /// passed on to the caller.
            /// </summary>
            public static FavHashTag GetTag(int id)
            {
                string sql = "SELECT * FROM favhashtag WHERE id=@id";
                var t = new FavHashTag();
                using (SQLiteConnection conn = DBManager.GetConnection())
                {
                    SQLiteCommand cmd = new SQLiteCommand(sql, conn);
                    cmd.Parameters.AddWithValue("id", id);
                    using (SQLiteDataReader rdr = cmd.ExecuteReader())
                    {
                        if (rdr.HasRows)
                        {
                            // Each row read overwrites t, so if several rows matched this id the
                            // last one read would be returned.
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
            /// Maps the reader's current row, so the caller must already have called Read and got
            /// true. The column names here must exist in the result, or the reader's indexer
            /// throws.
            /// </summary>
            private static FavHashTag Get(SQLiteDataReader rdr)
            {
                return new FavHashTag()
                {
                    ID = Convert.ToInt32(rdr["ID"].ToString()),
                    HashTag = rdr["hashtag"].ToString(),
                  GroupID=Convert.ToInt32(rdr["groupid"])
                 };
            }
            /// <summary>
            /// Removes one row by its id. An id with no row just deletes nothing.
            /// </summary>
            public static void Delete(int id)
            {

                DBManager.ExecuteNonQuery("DELETE FROM favhashtag WHERE id = @id;", new Dictionary<string, object>()
                {
                    { "id", id }
                });

            }

            /// <summary>
            /// Removes every hashtag saved under the group id. Only favhashtag rows are touched by
            /// this statement.
            /// </summary>
            public static void DeleteGroupHashtag(int groupid)
            {
            DBManager.ExecuteNonQuery("DELETE FROM favhashtag WHERE groupid = @groupid;", new Dictionary<string, object>()
                {
                    { "groupid", groupid }
                });

            }
    }
}
