/*
 * Stand-in for the vendor's HTTP servers, which can't be had: the Dorronor server, the
 * workstation-boot server, the setup portal and the update server, plus a WinGet REST source for
 * the self-update. It listens on loopback only (Urls, default http://127.0.0.1:5080). Its state is
 * in memory, seeded from data.json (DataFile); WinGet packages are read from the folder WingetRoot
 * laid out as <id>/<version>/<arch>/<file>. It checks the credentials the clients send and answers
 * errors as {"code":..,"detail":..}.
 */
using System.Collections.Concurrent;
using System.Net;
using System.Security.Cryptography;
using System.Text.Json;
using System.Text.Json.Nodes;

var app = StandInServer.Build(args);
app.Run();

public static class StandInServer
{
    private const int InvalidTokenCode = 1;
    private const int InvalidKeyCode = 2;

    public static WebApplication Build(string[] args)
    {
        var builder = WebApplication.CreateSlimBuilder(args);
        var urls = builder.Configuration["Urls"] ?? "http://127.0.0.1:5080";
        if (urls.Split(';').Any(u => !IPAddress.IsLoopback(IPAddress.Parse(new Uri(u).Host))))
        {
            throw new InvalidOperationException("The stand-in listens on loopback addresses only.");
        }

        builder.WebHost.UseUrls(urls);
        var app = builder.Build();
        var data = JsonNode.Parse(File.ReadAllText(
            app.Configuration["DataFile"] ?? Path.Combine(AppContext.BaseDirectory, "data.json")))!.AsObject();
        var wingetRoot = Path.GetFullPath(app.Configuration["WingetRoot"] ?? "winget");
        var state = new State(data);

        MapDorronorServer(app, state);
        MapWorkstationBoot(app, state);
        MapPortalAndUpdateServer(app, state);
        MapWinget(app, wingetRoot);
        return app;
    }

    private sealed class State(JsonObject data)
    {
        public JsonObject Data { get; } = data;
        public ConcurrentDictionary<string, string> Tokens { get; } = new();
        public ConcurrentDictionary<int, Restriction> Restrictions { get; } = new();
        private int _lastId;
        public int NextId() => Interlocked.Increment(ref _lastId);

        public IEnumerable<JsonObject> Offices => Data["offices"]!.AsArray().Select(o => o!.AsObject());

        public JsonObject? OfficeById(int id) => Offices.FirstOrDefault(o => (int)o["id"]! == id);
    }

    private sealed class Restriction
    {
        public int Id { get; init; }
        public string Name { get; set; } = "";
        public byte[] Content { get; set; } = [];
        public int? OrgId { get; set; }
        public int[] Offices { get; set; } = [];
        public int[] Zones { get; set; } = [];
    }

    private static IResult Error(int status, string detail, int? code = null) =>
        Results.Json(code is null ? new JsonObject { ["detail"] = detail } : new JsonObject { ["code"] = code, ["detail"] = detail },
            statusCode: status);

    /// <summary>
    /// The caller's office from a Token (its user's office) or an API key (X-Api-Key or the ApiKey
    /// scheme), or the error to answer with.
    /// </summary>
    private static (JsonObject? Office, IResult? Error) Authenticate(HttpRequest request, State state)
    {
        var authorization = request.Headers.Authorization.ToString();
        if (authorization.StartsWith("Token "))
        {
            if (!state.Tokens.TryGetValue(authorization["Token ".Length..], out var login))
            {
                return (null, Error(401, "Invalid token.", InvalidTokenCode));
            }

            var user = state.Data["users"]!.AsArray().First(u => (string)u!["login"]! == login)!;
            return (state.OfficeById((int)user["office_id"]!), null);
        }

        string? key = request.Headers["X-Api-Key"];
        if (string.IsNullOrEmpty(key) && authorization.StartsWith("ApiKey "))
        {
            key = authorization["ApiKey ".Length..];
        }

        if (string.IsNullOrEmpty(key))
        {
            return (null, Error(401, "Authentication credentials were not provided."));
        }

        var office = state.Offices.FirstOrDefault(o => (string?)o["api_key"] == key);
        return office is null ? (null, Error(403, "Invalid API key.", InvalidKeyCode)) : (office, null);
    }

