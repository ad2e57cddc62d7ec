using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using AI.Enterprise.API.Client.Authorization.Abstract;
using AI.Enterprise.API.Client.Helpers;
using AI.Enterprise.Contracts;

namespace AI.Enterprise.API.Client.Authorization;

/// <summary>
/// Provider for authorization mechanism with Jwt token
/// </summary>
internal sealed class AuthorizationProviderByJwtToken : BaseAuthorizationProvider
{
    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="tokenProvider">Token provider</param>
    /// <param name="apiUri">Uri of Api server</param>
    public AuthorizationProviderByJwtToken(ITokenProvider tokenProvider, string apiUri) : base(apiUri)
    {
        // A null provider is tolerated; headers then carry a null bearer and refresh does nothing.
        TokenProvider = tokenProvider;
    }

    public ITokenProvider TokenProvider { get; }

    /// <summary>
    ///  Set http header request
    /// </summary>
    /// <param name="httpRequestMessage">Http Request message</param>
    public override void SetHttpHeaders(HttpRequestMessage httpRequestMessage)
    {
        // Reads the token on each request, so a refreshed token applies without rebuilding the
        // client.
        httpRequestMessage.SetHttpHeaderBearerToken(TokenProvider?.CurrentToken);
    }

    /// <summary>
    /// Refresh jwt token
    /// </summary>
    /// <param name="force">Force</param>
    /// <param name="cancellationToken">Cancellation token</param>
    public override Task RefreshAuthorizationAsync(bool force = false, CancellationToken cancellationToken = default)
    {
        // With no provider there is nothing to refresh, so this completes immediately.
        return TokenProvider == null ? Task.CompletedTask : TokenProvider.RefreshTokenAsync(force, cancellationToken);
    }
}
