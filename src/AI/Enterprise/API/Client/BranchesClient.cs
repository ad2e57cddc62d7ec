/*
 * Wraps the server's branch REST endpoints under api/branches in typed asynchronous calls. These
 * cover listing branch ids, reading, updating and deleting a branch, marking it as the working
 * branch, reading and writing its sources settings, and fetching its scan results. The implemented
 * methods build a route from the branch Guid and pass it to the inherited GetDataAsync,
 * PutDataAsync, PostDataAsync or DeleteAsync helpers. Those helpers send it through the HttpClient
 * that the constructor sets up with JWT authorization.
 */
using AI.Domain.Branch;
using AI.Enterprise.API.Client.Authorization;
using AI.Enterprise.API.Client.Base;
using AI.Enterprise.Contracts;
using AI.Enterprise.Contracts.Clients;
using AI.Enterprise.Contracts.Providers;
using AI.Enterprise.Models.Branch;
using AI.Enterprise.Models.ProjectWizard.Source;
using ScanResultModel = AI.Enterprise.Models.PreviousVersion.ScanResult.ScanResultModel;
using Microsoft.Extensions.Logging;

namespace AI.Enterprise.API.Client;

public sealed class BranchesClient : BaseApiHttpClient, IBranchesClient
{
    /// <summary>
    /// Reads the base address from the injected provider once, at construction, and forwards it to
    /// the main constructor without retry settings.
    /// </summary>
    public BranchesClient(ITokenProvider tokenProvider, ILogger<BranchesClient> logger, IApiUrlProvider apiUrlProvider) : this(tokenProvider, logger, apiUrlProvider.ApiUrl)
    {
    }

    /// <summary>
    /// Builds a JWT authorization provider bound to apiUrl. It asks for compressed responses and
    /// uncompressed request bodies, and passes TimeSpan.FromMinutes(10) as the time setting.
    /// retrySettings stays null unless a caller supplies one.
    /// </summary>
    public BranchesClient(ITokenProvider tokenProvider, ILogger logger, string apiUrl, RetryHttpRequestSettings? retrySettings = null) : base(
        new AuthorizationProviderByJwtToken(tokenProvider, apiUrl),
        logger,
        new HttpClientSettings(useResultCompression: true, useRequestCompression: false, null, TimeSpan.FromMinutes(10)),
        retrySettings)
    {
        // AuthProvider comes from the base class, so the HttpClient is initialized only after
        // base(...) has run.
        InitializeHttpClient(AuthProvider);
    }

    public Task<IReadOnlyCollection<Guid>> GetAllBranchesIdsAsync(CancellationToken cancellationToken)
    {
        return GetDataAsync<IReadOnlyCollection<Guid>>("api/branches/ids", cancellationToken: cancellationToken);
    }

    public Task UpdateBranchAsync(Guid branchId, BranchBase? branchUpdateInfo, CancellationToken cancellationToken)
    {
        // A null branchUpdateInfo is sent as a null body. Otherwise only Name and Description are
        // copied into the wire model, so no other BranchBase data reaches the server.
        BranchBaseModel? model = branchUpdateInfo is not null
            ? new BranchBaseModel
            {
                Name = branchUpdateInfo.Name,
                Description = branchUpdateInfo.Description
            }
            : null;

        return PutDataAsync($"api/branches/{branchId}", model, cancellationToken: cancellationToken);
    }

    public Task DeleteBranchAsync(Guid branchId, CancellationToken cancellationToken)
    {
        return DeleteAsync($"api/branches/{branchId}", cancellationToken: cancellationToken);
    }

    public Task SetWorkingBranchAsync(Guid branchId, CancellationToken cancellationToken, string? authToken = null)
    {
        // Posts with no body. The optional authToken goes to the base helper along with default
        // values for the other arguments.
        return PostDataAsync<object>($"api/branches/{branchId}/setWorking", null, null, default, authToken, cancellationToken);
    }

    public Task<SourcesSettingsModel?> GetSourcesSettingsAsync(Guid branchId, CancellationToken cancellationToken)
    {
        return GetDataAsync<SourcesSettingsModel>($"api/branches/{branchId}/sourcesSettings", cancellationToken: cancellationToken);
    }

    public Task<BranchModel?> GetBranchAsync(Guid branchId, CancellationToken cancellationToken)
    {
        return GetDataAsync<BranchModel>($"api/branches/{branchId}", cancellationToken: cancellationToken);
    }

    public Task UpdateSourcesSettingsAsync(Guid branchId, SourcesSettingsUpdateModel sourcesSettings, CancellationToken cancellationToken = default, string authToken = null)
    {
        // As with SetWorkingBranchAsync, the optional authToken is forwarded positionally next to
        // a null argument and a default argument.
        return PutDataAsync($"api/branches/{branchId}/sourcesSettings", sourcesSettings, null, default, authToken, cancellationToken);
    }

    // Not used on client
    public Task<Guid> GetProjectIdByBranchIdAsync(Guid branchId, CancellationToken cancellationToken)
    {
        throw new NotSupportedException();
    }

    public Task<IReadOnlyCollection<BranchWithProjectInfo>> GetBranchesWithProjectInfoAsync(IReadOnlyCollection<Guid> branchesIds, CancellationToken cancellationToken)
    {
        throw new NotSupportedException();
    }

    public Task<BranchWithProjectInfo?> GetBranchWithProjectInfoAsync(Guid branchId, CancellationToken cancellationToken)
    {
        throw new NotSupportedException();
    }

    public Task<IReadOnlyCollection<ScanResultModel>?> GetScanResultsAsync(Guid branchId, CancellationToken cancellationToken = default)
    {
        return GetDataAsync<IReadOnlyCollection<ScanResultModel>>($"api/branches/{branchId}/scanResults", cancellationToken: cancellationToken);
    }

    public Task<ScanResultModel?> GetLastScanResultAsync(Guid branchId, CancellationToken cancellationToken = default)
    {
        // The trailing last segment asks for the single most recent scan result, not the whole
        // list that GetScanResultsAsync returns.
        return GetDataAsync<ScanResultModel>($"api/branches/{branchId}/scanResults/last", cancellationToken: cancellationToken);
    }
}
