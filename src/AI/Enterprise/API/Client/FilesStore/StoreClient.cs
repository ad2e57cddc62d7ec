/*
 * Each public method builds a relative store route from the constants and its ids, then passes the
 * work to a base-class helper: DownloadFileAsync, UploadAsync or UploadAsyncAndGetResultAsync.
 * Those helpers do the HTTP transfer and call the progress callbacks. Download methods come in
 * pairs where the API allows. One writes into a caller-given path and returns a plain Task. The
 * other lets the base class pick the location. The only setup a caller relies on is the
 * constructor, which builds the HTTP client before any method can be called.
 */
using AI.Common.PathUtils;
using AI.Enterprise.API.Client.Authorization;
using AI.Enterprise.API.Client.Base;
using AI.Enterprise.Contracts;
using AI.Enterprise.Contracts.Clients;
using AI.Enterprise.Contracts.Providers;
using AI.Enterprise.Models.Branch;
using Microsoft.Extensions.Logging;
using Utilities.Common.Compression;

namespace AI.Enterprise.API.Client.FilesStore;

/// <summary>
/// Moves logs, reports, graphs, sources and temp data to and from the store. Logs, reports and
/// graphs are keyed by projectId and scanResultId. Sources and temp are keyed by projectId and
/// branchId.
/// </summary>
public sealed class StoreClient : BaseApiFileHttpClient, IStoreClient
{
    /// <summary>
    /// Segment names placed after the store prefix. The branch-targeted UploadSourcesAsync overload
    /// writes "branches" literally, so renaming Branches does not change that route.
    /// </summary>
    private const string Logs = "logs";
    private const string Reports = "reports";
    private const string Graphs = "graphs";
    private const string Sources = "sources";

    /// <summary>
    /// Prefix for every interpolated route in this class. For example, projectId P and scanResultId
    /// S give "api/store/P/logs/S".
    /// </summary>
    private const string Store = "api/store";

    /// <summary>
    /// Temp data uses the same branch-keyed route shape as sources and differs only in the final
    /// segment: "api/store/P/branches/B/temp".
    /// </summary>
    private const string Temp = "temp";

    private const string Branches = "branches";

    /// <summary>
    /// The constructors that take a provider pass no retry settings. Only the string-URL
    /// constructor accepts them.
    /// </summary>
    public StoreClient(
        ITokenProvider tokenProvider,
        ICompressor compressor,
        ILogger<StoreClient> logger,
        IApiUrlProvider apiUrlProvider)
        : this(tokenProvider, compressor, logger, apiUrlProvider.ApiUrl, retrySettings: null)
    {
    }

    /// <summary>
    /// Overload for callers holding an untyped ILogger. Like the typed one, it forwards the
    /// provider's ApiUrl and a null retry setting.
    /// </summary>
    public StoreClient(
        ITokenProvider tokenProvider,
        ICompressor compressor,
        ILogger logger,
        IApiUrlProvider apiUrlProvider)
        : this(tokenProvider, compressor, logger, apiUrlProvider.ApiUrl, retrySettings: null)
    {
    }

    /// <summary>
    /// Every constructor ends here. The token provider is wrapped in a JWT authorization provider
    /// bound to apiUrl. The HttpClientSettings flags differ from the (true, false, null, null) set
    /// used by the other API clients.
    /// </summary>
    public StoreClient(
        ITokenProvider tokenProvider,
        ICompressor compressor,
        ILogger logger,
        string apiUrl,
        RetryHttpRequestSettings? retrySettings = null)
        : base(new AuthorizationProviderByJwtToken(tokenProvider, apiUrl), compressor, logger, new HttpClientSettings(false, true), retrySettings)
    {
        // Builds the HTTP client from the AuthProvider property, which the base constructor sets
        // from the first argument. No route can be called before this runs.
        InitializeHttpClient(AuthProvider);
    }

    public Task<bool> GraphExistsAsync(
        Guid branchId,
        Guid scanResultId,
        CancellationToken cancellationToken = default,
        InvokeOptions options = default)
    {
        // The first segment here is branchId, while the other log, report and graph routes use
        // projectId.
        var url = $"{Store}/{branchId}/{Graphs}/{scanResultId}/graphExists";
        // The response body is read as a bool telling whether a graph is stored for that scan
        // result.
        return GetDataAsync<bool>(url, cancellationToken: cancellationToken, options: options);
    }

    public Task DownloadLogsAsync(
        Guid projectId,
        Guid scanResultId,
        SystemPath pathToDownload,
        Action<int> progress,
        CancellationToken cancellationToken = default,
        InvokeOptions options = default)
    {
        // The file is written to pathToDownload, and progress receives integer updates from the
        // base class.
        return DownloadFileAsync($"{Store}/{projectId}/{Logs}/{scanResultId}",
                pathToDownload,
                progress,
                cancellationToken: cancellationToken,
                options: options);
    }