    private static void MapDorronorServer(WebApplication app, State state)
    {
        app.MapPost("restrictions/login/", async (HttpRequest request) =>
        {
            var body = await JsonNode.ParseAsync(request.Body);
            var user = state.Data["users"]!.AsArray().FirstOrDefault(u =>
                (string?)u!["login"] == (string?)body?["login"] && (string?)u!["password"] == (string?)body?["password"]);
            if (user is null)
            {
                return Error(400, "Unable to log in with provided credentials.");
            }

            var token = Convert.ToHexString(RandomNumberGenerator.GetBytes(20)).ToLowerInvariant();
            state.Tokens[token] = (string)user["login"]!;
            return Results.Json(new JsonObject { ["token"] = "Token " + token });
        });
        app.MapGet("info/", () => Results.Json(state.Data["app"]));
        app.MapGet("api/v2/organization/", () => Results.Json(state.Data["organization"]));

        // Every other route needs credentials and answers for the caller's office.
        void MapAuthorized(string method, string pattern, Func<HttpContext, JsonObject, Task<IResult>> handler) =>
            app.MapMethods(pattern, [method], async (HttpContext context) =>
            {
                var (office, error) = Authenticate(context.Request, state);
                return error ?? await handler(context, office!);
            });

        MapAuthorized("GET", "api/v2/me/office/", (_, office) => Task.FromResult(Results.Json(new JsonObject
        {
            ["id"] = (int)office["id"]!,
            ["desktop_manifest"] = (string?)office["desktop_manifest"],
            ["connector_work_mode"] = (string?)office["connector_work_mode"],
        })));
        MapAuthorized("GET", "api/v2/office/{id:int}/", (context, _) =>
        {
            var office = state.OfficeById(int.Parse((string)context.Request.RouteValues["id"]!));
            return Task.FromResult(office is null ? Error(404, "Not found.") : Results.Json(new JsonObject
            {
                ["dic_office_id"] = (int)office["id"]!,
                ["desktop_manifest"] = (string?)office["desktop_manifest"],
                ["connector_work_mode"] = (string?)office["connector_work_mode"],
            }));
        });
        MapAuthorized("GET", "api/v1/playlists/external-account-sessions/active/", (context, office) =>
        {
            var session = office["external_account_sessions"]?[context.Request.Query["type"].ToString()];
            return Task.FromResult(session is null ? Error(404, "No active session.") : Results.Json(session));
        });
        foreach (var name in new[] { "login_screen", "shell", "bundle" })
        {
            MapAuthorized("GET", $"applications_builds/{name}/current/", (_, _) => Task.FromResult(Results.Json(state.Data["builds"]![name])));
        }

        MapAuthorized("GET", "applications_builds/login_screen/medias/", (_, _) => Task.FromResult(Results.Json(state.Data["login_screen_medias"])));
        MapAuthorized("GET", "api/v2/me/regfiles/", (_, office) => Task.FromResult(Results.Json(office["regfiles"] ?? new JsonArray())));
        MapAuthorized("POST", "api/v2/me/report/", async (context, _) =>
        {
            JsonNode? report;
            try
            {
                report = await JsonNode.ParseAsync(context.Request.Body);
            }
            catch (JsonException)
            {
                report = null;
            }

            return report is JsonObject ? Results.Json(report, statusCode: 201) : Error(400, "The report must be a JSON object.");
        });

        MapAuthorized("GET", "restrictions/", (context, _) =>
            Task.FromResult(Results.Json(state.Restrictions.Values.OrderBy(r => r.Id).Select(r => Describe(context, r)))));
        MapAuthorized("POST", "restrictions/", async (context, _) =>
        {
            var restriction = new Restriction { Id = state.NextId() };
            if (await ReadUploadAsync(context.Request, restriction) is { } error)
            {
                return error;
            }

            state.Restrictions[restriction.Id] = restriction;
            return Results.Json(Describe(context, restriction), statusCode: 201);
        });
        MapAuthorized("PATCH", "restrictions/{id:int}/", async (context, _) =>
            Find(context, state) is { } restriction
                ? await ReadUploadAsync(context.Request, restriction) ?? Results.Json(Describe(context, restriction))
                : Error(404, "Not found."));
        MapAuthorized("DELETE", "restrictions/{id:int}/", (context, _) => Task.FromResult(
            state.Restrictions.TryRemove(RouteId(context), out var removed) ? Results.NoContent() : Error(404, "Not found.")));
        MapAuthorized("GET", "restrictions/{id:int}/", (context, _) => Task.FromResult(
            Find(context, state) is { } restriction ? Results.Json(Describe(context, restriction)) : Error(404, "Not found.")));
        MapAuthorized("GET", "restrictions/{id:int}/content/", (context, _) => Task.FromResult(
            Find(context, state) is { } restriction ? Results.Bytes(restriction.Content, "text/plain") : Error(404, "Not found.")));
        // The file's download address, which needs no credentials.
        app.MapGet("media/restrictions/{id:int}", (HttpContext context) =>
            Find(context, state) is { } restriction ? Results.Bytes(restriction.Content, "application/octet-stream") : Error(404, "Not found."));
        MapAuthorized("POST", "restrictions/{id:int}/bind/", async (context, _) =>
        {
            if (Find(context, state) is not { } restriction)
            {
                return Error(404, "Not found.");
            }

            var binding = await JsonNode.ParseAsync(context.Request.Body);
            restriction.OrgId = (int?)binding?["org_id"];
            restriction.Offices = binding?["offices"]?.AsArray().Select(n => (int)n!).ToArray() ?? [];
            restriction.Zones = binding?["zones"]?.AsArray().Select(n => (int)n!).ToArray() ?? [];
            return Results.Json(new JsonObject());
        });
        MapAuthorized("GET", "restrictions/bindings/", (_, _) =>
        {
            // The organization tree, each entity carrying the restriction last bound to it.
            int? BoundTo(Func<Restriction, bool> bound) =>
                state.Restrictions.Values.Where(bound).OrderBy(r => r.Id).LastOrDefault()?.Id;
            var organization = state.Data["organization"]!;
            var orgId = (int)organization["id"]!;
            return Task.FromResult(Results.Json(new JsonObject
            {
                ["org"] = new JsonObject
                {
                    ["id"] = orgId,
                    ["name"] = (string?)organization["name"],
                    ["restriction_id"] = BoundTo(r => r.OrgId == orgId),
                    ["offices"] = new JsonArray(state.Offices.Select(office => (JsonNode)new JsonObject
                    {
                        ["id"] = (int)office["id"]!,
                        ["name"] = (string?)office["name"],
                        ["restriction_id"] = BoundTo(r => r.Offices.Contains((int)office["id"]!)),
                        ["zones"] = new JsonArray((office["zones"]?.AsArray() ?? []).Select(zone => (JsonNode)new JsonObject
                        {
                            ["id"] = (int)zone!["id"]!,
                            ["name"] = (string?)zone["name"],
                            ["restriction_id"] = BoundTo(r => r.Zones.Contains((int)zone["id"]!)),
                        }).ToArray()),
                    }).ToArray()),
                },
            }));
        });

        // Files bound to the caller's office, to one of its zones or to the organization.
        IEnumerable<JsonObject> WorkstationFiles(HttpContext context, JsonObject office)
        {
            var zones = (office["zones"]?.AsArray() ?? []).Select(z => (int)z!["id"]!).ToHashSet();
            return state.Restrictions.Values
                .Where(r => r.OrgId is not null || r.Offices.Contains((int)office["id"]!) || r.Zones.Any(zones.Contains))
                .OrderBy(r => r.Id).Select(r => Describe(context, r));
        }

        MapAuthorized("GET", "restrictions/workstation/", (context, office) => Task.FromResult(Results.Json(WorkstationFiles(context, office))));
        MapAuthorized("GET", "restrictions/workstation/all/", (context, office) => Task.FromResult(
            context.Request.Headers.ContainsKey("x-bundle-version")
                ? Results.Json(WorkstationFiles(context, office))
                : Error(400, "The x-bundle-version header is required.")));
    }

