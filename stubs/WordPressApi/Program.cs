// Stand-in for the catalogue site's WordPress REST API: only the "app" and "app-release" routes
// that GalriVio.Core's ApplicationDataService calls. Records live in memory, loaded at start from
// a JSON data file holding { "apps": [...], "releases": [...] }; query parameters are ignored.
// Usage: dotnet run --project stubs/WordPressApi -- PORT DATAFILE
using System.Text.Json.Nodes;

var data = JsonNode.Parse(File.ReadAllText(args[1]))!;
var apps = new SortedDictionary<int, JsonObject>();
foreach (var stored in data["apps"]!.AsArray())
{
    apps[(int)stored!["id"]!] = stored.AsObject();
}
var releases = data["releases"]!;

var web = WebApplication.CreateBuilder().Build();
const string route = "/wp-json/wp/v2/app";

web.MapGet(route, () => { lock (apps) return Send(new JsonArray(apps.Values.Select(a => a.DeepClone()).ToArray())); });
web.MapGet(route + "/{id:int}", (int id) => { lock (apps) return Send(apps.GetValueOrDefault(id)); });
web.MapGet("/wp-json/wp/v2/app-release", () => Send(releases));

web.MapPost(route, async (HttpRequest request) =>
{
    var app = (await JsonNode.ParseAsync(request.Body))!.AsObject();
    lock (apps)
    {
        var id = apps.Count == 0 ? 1 : apps.Keys.Max() + 1;
        app["id"] = id;
        apps[id] = app;
        return Results.Text(app.ToJsonString(), "application/json", statusCode: 201);
    }
});

web.MapPut(route + "/{id:int}", async (int id, HttpRequest request) =>
{
    var fields = (await JsonNode.ParseAsync(request.Body))!.AsObject();
    lock (apps)
    {
        if (!apps.TryGetValue(id, out var app))
        {
            return Results.NotFound();
        }
        Merge(app, fields);
        return Send(app);
    }
});

web.MapDelete(route + "/{id:int}", (int id) => { lock (apps) return Send(apps.Remove(id, out var app) ? app : null); });

web.Run($"http://127.0.0.1:{args[0]}");

static IResult Send(JsonNode? node) =>
    node is null ? Results.NotFound() : Results.Text(node.ToJsonString(), "application/json");

// Posted objects (such as "acf") merge field by field; any other value replaces the stored one.
static void Merge(JsonObject into, JsonObject fields)
{
    foreach (var (key, value) in fields.ToList())
    {
        if (value is JsonObject inner && into[key] is JsonObject stored)
        {
            Merge(stored, inner);
        }
        else
        {
            into[key] = value?.DeepClone();
        }
    }
}
