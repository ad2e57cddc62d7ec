// Plain stand-in of the Enterprise server, the server that runs the scans the scan agent (009)
// sends it on other machines; it is not rebuilt here. This small ASP.NET Core program listens on
// 127.0.0.1 only and answers the REST routes the agent's clients (005) call and the notifications
// hub (008), with in-memory projects, settings, policies, uploaded sources and scans: a started scan
// really scans the uploaded sources (Scanner.cs) and reports render its result (Reports.cs). Its
// licence route always answers that the licence is not valid.
// Settings (command line "--Name value", or environment variables):
//   Port            the port on 127.0.0.1 (else the port of --urls, else 5057; 0 takes a free one)
//   Tokens          the access tokens it accepts, comma-separated; any other one is refused (401)
//   Projects        the projects that exist at its start, comma-separated
//   ScanStageDelay  the milliseconds between the stages of a scan (500 by default)
using System.Net;
using System.Web;
using AI.Domain.Report.Enums;
using AI.Enterprise.Contracts;
using AI.Enterprise.Contracts.ApiException;
using AI.Enterprise.Models.License;
using AI.Enterprise.Models.ProjectWizard;
using AI.Enterprise.Models.ProjectWizard.ProjectSettingsModelItems;
using AI.Enterprise.Models.Report;
using AI.Enterprise.Models.ScanScheduler;
using Microsoft.AspNetCore.Http.Features;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using PreviousScanResult = AI.Enterprise.Models.PreviousVersion.ScanResult;

namespace EnterpriseServer;

public static class Program
{
    public static void Main(string[] args) => Build(args).Run();

    public static WebApplication Build(string[] args)
    {
        var builder = WebApplication.CreateBuilder(new WebApplicationOptions { Args = args, ContentRootPath = AppContext.BaseDirectory });
        var configuration = builder.Configuration;
        var port = configuration.GetValue<int?>("Port")
                   ?? configuration["urls"]?.Split(';').Select(x => new Uri(x.Replace("*", "localhost").Replace("+", "localhost")).Port).First()
                   ?? 5057;
        builder.WebHost.UseUrls($"http://127.0.0.1:{port}");
        builder.Logging.AddFilter("Microsoft.AspNetCore", Microsoft.Extensions.Logging.LogLevel.Warning);

        var state = new ServerState(Split(configuration["Tokens"]));
        builder.Services.AddSingleton(state);
        builder.Services.AddSingleton<Notifier>();
        builder.Services.AddSingleton(x => new Scanner(x.GetRequiredService<Notifier>(),
            TimeSpan.FromMilliseconds(configuration.GetValue("ScanStageDelay", 500)), x.GetRequiredService<ILogger<Scanner>>()));
        builder.Services.AddSignalR().AddMessagePackProtocol().AddNewtonsoftJsonProtocol();

        var app = builder.Build();
        foreach (var name in Split(configuration["Projects"]))
        {
            state.AddProject(new ProjectSettingsUpdatedModel { ProjectName = name });
        }

        app.Use(async (context, next) =>
        {
            // The auth routes take the access or refresh token themselves; every other request
            // needs a token this server issued (the hub's may come as access_token in the query).
            var path = context.Request.Path.Value ?? string.Empty;
            var token = Bearer(context.Request);
            if (path.StartsWith("/notifyApi/", StringComparison.Ordinal) && token == null)
            {
                token = context.Request.Query["access_token"];
            }
            if (!path.StartsWith("/api/auth/", StringComparison.Ordinal) && !state.IsIssued(token))
            {
                context.Response.StatusCode = StatusCodes.Status401Unauthorized;
                return;
            }
            await next();
        });
        app.MapHub<NotificationsHub>("/notifyApi/notifications");
        MapAuth(app, state);
        MapProjects(app, state);
        MapStore(app, state);
        MapScans(app, state, app.Services.GetRequiredService<Scanner>());
        MapReports(app, state);
        app.MapGet("/api/licensing", () => Json(new EnterpriseLicenseModel
        {
            Client = "Enterprise server stand-in",
            CurrentDate = DateTime.UtcNow,
            EndDate = DateTime.UtcNow,
            Languages = Array.Empty<AI.Domain.ScanSettings.Enums.ProgrammingLanguageGroup>(),
            IsValid = false
        }));
        return app;
    }

    private static void MapAuth(WebApplication app, ServerState state)
    {
        app.MapGet("/api/auth/signin", (HttpRequest request) =>
            state.SignIn(request.Headers["Access-Token"]) is { } result ? Json(result) : Results.Unauthorized());
        app.MapGet("/api/auth/refreshToken", (HttpRequest request) =>
            state.Refresh(Bearer(request)) is { } result ? Json(result) : Results.Unauthorized());
        app.MapGet("/api/auth/currentTime", () => Json(DateTime.UtcNow));
        app.MapGet("/api/auth/signout", (HttpRequest request) =>
        {
            state.SignOut(Bearer(request));
            return Results.Ok();
        });
    }

