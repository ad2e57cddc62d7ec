using System;
using System.Net.Http;
using System.Net.WebSockets;
using System.Threading;
using System.Threading.Tasks;

namespace AI.Enterprise.API.Client.Authorization.Abstract;

/// <summary>
/// Provider for authorization mechanism
/// </summary>
public interface IAuthorizationProvider
{
    /// <summary>
    /// Api Uri
    /// </summary>
    Uri ApiUri { get; }

    /// <summary>
    /// Set http header request
    /// </summary>
    /// <param name="httpRequestMessage">Http Request message</param>
    void SetHttpHeaders(HttpRequestMessage httpRequestMessage);

    /// <summary>
    /// Set options for http client handler
    /// </summary>
    /// <param name="handler">Handler to setup</param>
    void SetHttpHandlerOptions(HttpClientHandler handler);

    /// <summary>
    /// Refresh authorization data
    /// </summary>
    /// <param name="force">Force</param>
    /// <param name="cancellationToken">Cancellation token</param>
    Task RefreshAuthorizationAsync(bool force = false, CancellationToken cancellationToken = default);
}
