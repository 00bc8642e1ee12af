/*
 * Checks the core helpers one at a time. FileService works on a folder under TestEnvironment.Home,
 * and Json does a round trip. The ApplicationLiteDB and AppLocalLiteDb tests go through each
 * singleton's Instance. AppCallerel.FromJson is checked on parsed catalogue items.
 */
using GalriVio.Core.Contracts.Services;
using GalriVio.Core.Helpers;
using GalriVio.Core.Models;
using GalriVio.Core.Models.LiteDataBase;
using GalriVio.Core.Services;
using Newtonsoft.Json.Linq;

namespace GalriVio.Tests;

public class CoreTests
{
    [Fact]
    public void FileService_SavesReadsAndDeletesSettings()
    {
        IFileService files = new FileService();
        var folder = Path.Combine(TestEnvironment.Home, "settings");

        files.Save(folder, "theme.json", new Dictionary<string, string> { ["Theme"] = "Dark" });
        Assert.Equal("Dark", files.Read<Dictionary<string, string>>(folder, "theme.json")["Theme"]);
        // A missing file reads as null instead of throwing.
        Assert.Null(files.Read<Dictionary<string, string>>(folder, "missing.json"));

        // Deleting a missing file or a null name must return quietly; either exception would fail
        // the test.
        files.Delete(folder, "missing.json");
        files.Delete(folder, null!);
        files.Delete(folder, "theme.json");
        Assert.Null(files.Read<Dictionary<string, string>>(folder, "theme.json"));
    }

    [Fact]
    public async Task Json_RoundTripsAnObject()
    {
        var text = await Json.StringifyAsync(new AppLocal { Id = "7", AppName = "Notes" });
        var back = await Json.ToObjectAsync<AppLocal>(text);
        Assert.Equal("Notes", back!.AppName);
        Assert.Equal("7", back.Id);
    }

    [Fact]
    public async Task ApplicationLiteDB_CachesTheCatalogue()
    {
        var db = ApplicationLiteDB.Instance;
        await db.InsertApplicationAsync(new AppCallerel { Id = 1, Title = "First" });
        // A second insert with Id 1 must neither replace nor add: the count stays three and the
        // title stays First.
        await db.InsertApplicationAsync(new AppCallerel { Id = 1, Title = "Again" });
        await db.InsertApplicationsAsync(new[] { new AppCallerel { Id = 2, Title = "Second" }, new AppCallerel { Id = 3, Title = "Third" } }.AsEnumerable());

        Assert.Equal(3, await db.GetCountAsync());
        Assert.Equal(new[] { "First", "Second", "Third" }, (await db.GetApplicationsAsync()).Select(a => a.Title));
        Assert.Equal("First", (await db.GetApplicationByIdAsync(1)).Title);

        await db.UpdateApplicationAsync(new AppCallerel { Id = 2, Title = "Renamed" });
        Assert.Equal("Renamed", (await db.GetApplicationByIdAsync(2)).Title);

        await db.DeleteApplicationAsync(3);
        Assert.False(await db.IsExistByIdAsync(3));
        Assert.True(await db.IsExistByIdAsync(2));
        // An id that is no longer stored reads back as null.
        Assert.Null(await db.GetApplicationByIdAsync(3));
    }

    [Fact]
    public void AppLocalLiteDb_KeepsTheLocalApps()
    {
        var db = AppLocalLiteDb.Instance;
        db.Add(new AppLocal { Id = "a1", AppName = "Notes", AppPath = "notes/Notes.exe" });
        db.Add(new AppLocal { Id = "a2", AppName = "Paint", AppPath = "paint/Paint.exe" });
        Assert.Equal("notes/Notes.exe", db.ReadByAppName("Notes")!.AppPath);

        // Update takes the new name and icon but keeps the stored AppPath, as the next assertion
        // checks. An unknown Id returns false.
        Assert.True(db.Update(new AppLocal { Id = "a1", AppName = "Notes 2", AppPath = "other", AppIcon = "icon.png" }));
        var updated = db.ReadByAppName("Notes 2")!;
        Assert.Equal(("icon.png", "notes/Notes.exe"), (updated.AppIcon, updated.AppPath));
        Assert.False(db.Update(new AppLocal { Id = "none", AppName = "X" }));

        // Delete also reports an unknown Id with false, while deleting a1 leaves only Paint.
        Assert.False(db.Delete("none"));
        Assert.True(db.Delete("a1"));
        Assert.Equal(new[] { "Paint" }, db.ReadAll().Select(a => a.AppName));
        Assert.True(db.DeleteAll());
        Assert.Empty(db.ReadAll());
    }

    /// <summary>
    /// The release id may be a number or a numeric string; text that is no number, such as soon,
    /// becomes 0.
    /// </summary>
    [Theory]
    [InlineData("7", 7)]
    [InlineData("\"8\"", 8)]
    [InlineData("\"soon\"", 0)]
    public void FromJson_ReadsTheReleaseId(string releaseId, int expected)
    {
        // Doubled braces are literal braces of the interpolated string, so the first case parses
        // {"id": 5, "name": "Notes", "acf": {"latest_release_id": 7}}.
        var item = JObject.Parse($"{{\"id\": 5, \"name\": \"Notes\", \"acf\": {{\"latest_release_id\": {releaseId}}}}}");
        var app = AppCallerel.FromJson(item);
        Assert.Equal((5, "Notes", expected), (app.Id, app.Title, app.LastReleaseId));
    }

    [Fact]
    public void FromJson_RejectsNull()
    {
        Assert.Throws<ArgumentNullException>(() => AppCallerel.FromJson(null!));
    }
}
