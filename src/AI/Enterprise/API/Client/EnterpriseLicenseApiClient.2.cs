/*
 * Fetches enterprise license data over HTTP, authorizing through a JWT-token provider built from
 * the token provider and the API URL. The two provider-based constructors only read ApiUrl and
 * chain to the URL constructor. That constructor creates the authorization provider, passes the
 * compressor and default HttpClientSettings to the file-capable base, and then initializes the
 * HTTP client.
 */
using System.Net.Http;
using AI.Enterprise.API.Client.Authorization;
using AI.Enterprise.API.Client.Base;
using AI.Enterprise.API.Client.Helpers;
using AI.Enterprise.Configuration.Providers;
using AI.Enterprise.Contracts;
using AI.Enterprise.Contracts.Clients.License;
using AI.Enterprise.Models.License;
using Microsoft.Extensions.Logging;
using Utilities.Common.Compression;

namespace AI.Enterprise.API.Client;

public class EnterpriseLicenseApiClient : BaseApiFileHttpClient, IEnterpriseLicenseApiClient
{
    public EnterpriseLicenseApiClient(
        ITokenProvider tokenProvider,
        ICompressor compressor,
        ILogger<EnterpriseLicenseApiClient> logger,
        IApiUrlProvider apiUrlProvider)
        : this(tokenProvider, compressor, logger, apiUrlProvider.ApiUrl)
    {
    }

    public EnterpriseLicenseApiClient(
        ITokenProvider tokenProvider,
        ICompressor compressor,
        ILogger logger,
        IApiUrlProvider apiUrlProvider)
        : this(tokenProvider, compressor, logger, apiUrlProvider.ApiUrl)
    {
    }

    public EnterpriseLicenseApiClient(
        ITokenProvider tokenProvider,
        ICompressor compressor,
        ILogger logger,
        string apiUrl)
        : base(new AuthorizationProviderByJwtToken(tokenProvider, apiUrl), compressor, logger, new HttpClientSettings())
    {
        // Reads AuthProvider from the base, which received the provider built in the base call
        // above, so this must run in the body after base construction.
        InitializeHttpClient(AuthProvider);
    }

    public Task<EnterpriseLicenseModel?> GetLicenseDataAsync(InvokeOptions options = default, CancellationToken cancellationToken = default)
    {
        return GetDataAsync<EnterpriseLicenseModel>("api/licensing", cancellationToken: cancellationToken, options: options);
    }
}