    private static int RouteId(HttpContext context) => int.Parse((string)context.Request.RouteValues["id"]!);

    private static Restriction? Find(HttpContext context, State state) =>
        state.Restrictions.GetValueOrDefault(RouteId(context));

    private static async Task<IResult?> ReadUploadAsync(HttpRequest request, Restriction restriction)
    {
        var file = request.HasFormContentType ? (await request.ReadFormAsync()).Files["content"] : null;
        if (file is null)
        {
            return Error(400, "The multipart field 'content' is required.");
        }

        using var buffer = new MemoryStream();
        await file.CopyToAsync(buffer);
        restriction.Name = file.FileName;
        restriction.Content = buffer.ToArray();
        return null;
    }

    private static JsonObject Describe(HttpContext context, Restriction restriction) => new()
    {
        ["id"] = restriction.Id,
        ["name"] = restriction.Name,
        ["hash_md5"] = Convert.ToHexString(MD5.HashData(restriction.Content)).ToLowerInvariant(),
        ["url"] = $"{context.Request.Scheme}://{context.Request.Host}/media/restrictions/{restriction.Id}",
        ["force_apply"] = false,
        ["permanent"] = false,
    };

    private static void MapWorkstationBoot(WebApplication app, State state)
    {
        JsonObject? OfficeByKey(HttpRequest request)
        {
            var authorization = request.Headers.Authorization.ToString();
            return authorization.StartsWith("Key ")
                ? state.Offices.FirstOrDefault(o => (string?)o["api_key"] == authorization["Key ".Length..])
                : null;
        }

        app.MapGet("workstation_boot/info/", (HttpRequest request) => OfficeByKey(request) is { } office
            ? Results.Json(new JsonObject { ["office_id"] = (int)office["id"]!, ["office_name"] = (string?)office["name"] })
            : Error(403, "Invalid API key.", InvalidKeyCode));
        app.MapGet("workstation_boot/settings/", (HttpRequest request) =>
        {
            if (OfficeByKey(request) is not { } office)
            {
                return Error(403, "Invalid API key.", InvalidKeyCode);
            }

            var settings = office["workstation_boot_settings"]!.DeepClone().AsObject();
            settings["office_api_key"] = (string?)office["api_key"];
            return Results.Json(settings);
        });
    }

