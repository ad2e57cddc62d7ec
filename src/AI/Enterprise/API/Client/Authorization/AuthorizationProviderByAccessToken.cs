using System;
using System.Net.Http;
using AI.Enterprise.API.Client.Authorization.Abstract;
using AI.Enterprise.API.Client.Helpers;

namespace AI.Enterprise.API.Client.Authorization;

/// <summary>
/// Provider for authorization mechanism with access token
/// </summary>
/// <remarks>
/// Constructor
/// </remarks>
/// <param name="apiUri">Uri of Api server</param>
/// <param name="token">Access token</param>
internal sealed class AuthorizationProviderByAccessToken(string apiUri, string token) : BaseAuthorizationProvider(apiUri)
{
    /// <summary>
    /// Kept for the lifetime of the provider, and sent until a JWT from the auth service replaces
    /// it.
    /// </summary>
    private readonly string _accessToken = token;
    /// <summary>
    /// Null or whitespace means no JWT has been issued yet; setting it to empty switches the
    /// headers back to the access token.
    /// </summary>
    private string _refreshJwtToken;

    /// <summary>
    ///  Set http header request
    /// </summary>
    /// <param name="httpRequestMessage">Http Request message</param>
    public override void SetHttpHeaders(HttpRequestMessage httpRequestMessage)
    {
        // if we haven't received refresh token from authService yet 
        if(string.IsNullOrWhiteSpace(_refreshJwtToken))
        {
            // add access token
            httpRequestMessage.Headers.Add("Access-Token", _accessToken);
        }
        else
        {
            // Once a JWT is set, it replaces the access-token header entirely, so the two are
            // never sent together.
            httpRequestMessage.SetHttpHeaderBearerToken(_refreshJwtToken);
        }

    }

    /// <summary>
    /// Set refresh token one time. When we received token from authService and want to use it again
    /// </summary>
    /// <param name="refreshToken"></param>
    public void SetRefreshToken(string refreshToken) => _refreshJwtToken = refreshToken;
    
}
