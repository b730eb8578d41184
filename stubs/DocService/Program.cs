// Stand-in for the Dorlefen document service, which can't be had here (see README): a small API
// that answers the add-in's REST calls from seed.json and from what is uploaded, kept in memory
// while it runs. Listens on 127.0.0.1:5080 unless --urls says otherwise.
using System.Text.Json.Nodes;

var app = WebApplication.CreateBuilder(args).Build();
var data = JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "seed.json")))!;
var tokens = new Dictionary<string, string>();
var contents = new Dictionary<int, byte[]>();
string[] suitabilities = ["S0", "S1", "S2", "S3", "S4", "S5", "S6", "S7"];
string[] tagLists = ["bim_originators", "bim_volumes", "bim_levels", "bim_doctypes", "bim_roles"];

IResult Message(string text, int status) => Results.Json(new { message = text }, statusCode: status);

// The form (empty for a GET), the caller's user name from access_token (null when the token is
// missing or unknown) and the project with that id if the user is one of its members.
async Task<(IFormCollection form, string? user, JsonObject? project)> Caller(HttpRequest request, int id = 0)
{
    var form = request.HasFormContentType ? await request.ReadFormAsync() : FormCollection.Empty;
    string? token = request.Query["access_token"].FirstOrDefault() ?? form["access_token"].FirstOrDefault();
    string? user = token != null && tokens.TryGetValue(token, out var name) ? name : null;
    var project = data["projects"]!.AsArray().Select(p => p!.AsObject())
        .FirstOrDefault(p => (int)p["project_id"]! == id && user != null && p["members"]![user] != null);
    return (form, user, project);
}

// The parts of a BIM name: seven '-' parts before the extension, the first the project's code.
string[]? BimParts(JsonObject project, string name)
{
    var parts = Path.GetFileNameWithoutExtension(name).Split('-');
    return parts.Length == 7 && parts[0] == (string)project["project_code"]! ? parts : null;
}

bool FirstFiveValid(JsonObject project, string[] parts) =>
    tagLists.Select((list, i) => project[list]!.AsObject().Any(tag => (string)tag.Value! == parts[i + 1])).All(valid => valid);

JsonObject? Find(JsonObject project, Func<JsonObject, bool> match) =>
    project["documents"]!.AsArray().Select(d => d!.AsObject()).FirstOrDefault(match);

List<int> Writable(JsonObject project, string user) =>
    project["members"]![user]!["write"]!.AsArray().Select(f => (int)f!).ToList();

app.MapPost("/oauth/token", async (HttpRequest request) =>
{
    var (form, _, _) = await Caller(request);
    if (form["grant_type"] != "password")
        return Results.Json(new { error = "unsupported_grant_type", error_description = "Only the password grant is supported." }, statusCode: 400);
    var known = data["users"]!.AsArray().Any(u => (string)u!["username"]! == form["username"] && (string)u["password"]! == form["password"]);
    if (!known)
        return Results.Json(new { error = "invalid_grant", error_description = "The user name or password is incorrect." }, statusCode: 400);
    string token = Guid.NewGuid().ToString("N");
    tokens[token] = form["username"]!;
    return Results.Json(new { access_token = token });
});

app.MapGet("/projects", async (HttpRequest request) =>
{
    var (_, user, _) = await Caller(request);
    if (user == null) return Message("The access token is missing or has expired.", 401);
    var projects = new JsonArray();
    foreach (var project in data["projects"]!.AsArray().Select(p => p!.AsObject()).Where(p => p["members"]![user] != null))
    {
        var view = project.DeepClone().AsObject();
        view.Remove("members");
        view.Remove("documents");
        view["user_in_client_group"] = project["members"]![user]!["client_group"]!.DeepClone();
        view["user_folder_write_permissions"] = project["members"]![user]!["write"]!.DeepClone();
        projects.Add(view);
    }
    return Results.Text(projects.ToJsonString(), "application/json");
});

app.MapPost("/project/{id:int}/file-vault/check-file", async (HttpRequest request, int id) =>
{
    var (form, user, project) = await Caller(request, id);
    if (user == null) return Message("The access token is missing or has expired.", 401);
    if (project == null) return Message("No such project.", 404);
    string name = form["file_name"].ToString();
    string identifier = Path.GetFileNameWithoutExtension(name);
    var parts = BimParts(project, name);
    var stored = Find(project, d => (string)d["file_name"]! == name);
    var answer = new JsonObject
    {
        ["file"] = stored?.DeepClone(),
        ["bim_named"] = parts != null,
        ["first_five_tags_valid"] = parts != null && FirstFiveValid(project, parts),
        ["tags"] = parts == null ? null : new JsonObject
        {
            ["bim_originator_code"] = parts[1], ["bim_zone_code"] = parts[2], ["bim_level_code"] = parts[3],
            ["bim_doctype_code"] = parts[4], ["bim_role_code"] = parts[5], ["bim_file_number"] = parts[6],
        },
        ["non_bim_name"] = (string?)stored?["description"] ?? identifier,
        ["identifier"] = identifier,
    };
    return Results.Text(answer.ToJsonString(), "application/json");
});

