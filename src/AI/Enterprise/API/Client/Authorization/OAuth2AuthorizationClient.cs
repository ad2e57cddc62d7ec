/*
 * Exchanges an OAuth2 authorization code for access tokens by posting it to a fixed relative route
 * through the base HTTP client. The constructor gives the base an EmptyAuthorizationProvider built
 * from the API address, then initializes the HTTP client with the base's AuthProvider.
 */
using AI.Enterprise.API.Client.Authorization.Abstract;
using AI.Enterprise.API.Client.Base;
using AI.Enterprise.Contracts;
using AI.Enterprise.Contracts.Clients;
using AI.Enterprise.Models.OAuth2;
using Microsoft.Extensions.Logging;
using System.Threading;
using System.Threading.Tasks;

namespace AI.Enterprise.API.Client.Authorization;

public class OAuth2AuthorizationClient : BaseApiHttpClient, IOAuth2AuthorizationClient
{
    private readonly ILogger _logger;

    public OAuth2AuthorizationClient(
        string apiUri,
        ILogger logger,
        HttpClientSettings settings = default,
        RetryHttpRequestSettings retrySettings = null) : base(new EmptyAuthorizationProvider(apiUri), logger, settings, retrySettings)
    {
        _logger = logger;

        ApiUri = apiUri;

        InitializeHttpClient(AuthProvider);
    }

    public string ApiUri { get; }

    public Task<OAuth2AccessTokenModel> GetTokensAsync(string code, CancellationToken cancellationToken = default, InvokeOptions options = default)
    {
        var authCodeModel = new OAuth2AuthCodeModel(code);
        var url = "api/auth/OAuth2/tokens";

        // Wraps the code in an OAuth2AuthCodeModel and returns the base post task, whose result is
        // the token model; cancellation and options pass through unchanged.
        return PostDataAsync<OAuth2AuthCodeModel, OAuth2AccessTokenModel>(url, authCodeModel, cancellationToken: cancellationToken, options: options);
    }
}