    private static void MapProjects(WebApplication app, ServerState state)
    {
        // The name is taken from the raw path: the client encodes it as a query value ('+' for a space).
        app.MapGet("/api/projects/name/{name}", (HttpContext context) =>
        {
            var rawTarget = context.Features.Get<IHttpRequestFeature>()!.RawTarget;
            var name = HttpUtility.UrlDecode(rawTarget[(rawTarget.LastIndexOf('/') + 1)..]);
            return state.FindProject(name) is { } project ? Json(project.ToModel()) : NotFound(ApiErrorType.PROJECT_NOT_FOUND);
        });
        app.MapPost("/api/projects", async (HttpRequest request) =>
        {
            var model = await ReadAsync<CreateProjectModel>(request);
            if (string.IsNullOrWhiteSpace(model?.Settings?.ProjectName))
            {
                return Results.Text("A project needs a name", statusCode: StatusCodes.Status400BadRequest);
            }
            return state.FindProject(model.Settings.ProjectName) != null
                ? Error(HttpStatusCode.BadRequest, ApiErrorType.PROJECT_WITH_SAME_NAME_ALREADY_EXISTS)
                : Json(state.AddProject(model.Settings).Id);
        });
        app.MapGet("/api/projects/{id:guid}/branches/working", (Guid id) =>
            state.GetProject(id) is { } project ? Json(project.BranchId) : NotFound(ApiErrorType.PROJECT_NOT_FOUND));
        app.MapPut("/api/projects/{id:guid}/extendedSettings", async (Guid id, HttpRequest request) =>
        {
            if (state.GetProject(id) is not { } project)
            {
                return NotFound(ApiErrorType.PROJECT_NOT_FOUND);
            }
            var model = await ReadAsync<ExtendedProjectSettingsModel>(request);
            project.SetSettings(model.CommonSettings, model.BlackBoxSettings);
            return Results.Ok();
        });
        app.MapGet("/api/projects/{id:guid}/scanSettings/{settingsId:guid}", (Guid id, Guid settingsId) =>
            state.GetProject(id) is { } project && project.SettingsId == settingsId ? Json(project.Settings) : NotFound(ApiErrorType.PROJECT_NOT_FOUND));
        app.MapPut("/api/projects/{id:guid}/securityPolicies", async (Guid id, HttpRequest request) =>
        {
            if (state.GetProject(id) is not { } project)
            {
                return NotFound(ApiErrorType.PROJECT_NOT_FOUND);
            }
            var model = await ReadAsync<SecurityPoliciesModel>(request);
            try
            {
                if (model.CheckSecurityPolicyAccordance)
                {
                    Scanner.ParsePolicy(model.SecurityPolicies);
                }
            }
            catch (Exception e) when (e is JsonException or ArgumentException or FormatException)
            {
                return Results.Text($"Invalid security policy: {e.Message}", statusCode: StatusCodes.Status400BadRequest);
            }
            project.Policies = model;
            return Results.Ok();
        });
        app.MapGet("/api/projects/{id:guid}/scanResults/{scanId:guid}", (Guid id, Guid scanId) =>
            FindScan(state, id, scanId, out var error) is { } scan ? Json(ToResultModel(scan)) : error);
        app.MapGet("/api/projects/{id:guid}/scanResults/{scanId:guid}/progress", (Guid id, Guid scanId) =>
            FindScan(state, id, scanId, out var error) is { } scan ? Json(scan.Progress) : error);
        app.MapGet("/api/branches/{branchId:guid}/scanResults", (Guid branchId) =>
        {
            if (state.FindProjectByBranch(branchId) is not { } project)
            {
                return NotFound(ApiErrorType.PROJECT_NOT_FOUND);
            }
            lock (project.Scans)
            {
                return Json(project.Scans.Select(ToResultModel).ToList());
            }
        });
    }

    private static void MapStore(WebApplication app, ServerState state)
    {
        // Sources go to the project's working branch; unless noNeedToActualize, the project's
        // languages are then set from the files' extensions.
        app.MapPost("/api/store/{id:guid}/sources", async (Guid id, HttpRequest request, bool noNeedToActualize) =>
        {
            if (state.GetProject(id) is not { } project)
            {
                return NotFound(ApiErrorType.PROJECT_NOT_FOUND);
            }
            var zip = await ReadFileAsync(request);
            List<(string Path, byte[] Bytes)> files;
            try
            {
                files = Scanner.Unpack(zip);
            }
            catch (InvalidDataException e)
            {
                return Results.Text($"The sources are no zip: {e.Message}", statusCode: StatusCodes.Status400BadRequest);
            }
            project.Sources = zip;
            if (!noNeedToActualize)
            {
                project.ActualizeLanguages(files.Select(x => x.Path));
            }
            return Results.Ok();
        });
        app.MapGet("/api/store/{id:guid}/branches/{branchId:guid}/sources", (Guid id, Guid branchId) =>
            state.GetProject(id) is { Sources: not null } project && project.BranchId == branchId
                ? Results.File(project.Sources, "application/zip", "sources.zip")
                : NotFound(ApiErrorType.PROJECTS_FILES_NOT_FOUND));
        app.MapPost("/api/store/{id:guid}/reports/{scanId:guid}", async (Guid id, Guid scanId, HttpRequest request) =>
        {
            if (FindScan(state, id, scanId, out var error) is not { } scan)
            {
                return error;
            }
            var zip = await ReadFileAsync(request);
            try
            {
                Scanner.Unpack(zip);
            }
            catch (InvalidDataException e)
            {
                return Results.Text($"The reports are no zip: {e.Message}", statusCode: StatusCodes.Status400BadRequest);
            }
            scan.Reports = zip;
            return Results.Ok();
        });
    }

