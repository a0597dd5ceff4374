/*
 * Holds the named tag groups in the groupTag table, whose ids serve as the group ids of saved
 * tags. Add, GetList, Delete and Update each run one statement through DBManager. Delete and
 * Update turn the affected-row count into a bool.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;

namespace TuberankModels
{
    public static class GroupTagModel
    {
        public class GroupTag
        {
            public int ID;
            public string GroupName;
        }

        /// <summary>
        /// Returns the id of the inserted group, read from LAST_INSERT_ROWID() in the same batch. A
        /// repeated name adds another row.
        /// </summary>
        public static int Add(GroupTag group)
        {
            string sql = "INSERT INTO groupTag (groupName) VALUES(@groupname);" +
                "SELECT LAST_INSERT_ROWID()";
            var id = DBManager.ExecuteScalar(sql, new Dictionary<string, object>()
                {
                    { "groupname", group.GroupName }
                });

            return Convert.ToInt32(id);
        }

        /// <summary>
        /// Builds one GroupTag per row, in unspecified order. It returns an empty list when no
        /// groups exist.
        /// </summary>
        public static List<GroupTag> GetList()
        {
            string sql = "SELECT * FROM groupTag";
            List<GroupTag> groups = new List<GroupTag>();
            using (SQLiteConnection conn = DBManager.GetConnection())
            using (var rdr = DBManager.GetCommand(sql, conn).ExecuteReader())
            {
                if (rdr.HasRows)
                {
                    while (rdr.Read())
                    {
                        GroupTag group = new GroupTag();
                        group.ID = Convert.ToInt32(rdr["ID"]);
                        group.GroupName = rdr["groupName"].ToString();
                        groups.Add(group);
                    }
                }

            }

            return groups;
        }

        /// <summary>
        /// Deletes just the group row, so any favtag rows with this group id stay until
        /// FavTagModel.DeleteGroupTag is called.
        /// </summary>
        public static bool Delete(int groupid)
        {
            string sql = "DELETE FROM groupTag WHERE ID=@groupid";
            var r = DBManager.ExecuteNonQuery(sql, new Dictionary<string, object>() { { "groupid", groupid } });
            return r > 0;
        }

        /// <summary>
        /// True only if a row with group.ID existed and was updated with the new name.
        /// </summary>
        public static bool Update(GroupTag group)
        {
            string sql = "UPDATE groupTag SET groupName=@groupName WHERE ID=@groupid";
            var r = DBManager.ExecuteNonQuery(sql, new Dictionary<string, object>() { { "groupName", group.GroupName }, { "groupid", group.ID } });
            return r > 0;
        }
    }
}
