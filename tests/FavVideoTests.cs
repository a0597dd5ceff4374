/*
 * Tests the saved-video model. NewVideo fills every column, AssertSame compares each field after
 * the read-back, and the tests cover lookup by video id within a group, search across the text
 * columns, existence across groups, the three delete forms, and how empty lists come back. Counts
 * above the int range and a fixed date check that numbers and dates are stored without loss.
 */
using System;
using System.Linq;
using TuberankModels;
using Xunit;

namespace Tests
{
    public class FavVideoTests
    {
        static int NewGroup()
        {
            return GroupVideoModel.Add(new GroupVideoModel.GroupVideo() { GroupName = "videos" });
        }

        static FavVideoModel.FavVideo NewVideo(string videoid, int groupid)
        {
            // ViewCount, LikeCount and CommentCount are above 2147483647 (Int32.MaxValue), so a
            // column or read that truncated to 32 bits would fail AssertSame.
            return new FavVideoModel.FavVideo()
            {
                Title = "Bread at home",
                Description = "A slow loaf",
                Keywords = new[] { "bread", "baking" },
                HashTags = new[] { "#sourdough", "#yeast" },
                ViewCount = 5000000000L,
                LikeCount = 3000000000L,
                DislikeCount = 7,
                CommentCount = 2200000000L,
                PublishedDate = new DateTime(2024, 5, 6, 7, 8, 9),
                Thumbnail = "thumb.jpg",
                VideoId = videoid,
                URL = "watch?v=" + videoid,
                GroupID = groupid,
                Category = "Food",
                ChannelID = "UC1",
                ChannelTitle = "Kitchen"
            };
        }

        static void AssertSame(FavVideoModel.FavVideo want, FavVideoModel.FavVideo got)
        {
            // ID is left out, because `want` comes from NewVideo and only the first test copies
            // the new id onto it.
            Assert.Equal(
                (want.Title, want.Description, want.ViewCount, want.LikeCount, want.DislikeCount, want.CommentCount, want.PublishedDate),
                (got.Title, got.Description, got.ViewCount, got.LikeCount, got.DislikeCount, got.CommentCount, got.PublishedDate));
            Assert.Equal(
                (want.Thumbnail, want.VideoId, want.URL, want.GroupID, want.Category, want.ChannelID, want.ChannelTitle),
                (got.Thumbnail, got.VideoId, got.URL, got.GroupID, got.Category, got.ChannelID, got.ChannelTitle));
            // The arrays are compared apart from the tuples: a tuple compares string[] by
            // reference, while Assert.Equal compares the elements.
            Assert.Equal(want.Keywords, got.Keywords);
            Assert.Equal(want.HashTags, got.HashTags);
        }

        [Fact]
        public void SavedVideos_AddReadSearchDelete()
        {
            int group = NewGroup();
            var video = NewVideo("v1", group);
            // The id is kept on the object because Search and the first Delete below work by this
            // row id.
            video.ID = FavVideoModel.Add(video);
            AssertSame(video, FavVideoModel.GetVideoInfo("v1", group));
            AssertSame(video, FavVideoModel.GetList(group).Single());
            // "loaf" occurs only in the Description, so this match comes from that column.
            Assert.Equal(video.ID, FavVideoModel.Search("loaf", group).Single().ID);

            FavVideoModel.Delete(video.ID);
            Assert.Empty(FavVideoModel.GetList(group));
            FavVideoModel.Add(NewVideo("v2", group));
            // This delete works by video id and group, not by row id, and is expected to remove
            // the v2 row.
            FavVideoModel.Delete("v2", group);
            Assert.Empty(FavVideoModel.GetList(group));
            FavVideoModel.Add(NewVideo("v3", group));
            FavVideoModel.Add(NewVideo("v4", group));
            // Both v3 and v4 must go, which shows the group delete is not limited to one row.
            FavVideoModel.DeleteGroupVideo(group);
            Assert.Empty(FavVideoModel.GetList(group));
        }

        [Fact]
        public void IsExisting_CountsAVideoSavedInAnyGroup()
        {
            // No other test uses the id "anywhere", and each run starts on a new file, so it is
            // absent at first.
            Assert.False(FavVideoModel.IsExisting("anywhere"));
            FavVideoModel.Add(NewVideo("anywhere", NewGroup()));
            Assert.True(FavVideoModel.IsExisting("anywhere"));
        }

        [Fact]
        public void Search_ReachesEveryTextColumn_InOneGroupOnly()
        {
            int group = NewGroup(), other = NewGroup();
            FavVideoModel.Add(NewVideo("s1", group));
            FavVideoModel.Add(NewVideo("s2", other));

            // Each term hits a different column (title, description, keywords, hashtags), and the
            // first and third differ in case from the stored text. The s2 copy in the other group
            // has the same text but must not match.
            foreach (var txt in new[] { "AT HOME", "slow", "BAKING", "#yeast" })
            {
                Assert.Equal("s1", FavVideoModel.Search(txt, group).Single().VideoId);
            }
            Assert.Empty(FavVideoModel.Search("pizza", group));
            // Null text is expected to return the whole group, which holds only s1.
            Assert.Single(FavVideoModel.Search(null, group));
        }

        [Fact]
        public void DeleteByVideoId_LeavesTheCopyInAnotherGroup()
        {
            int group = NewGroup(), other = NewGroup();
            FavVideoModel.Add(NewVideo("twice", group));
            FavVideoModel.Add(NewVideo("twice", other));

            FavVideoModel.Delete("twice", group);
            // A missing video gives null here, whereas FavTagModel.GetTag of an unknown id gives
            // an object with ID 0.
            Assert.Null(FavVideoModel.GetVideoInfo("twice", group));
            Assert.NotNull(FavVideoModel.GetVideoInfo("twice", other));
        }

        [Fact]
        public void EmptyKeywords_ReadBackAsOneEmptyString()
        {
            int group = NewGroup();
            var video = NewVideo("bare", group);
            // An empty array and null are both expected to come back as a one-element array that
            // holds an empty string, so code that counts keywords on a read-back sees one.
            video.Keywords = new string[0];
            video.HashTags = null;
            FavVideoModel.Add(video);

            var got = FavVideoModel.GetVideoInfo("bare", group);
            Assert.Equal(new[] { "" }, got.Keywords);
            Assert.Equal(new[] { "" }, got.HashTags);
        }
    }
}
