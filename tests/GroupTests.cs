/*
 * Tests add, list, rename and delete on the four group models. Rows are found by the ids that Add
 * returns, using Single and DoesNotContain, because the shared file also holds groups from other
 * tests. Update and Delete are expected to return true when the id exists and false when it does
 * not. Channel groups also have Get by id, which gives null for an unknown id.
 */
using System.Linq;
using TuberankModels;
using Xunit;

namespace Tests
{
    public class GroupTests
    {
        [Fact]
        public void VideoGroups_AddListRenameDelete()
        {
            int a = GroupVideoModel.Add(new GroupVideoModel.GroupVideo() { GroupName = "Music" });
            int b = GroupVideoModel.Add(new GroupVideoModel.GroupVideo() { GroupName = "Games" });
            // Single on the id finds this row among all the groups in the file and throws if the
            // id matches no row or several.
            Assert.Equal("Music", GroupVideoModel.GetList().Single(g => g.ID == a).GroupName);

            // Update is expected to match on ID and replace only the name.
            Assert.True(GroupVideoModel.Update(new GroupVideoModel.GroupVideo() { ID = a, GroupName = "Songs" }));
            Assert.True(GroupVideoModel.Delete(b));
            var list = GroupVideoModel.GetList();
            Assert.Equal("Songs", list.Single(g => g.ID == a).GroupName);
            // A fresh list after the delete shows that the removal was stored, not just reported
            // as true.
            Assert.DoesNotContain(list, g => g.ID == b);
        }

        [Fact]
        public void TagGroups_AddListRenameDelete()
        {
            int a = GroupTagModel.Add(new GroupTagModel.GroupTag() { GroupName = "Music" });
            int b = GroupTagModel.Add(new GroupTagModel.GroupTag() { GroupName = "Games" });
            Assert.Equal("Music", GroupTagModel.GetList().Single(g => g.ID == a).GroupName);

            Assert.True(GroupTagModel.Update(new GroupTagModel.GroupTag() { ID = a, GroupName = "Songs" }));
            Assert.True(GroupTagModel.Delete(b));
            var list = GroupTagModel.GetList();
            Assert.Equal("Songs", list.Single(g => g.ID == a).GroupName);
            Assert.DoesNotContain(list, g => g.ID == b);
        }

        [Fact]
        public void HashtagGroups_AddListRenameDelete()
        {
            int a = GroupHashTagModel.Add(new GroupHashTagModel.GroupHashTag() { GroupName = "Music" });
            int b = GroupHashTagModel.Add(new GroupHashTagModel.GroupHashTag() { GroupName = "Games" });
            Assert.Equal("Music", GroupHashTagModel.GetList().Single(g => g.ID == a).GroupName);

            Assert.True(GroupHashTagModel.Update(new GroupHashTagModel.GroupHashTag() { ID = a, GroupName = "Songs" }));
            Assert.True(GroupHashTagModel.Delete(b));
            var list = GroupHashTagModel.GetList();
            Assert.Equal("Songs", list.Single(g => g.ID == a).GroupName);
            Assert.DoesNotContain(list, g => g.ID == b);
        }

        [Fact]
        public void ChannelGroups_AddGetListRenameDelete()
        {
            int a = GroupChannelModel.Add(new GroupChannelModel.GroupChannel() { GroupName = "News" });
            // Only channel groups are read back one at a time; the other tests check their names
            // through GetList.
            Assert.Equal("News", GroupChannelModel.Get(a).GroupName);
            Assert.Contains(GroupChannelModel.GetList(), g => g.ID == a);

            Assert.True(GroupChannelModel.Update(new GroupChannelModel.GroupChannel() { ID = a, GroupName = "Daily" }));
            Assert.Equal("Daily", GroupChannelModel.Get(a).GroupName);
            // The renamed group is deleted at once, and the list read afterwards confirms that it
            // is gone.
            Assert.True(GroupChannelModel.Delete(a));
            Assert.DoesNotContain(GroupChannelModel.GetList(), g => g.ID == a);
        }

        [Fact]
        public void UnknownGroupId_UpdateAndDeleteGiveFalse_GetGivesNull()
        {
            // The file starts empty on each run and these tests add only a few rows, so the
            // autoincrement ids stay far below int.MaxValue, which matches no row.
            Assert.Null(GroupChannelModel.Get(int.MaxValue));
            Assert.False(GroupChannelModel.Update(new GroupChannelModel.GroupChannel() { ID = int.MaxValue, GroupName = "x" }));
            Assert.False(GroupChannelModel.Delete(int.MaxValue));
            // Each model gets a miss check for Update or for Delete.
            Assert.False(GroupVideoModel.Update(new GroupVideoModel.GroupVideo() { ID = int.MaxValue, GroupName = "x" }));
            Assert.False(GroupTagModel.Delete(int.MaxValue));
            Assert.False(GroupHashTagModel.Delete(int.MaxValue));
        }
    }
}
