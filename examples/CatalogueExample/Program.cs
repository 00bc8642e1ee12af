// One short example of GalriVio.Core, used as a caller would: the catalogue from the site at the
// address given, its local cache, the record of local apps and a settings file.
// Usage: dotnet run --project examples/CatalogueExample -- http://127.0.0.1:5080
using GalriVio.Core;
using GalriVio.Core.Helpers;
using GalriVio.Core.Models;
using GalriVio.Core.Models.LiteDataBase;
using GalriVio.Core.Services;

GlobalVariable.ApiBaseUrl = args[0];
var service = new ApplicationDataService();
var apps = (await service.GetAllAppsAsync()).ToList();
foreach (var app in apps)
{
    Console.WriteLine($"App {app.Id}: {app.Title} {app.LastReleaseNo} ({app.PathOpenApplication})");
}
var first = await service.GetAppByIdAsync(apps[0].Id);
Console.WriteLine($"App by id {first.Id}: {first.Title}");
Console.WriteLine("Releases: " + await service.GetAppReleasesAsync());

foreach (var app in apps)
{
    await ApplicationLiteDB.Instance.InsertApplicationAsync(app);
}
Console.WriteLine("Cached apps: " + await ApplicationLiteDB.Instance.GetCountAsync());
foreach (var app in await ApplicationLiteDB.Instance.GetApplicationsAsync())
{
    Console.WriteLine($"  cached {app.Id}: {app.Title}");
}

var local = new AppLocal { Id = first.Id.ToString(), AppName = first.Title, AppPath = first.PathOpenApplication };
AppLocalLiteDb.Instance.Delete(local.Id);
AppLocalLiteDb.Instance.Add(local);
var stored = AppLocalLiteDb.Instance.ReadByAppName(first.Title)!;
Console.WriteLine($"Local app {stored.Id}: {stored.AppName} at {stored.AppPath}");

var folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "CallerelLuancher");
var files = new FileService();
files.Save(folder, "settings.json", new Dictionary<string, string> { ["AppVersion"] = GlobalVariable.AppVersion, ["ApiBaseUrl"] = GlobalVariable.ApiBaseUrl });
Console.WriteLine("Settings: " + await Json.StringifyAsync(files.Read<Dictionary<string, string>>(folder, "settings.json")));
