/*
 * Wraps a permission and authentication HTTP API: each public method builds one relative URL under
 * api/auth and delegates to the base class's GetDataAsync or DeleteAsync, requesting JSON for
 * reads. Both public constructors create the same default HttpClientSettings and a JWT-based
 * authorization provider from the token provider and the API URL, then chain to a private
 * constructor that passes these to the base class and sets up the HTTP client.
 */
using AI.Enterprise.API.Client.Authorization;
using AI.Enterprise.API.Client.Base;
using AI.Enterprise.API.Client.Authorization.Abstract;
using AI.Enterprise.Contracts;
using AI.Enterprise.Contracts.Clients;

using AI.Enterprise.Configuration.Providers;
using AI.Enterprise.Models.Initiator;
using AI.Enterprise.Models.User;

using Microsoft.Extensions.Logging;

namespace AI.Enterprise.API.Client.Permission;

public sealed class PermissionManagerClient : BaseApiHttpClient, IPermissionManagerClient
{
    public PermissionManagerClient(ITokenProvider tokenProvider, ILogger<PermissionManagerClient> logger, IApiUrlProvider apiUrlProvider) : this(new HttpClientSettings(true, false, null, null), new AuthorizationProviderByJwtToken(tokenProvider, apiUrlProvider.ApiUrl), logger: logger)
    {

    }

    /// <summary>
    /// Same setup as the generic-logger constructor, for callers that only hold a non-generic
    /// ILogger.
    /// </summary>
    public PermissionManagerClient(ITokenProvider tokenProvider, ILogger logger, IApiUrlProvider apiUrlProvider) : this(new HttpClientSettings(true, false, null, null), new AuthorizationProviderByJwtToken(tokenProvider, apiUrlProvider.ApiUrl), logger: logger)
    {

    }

    private PermissionManagerClient(HttpClientSettings settings, IAuthorizationProvider authProvider, ILogger logger) : base(authProvider: authProvider, logger: logger, settings: settings)
    {
        // Uses the base class's AuthProvider, which the base constructor has already assigned from
        // authProvider before this body runs.
        InitializeHttpClient(AuthProvider, settings);
    }

    public Task<UserModel> GetUserAsync(Guid id, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None)
    {
        return GetDataAsync<UserModel>(url: $"api/auth/users/{id}", dataType: DataType.Json, cancellationToken: cancellationToken, options: options);
    }

    public Task<UserModel> GetCurrentUserAsync(CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None)
    {
        return GetDataAsync<UserModel>(url: "api/auth/users/current", dataType: DataType.Json, cancellationToken: cancellationToken, options: options);
    }

    public Task<MemberModel> GetMemberShipAsync(Guid userId, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None)
    {
        return GetDataAsync<MemberModel>(url: $"api/auth/membership/{userId}", dataType: DataType.Json, cancellationToken: cancellationToken, options: options);
    }

    /// <summary>
    /// Unlike the other methods, options comes before cancellationToken here, so positional callers
    /// must pass them in this order.
    /// </summary>
    public Task RemoveProjectMembersAsync(Guid projectId, InvokeOptions options = InvokeOptions.None, CancellationToken cancellationToken = default)
    {
        return DeleteAsync(url: $"api/auth/membership/project/{projectId}", cancellationToken: cancellationToken, options: options);
    }

    public Task<InitiatorModel> GetInitiatorAsync(string accessToken, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None)
    {
        // The URL has no id, so the caller-supplied accessToken passed to GetDataAsync is the only
        // caller-specific input to this request.
        return GetDataAsync<InitiatorModel>(url: "api/auth/initiators/current", dataType: DataType.Json, cancellationToken: cancellationToken, options: options, accessToken: accessToken);
    }

    public Task<InitiatorModel> GetInitiatorAsync(Guid id, Domain.Initiator.InitiatorType type, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None)
    {
        // The enum is interpolated by its member name and the Guid in its hyphenated form,
        // producing a path like api/auth/initiators/{TypeName}/{guid}.
        return GetDataAsync<InitiatorModel>(url: $"api/auth/initiators/{type}/{id}", dataType: DataType.Json, cancellationToken: cancellationToken, options: options);
    }
}