app.MapGet("/project/{id:int}/file-vault/generate-bim-file-numbers/{limit:int}", async (HttpRequest request, int id, int limit) =>
{
    var (_, user, project) = await Caller(request, id);
    if (user == null) return Message("The access token is missing or has expired.", 401);
    if (project == null) return Message("No such project.", 404);
    if (Writable(project, user).Count == 0) return Message("You may not write to any folder of this project.", 403);
    var used = project["documents"]!.AsArray().Select(d => BimParts(project, (string)d!["file_name"]!))
        .Where(parts => parts != null && int.TryParse(parts[6], out _)).Select(parts => int.Parse(parts![6])).ToHashSet();
    return Results.Json(new { bim_file_numbers = Enumerable.Range(1, int.MaxValue - 1).Where(n => !used.Contains(n)).Take(limit) });
});

app.MapPost("/project/{id:int}/file-vault", async (HttpRequest request, int id) =>
{
    var (form, user, project) = await Caller(request, id);
    if (user == null) return Message("The access token is missing or has expired.", 401);
    if (project == null) return Message("No such project.", 404);
    var messages = new Dictionary<string, string[]>();
    string status = form["bim_status_code"].FirstOrDefault() ?? "";
    if (!suitabilities.Contains(status)) messages["bim_status_code"] = ["Choose a suitability code from S0 to S7."];
    var file = form.Files["file"];
    if (file == null) messages["file"] = ["No file was sent."];
    JsonObject? document;
    if (form["upload_type"] == "EXISTING")
    {
        document = Find(project, d => d["file_id"]!.ToString() == form["file_id"]);
        if (document == null) return Message("No such document in this project.", 404);
        if (!Writable(project, user).Contains((int)document["folder_id"]!)) return Message("You may not write to this document's folder.", 403);
        int type = int.TryParse(form["checkin_type"], out var t) && t >= 0 && t <= 2 ? t : -1;
        if (type < 0) messages["checkin_type"] = ["Choose Version, Revise or Replace."];
        if (messages.Count > 0) return Results.Json(new { messages }, statusCode: 422);
        if (type == 0) document["file_version"] = (int)document["file_version"]! + 1;
        if (type == 1)
        {
            document["file_revision"] = (int)document["file_revision"]! + 1;
            document["file_version"] = 0;
        }
        document["change_notes"] = form["change_notes"].ToString();
        document["checked_out"] = bool.TryParse(form["keep_checked_out"], out var keep) && keep;
    }
    else
    {
        if (!int.TryParse(form["folder_id"], out var folder) || !Writable(project, user).Contains(folder))
            return Message("You may not write to this folder.", 403);
        string name = form["file_name"].ToString();
        var parts = BimParts(project, name);
        if (parts == null || !FirstFiveValid(project, parts) || parts[6] == "")
            messages["file_name"] = [name + " is not a valid BIM name for project " + project["project_code"] + "."];
        else if (Find(project, d => (string)d["file_name"]! == name) != null)
            messages["file_name"] = [name + " is already stored; check it in as an existing file."];
        if (messages.Count > 0) return Results.Json(new { messages }, statusCode: 422);
        int fileId = data["projects"]!.AsArray().SelectMany(p => p!["documents"]!.AsArray()).Select(d => (int)d!["file_id"]!).DefaultIfEmpty(500).Max() + 1;
        document = new JsonObject
        {
            ["file_id"] = fileId, ["folder_id"] = folder, ["file_name"] = name, ["description"] = form["bim_description"].ToString(),
            ["bim_revision_prefix"] = "P", ["file_revision"] = 1, ["file_version"] = 0,
        };
        project["documents"]!.AsArray().Add(document);
    }
    document["suitability"] = status;
    using var stream = new MemoryStream();
    await file!.CopyToAsync(stream);
    contents[(int)document["file_id"]!] = stream.ToArray();
    return Results.Json(new { success = true });
});

app.Run(app.Configuration["urls"] ?? "http://127.0.0.1:5080");
