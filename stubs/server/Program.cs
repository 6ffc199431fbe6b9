// Stand-in for the science site's JSON web service (index.php) and its pictures (upload/), which
// can't be had here: a small working replacement that serves them from a data file.
// Start: dotnet Server.dll --urls http://127.0.0.1:PORT [--data PATH]; the app reaches it through
// http_proxy=http://127.0.0.1:PORT. The pictures are in upload/ beside the data file.
using System.Text.Json.Nodes;

var app = WebApplication.CreateBuilder(args).Build();
var dataPath = Path.GetFullPath(app.Configuration["data"] ?? Path.Combine(AppContext.BaseDirectory, "data.json"));
var data = JsonNode.Parse(File.ReadAllText(dataPath));
var pictures = Path.Combine(Path.GetDirectoryName(dataPath), "upload");

// mod=NAME_json: a list NAME of the data, paged by page=N (the picture list six a page, the others
// five), or an article of NAME by its id.
app.MapGet("/index.php", (HttpRequest request) =>
{
    string mod = request.Query["mod"];
    var name = mod != null && mod.EndsWith("_json") ? mod[..^5] : "";
    var found = data[name];
    if (found is JsonArray list && int.TryParse(request.Query["page"], out var page) && page > 0)
    {
        var size = name == "tupian_list" ? 6 : 5;
        var entries = list.Skip((page - 1) * size).Take(size).Select(entry => entry.DeepClone());
        return Results.Json(new JsonObject { [name] = new JsonArray(entries.ToArray()) });
    }
    if (found is JsonObject articles && articles[request.Query["id"].ToString()] is JsonObject article)
        return Results.Json(article);
    return Results.NotFound();
});

app.MapGet("/upload/{file}", (string file) =>
{
    var path = Path.Combine(pictures, file);
    return File.Exists(path) ? Results.File(path, "image/png") : Results.NotFound();
});

app.Run();
