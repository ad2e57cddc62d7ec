/*
 * Exposes two POST endpoints that take an array of keys as the JSON body and return a read-only
 * dictionary keyed by string, one for issue descriptions and one for issue metadata. Configure
 * must run first, because it creates the HTTP client that the inherited helpers use.
 */
namespace AI.Enterprise.API.Client
{
    using AI.Enterprise.API.Client.Authorization;
    using AI.Enterprise.API.Client.Base;
    using AI.Enterprise.Contracts;
    using Messages.DataContracts;
    using Messages.DataContracts.Description.Abstract;
    using System.Collections.Generic;
    using System.Threading;
    using System.Threading.Tasks;

    public sealed class DescriptionsServiceClient : BaseApiHttpClient
    {
        /// <summary>
        /// Sets a JWT-based provider and builds the HTTP client; calling it again swaps in a new
        /// client and disposes the old one.
        /// </summary>
        public void Configure(ITokenProvider tokenProvider, string apiUrl)
        {
            InitializeHttpClient(new AuthorizationProviderByJwtToken(tokenProvider, apiUrl));
        }

        public Task<IReadOnlyDictionary<string, IssueDescriptionBase>> GetDescriptionsAsync(string[] keys, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None)
        {
            // The null authToken makes the request authenticate through the JWT provider set by
            // Configure.
            return PostDataAsync<string[], IReadOnlyDictionary<string, IssueDescriptionBase>>("api/descriptions", keys,
                null, DataType.Json, null, cancellationToken, options);
        }

        public Task<IReadOnlyDictionary<string, IssueBaseMetadata>> GetMetadatasAsync(string[] keys, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None)
        {
            return PostDataAsync<string[], IReadOnlyDictionary<string, IssueBaseMetadata>>("api/metadatas", keys,
                null, DataType.Json, null, cancellationToken, options);
        }
    }
}