    private static void MapScans(WebApplication app, ServerState state, Scanner scanner)
    {
        app.MapGet("/api/scanAgents/hasActive", () => Json(true));
        app.MapPost("/api/scans/{id:guid}/start", async (Guid id, HttpRequest request) =>
        {
            if (state.GetProject(id) is not { } project)
            {
                return NotFound(ApiErrorType.PROJECT_NOT_FOUND);
            }
            var model = await ReadAsync<StartScanModel>(request);
            return scanner.Start(project, model?.ScanType ?? default) is { } scan
                ? Json(scan.Id)
                : Error(HttpStatusCode.BadRequest, ApiErrorType.SCAN_ALREADY_SCHEDULED);
        });
    }

    private static void MapReports(WebApplication app, ServerState state)
    {
        app.MapGet("/api/reports/templates/{type}", (string type) =>
            Enum.TryParse<ReportType>(type, true, out var reportType) && Reports.Templates.FirstOrDefault(x => x.Type == reportType) is { } template
                ? Json(template)
                : NotFound(ApiErrorType.REPORT_TEMPLATE_NOT_FOUND));
        app.MapGet("/api/reports/userTemplates/{name}", (string name) => NotFound(ApiErrorType.REPORT_TEMPLATE_NOT_FOUND));
        app.MapPost("/api/reports/generate", async (HttpRequest request) =>
        {
            var model = await ReadAsync<ReportGenerateModel>(request);
            if (Reports.Templates.FirstOrDefault(x => x.Id == model.Parameters?.ReportTemplateId) is not { } template)
            {
                return NotFound(ApiErrorType.REPORT_TEMPLATE_NOT_FOUND);
            }
            if (FindScan(state, model.ProjectId, model.ScanResultId ?? Guid.Empty, out var error) is not { } scan)
            {
                return error;
            }
            var (body, contentType) = Reports.Render(template, scan);
            return Results.Bytes(body, contentType);
        });
    }

    private static Scan FindScan(ServerState state, Guid projectId, Guid scanId, out IResult error)
    {
        var project = state.GetProject(projectId);
        if (project == null)
        {
            error = NotFound(ApiErrorType.PROJECT_NOT_FOUND);
            return null;
        }

        Scan scan;
        lock (project.Scans)
        {
            scan = project.Scans.FirstOrDefault(x => x.Id == scanId);
        }
        error = scan == null ? NotFound(ApiErrorType.SCAN_NOT_FOUND) : null;
        return scan;
    }

    private static PreviousScanResult.ScanResultModel ToResultModel(Scan scan) => new()
    {
        Id = scan.Id,
        ProjectId = scan.Project.Id,
        SettingsId = scan.Project.SettingsId,
        ScanDate = scan.ScanDate,
        Progress = scan.Progress,
        Statistic = JObject.FromObject(Scanner.Statistic(scan)).ToObject<PreviousScanResult.ScanStatisticModel>()
    };

    private static IEnumerable<string> Split(string list) =>
        (list ?? string.Empty).Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);

    private static string Bearer(HttpRequest request)
    {
        var header = request.Headers.Authorization.ToString();
        return header.StartsWith("Bearer ", StringComparison.Ordinal) ? header["Bearer ".Length..] : null;
    }

    private static IResult Json(object value) => Results.Text(JsonConvert.SerializeObject(value), "application/json");

    private static IResult NotFound(ApiErrorType errorType) => Error(HttpStatusCode.NotFound, errorType);

    private static IResult Error(HttpStatusCode statusCode, ApiErrorType errorType) =>
        Results.Text(JsonConvert.SerializeObject(new ApiErrorModel(errorType)), "application/json", statusCode: (int)statusCode);

    private static async Task<T> ReadAsync<T>(HttpRequest request)
    {
        using var reader = new StreamReader(request.Body);
        return JsonConvert.DeserializeObject<T>(await reader.ReadToEndAsync());
    }

    /// <summary>
    /// The part "file" of a multipart upload.
    /// </summary>
    private static async Task<byte[]> ReadFileAsync(HttpRequest request)
    {
        var form = await request.ReadFormAsync();
        var file = form.Files["file"] ?? throw new BadHttpRequestException("No file is uploaded");
        var bytes = new MemoryStream();
        await file.CopyToAsync(bytes);
        return bytes.ToArray();
    }
}
