// Stand-in for the catalogue site's WordPress REST API: only the "app" and "app-release" routes
// that GalriVio.Core's ApplicationDataService calls. Records live in memory, loaded at start from
// a JSON data file holding { "apps": [...], "releases": [...] }. Lists come ten to a page, as
// WordPress serves them by default: the "page" parameter picks one, the X-WP-TotalPages header
// counts them and a page past the last is refused; other query parameters are ignored.
// Usage: dotnet run --project stubs/WordPressApi -- PORT DATAFILE
using System.Text.Json.Nodes;

var data = JsonNode.Parse(File.ReadAllText(args[1]))!;
var apps = new SortedDictionary<int, JsonObject>();
foreach (var stored in data["apps"]!.AsArray())
{
    apps[(int)stored!["id"]!] = stored.AsObject();
}
var releases = data["releases"]!.AsArray();

var web = WebApplication.CreateBuilder().Build();
const string route = "/wp-json/wp/v2/app";

web.MapGet(route, (HttpContext context) => { lock (apps) return Page(context, apps.Values.ToArray()); });
web.MapGet(route + "/{id:int}", (int id) => { lock (apps) return Send(apps.GetValueOrDefault(id)); });
web.MapGet("/wp-json/wp/v2/app-release", (HttpContext context) => Page(context, releases.ToArray()));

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

static IResult Page(HttpContext context, JsonNode?[] items)
{
    var page = int.TryParse(context.Request.Query["page"], out var asked) ? asked : 1;
    var pages = (items.Length + 9) / 10;
    context.Response.Headers["X-WP-TotalPages"] = pages.ToString();
    return page < 1 || page > Math.Max(pages, 1)
        ? Results.BadRequest()
        : Send(new JsonArray(items.Skip((page - 1) * 10).Take(10).Select(i => i!.DeepClone()).ToArray()));
}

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
