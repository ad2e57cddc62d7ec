using System;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using AI.Enterprise.API.Client.Authorization.Abstract;
using AI.Enterprise.API.Client.Helpers;
using AI.Enterprise.Contracts;

namespace AI.Enterprise.API.Client.Authorization;

/// <summary>
/// Provider for authorization mechanism with Refresh token
/// </summary>
/// <remarks>
/// Constructor
/// </remarks>
/// <param name="tokenProvider">Token provider</param>
/// <param name="apiUri">Uri of Api server</param>
public sealed class AuthorizationProviderByRefreshToken(ITokenProvider tokenProvider, string apiUri) : BaseAuthorizationProvider(apiUri)
{
    /// <summary>
    /// Unlike the JWT provider, a null token provider is rejected at construction.
    /// </summary>
    public ITokenProvider TokenProvider { get; } = tokenProvider ?? throw new ArgumentNullException(nameof(tokenProvider));

    /// <summary>
    ///  Set http header request
    /// </summary>
    /// <param name="httpRequestMessage">Http Request message</param>
    public override void SetHttpHeaders(HttpRequestMessage httpRequestMessage)
    {
        // Sends the refresh token, not the current token, so only refresh-type endpoints should
        // use this provider.
        httpRequestMessage.SetHttpHeaderBearerToken(TokenProvider?.RefreshToken);
    }

    /// <summary>
    /// Refresh refresh token
    /// </summary>
    /// <param name="force">Force</param>
    /// <param name="cancellationToken">Cancellation token</param>
    public override Task RefreshAuthorizationAsync(bool force = false, CancellationToken cancellationToken = default)
    {
        // Guards against a provider that returns a null task, so callers can always await the
        // result.
        return TokenProvider.RefreshTokenAsync(force, cancellationToken) ?? Task.CompletedTask;
    }
}
