using System;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace AI.Enterprise.API.Client.Authorization {
    /// <summary>
    /// Interface for authorization provider common to all API clients.
    /// </summary>
    public interface IAuthorizationProvider {
        /// <summary>
        /// Return API URI.
        /// </summary>
        Uri ApiUri { get; }

        /// <summary>
        /// Set HTTP headers by provided <see cref="HttpRequestMessage" />.
        /// </summary>
        /// <param name="httpRequestMessage">HTTP request message (will be updated with headers).</param>
        void SetHttpHeaders(HttpRequestMessage httpRequestMessage);

        /// <summary>
        /// Set HTTP handler options by provided <see cref="HttpClientHandler" />.
        /// </summary>
        /// <param name="handler">HTTP client handler (will be updated with handler options).</param>
        void SetHttpHandlerOptions(HttpClientHandler handler);

        /// <summary>
        /// Refresh authorization data.
        /// </summary>
        /// <param name="force">Forces refresh if TRUE, or by certain cond if FALSE.</param>
        /// <param name="cancellationToken">Special cancellation token.</param>
        /// <returns>Task object</returns>
        Task RefreshAuthorizationAsync(bool force = false, CancellationToken cancellationToken = default);
    }
}
