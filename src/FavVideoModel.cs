/*
 * Saves video details under a group in the favvideo table and reads them back. Array fields are
 * flattened to comma-joined text by GetKeywordsString on the way in and split again by Get on the
 * way out. All reads share Get's column mapping, so the insert column list and Get must change
 * together. Lookups by video id come in two scopes: IsExisting checks all groups, while
 * GetVideoInfo and Delete(string, int) look within one group.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;

namespace TuberankModels
{
    public static class FavVideoModel
    {
        /// <summary>
        /// One favvideo row. The count fields are long because Get reads them with Convert.ToInt64.
        /// </summary>
        public class FavVideo
        {
            public int ID;
            public string Title;
            public string Description;
            public string[] Keywords;
            public string[] HashTags;
            public long ViewCount;
            public long LikeCount;
            public long DislikeCount;
            public long CommentCount;
            /// <summary>
            /// Stays at default(DateTime) when the stored value is NULL, because Get then skips the
            /// assignment.
            /// </summary>
            public DateTime PublishedDate ;
            public string Thumbnail ;
            public string VideoId;
            public string URL;
            public int GroupID;
            public string Category;
            public string ChannelID;
            public string ChannelTitle;

        }

        /// <summary>
        /// Joins with a comma, so ["a","b"] becomes "a,b". Both null and an empty array become the
        /// empty string.
        /// </summary>
        private static string GetKeywordsString(string[] keywords)
        {
            if (keywords != null && keywords.Length > 0)
                return String.Join(",", keywords);

            return string.Empty;
        }
        /// <summary>
        /// Counts matches across every group, so a video saved in any group makes this true, even
        /// if it is absent from the group a caller has in mind.
        /// </summary>
        public static bool IsExisting(string videoid)
        {
            var s = DBManager.ExecuteScalar("SELECT COUNT(videoid) FROM favvideo WHERE videoid=@videoid",
                new Dictionary<string, object>()
                {
                    {"videoid", videoid }
                });
            return Convert.ToInt32(s) > 0;
        }
        /// <summary>
        /// The dictionary keys must match the @ names in the statement. Keywords and HashTags are
        /// stored as comma-joined strings. The final SELECT LAST_INSERT_ROWID() supplies the
        /// returned id. No duplicate check happens here, so the same video can be inserted more
        /// than once unless the caller checks first.
        /// </summary>
        public static int Add(FavVideo favVideo)
        {
            string sql = "INSERT INTO favvideo (title, description, keywords, hashtags, viewcount, likecount, dislikecount, commentcount, publisheddate, thumbnail, url, videoid, groupid, category, channelid, channeltitle) " + 
                " VALUES(@title, @description, @keywords, @hashtags, @viewcount, @likecount, @dislikecount, @commentcount, @publisheddate, @thumbnail, @url, @videoid, @groupid, @category, @channelid, @channeltitle);" +
                "SELECT LAST_INSERT_ROWID()";

            var id = DBManager.ExecuteScalar(sql, new Dictionary<string, object>()
            {
                { "title", favVideo.Title },
                { "description", favVideo.Description },
                { "keywords", GetKeywordsString(favVideo.Keywords) },
                { "hashtags", GetKeywordsString(favVideo.HashTags) },
                { "viewcount", favVideo.ViewCount },
                { "likecount", favVideo.LikeCount },
                { "dislikecount", favVideo.DislikeCount },
                { "commentcount", favVideo.CommentCount },
                { "publisheddate", favVideo.PublishedDate },
                { "thumbnail", favVideo.Thumbnail },
                { "url", favVideo.URL },
                { "videoid", favVideo.VideoId },
                { "groupid",favVideo.GroupID },
                { "category", favVideo.Category },
                {"channelid", favVideo.ChannelID },
                   {"channeltitle", favVideo.ChannelTitle }

            });
            return Convert.ToInt32(id);

        }



        /// <summary>
        /// Looks up one video within one group and returns only the first matching row. Returns
        /// null when the group has no row with that video id.
        /// </summary>
        public static FavVideo GetVideoInfo(string vid, int groupid)
        {
            string sql = "SELECT * FROM favvideo WHERE videoid=@vid AND groupid=@groupid;";

            using (SQLiteConnection conn = DBManager.GetConnection())
            using (SQLiteDataReader rdr = DBManager.GetReader(sql, conn, new Dictionary<string, object>() { { "vid", vid }, { "groupid", groupid } }))
            {
                if (rdr.HasRows)
                {
                    rdr.Read();
                    return Get(rdr);

                }
                else
                    return null;
            }
        }


       
        /// <summary>
        /// Returns every video of the group with no ordering guarantee. It returns an empty list
        /// when there are none.
        /// </summary>
        public static List<FavVideo> GetList(int groupid)
        {
            string sql = "SELECT * FROM favvideo WHERE groupid=@groupid";
            var list = new List<FavVideo>();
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
        private static FavVideo Get(SQLiteDataReader rdr)
        {
            FavVideo favvideo = new FavVideo();
            favvideo.ID = Convert.ToInt32(rdr["ID"].ToString());
            favvideo.Title = rdr["title"].ToString();
            favvideo.Description = rdr["description"].ToString();
            // Split is the reverse of GetKeywordsString only for non-empty arrays whose items
            // contain no comma. An empty stored string comes back as [""], a one-item array, not
            // an empty array. An item "x,y" saved earlier returns as two items.
            favvideo.Keywords = rdr["keywords"].ToString().Split(',') ;
            favvideo.HashTags = rdr["hashtags"].ToString().Split(',');
            favvideo.ViewCount = Convert.ToInt64(rdr["viewcount"]);
            favvideo.LikeCount = Convert.ToInt64(rdr["likecount"]);
            favvideo.DislikeCount = Convert.ToInt64(rdr["dislikecount"]);
            favvideo.CommentCount = Convert.ToInt64(rdr["commentcount"]);
            // A NULL column arrives as DBNull.Value, which Convert.ToDateTime would reject. This
            // check skips it and leaves the default date in place.
            var pdate= rdr["publisheddate"];
            if (pdate != null && pdate != DBNull.Value)
            {
                favvideo.PublishedDate = Convert.ToDateTime(pdate);
            }
            favvideo.Thumbnail = rdr["thumbnail"].ToString();
            favvideo.URL = rdr["url"].ToString();
            favvideo.VideoId = rdr["videoid"].ToString();
            favvideo.GroupID = Convert.ToInt32(rdr["groupid"]);
            favvideo.Category = rdr["category"].ToString();
            favvideo.ChannelID = rdr["channelid"].ToString();
            favvideo.ChannelTitle = rdr["channeltitle"].ToString();

            return favvideo;
        }

        /// <summary>
        /// Deletes by the database row id. The overload below deletes by video id and group
        /// instead.
        /// </summary>
        public static void Delete(int id)
        {

            DBManager.ExecuteNonQuery("DELETE FROM favvideo WHERE id = @id;",  new Dictionary<string, object>()
                {
                    { "id", id }
                } );

        }

        /// <summary>
        /// Removes all saved videos belonging to the group, touching only the favvideo table.
        /// </summary>
        public static void DeleteGroupVideo(int groupid)
        {

            DBManager.ExecuteNonQuery("DELETE FROM favvideo WHERE groupid=@groupid;", new Dictionary<string, object>()
                {
                  { "groupid",groupid }
                });

        }
        /// <summary>
        /// Removes the video only from the given group. Copies saved under other groups stay.
        /// </summary>
        public static void Delete(string videoid, int groupid)
        {

            DBManager.ExecuteNonQuery("DELETE FROM favvideo WHERE videoid=@videoid AND groupid=@groupid;", new Dictionary<string, object>()
                {
                    { "videoid", videoid },
                      { "groupid",groupid }
                });

        }

        /// <summary>
        /// Matches txt as a substring of the title, description, keywords or hashtags. Because
        /// keywords and hashtags are stored comma-joined, a search such as "o,b" can match the
        /// stored text "foo,bar" across two items. A null txt is sent as the empty string, which
        /// returns every row where at least one of the four columns is non-null.
        /// </summary>
        public static List<FavVideo> Search(string txt, int groupid)
        {
            string sql = "SELECT * FROM favvideo WHERE groupid=@groupid AND (title LIKE '%' || @txt || '%' OR description LIKE '%' || @txt || '%' OR keywords LIKE '%' || @txt || '%' OR hashtags LIKE '%' || @txt || '%') COLLATE NOCASE";
            var list = new List<FavVideo>();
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
    }
}
