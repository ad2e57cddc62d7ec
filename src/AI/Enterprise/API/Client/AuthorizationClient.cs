/*
 * Wraps the API's authentication endpoints. Each method builds query arguments or a body and hands
 * them to the base class's GetDataAsync, PostDataAsync or PostAsync, returning the deserialized
 * result. Construction and Configure both route an authorization provider into
 * InitializeHttpClient, so later calls go out through whichever provider was set last. Login
 * chooses an endpoint by scope type, while token refresh and external session lookup force
 * InvokeOptions.AlwaysLatest.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using AI.Enterprise.API.Client.Authorization;
using AI.Enterprise.Contracts;
using AI.Enterprise.Contracts.Model;
using AI.Enterprise.Security.ClientContracts;
using AI.Enterprise.Security.Contracts;
using AI.Enterprise.Security.Extensions;
using AI.Enterprise.Security.Model;
using Microsoft.Extensions.Logging;
using Utilities.Common.Reliable;

namespace AI.Enterprise.API.Client
{
    public sealed partial class AuthorizationClient : BaseApiHttpClient, IAuthorizationClient
    {
        /// <summary>
        /// Wraps the token provider and API URL in a JWT-based authorization provider and forwards
        /// it, with the retry settings and flags, to the chained constructor.
        /// </summary>
        public AuthorizationClient(ITokenProvider tokenProvider
            , ILogger logger
            , string apiUrl
            , RetrySettings retrySettings = null
            , bool useRetry = false
            , bool useAuthorizationRefreshRetry = false)
            : this(new AuthorizationProviderByJwtToken(tokenProvider, apiUrl)
                , logger
                , retrySettings
                , useRetry
                , useAuthorizationRefreshRetry)
        {
            // Runs after the chained constructor, so AuthProvider is read only once that
            // constructor has finished.
            InitializeHttpClient(AuthProvider);
        }

        /// <summary>
        /// Re-initializes the HTTP client with another provider, so requests made afterwards use
        /// it.
        /// </summary>
        public void Configure(IAuthorizationProvider authProvider)
        {
            InitializeHttpClient(authProvider);
        }

        /// <summary>
        /// The endpoint and return value depend on the scope. Access-token scopes throw. Agent
        /// scopes return the agent signin response as a raw string. Viewer scopes post the
        /// credentials. Any other scope uses a plain signin GET, and only the access token from the
        /// result is returned.
        /// </summary>
        public async Task<string> LoginAsync(AuthScopeType scopeType
            , CancellationToken cancellationToken = default
            , InvokeOptions options = InvokeOptions.Default
            , NetworkCredential credentials = null)
        {
            var args = new Dictionary<string, string>
            {
                ["scopeType"] = scopeType.ToString()
            };

            // Checked first, so access-token scopes throw before any request is sent.
            if (scopeType.IsAccessToken())
            {
                throw new NotImplementedException();
            }

            if (scopeType.IsAgent())
            {
                return await GetDataAsync<string>("api/auth/agent/signin", args, cancellationToken: cancellationToken, options: options)
                    .ConfigureAwait(false);
            }
            
            AuthResultModel result;
            if (scopeType.IsViewer())
            {
                // Viewer login cannot proceed without credentials and fails here before any
                // network call.
                if (credentials == null) throw new ArgumentNullException(nameof(credentials));
                
                var body = new UserLoginModel
                {
                    Password = credentials.Password,
                    Login = credentials.UserName
                };
                result = await PostDataAsync<UserLoginModel, AuthResultModel>("api/auth/userLogin", body, args, cancellationToken: cancellationToken, options: options)
                    .ConfigureAwait(false);
            }
            else
            {
                result = await GetDataAsync<AuthResultModel>("api/auth/signin", args, cancellationToken: cancellationToken, options: options)
                    .ConfigureAwait(false);
            }

            // Returns null when the endpoint yields no result instead of throwing.
            return result?.AccessToken;
        }

        /// <summary>
        /// Mirrors the LoginAsync check in reverse: only access-token scopes are accepted, and the
        /// whole AuthResultModel is returned rather than just the token.
        /// </summary>
        public Task<AuthResultModel> LoginWithRefreshTokenAsync(AuthScopeType scopeType
            , CancellationToken cancellationToken = default
            , InvokeOptions options = InvokeOptions.Default)
        {
            var args = new Dictionary<string, string>
            {
                ["scopeType"] = scopeType.ToString()
            };

            if (!scopeType.IsAccessToken())
            {
                throw new NotImplementedException();
            }

            return GetDataAsync<AuthResultModel>("api/auth/signin", args, cancellationToken: cancellationToken, options: options);
        }

        /// <summary>
        /// Takes no InvokeOptions parameter; AlwaysLatest is always used for refresh.
        /// </summary>
        public Task<AuthResultModel> RefreshAsync(CancellationToken cancellationToken = default)
        {
            return GetDataAsync<AuthResultModel>("api/auth/refreshToken"
                , cancellationToken: cancellationToken
                , options: InvokeOptions.AlwaysLatest);
        }

        public Task LogoutAsync(string authToken, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.Default)
        {
            // Sends no body; the token to sign out is passed as its own argument to PostAsync.
            return PostAsync("api/auth/signout", null, authToken, cancellationToken, options);
        }

        public Task<bool> ValidateTokenAsync(string token, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.Default)
        {
           // The token travels as the request body, and the endpoint's boolean answer is returned.
           return PostDataAsync<string, bool>("api/auth/validateToken"
               , token
               , cancellationToken: cancellationToken
               , options: options);
        }

        /// <summary>
        /// The options parameter is accepted but not forwarded; session lookups always use
        /// AlwaysLatest.
        /// </summary>
        public Task<AuthSession> GetSessionAsync(Guid sessionId, Guid providerId, AuthScopeType scopeType, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.Default)
        {
            var args = new Dictionary<string, string>
            {
                {"sessionId", sessionId.ToString()},
                {"providerId", providerId.ToString()},
                {"scopeType", scopeType.ToString()}
            };
            
            return GetDataAsync<AuthSession>("api/auth/external/sessions", args, cancellationToken: cancellationToken, options: InvokeOptions.AlwaysLatest);
        }

        public Task<Security.Projections.UserInfo> GetMemberAsync(string token, Guid userId, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.Default)
        {
           // The user id is embedded in the route, not sent as a query argument.
           return GetDataAsync<Security.Projections.UserInfo>($"api/auth/members/{userId}", cancellationToken: cancellationToken, options: options);
        }

        public Task<AccessTokenModel> GetAccessTokenInfoAsync(string token, Guid tokenId, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.Default)
        {
            // The token id forms the last route segment.
            return GetDataAsync<AccessTokenModel>($"api/auth/accessToken/{tokenId}", cancellationToken: cancellationToken, options: options);
        }
    }
}
