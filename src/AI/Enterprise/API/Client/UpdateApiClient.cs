/*
 * HTTP client for the version endpoints of the enterprise API, built on the file-capable base
 * client with a compressor. It reports the server's current version and asks whether a given
 * product version is allowed. Retry on timeout is switched on, and a default retry policy applies
 * when none is supplied.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using AI.Enterprise.API.Client.Authorization;
using AI.Enterprise.API.Client.Base;
using AI.Enterprise.Contracts;
using AI.Enterprise.Contracts.Clients;
using AI.Enterprise.Security;
using Microsoft.Extensions.Logging;
using Polly;
using Utilities.Common.Compression;
using Utilities.Common.Reliable;

namespace AI.Enterprise.API.Client
{
	public class UpdateApiClient : BaseApiFileHttpClient, IEnterpriseUpdateApiClient
	{
		public UpdateApiClient(ITokenProvider tokenProvider, ICompressor compressor, ILogger<UpdateApiClient> logger, AI.Enterprise.Configuration.Providers.IApiUrlProvider apiUrlProvider)
			: this(tokenProvider, compressor, logger, apiUrlProvider.ApiUrl, null)
		{
		}

		public UpdateApiClient(ITokenProvider tokenProvider, ICompressor compressor, ILogger logger, AI.Enterprise.Configuration.Providers.IApiUrlProvider apiUrlProvider)
			: this(tokenProvider, compressor, logger, apiUrlProvider.ApiUrl, null)
		{
		}

		public UpdateApiClient(ITokenProvider tokenProvider, ICompressor compressor, ILogger logger, string apiUrl, RetryHttpRequestSettings? retrySettings = null)
			: base(new AuthorizationProviderByJwtToken(tokenProvider, apiUrl), compressor, logger, new HttpClientSettings(hasBearerAuth: true, isRetryOnTimeoutEnabled: true), retrySettings ?? new RetryHttpRequestSettings(new RetrySettings(TimeSpan.FromSeconds(10.0), 30, false), isRetryOnTimeoutEnabled: true, isCircuitBreakerEnabled: true))
		{
			InitializeHttpClient(AuthProvider);
		}

		/// <summary>
		/// Takes options before the cancellation token, the reverse of the other clients, so
		/// positional callers must keep that order.
		/// </summary>
		public Task<string?> GetCurrentServerVersionAsync(InvokeOptions options = InvokeOptions.None, CancellationToken cancellationToken = default(CancellationToken))
		{
			return GetDataAsync<string?>("api/versions/server/current", null, DataType.Json, null, cancellationToken, options);
		}

		public Task<bool> IsVersionAllowedAsync(string product, string version, InvokeOptions options = InvokeOptions.None, CancellationToken cancellationToken = default(CancellationToken))
		{
			// The product name is concatenated into the route, so product app gives
			// api/versions/app/isAllowed. The version goes as a parameter named version.
			return GetDataAsync<bool>("api/versions/" + product + "/isAllowed", new Dictionary<string, string> { ["version"] = version }, DataType.Json, null, cancellationToken, options);
		}
	}
}
