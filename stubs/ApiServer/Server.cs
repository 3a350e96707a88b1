// Stands in for the app's backend: starts the ApiServer on 127.0.0.1 under /beewatch, reads each
// request leniently and answers in the envelope the app reads ({ErrorCode, ErrorMessage, Data},
// always HTTP 200).
using System.Globalization;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace ApiServer;

public static class Server
{
    public static void Main(string[] args)
    {
        var app = Start(args.Any(a => a.StartsWith("--urls")) ? args : [.. args, "--urls", "http://127.0.0.1:5080"]);
        Console.WriteLine("ApiServer: BASE_URL=" + BaseUrl(app));
        app.WaitForShutdown();
    }

    /// <summary>
    /// Builds and starts the server for the given arguments (e.g. "--urls", "http://127.0.0.1:0").
    /// Its state is app.Services.GetRequiredService&lt;Store&gt;().
    /// </summary>
    public static WebApplication Start(string[] args)
    {
        var builder = WebApplication.CreateBuilder(args);
        builder.Logging.SetMinimumLevel(LogLevel.Warning);
        builder.Services.AddSingleton(Store.Load(Path.Combine(AppContext.BaseDirectory, "data.json")));
        var app = builder.Build();
        var api = app.MapGroup("/beewatch/api");
        Accounts.Map(api);
        Beekeeping.Map(api);
        Community.Map(api);
        Community.MapDownload(app.MapGroup("/beewatch/download"));
        app.StartAsync().GetAwaiter().GetResult();
        return app;
    }

    /// <summary>The bound address as the app's BASE_URL, e.g. http://127.0.0.1:5080/beewatch/.</summary>
    public static string BaseUrl(WebApplication app) => app.Urls.First().TrimEnd('/') + "/beewatch/";
}

static class Api
{
    public const string D = "yyyy-MM-dd", DT = "yyyy-MM-dd HH:mm";
    public static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
    static readonly JsonSerializerOptions Json = new() { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

    // Written at once, while the handler still holds the store's lock.
    public static IResult Answer(int code, string message, object data) =>
        Results.Content(JsonSerializer.Serialize(new { ErrorCode = code, ErrorMessage = message, Data = data }, Json), "application/json");
    public static IResult Ok(object data) => Answer(0, null, data);
    public static IResult Fail(int code, string message) => Answer(code, message, null);

    public static bool Eq(string a, string b) => string.Equals(a?.Trim(), b?.Trim(), StringComparison.OrdinalIgnoreCase);
    public static bool Blank(string s) => string.IsNullOrWhiteSpace(s);
    public static decimal? ToDec(string s) => decimal.TryParse(s?.Replace(',', '.'), NumberStyles.Float, Inv, out var d) ? d : null;
    public static int ToInt(string s) => ToDec(s) is decimal d && d > int.MinValue && d < int.MaxValue ? (int)d : 0;

    public static void Get(this RouteGroupBuilder g, string path, Func<Call, IResult> handler, bool open = false) => g.On("GET", path, handler, open);
    public static void Post(this RouteGroupBuilder g, string path, Func<Call, IResult> handler, bool open = false) => g.On("POST", path, handler, open);

    // Calls that are not open need a live bearer token; every handler runs under the store's lock.
    static void On(this RouteGroupBuilder g, string verb, string path, Func<Call, IResult> handler, bool open) =>
        g.MapMethods(path, [verb], async (HttpContext ctx, Store store) =>
        {
            var call = await Call.Read(ctx, store);
            lock (store)
                return call.User != null || open ? handler(call) : Fail(401, "Please sign in again.");
        });
}

/// <summary>One request: its query and JSON body read leniently, and the user its token names.</summary>
sealed class Call
{
    public Store S;
    public string Site;
    public User User;
    public Token Token;
    public JsonObject Body;
    readonly Dictionary<string, string> query = new(StringComparer.OrdinalIgnoreCase);

    public static async Task<Call> Read(HttpContext ctx, Store store)
    {
        var call = new Call { S = store, Site = $"{ctx.Request.Scheme}://{ctx.Request.Host}/beewatch/" };
        // The app does not escape query values, so they are split by hand: a '+' stays a '+'.
        foreach (var pair in (ctx.Request.QueryString.Value ?? "").TrimStart('?').Split('&', StringSplitOptions.RemoveEmptyEntries))
        {
            var i = pair.IndexOf('=');
            if (i > 0)
                call.query[pair[..i]] = Uri.UnescapeDataString(pair[(i + 1)..]);
        }
        var options = new JsonNodeOptions { PropertyNameCaseInsensitive = true };
        try { call.Body = JsonNode.Parse(await new StreamReader(ctx.Request.Body).ReadToEndAsync(), options) as JsonObject; }
        catch (JsonException) { }
        call.Body ??= new JsonObject(options);
        var token = ctx.Request.Headers.Authorization.ToString().Trim();
        if (token.StartsWith("Bearer ", StringComparison.OrdinalIgnoreCase))
            token = token[7..].Trim();
        lock (store)
            if (store.Tokens.TryGetValue(token, out call.Token))
                call.User = store.Users.Find(u => u.Id == call.Token.UserId && !u.Deleted);
        return call;
    }

    public bool Has(string key) => query.ContainsKey(key) || Body.ContainsKey(key);
    public string Str(string key) => query.TryGetValue(key, out var v) ? v : Body[key] is JsonValue j ? j.ToString() : null;
    public string Str(string key, string old) => Has(key) ? Str(key) : old;
    public int Int(string key) => Api.ToInt(Str(key));
    public decimal? Dec(string key) => Api.ToDec(Str(key));
    public bool Bool(string key) => Str(key) is "1" || Api.Eq(Str(key), "true");
    public DateTime? Date(string key) => DateTime.TryParse(Str(key), Api.Inv, DateTimeStyles.None, out var d) ? d : null;

    public byte[] Bytes(string key)
    {
        var s = Str(key)?.Trim('"') ?? "";
        var bytes = new byte[s.Length];
        return s.Length > 0 && Convert.TryFromBase64String(s, bytes, out var n) ? bytes[..n] : null;
    }

    /// <summary>Stores the posted record as an activity entry of the caller.</summary>
    public LogEntry Log(string kind, int hiveId, int apiaryId, string text)
    {
        var entry = new LogEntry { Id = S.NewId(), UserId = User.Id, Kind = kind, HiveId = hiveId, ApiaryId = apiaryId, Text = text, Date = DateTime.Now, Body = Body };
        S.Entries.Add(entry);
        return entry;
    }
}
