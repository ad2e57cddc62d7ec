/*
 * Asks the server to act on a project's source-control repository: update one branch, list branch
 * names and list source-control project names. The JWT-authorized HTTP client is set up in the
 * string-URL constructor, which the typed-logger constructor chains to. All three calls are POSTs
 * with a null body to routes under api/sourceControl/{projectId}.
 */
using AI.Enterprise.API.Client.Authorization;
using AI.Enterprise.API.Client.Base;
using AI.Enterprise.Contracts;
using AI.Enterprise.Contracts.Clients;
using AI.Enterprise.Contracts.Providers;
using Microsoft.Extensions.Logging;

namespace AI.Enterprise.API.Client.FilesStore;

public sealed class VcsContentClient : BaseApiHttpClient, IVcsContentClient
{
    private const string SourceControl = "api/sourceControl";
    private const string AIBranches = "branches";
    private const string CheckoutRepo = "checkout";
    private const string UpdateRepo = "update";
    private const string GetBranches = "branches";
    private const string SourceControlProjects = "projects";

    public VcsContentClient(
        ITokenProvider tokenProvider,
        ILogger<VcsContentClient> logger,
        IApiUrlProvider apiUrlProvider)
        : this(tokenProvider, (ILogger)logger, apiUrlProvider.ApiUrl)
    {
    }

    public VcsContentClient(
        ITokenProvider tokenProvider,
        ILogger logger,
        string apiUrl)
        : base(new AuthorizationProviderByJwtToken(tokenProvider, apiUrl), logger)
    {
        InitializeHttpClient(AuthProvider);
    }
    
    /// <summary>
    /// Posts to api/sourceControl/{projectId}/branches/{branchId}/update and returns the bool that
    /// the single-type PostDataAsync helper yields, because no response payload type is requested.
    /// </summary>
    public Task<bool> UpdateRepositoryAsync(
        Guid projectId,
        Guid branchId,
        CancellationToken cancellationToken)
    {
        return PostDataAsync<object>(
            $"{SourceControl}/{projectId}/{AIBranches}/{branchId}/{UpdateRepo}", null,
            cancellationToken: cancellationToken);
    }
    
    /// <summary>
    /// This is a POST with no body to api/sourceControl/{projectId}/branches. It shares the
    /// branches segment with the update route but carries no branch ID, and the response is read as
    /// a collection of strings.
    /// </summary>
    public Task<IReadOnlyCollection<string>> GetBranchesAsync(
        Guid projectId,
        CancellationToken cancellationToken = default,
        InvokeOptions options = default)
    {
        return PostDataAsync<object, IReadOnlyCollection<string>>(
            $"{SourceControl}/{projectId}/{GetBranches}", null,
            cancellationToken: cancellationToken,
            options: options);
    }
    
    public Task<IReadOnlyCollection<string>> GetSourceControlProjectsAsync(
        Guid projectId,
        CancellationToken cancellationToken = default,
        InvokeOptions options = default)
    {
        return PostDataAsync<object, IReadOnlyCollection<string>>(
            $"{SourceControl}/{projectId}/{SourceControlProjects}", null,
            cancellationToken: cancellationToken,
            options: options);
    }
}
