/*
 * Maintains the named video groups in the groupvideo table, whose ids are the group ids given to
 * saved videos. Add returns the new id, and GetList returns all groups. Delete and Update report
 * through their bool whether any row was affected.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;

namespace TuberankModels
{
    public static class GroupVideoModel
    {
        public class GroupVideo 
        {
            public int ID;
            public string GroupName;
        }
         
       
        /// <summary>
        /// Adds a group with the given name and returns its id from LAST_INSERT_ROWID(). Duplicate
        /// names are allowed.
        /// </summary>
        public static int Add(GroupVideo group)
        {
            string sql = "INSERT INTO groupvideo (groupName) VALUES(@groupname);" +
                "SELECT LAST_INSERT_ROWID()";
            var id = DBManager.ExecuteScalar(sql, new Dictionary<string, object>()
                {
                    { "groupname", group.GroupName }
                });

            return Convert.ToInt32(id);
        }

        /// <summary>
        /// Lists every video group, unordered. It gives an empty list when there are none.
        /// </summary>
        public static List<GroupVideo> GetList()
        {
            string sql = "SELECT * FROM groupvideo";
            List<GroupVideo> groups = new List<GroupVideo>();
            using (SQLiteConnection conn = DBManager.GetConnection())
            using (var rdr = DBManager.GetCommand(sql, conn).ExecuteReader())
            {
                if (rdr.HasRows)
                {
                    while (rdr.Read())
                    {
                        GroupVideo group = new GroupVideo();
                        group.ID = Convert.ToInt32(rdr["ID"]);
                        group.GroupName = rdr["groupName"].ToString();
                        groups.Add(group);
                    }
                }

            }

            return groups;
        }

        /// <summary>
        /// Removes only the groupvideo row. Videos saved under this id are deleted through
        /// FavVideoModel.DeleteGroupVideo.
        /// </summary>
        public static bool Delete(int groupid)
        {
            string sql="DELETE FROM groupvideo WHERE ID=@groupid";
           var r= DBManager.ExecuteNonQuery(sql,new Dictionary<string, object>() { { "groupid",groupid} } );
            return r > 0;
        }

        /// <summary>
        /// Renames the group with id group.ID and returns false when no such row exists.
        /// </summary>
        public static bool Update(GroupVideo group)
        {
            string sql = "UPDATE groupvideo SET groupName=@groupName WHERE ID=@groupid";
            var r = DBManager.ExecuteNonQuery(sql, new Dictionary<string, object>() { { "groupName",group.GroupName },{ "groupid",group.ID } });
            return r > 0;
        }


    }
}