    private static void MapPortalAndUpdateServer(WebApplication app, State state)
    {
        app.MapGet("api/setup_office/{key}/", (string key) =>
            state.Data["portal"]?[key] is { } setup ? Results.Json(setup) : Error(404, "Not found."));

        var updateServer = state.Data["update_server"]!;
        bool HasUpdateKey(HttpRequest request) => request.Headers["X-Api-Key"] == (string?)updateServer["api_key"];
        app.MapGet("api/release/", (HttpRequest request) =>
            HasUpdateKey(request) ? Results.Json(updateServer["releases"]) : Error(403, "Invalid API key.", InvalidKeyCode));
        app.MapGet("api/product/{name}/branches/", (HttpRequest request, string name) =>
            !HasUpdateKey(request) ? Error(403, "Invalid API key.", InvalidKeyCode)
            : updateServer["branches"]?[name] is { } branches ? Results.Json(branches) : Error(404, "Not found."));
    }

    private static void MapWinget(WebApplication app, string root)
    {
        IEnumerable<string> Names(string path) =>
            Directory.Exists(path) ? Directory.GetDirectories(path).Select(Path.GetFileName)! : [];

        app.MapPost("winget/manifestSearch", async (HttpRequest request) =>
        {
            var search = await JsonNode.ParseAsync(request.Body);
            // Only the KeyWord of the first filter is read, and it must equal a package folder
            // name exactly, case included. A WinGet REST source also applies the filter's
            // MatchType, the Query and the Inclusions.
            var keyword = (string?)search?["Filters"]?[0]?["RequestMatch"]?["KeyWord"];
            var id = Names(root).FirstOrDefault(n => n == keyword);
            if (id is null)
            {
                return Results.NoContent();
            }

            var versions = new JsonArray(Names(Path.Combine(root, id))
                .Select(v => (JsonNode)new JsonObject { ["PackageVersion"] = v }).ToArray());
            return Results.Json(new JsonObject
            {
                ["Data"] = new JsonArray(new JsonObject { ["PackageIdentifier"] = id, ["Versions"] = versions }),
            });
        });
        app.MapGet("winget/packageManifests/{id}", (HttpRequest request, string id, string? version) =>
        {
            var versionDirectory = Path.Combine(root, id, version ?? "");
            // A request without a version query gets 404 from this stub, whereas a WinGet REST
            // source returns every version of the package when version is left out.
            if (version is null || !Names(Path.Combine(root, id)).Contains(version))
            {
                return Error(404, "Not found.");
            }

            var installers = new JsonArray();
            foreach (var architecture in Names(versionDirectory))
            {
                foreach (var file in Directory.GetFiles(Path.Combine(versionDirectory, architecture)))
                {
                    using var stream = File.OpenRead(file);
                    installers.Add(new JsonObject
                    {
                        ["InstallerUrl"] = $"{request.Scheme}://{request.Host}/winget/installers/{id}/{version}/{architecture}/{Path.GetFileName(file)}",
                        ["InstallerSha256"] = Convert.ToHexString(SHA256.HashData(stream)),
                        ["Architecture"] = architecture,
                    });
                }
            }

            return Results.Json(new JsonObject
            {
                ["Data"] = new JsonObject
                {
                    ["PackageIdentifier"] = id,
                    ["Versions"] = new JsonArray(new JsonObject { ["PackageVersion"] = version, ["Installers"] = installers }),
                },
            });
        });
        app.MapGet("winget/installers/{id}/{version}/{architecture}/{file}", (string id, string version, string architecture, string file) =>
        {
            var path = Path.Combine(root, id, version, architecture, file);
            return File.Exists(path) ? Results.File(path, "application/octet-stream") : Error(404, "Not found.");
        });
    }
}
