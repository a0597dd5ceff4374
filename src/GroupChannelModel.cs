/*
 * Manages named channel groups in the groupchannel table, whose row ids are the group ids that
 * other tables store. Add returns the new id, Get and GetList map rows to GroupChannel, and Delete
 * and Update report whether any row changed. It is the only group model here with a single-row
 * Get.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;

namespace TuberankModels
{
    public static class GroupChannelModel
    {
        public class GroupChannel
        {
            public int ID;
            public string GroupName;
        }

        /// <summary>
        /// The batch ends with LAST_INSERT_ROWID(), so the returned value is the id of the new
        /// group. The name is not checked for duplicates.
        /// </summary>
        public static int Add(GroupChannel group)
        {
            string sql = "INSERT INTO groupchannel (groupName) VALUES(@groupname);" +
                "SELECT LAST_INSERT_ROWID()";
            var id = DBManager.ExecuteScalar(sql, new Dictionary<string, object>()
                {
                    { "groupname", group.GroupName }
                });

            return Convert.ToInt32(id);
        }

        /// <summary>
        /// Returns the group with this id, or null when no row matches. Only the first row read is
        /// used.
        /// </summary>
        public static GroupChannel Get(int groupid)
        {
            string sql = "SELECT * FROM groupchannel WHERE ID=@id";
            using (SQLiteConnection conn = DBManager.GetConnection())
            using (var rdr = DBManager.GetCommand(sql, conn, new Dictionary<string, object>() { { "id", groupid } }).ExecuteReader())
            {
                if (rdr.HasRows)
                {
                    rdr.Read();
                    GroupChannel group = new GroupChannel();
                    group.ID = Convert.ToInt32(rdr["ID"]);
                    group.GroupName = rdr["groupName"].ToString();
                    return group;
                }
            }
            return null;
        }
        /// <summary>
        /// Returns all groups with no ORDER BY, and an empty list when the table is empty.
        /// </summary>
        public static List<GroupChannel> GetList()
        {
            string sql = "SELECT * FROM groupchannel";
            List<GroupChannel> groups = new List<GroupChannel>();
            using (SQLiteConnection conn = DBManager.GetConnection())
            using (var rdr = DBManager.GetCommand(sql, conn).ExecuteReader())
            {
                if (rdr.HasRows)
                {
                    while (rdr.Read())
                    {
                        GroupChannel group = new GroupChannel();
                        group.ID = Convert.ToInt32(rdr["ID"]);
                        group.GroupName = rdr["groupName"].ToString();
                        groups.Add(group);
                    }
                }

            }

            return groups;
        }

        /// <summary>
        /// Deletes only from groupchannel. True means the affected-row count returned by
        /// ExecuteNonQuery was above zero, so an unknown id gives false.
        /// </summary>
        public static bool Delete(int groupid)
        {
            string sql = "DELETE FROM groupchannel WHERE ID=@groupid";
            var r = DBManager.ExecuteNonQuery(sql, new Dictionary<string, object>() { { "groupid", groupid } });
            return r > 0;
        }

        /// <summary>
        /// Renames the group whose ID matches group.ID. It returns false when no row has that id,
        /// for example for an object whose ID was never set and so is 0.
        /// </summary>
        public static bool Update(GroupChannel group)
        {
            string sql = "UPDATE groupchannel SET groupName=@groupName WHERE ID=@groupid";
            var r = DBManager.ExecuteNonQuery(sql, new Dictionary<string, object>() { { "groupName",group.GroupName }, {"groupid",group.ID } });
            return r > 0;
        }
    }
}
