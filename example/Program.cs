/*
 * Runs against example.db and creates a new tag group on each run. A tag is added only when
 * IsExisting says it is not yet in that group, so the repeated "pasta" is expected to take the
 * already-saved branch.
 */
using System;
using TuberankModels;

// Saves a few tags in a new tag group of example.db, then reads them back.
DBManager.DBPath = "example.db";

int groupid = GroupTagModel.Add(new GroupTagModel.GroupTag() { GroupName = "Cooking" });
Console.WriteLine("Tag group " + groupid + " created");

foreach (var tag in new[] { "pasta", "Pizza dough", "pasta" })
{
    if (FavTagModel.IsExisting(tag, groupid))
    {
        Console.WriteLine("Already saved: " + tag);
        continue;
    }
    int id = FavTagModel.Add(new FavTagModel.FavTag() { Tag = tag, GroupID = groupid });
    Console.WriteLine("Saved " + FavTagModel.GetTag(id).Tag + " as " + id);
}

foreach (var tag in FavTagModel.Search("PIZ", groupid))
{
    Console.WriteLine("Found by \"PIZ\": " + tag.Tag);
}
Console.WriteLine("Tags in the group: " + FavTagModel.GetList(groupid).Count);
