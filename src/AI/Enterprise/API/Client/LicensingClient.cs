/*
 * Calls the licensing endpoints to read the instance fingerprint, and to read, parse and replace
 * the license. It authorizes through a JWT-token provider made from the token provider and the API
 * URL. Most calls accept an optional authToken, which is handed to the base helpers alongside the
 * invoke options and cancellation token.
 */
using AI.Enterprise.API.Client.Authorization.Abstract;
using AI.Enterprise.API.Client.Base;
using AI.Enterprise.Configuration.Providers;
using AI.Enterprise.Contracts;
using AI.Enterprise.Contracts.Clients.License;
using AI.Enterprise.Models.License;
using Microsoft.Extensions.Logging;

namespace AI.Enterprise.API.Client;

public partial class LicensingClient : BaseApiHttpClient, ILicensingClient
{
    public LicensingClient(
        ITokenProvider authProvider,
        ILogger<LicensingClient> logger,
        IApiUrlProvider apiUrlProvider)
        : this(authProvider, logger, apiUrlProvider.ApiUrl)
    {
    }

    /// <summary>
    /// The provider type is fully qualified because only the Authorization.Abstract namespace is
    /// imported. Its AuthProvider comes back from the base before InitializeHttpClient reads it.
    /// </summary>
    public LicensingClient(ITokenProvider tokenProvider, ILogger logger, string apiUrl)
        : base(new AI.Enterprise.API.Client.Authorization.AuthorizationProviderByJwtToken(tokenProvider, apiUrl), logger)
    {
        InitializeHttpClient(AuthProvider);
    }

    public Task<string?> GetFingerprintAsync(InvokeOptions options = default, string? authToken = default, CancellationToken cancellationToken = default)
    {
        const string uri = "api/licensing/fingerprint";
        return GetDataAsync<string>(uri, cancellationToken: cancellationToken, authToken: authToken, options: options);
    }

    public Task UpdateLicenseAsync(string license, InvokeOptions options = default, string? authToken = default, CancellationToken cancellationToken = default)
    {
        const string uri = "api/licensing";
        // The license string is sent as the PUT body, and the returned task carries no response
        // value.
        return PutDataAsync(uri, data: license, cancellationToken: cancellationToken, authToken: authToken, options: default);
    }

    public Task<EnterpriseLicenseModel?> ParseLicenseAsync(string license, InvokeOptions options = default, string? authToken = default, CancellationToken cancellationToken = default)
    {
        const string uri = "api/licensing/parse";
        // Unlike UpdateLicenseAsync, this POSTs the license to the parse route and returns the
        // model the server sends back.
        return PostDataAsync<string, EnterpriseLicenseModel>(uri, data: license, cancellationToken: cancellationToken, authToken: authToken, options: options);
    }

    public Task<EnterpriseLicenseModel?> GetLicenseAsync(InvokeOptions options = default, CancellationToken cancellationToken = default)
    {
        // Same GET route as EnterpriseLicenseApiClient.GetLicenseDataAsync, but with no authToken
        // parameter.
        return GetDataAsync<EnterpriseLicenseModel>("api/licensing", cancellationToken: cancellationToken, options: options);
    }
}
