/*
 * Runs ApplicationDataService against the WordPressApi server, started as a child process on a
 * free loopback port and fed a generated catalogue file. The service finds the server through the
 * static GlobalVariable.ApiBaseUrl. After waiting for the server, the test creates an app, lists
 * it, updates one acf field, reads it back and deletes it. The process is killed in finally,
 * whatever the outcome.
 */
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using GalriVio.Core;
using GalriVio.Core.Services;
using Newtonsoft.Json.Linq;

namespace GalriVio.Tests;

public class CatalogueServiceTests
{
    [Fact]
    public async Task ApplicationDataService_ReadsAndChangesTheCatalogue()
    {
        var data = Path.Combine(TestEnvironment.Home, "catalogue.json");
        // Ten apps and eleven releases fill the stand-in's first page of ten; what follows is on the second.
        var apps = Enumerable.Range(1, 10).Select(i => $$"""{"id": {{i}}, "name": "App {{i}}", "acf": {"latest_release_id": {{i}} } }""");
        var releases = Enumerable.Range(30, 10).Select(i => $$"""{"id": {{i}}, "app": 1, "release_no": "1.0.0"}""")
            .Append("""{"id": 40, "app": 1, "release_no": "3.0.0"}""");
        File.WriteAllText(data, $$"""{"apps": [{{string.Join(",", apps)}}], "releases": [{{string.Join(",", releases)}}]}""");
        // Binding port 0 lets the system pick a free port. The listener is then stopped so the
        // server process can bind that port.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        var port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        using var stub = Process.Start("dotnet", [Path.Combine(AppContext.BaseDirectory, "WordPressApi.dll"), port.ToString(), data]);
        try
        {
            GlobalVariable.ApiBaseUrl = $"http://127.0.0.1:{port}";
            var service = new ApplicationDataService();
            for (var tries = 0; ; tries++)
            {
                // The 3.0.0 release is the eleventh, so it matches only once the service reads
                // page two. Connection errors while the server starts are retried every 200 ms, up
                // to 100 times; after that the exception propagates.
                try { Assert.Contains("\"release_no\":\"3.0.0\"", await service.GetAppReleasesAsync()); break; }
                catch (HttpRequestException) when (tries < 100) { await Task.Delay(200); }
            }

            var created = JObject.Parse(await service.CreateAppAsync(
                """{"name": "Notes", "slug": "notes", "acf": {"app_key": "k1", "latest_release_no": "1.0", "latest_release_id": "40", "app_local_file_path": "Notes.exe"}}"""));
            var id = (int)created["id"]!;
            var all = await service.GetAllAppsAsync();
            // Ten seeded apps plus the new one make eleven, so this list also spans two pages.
            Assert.Equal(11, all.Count());
            var listed = Assert.Single(all, app => app.Id == id);
            Assert.Equal((id, "Notes", "notes", 40, "Notes.exe"), (listed.Id, listed.Title, listed.Slug, listed.LastReleaseId, listed.PathOpenApplication));

            // The server merges acf field by field, so app_key k1 survives this update.
            await service.UpdateAppAsync(id, """{"acf": {"latest_release_no": "1.1"}}""");
            var read = await service.GetAppByIdAsync(id);
            Assert.Equal(("1.1", "k1"), (read.LastReleaseNo, read.AppKey));

            await service.DeleteAppAsync(id);
            Assert.Equal(10, (await service.GetAllAppsAsync()).Count());
            await Assert.ThrowsAsync<HttpRequestException>(() => service.GetAppByIdAsync(id));
        }
        finally
        {
            stub.Kill(true);
        }
    }
}
