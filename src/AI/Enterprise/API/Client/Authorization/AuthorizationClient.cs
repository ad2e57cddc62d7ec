/*
 * Calls the authorization service's auth endpoints through the HTTP plumbing of BaseApiHttpClient:
 * sign-in by access token, token verification, refresh, sign-out, token validation and server
 * time. The two public constructors funnel into the internal one. It hands an
 * IAuthorizationProvider and retry settings to the base and then builds the HTTP client, so the
 * provider decides which authorization headers each request carries. The DI constructor wraps the
 * ITokenProvider in AuthorizationProviderByJwtToken, while TokenProviderByAccessToken calls the
 * internal constructor directly with an access-token provider. Each method only picks an endpoint,
 * a payload and a result type.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using AI.Domain.Auth;
using AI.Enterprise.API.Client.Authorization.Abstract;
using AI.Enterprise.API.Client.Base;
using AI.Enterprise.Configuration.Providers;
using AI.Enterprise.Contracts;
using AI.Enterprise.Contracts.Clients;
using AI.Enterprise.Models.AccessToken;
using AI.Enterprise.Contracts.Model;
using AI.Enterprise.Security.Extensions;
using Microsoft.Extensions.Logging;
using Utilities.Common.Reliable;

namespace AI.Enterprise.API.Client.Authorization;

/// <summary>
/// Client API for authorization
/// </summary>
public sealed partial class AuthorizationClient: BaseApiHttpClient, IAuthorizationClient
{
    /// <summary>
    /// Used by dependency injection: the URL comes from IApiUrlProvider, retry settings are null,
    /// general retry is off and retry after an authorization refresh is on.
    /// </summary>
    public AuthorizationClient(ITokenProvider tokenProvider, ILogger<AuthorizationClient> logger, IApiUrlProvider apiUrlProvider)
        : this(tokenProvider, logger, apiUrlProvider.ApiUrl, null, false, true)
    {
    }

    /// <summary>
    /// The provider built here is AuthorizationProviderByJwtToken, so requests carry the token
    /// provider's current JWT as a bearer token; a null or empty apiUrl throws
    /// ArgumentNullException from the provider's base constructor.
    /// </summary>
    public AuthorizationClient(ITokenProvider tokenProvider, 
                               ILogger logger, 
                               string apiUrl, 
                               RetrySettings? retrySettings = null, 
                               bool useRetry = false, 
                               bool useAuthorizationRefreshRetry = false)
        : this(new AuthorizationProviderByJwtToken(tokenProvider, apiUrl), logger, retrySettings, useRetry, useAuthorizationRefreshRetry)
    {
    }

    /// <summary>
    /// Retry settings come from the arguments; the HTTP client is made here for every constructor.
    /// </summary>
    internal AuthorizationClient(IAuthorizationProvider authorizationProvider,
                                 ILogger logger,
                                 RetrySettings? retrySettings,
                                 bool useRetry,
                                 bool useAuthorizationRefreshRetry)
        : base(authorizationProvider, logger, default, new RetryHttpRequestSettings(retrySettings, useRetry, useAuthorizationRefreshRetry))
    {
        InitializeHttpClient(AuthProvider);
    }

    public Task<AuthResultModel> LoginByAccessTokenAsync(AuthScope authScope,
                                                         CancellationToken cancellationToken = default,
                                                         InvokeOptions options = InvokeOptions.None)
    {
        var request = new Dictionary<string, string>
        {
            { "scopeType", authScope.ToString() }
        };

        // The scope is checked before any request is sent, so a scope for which IsAccessToken() is
        // false fails at once with NotImplementedException.
        if (!authScope.IsAccessToken())
        {
            throw new NotImplementedException();
        }

        // The scope's ToString() text, under the key scopeType, is the only request data of this
        // sign-in call.
        return GetDataAsync<AuthResultModel>("api/auth/signin", request, DataType.Json, null, cancellationToken, options);
    }

    public Task VerifyAccessTokenAsync(string token,
                                       CancellationToken cancellationToken = default,
                                       InvokeOptions options = InvokeOptions.None)
    {
        // Success is signalled only by the call completing without an exception; there is no
        // result value, and TokenProviderByAccessToken.IsValidAsync returns true as soon as this
        // await finishes.
        return PostDataAsync<AccessTokenValidationModel>("api/auth/accessToken/verify", new AccessTokenValidationModel { Value = token }, null, DataType.Json, null, cancellationToken, options);
    }

    public Task<AuthResultModel> RefreshAsync(CancellationToken cancellationToken = default)
    {
        // Retry is always disabled and callers cannot override it, so a failed refresh reaches the
        // caller at once; TokenProviderByAccessToken.RefreshInnerAsync catches expired-token and
        // unauthorized errors from here and falls back to a fresh login.
        return GetDataAsync<AuthResultModel>("api/auth/refreshToken", null, DataType.Json, null, cancellationToken, InvokeOptions.DisableRetry);
    }

    public Task LogoutAsync(string authToken,
                            CancellationToken cancellationToken = default,
                            InvokeOptions options = InvokeOptions.None)
    {
        // authToken goes in the argument slot that the other GET calls here leave null, so the
        // token being signed out is passed with this request.
        return GetDataAsync<string>("api/auth/signout", null, DataType.Json, authToken, cancellationToken, options);
    }

    public Task<bool> ValidateTokenAsync(string token,
                                         string? authToken,
                                         CancellationToken cancellationToken = default,
                                         InvokeOptions options = InvokeOptions.None)
    {
        // Unlike VerifyAccessTokenAsync, the token is posted as a bare string and the server's
        // answer is read back as a bool.
        return PostDataAsync<string, bool>("api/auth/validateToken", token, null, DataType.Json, authToken, cancellationToken, options);
    }

    public Task<DateTime> GetCurrentTimeAsync(CancellationToken cancellationToken = default,
                                              InvokeOptions options = InvokeOptions.None)
    {
        // TokenProviderByAccessToken compares a JWT's expiry with this server time rather than the
        // local clock.
        return GetDataAsync<DateTime>("api/auth/currentTime", null, DataType.Json, null, cancellationToken, options);
    }

}
