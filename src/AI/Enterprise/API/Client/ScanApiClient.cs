/*
 * Sends scan start and stop requests to an API and authorizes them with the token from an
 * ITokenProvider, which is wrapped in AuthorizationProviderByJwtToken for the base class. A single
 * HttpClient is made in the constructor and reused by both calls, which post through the base
 * class's PostDataAsync helpers.
 */
using System;
using AI.Enterprise.Contracts;
using System.Threading.Tasks;
using AI.Enterprise.Contracts.Model;
using System.Net.Http;
using System.Threading;
using AI.Enterprise.API.Client.Authorization;
using AI.Enterprise.API.Client.Authorization.CertificateAuth;
using Messages.DataContracts.Enums;
using System.Collections.Generic;

namespace AI.Enterprise.API.Client
{
    public sealed class ScanApiClient : BaseApiHttpClient
    {
        private readonly HttpClient _httpClient;

        public ScanApiClient(ITokenProvider tokenProvider, string apiUrl)
            : base(new AuthorizationProviderByJwtToken(tokenProvider, apiUrl), null)
        {
            // The base constructor has already run by this point, so the wrapper is constructed
            // even for a null argument before this check throws.
            if (tokenProvider == null)
            {
                throw new ArgumentNullException(nameof(tokenProvider));
            }
            _httpClient = CreateHttpClient();
        }

        public Task<Guid> StartScanAsync(Guid projectId,
            ScanType scanType, IDictionary<string, string> additionalParameters,
            CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None)
        {
            var model = new StartScanModel
            {
                ProjectId = projectId,
                ScanType = scanType,
                AdditionalParameters = additionalParameters
            };
            // The arguments travel in the request body as a StartScanModel, and the response is
            // read as a Guid.
            return PostDataAsync<StartScanModel, Guid>(_httpClient,
                "api/Scan/start", model, cancellationToken: cancellationToken, options: options);
        }


        public Task<bool> StopScanAsync(Guid? scanResultId,
            CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None)
        {
            // The id goes as a parameter keyed "scanResultId" through nameof, not in a body. A
            // null id leaves the value null; otherwise Guid.ToString gives the hyphenated
            // 36-character form.
            var parameters = new Dictionary<string, string>
            {
                { nameof(scanResultId), scanResultId?.ToString() }
            };
            return PostDataAsync<object>(_httpClient, "api/Scan/Stop", null, parameters, cancellationToken: cancellationToken,
                options: options);
        }
    }
}
