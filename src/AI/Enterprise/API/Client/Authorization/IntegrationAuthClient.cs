/*
 * Exchanges a code from an external sign-in for tokens in the Plugin scope. Its provider is
 * EmptyAuthorizationProvider, whose header and handler hooks do nothing, so no authorization
 * header is added to the request.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using AI.Enterprise.API.Client.Base;
using AI.Enterprise.Configuration.Providers;
using AI.Enterprise.Contracts;
using AI.Enterprise.Contracts.Clients;
using AI.Enterprise.Contracts.Model;
using Microsoft.Extensions.Logging;

namespace AI.Enterprise.API.Client.Authorization;

/// <summary>
/// Client API for authorization through an external integration
/// </summary>
public class IntegrationAuthClient : BaseApiHttpClient, IIntegrationAuthClient
{
    private readonly ILogger _logger;

    /// <summary>
    /// A null or empty apiUri throws ArgumentNullException while the provider is built in the base
    /// call, before ApiUri is stored.
    /// </summary>
    public IntegrationAuthClient(string apiUri, 
                                 ILogger logger, 
                                 HttpClientSettings settings = default, 
                                 RetryHttpRequestSettings? retrySettings = null)
        : base(new EmptyAuthorizationProvider(apiUri), logger, settings, retrySettings)
    {
        _logger = logger;
        ApiUri = apiUri;
        InitializeHttpClient(AuthProvider, null, null);
    }

    /// <summary>
    /// Keeps the string exactly as passed; the provider holds the parsed Uri.
    /// </summary>
    public string ApiUri { get; }
    
    public Task<AuthResultModel> GetTokensAsync(
        string code,
        CancellationToken cancellationToken = default,
        InvokeOptions options = InvokeOptions.None)
    {
        // ScopeType is fixed to Plugin and the code is passed unchanged, so an empty code is still
        // sent to the server.
        var request = new Dictionary<string, string>
        {
            { "Code", code },
            { "ScopeType", "Plugin" }
        };

        return GetDataAsync<AuthResultModel>("api/auth/external/signin/complete", request, DataType.Json, null, cancellationToken, options);
    }
}
