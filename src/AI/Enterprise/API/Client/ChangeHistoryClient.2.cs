/*
 * Wraps the project change-history endpoints. Each method builds a relative route from the project
 * id and hands it to the base GetDataAsync, PostAsync or PostDataAsync helpers with the
 * cancellation token and invoke options. An entity id, where one is used, goes as the entityId
 * query parameter. Reads return history rows, and writes add a comment, one row or a batch of
 * rows. The constructors here only read ApiUrl from the provider and pass it on to the constructor
 * taking a URL string.
 */
using AI.Domain.ChangeHistory;
using AI.Enterprise.API.Client.Base;
using AI.Enterprise.Configuration.Providers;
using AI.Enterprise.Contracts;
using AI.Enterprise.Contracts.Clients;
using AI.Enterprise.Models.ChangeHistory;
using Microsoft.Extensions.Logging;

namespace AI.Enterprise.API.Client;

public sealed partial class ChangeHistoryClient : BaseApiHttpClient, IChangeHistoryClient
{
    /// <summary>
    /// Takes the typed logger; the next overload accepts any ILogger, and both read ApiUrl once, at
    /// construction.
    /// </summary>
    public ChangeHistoryClient(
        ITokenProvider tokenProvider,
        ILogger<ChangeHistoryClient> logger,
        IApiUrlProvider apiUrlProvider)
        : this(tokenProvider, logger, apiUrlProvider.ApiUrl)
    {
    }

    public ChangeHistoryClient(
        ITokenProvider tokenProvider,
        ILogger logger,
        IApiUrlProvider apiUrlProvider)
        : this(tokenProvider, logger, apiUrlProvider.ApiUrl)
    {
    }
    
    public Task<IReadOnlyCollection<ProjectChangeHistoryRowModel>> GetProjectChangeHistoryAsync(Guid projectId, string relatedEntityId, CancellationToken cancellationToken = default, InvokeOptions options = default)
    {
        // The entity id goes in the query string, not the route, so the route stays
        // api/history/projects/{projectId}.
        var queryParams = new Dictionary<string, string>
        {
            ["entityId"] = relatedEntityId
        };
        return GetDataAsync<IReadOnlyCollection<ProjectChangeHistoryRowModel>>($"api/history/projects/{projectId}", queryParams, cancellationToken: cancellationToken, options: options);
    }

    public Task<IReadOnlyCollection<ProjectChangeHistoryRowModel>> GetProjectChangeHistoryAsync(
        ChangeObjectType objectType,
        Guid projectId, 
        string relatedEntityId, 
        CancellationToken cancellationToken = default, 
        InvokeOptions options = default)
    {
        var queryParams = new Dictionary<string, string>
        {
            ["entityId"] = relatedEntityId
        };
        // String interpolation writes the enum member's name, or its number if the value has no
        // named member, as the last route segment after the project id.
        return GetDataAsync<IReadOnlyCollection<ProjectChangeHistoryRowModel>>($"api/history/projects/{projectId}/{objectType}", queryParams, cancellationToken: cancellationToken, options: options);
    }

    public Task<ProjectChangeHistoryRowModel?> GetProjectChangeHistoryRowAsync(Guid projectId, long rowId, CancellationToken cancellationToken = default, InvokeOptions options = default)
    {
        // Rows are addressed by their long id under the project route, with no entity query
        // parameter.
        return GetDataAsync<ProjectChangeHistoryRowModel>($"api/history/projects/{projectId}/row/{rowId}", cancellationToken: cancellationToken, options: options);
    }

    public Task AddCommentAsync(string comment, Guid projectId, string relatedEntityId, CancellationToken cancellationToken = default, InvokeOptions options = default)
    {
        // Both the comment text and the entity id travel as query parameters of the POST rather
        // than in a JSON body.
        var queryParams = new Dictionary<string, string>
        {
            ["comment"] = comment,
            ["entityId"] = relatedEntityId
        };
        return PostAsync($"api/history/projects/{projectId}/comment", queryParams, cancellationToken: cancellationToken, options:options);
    }

    public Task AddAsync(ProjectChangeHistoryRowModel row, CancellationToken cancellationToken = default, InvokeOptions options = default)
    {
        return PostDataAsync<object>("api/history/projects", data: row, cancellationToken: cancellationToken, options: options);
    }
        
    public Task AddAsync(IReadOnlyCollection<ProjectChangeHistoryRowModel> rows, CancellationToken cancellationToken = default, InvokeOptions options = default)
    {
        // Sends the whole collection in one request to the batch route instead of one POST per
        // row; returning it as a plain Task discards any response value.
        return PostDataAsync<object>("api/history/projects/batch", data: rows, cancellationToken: cancellationToken, options: options);
    }
}