    /// <summary>
    /// With no target path given, the base class decides where the file is stored and returns
    /// that path.
    /// </summary>
    public Task<SystemPath> DownloadLogsAsync(
        Guid projectId,
        Guid scanResultId,
        Action<int> progress,
        CancellationToken cancellationToken = default,
        InvokeOptions options = default)
    {
        return DownloadFileAsync($"{Store}/{projectId}/{Logs}/{scanResultId}",
            progress,
            cancellationToken: cancellationToken,
            options: options);
    }

    /// <summary>
    /// Reports have only this path-taking download, with no overload that lets the base class pick
    /// the location.
    /// </summary>
    public Task DownloadReportsAsync(
        Guid projectId,
        Guid scanResultId,
        SystemPath pathToDownload,
        Action<int> progress,
        CancellationToken cancellationToken = default,
        InvokeOptions options = default)
    {
        return DownloadFileAsync($"{Store}/{projectId}/{Reports}/{scanResultId}",
            pathToDownload,
            progress,
            cancellationToken: cancellationToken,
            options: options);
    }

    public Task DownloadGraphAsync(
        Guid projectId,
        Guid scanResultId,
        Action<int> progress,
        CancellationToken cancellationToken = default,
        InvokeOptions options = default)
    {
        // This calls the path-less base overload, but the method returns a plain Task. The
        // location the base class picks is therefore not handed back to the caller.
        return DownloadFileAsync($"{Store}/{projectId}/{Graphs}/{scanResultId}",
            progress,
            cancellationToken: cancellationToken,
            options: options);
    }

    public Task DownloadSourcesAsync(
        Guid projectId,
        Guid branchId,
        SystemPath pathToDownload,
        Action<int> progress,
        Action<int> unpackProgress,
        CancellationToken cancellationToken = default,
        InvokeOptions options = default)
    {
        // Make sure the folder is completely empty. Not doing this may result in unexpected errors.
        pathToDownload.Delete();

        // Download and unpack progress go to separate callbacks. Delete runs first and
        // synchronously, so the folder is gone before the request starts.
        return DownloadFileAsync($"{Store}/{projectId}/{Branches}/{branchId}/{Sources}",
            pathToDownload,
            progress: progress,
            unpackProgress: unpackProgress,
            cancellationToken: cancellationToken,
            options: options);
    }

    /// <summary>
    /// Returns the location the base class chose for the downloaded and unpacked sources.
    /// </summary>
    public Task<SystemPath> DownloadSourcesAsync(
        Guid projectId,
        Guid branchId,
        Action<int> progress,
        Action<int> unpackProgress,
        CancellationToken cancellationToken = default,
        InvokeOptions options = default)
    {
        // There is no Delete here, because the target is chosen by the base class rather than by
        // the caller.
        return DownloadFileAsync($"{Store}/{projectId}/{Branches}/{branchId}/{Sources}",
            progress,
            unpackProgress: unpackProgress,
            cancellationToken: cancellationToken,
            options: options);
    }

    public Task DownloadTempAsync(
        Guid projectId,
        Guid branchId,
        SystemPath pathToDownload,
        Action<int> progress,
        Action<int> unpackProgress,
        CancellationToken cancellationToken = default,
        InvokeOptions options = default)
    {
        // Make sure the folder is completely empty. Not doing this may result in unexpected errors.
        pathToDownload.Delete();

        // Same pattern as DownloadSourcesAsync: delete the target folder, then download the
        // branch's temp data into it.
        return DownloadFileAsync($"{Store}/{projectId}/{Branches}/{branchId}/{Temp}",
            pathToDownload,
            progress: progress,
            unpackProgress: unpackProgress,
            cancellationToken: cancellationToken,
            options: options);
    }

    public Task<SystemPath> DownloadTempAsync(
        Guid projectId,
        Guid branchId,
        Action<int> progress,
        Action<int> unpackProgress,
        CancellationToken cancellationToken = default,
        InvokeOptions options = default)
    {
        // Path-less temp download. The returned SystemPath is where the base class put the data.
        return DownloadFileAsync($"{Store}/{projectId}/{Branches}/{branchId}/{Temp}",
            progress,
            unpackProgress: unpackProgress,
            cancellationToken: cancellationToken,
            options: options);
    }

    public Task UploadLogsAsync(
        Guid projectId,
        Guid scanResultId,
        SystemPath pathToLogs,
        Action<int> progress,
        CancellationToken cancellationToken = default,
        InvokeOptions options = default)
    {
        // Same route as DownloadLogsAsync, so a later download reads what this upload wrote.
        return UploadAsync($"{Store}/{projectId}/{Logs}/{scanResultId}",
            pathToLogs,
            progress: progress,
            cancellationToken: cancellationToken,
            options: options);
    }

    public Task UploadReportsAsync(
        Guid projectId,
        Guid scanResultId,
        SystemPath path,
        Action<int> progress,
        CancellationToken cancellationToken = default,
        InvokeOptions options = default)
    {
        return UploadAsync($"{Store}/{projectId}/{Reports}/{scanResultId}",
            path,
            progress: progress,
            cancellationToken: cancellationToken,
            options: options);
    }
    
