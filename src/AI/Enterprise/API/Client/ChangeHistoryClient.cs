/*
 * Reads and writes change-history rows through the server's api/history endpoints. A branch's
 * history is fetched either across all object types or for one ChangeObjectType, filtered each
 * time by the related entity id. A single row can also be fetched by its numeric id. Rows are
 * added one at a time or as a batch through separate routes, and every call passes its
 * InvokeOptions to the base helpers unchanged.
 */
using AI.Domain.ChangeHistory;
using AI.Enterprise.API.Client.Base;
using AI.Enterprise.Contracts;
using AI.Enterprise.Contracts.Clients;
using AI.Enterprise.Contracts.Providers;
using Microsoft.Extensions.Logging;

namespace AI.Enterprise.API.Client;

public sealed partial class ChangeHistoryClient : BaseApiHttpClient, IChangeHistoryClient
{
    public ChangeHistoryClient(ITokenProvider tokenProvider, ILogger<ChangeHistoryClient> logger, IApiUrlProvider apiUrlProvider) : this(tokenProvider, logger, apiUrlProvider.ApiUrl)
    {
    }

    /// <summary>
    /// Takes a non-generic ILogger but otherwise resolves the URL just like the overload above.
    /// </summary>
    public ChangeHistoryClient(ITokenProvider tokenProvider, ILogger logger, IApiUrlProvider apiUrlProvider) : this(tokenProvider, logger, apiUrlProvider.ApiUrl)
    {
    }

    /// <summary>
    /// Unlike the branches client, this passes no HttpClientSettings or retry settings, so the base
    /// class defaults apply.
    /// </summary>
    public ChangeHistoryClient(ITokenProvider tokenProvider, ILogger logger, string apiUrl)
        : base(new AI.Enterprise.API.Client.Authorization.AuthorizationProviderByJwtToken(tokenProvider, apiUrl), logger)
    {
        InitializeHttpClient(AuthProvider);
    }

    public Task<IReadOnlyCollection<ChangeHistoryRowModel>> GetHistoryAsync(Guid branchId, string relatedEntityId, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None)
    {
        // relatedEntityId travels as the entityId query parameter rather than as part of the path.
        Dictionary<string, string> queryParams = new()
        {
            ["entityId"] = relatedEntityId
        };

        return GetDataAsync<IReadOnlyCollection<ChangeHistoryRowModel>>($"api/history/branches/{branchId}", queryParams, cancellationToken: cancellationToken, options: options);
    }

    public Task<IReadOnlyCollection<ChangeHistoryRowModel>> GetHistoryAsync(Guid branchId, string relatedEntityId, ChangeObjectType objectType, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None)
    {
        Dictionary<string, string> queryParams = new()
        {
            ["entityId"] = relatedEntityId
        };

        // objectType is interpolated with its ToString. For a defined enum member, the route
        // segment is therefore the member name, not its numeric value.
        return GetDataAsync<IReadOnlyCollection<ChangeHistoryRowModel>>($"api/history/branches/{branchId}/{objectType}", queryParams, cancellationToken: cancellationToken, options: options);
    }

    public Task<ChangeHistoryRowModel?> GetHistoryRowAsync(Guid branchId, long rowId, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None)
    {
        return GetDataAsync<ChangeHistoryRowModel>($"api/history/branches/{branchId}/row/{rowId}", cancellationToken: cancellationToken, options: options);
    }

    public Task AddAsync(ChangeHistoryRowModel row, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None)
    {
        return PostDataAsync<object>("api/history", row, cancellationToken: cancellationToken, options: options);
    }

    public Task AddAsync(IReadOnlyCollection<ChangeHistoryRowModel> rows, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None)
    {
        // The batch overload posts the whole collection as one body to api/history/batch instead
        // of sending one request per row.
        return PostDataAsync<object>("api/history/batch", rows, cancellationToken: cancellationToken, options: options);
    }
}
