/*
 * Tests the saved-tag and saved-hashtag models on the shared test file. Each test makes its own
 * groups through the group models and works only with their ids, so rows that other tests leave in
 * the same file don't change its counts. The tests cover adding, lookup by id, listing, substring
 * search, existence checks scoped to a group, and deletion of one row or a whole group.
 */
using System.Linq;
using TuberankModels;
using Xunit;

namespace Tests
{
    public class FavTagTests
    {
        /// <summary>
        /// Each call adds a fresh group and returns its id, which keeps a test's rows apart from
        /// those of every other test.
        /// </summary>
        static int NewTagGroup()
        {
            return GroupTagModel.Add(new GroupTagModel.GroupTag() { GroupName = "tags" });
        }

        static int NewHashTagGroup()
        {
            return GroupHashTagModel.Add(new GroupHashTagModel.GroupHashTag() { GroupName = "hashtags" });
        }

        [Fact]
        public void SavedTags_AddFindSearchDelete()
        {
            int group = NewTagGroup();
            int cat = FavTagModel.Add(new FavTagModel.FavTag() { Tag = "cat videos", GroupID = group });
            int dog = FavTagModel.Add(new FavTagModel.FavTag() { Tag = "dog", GroupID = group });

            Assert.True(FavTagModel.IsExisting("dog", group));
            // With these two names, insertion order and alphabetical order agree, so this pins
            // down the contents but not which of the two orders GetList uses.
            Assert.Equal(new[] { "cat videos", "dog" }, FavTagModel.GetList(group).Select(t => t.Tag));
            var found = FavTagModel.GetTag(cat);
            // Comparing tuples checks id, text and group in one assertion and shows all three
            // values if it fails.
            Assert.Equal((cat, "cat videos", group), (found.ID, found.Tag, found.GroupID));
            // Single throws on zero or several rows, so this also checks that "do" does not match
            // "cat videos".
            Assert.Equal(dog, FavTagModel.Search("do", group).Single().ID);

            FavTagModel.Delete(cat);
            Assert.Equal(dog, FavTagModel.GetList(group).Single().ID);
            // Dog was the group's last row, so an empty list shows the group delete removed it.
            FavTagModel.DeleteGroupTag(group);
            Assert.Empty(FavTagModel.GetList(group));
        }

        [Fact]
        public void SavedHashtags_AddFindSearchDelete()
        {
            int group = NewHashTagGroup();
            int cat = FavHashTagModel.Add(new FavHashTagModel.FavHashTag() { HashTag = "#cats", GroupID = group });
            int dog = FavHashTagModel.Add(new FavHashTagModel.FavHashTag() { HashTag = "#dogs", GroupID = group });

            Assert.True(FavHashTagModel.IsExisting("#dogs", group));
            Assert.Equal(new[] { "#cats", "#dogs" }, FavHashTagModel.GetList(group).Select(t => t.HashTag));
            var found = FavHashTagModel.GetTag(cat);
            Assert.Equal((cat, "#cats", group), (found.ID, found.HashTag, found.GroupID));
            // "dog" is a substring of "#dogs" but not of "#cats", so exactly one row should match.
            Assert.Equal(dog, FavHashTagModel.Search("dog", group).Single().ID);

            FavHashTagModel.Delete(cat);
            Assert.Equal(dog, FavHashTagModel.GetList(group).Single().ID);
            FavHashTagModel.DeleteGroupHashtag(group);
            Assert.Empty(FavHashTagModel.GetList(group));
        }

        [Fact]
        public void IsExisting_IsScopedByGroup()
        {
            int tags = NewTagGroup(), otherTags = NewTagGroup();
            FavTagModel.Add(new FavTagModel.FavTag() { Tag = "news", GroupID = tags });
            Assert.True(FavTagModel.IsExisting("news", tags));
            // The same text saved in another group must not count as existing here.
            Assert.False(FavTagModel.IsExisting("news", otherTags));

            int hashtags = NewHashTagGroup(), otherHashtags = NewHashTagGroup();
            FavHashTagModel.Add(new FavHashTagModel.FavHashTag() { HashTag = "#news", GroupID = hashtags });
            Assert.True(FavHashTagModel.IsExisting("#news", hashtags));
            Assert.False(FavHashTagModel.IsExisting("#news", otherHashtags));
        }

        [Fact]
        public void Search_IgnoresCase_AndEmptyTextMatchesTheWholeGroupOnly()
        {
            int group = NewTagGroup(), other = NewTagGroup();
            FavTagModel.Add(new FavTagModel.FavTag() { Tag = "Cooking", GroupID = group });
            FavTagModel.Add(new FavTagModel.FavTag() { Tag = "baking", GroupID = group });
            FavTagModel.Add(new FavTagModel.FavTag() { Tag = "cooking", GroupID = other });

            // The upper-case "OOK" finds "Cooking" but not "baking", and not the lower-case
            // "cooking" in the other group, so the search must ignore case and stay inside the
            // group.
            Assert.Equal("Cooking", FavTagModel.Search("OOK", group).Single().Tag);
            // Null and empty text are both expected to return the whole group: two rows here, not
            // the third row in the other group.
            Assert.Equal(2, FavTagModel.Search(null, group).Count);
            Assert.Equal(2, FavTagModel.Search("", group).Count);

            int hashtags = NewHashTagGroup();
            FavHashTagModel.Add(new FavHashTagModel.FavHashTag() { HashTag = "#Travel", GroupID = hashtags });
            Assert.Single(FavHashTagModel.Search("TRAV", hashtags));
            Assert.Single(FavHashTagModel.Search(null, hashtags));
        }

        [Fact]
        public void GetTag_OfUnknownId_GivesEmptyRow()
        {
            // An id no row has is expected to give an object whose ID is the default 0, not null;
            // a null would throw on the ID access.
            Assert.Equal(0, FavTagModel.GetTag(int.MaxValue).ID);
            Assert.Equal(0, FavHashTagModel.GetTag(int.MaxValue).ID);
        }
    }
}