    public Task UploadGraphAsync(
        Guid projectId,
        Guid scanResultId,
        SystemPath path,
        Action<int> progress,
        CancellationToken cancellationToken = default,
        InvokeOptions options = default)
    {
        // Same route as DownloadGraphAsync. GraphExistsAsync checks this data under a
        // branchId-keyed route instead.
        return UploadAsync($"{Store}/{projectId}/{Graphs}/{scanResultId}",
            path,
            progress: progress,
            cancellationToken: cancellationToken,
            options: options);
    }

    public Task UploadSourcesAsync(
        Guid projectId,
        SystemPath pathToSources,
        Action<int> progress,
        bool noNeedToActualize = false,
        CancellationToken cancellationToken = default,
        InvokeOptions options = default)
    {
        // The query is written by hand. The bool is interpolated as "True" or "False", and
        // archived is always true.
        return UploadAsync($"{Store}/{projectId}/{Sources}?archived=true&noNeedToActualize={noNeedToActualize}",
            pathToSources,
            progress: progress,
            cancellationToken: cancellationToken,  
            options: options);
    }

    public Task UploadSourcesAsync(
        Guid projectId,
        SystemPath pathToSources,
        IReadOnlyCollection<SystemPath> excludedPaths,
        Action<int> progress,
        bool noNeedToActualize = false,
        CancellationToken cancellationToken = default,
        InvokeOptions options = default)
    {
        // Same as the previous overload, but excludedPaths is also passed on. The base class
        // decides how those paths are left out. With the default flag, the route is
        // "api/store/P/sources?archived=true&noNeedToActualize=False".
        return UploadAsync($"{Store}/{projectId}/{Sources}?archived=true&noNeedToActualize={noNeedToActualize}",
            pathToSources,
            excludedPaths,
            progress: progress,
            cancellationToken: cancellationToken,
            options: options);
    }

    public Task<Guid> UploadSourcesToNewBranchAsync(
        Guid projectId,
        string? branchName,
        string? branchDescription,
        SystemPath pathToSources,
        IReadOnlyCollection<SystemPath> excludedPaths,
        Action<int> progress,
        CancellationToken cancellationToken = default,
        InvokeOptions options = default)
    {
        // A null name or description is left out of the query entirely rather than sent as an
        // empty value.
        var customUri = new Dictionary<string, string>();

        // customUri is handed to the base helper as extra query values. For example, name "main"
        // with a null description sends only name=main.
        if (branchName is not null)
        {
            customUri["name"] = branchName;
        }

        if (branchDescription is not null)
        {
            customUri["description"] = branchDescription;
        }

        // The route uses literal "project" and "branches" segments, so changing the Branches
        // constant does not affect it. The server's Guid reply is returned.
        return UploadAsyncAndGetResultAsync<Guid>($"{Store}/project/{projectId}/branches/archive",
            pathToSources,
            excludedPaths,
            progress: progress,
            customUri: customUri,
            cancellationToken: cancellationToken,
            options: options);
    }

    public Task UploadSourcesAsync(
        Guid projectId,
        Guid branchId,
        SystemPath pathToSources,
        IReadOnlyCollection<SystemPath> excludedPaths,
        Action<int> progress,
        CancellationToken cancellationToken = default,
        InvokeOptions options = default)
    {
        // This branch-targeted overload sends no noNeedToActualize flag.
        return UploadAsync($"{Store}/{projectId}/branches/{branchId}/{Sources}?archived=true",
            pathToSources,
            excludedPaths,
            progress: progress,
            cancellationToken: cancellationToken,
            options: options);
    }

    public Task<ProjectWithBranchCreationResultModel> UploadSourcesAsArchiveAsync(
        SystemPath pathToSources,
        IReadOnlyCollection<SystemPath> excludedPaths,
        Action<int> progress,
        string? customSourcesName = null,
        CancellationToken cancellationToken = default,
        InvokeOptions options = default)
    {
        // This is a literal route equal to Store + "/project/archive". It does not follow changes
        // to the Store constant.
        return UploadAsyncAndGetResultAsync<ProjectWithBranchCreationResultModel>("api/store/project/archive",
            pathToSources,
            excludedPaths,
            progress: progress,
            customSourcesName: customSourcesName,
            cancellationToken: cancellationToken,
            options: options);
    }

    /// <summary>
    /// Uploads to the same route DownloadTempAsync reads, "api/store/P/branches/B/temp". No path
    /// exclusions are accepted here.
    /// </summary>
    public Task UploadTempAsync(
        Guid projectId,
        Guid branchId,
        SystemPath pathToTemp,
        Action<int> progress,
        CancellationToken cancellationToken = default,
        InvokeOptions options = default)
    {
        return UploadAsync($"{Store}/{projectId}/{Branches}/{branchId}/{Temp}",
            pathToTemp,
            progress: progress,
            cancellationToken: cancellationToken,  
            options: options);
    }
}
