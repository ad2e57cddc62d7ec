/*
 * Typed HTTP client for the membership endpoints under api/auth, covering users, membership,
 * project members and initiators. Both public constructors build the same settings and a JWT-token
 * authorization provider for the configured API URL. They then funnel into the private
 * constructor, which hands these to BaseApiHttpClient and initializes the HTTP client. Each method
 * maps to one relative route and returns the base client's task for it.
 */
using AI.Enterprise.API.Client.Authorization;
using AI.Enterprise.API.Client.Authorization.Abstract;
using AI.Enterprise.API.Client.Base;
using AI.Enterprise.Configuration.Providers;
using AI.Enterprise.Contracts;
using AI.Enterprise.Contracts.Clients;
using AI.Enterprise.Models.Initiator;
using AI.Enterprise.Contracts.Model.Initiator;
using AI.Enterprise.Models.User;
using System;
using System.Collections.Generic;
using Microsoft.Extensions.Logging;
using System.Threading;
using System.Threading.Tasks;
using Utilities.Common.Extensions;

namespace AI.Enterprise.API.Client.Permission;

public sealed class MembershipClient : BaseApiHttpClient, IMembershipClient
{
    /// <summary>
    /// The two public constructors differ only in the logger type: this one takes
    /// ILogger&lt;MembershipClient&gt;, and the next takes any ILogger.
    /// </summary>
    public MembershipClient(ITokenProvider tokenProvider, ILogger<MembershipClient> logger, IApiUrlProvider apiUrlProvider)
        : this(new HttpClientSettings(true, false, null, null), new AuthorizationProviderByJwtToken(tokenProvider, apiUrlProvider.ApiUrl), logger)
    {
    }

    public MembershipClient(ITokenProvider tokenProvider, ILogger logger, IApiUrlProvider apiUrlProvider)
        : this(new HttpClientSettings(true, false, null, null), new AuthorizationProviderByJwtToken(tokenProvider, apiUrlProvider.ApiUrl), logger)
    {
    }

    private MembershipClient(HttpClientSettings settings, IAuthorizationProvider authProvider, ILogger logger)
        : base(authProvider, logger, settings)
    {
        // AuthProvider is the provider stored by the base constructor, so initialization must come
        // after that constructor.
        InitializeHttpClient(AuthProvider, settings);
    }

    public Task<UserModel> GetUserAsync(Guid id, CancellationToken cancellationToken = new(), InvokeOptions options = InvokeOptions.None)
    {
        return GetDataAsync<UserModel>($"api/auth/users/{id}", cancellationToken: cancellationToken, options: options);
    }

    public Task<IReadOnlyCollection<UserModel>> GetUsersAsync(Guid[] ids, CancellationToken cancellationToken = new (), InvokeOptions options = InvokeOptions.None)
    {
        // Each id is fetched through GetUserAsync. A failure is logged as a warning and yields
        // null, so one missing user does not fail the batch, and the returned collection can
        // contain null entries.
        return ids.SelectWhenAll(async (userId, ct) =>
        {
            try
            {
                return await GetUserAsync(userId, ct);
            }
            catch (Exception exc)
            {
                Logger.LogWarning(exc, "User {} not found", userId);
            }

            return null;
        }, cancellationToken: cancellationToken);
    }

    public Task<UserModel> GetCurrentUserAsync(CancellationToken cancellationToken = new(), InvokeOptions options = InvokeOptions.None)
    {
        return GetDataAsync<UserModel>("api/auth/users/current", cancellationToken: cancellationToken, options: options);
    }

    public Task<MemberModel> GetMemberShipAsync(Guid userId, CancellationToken cancellationToken = new (), InvokeOptions options = InvokeOptions.None)
    {
        return GetDataAsync<MemberModel>($"api/auth/membership/{userId}", cancellationToken: cancellationToken, options: options);
    }

    /// <summary>
    /// Unlike the other methods here, options comes before cancellationToken, so positional callers
    /// must follow this order.
    /// </summary>
    public Task RemoveProjectMembersAsync(Guid projectId, InvokeOptions options = InvokeOptions.None, CancellationToken cancellationToken = new())
    {
        return DeleteAsync($"api/auth/membership/project/{projectId}", cancellationToken: cancellationToken, options: options);
    }

    public Task<InitiatorModel> GetInitiatorAsync(string accessToken, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None)
    {
        // The caller's access token is passed into the request; the Guid-based overload below
        // passes null in that position.
        return GetDataAsync<InitiatorModel>("api/auth/initiators/current", null, DataType.Json, accessToken, cancellationToken, options);
    }

    public Task<InitiatorModel> GetInitiatorAsync(Guid id, InitiatorType type, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None)
    {
        return GetDataAsync<InitiatorModel>($"api/auth/initiators/{type}/{id}", null, DataType.Json, null, cancellationToken, options);
    }
}
