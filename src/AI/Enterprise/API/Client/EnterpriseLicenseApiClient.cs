/*
 * Fetches the enterprise license data from the server's api/licensing endpoint. It builds on the
 * file-capable base client, which receives an ICompressor, and turns on compression for both
 * requests and responses. The two convenience constructors read the API URL from IApiUrlProvider.
 * They forward it to the constructor that creates the JWT authorization provider and initializes
 * the HttpClient.
 */
using System.Net.Http.Json;
using AI.Enterprise.API.Client.Authorization;
using AI.Enterprise.API.Client.Base;
using AI.Enterprise.Contracts;
using AI.Enterprise.Contracts.Clients.License;
using AI.Enterprise.Contracts.Providers;
using AI.Enterprise.Models.License;
using Microsoft.Extensions.Logging;
using Utilities.Common.Compression;

namespace AI.Enterprise.API.Client;

/// <summary>
/// Enterprise License API client
/// </summary>
public class EnterpriseLicenseApiClient : BaseApiFileHttpClient, IEnterpriseLicenseApiClient
{
    public EnterpriseLicenseApiClient(ITokenProvider tokenProvider, ICompressor compressor, ILogger<EnterpriseLicenseApiClient> logger, IApiUrlProvider apiUrlProvider)
        : this(tokenProvider, compressor, logger, apiUrlProvider.ApiUrl)
    {
    }

    public EnterpriseLicenseApiClient(ITokenProvider tokenProvider, ICompressor compressor, ILogger logger, IApiUrlProvider apiUrlProvider)
        : this(tokenProvider, compressor, logger, apiUrlProvider.ApiUrl)
    {
    }

    public EnterpriseLicenseApiClient(ITokenProvider tokenProvider, ICompressor compressor, ILogger logger, string apiUrl)
        : base(
            new AuthorizationProviderByJwtToken(tokenProvider, apiUrl),
            compressor,
            logger,
            new HttpClientSettings(useResultCompression: true, useRequestCompression: true))
    {
        InitializeHttpClient(AuthProvider);
    }

    /// <summary>
    /// Options and the cancellation token are forwarded unchanged. The model type is nullable, so
    /// callers have to handle a null result.
    /// </summary>
    public Task<EnterpriseLicenseModel?> GetLicenseDataAsync(InvokeOptions options = InvokeOptions.None, CancellationToken cancellationToken = default)
    {
        return GetDataAsync<EnterpriseLicenseModel>("api/licensing", options: options, cancellationToken: cancellationToken);
    }
}
