/*
 * Keeps the named hashtag groups in the grouphashtag table. Their ids are the group ids used by
 * the saved hashtags. Add returns the new id, GetList returns every group, and Delete and Update
 * return whether a row was affected.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;

namespace TuberankModels
    
{
    public static class GroupHashTagModel
    {
        public class GroupHashTag
        {
            public int ID;
            public string GroupName;
        }

        /// <summary>
        /// Inserts the name and returns the new row id taken from LAST_INSERT_ROWID(). Names are
        /// not checked for uniqueness.
        /// </summary>
        public static int Add(GroupHashTag group)
        {
            string sql = "INSERT INTO grouphashtag (groupName) VALUES(@groupname);" +
                "SELECT LAST_INSERT_ROWID()";
            var id = DBManager.ExecuteScalar(sql, new Dictionary<string, object>()
                {
                    { "groupname", group.GroupName }
                });

            return Convert.ToInt32(id);
        }

        /// <summary>
        /// Reads every group, in no guaranteed order, as ID and name pairs. The result is empty
        /// when the table has no rows.
        /// </summary>
        public static List<GroupHashTag> GetList()
        {
            string sql = "SELECT * FROM grouphashtag";
            List<GroupHashTag> groups = new List<GroupHashTag>();
            using (SQLiteConnection conn = DBManager.GetConnection())
            using (var rdr = DBManager.GetCommand(sql, conn).ExecuteReader())
            {
                if (rdr.HasRows)
                {
                    while (rdr.Read())
                    {
                        GroupHashTag group = new GroupHashTag();
                        group.ID = Convert.ToInt32(rdr["ID"]);
                        group.GroupName = rdr["groupName"].ToString();
                        groups.Add(group);
                    }
                }

            }

            return groups;
        }

        /// <summary>
        /// Removes the group row only. The hashtags stored under this id in favhashtag are removed
        /// separately by FavHashTagModel.DeleteGroupHashtag.
        /// </summary>
        public static bool Delete(int groupid)
        {
            string sql = "DELETE FROM grouphashtag WHERE ID=@groupid";
            var r = DBManager.ExecuteNonQuery(sql, new Dictionary<string, object>() { { "groupid", groupid } });
            return r > 0;
        }

        /// <summary>
        /// Updates the name of the row matching group.ID. False means no row had that id.
        /// </summary>
        public static bool Update(GroupHashTag group)
        {
            string sql = "UPDATE grouphashtag SET groupName=@groupName WHERE ID=@groupid";
            var r = DBManager.ExecuteNonQuery(sql, new Dictionary<string, object>() { { "groupName", group.GroupName }, { "groupid", group.ID } });
            return r > 0;
        }
    }
}
