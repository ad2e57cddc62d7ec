using System;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace AI.Enterprise.API.Client.Authorization.Abstract;

/// <summary>
/// Base implementation of provider for authorization mechanism
/// </summary>
/// <remarks>
/// Constructor
/// </remarks>
/// <param name="apiUri">Uri of Api server</param>
public abstract class BaseAuthorizationProvider(string apiUri) : IAuthorizationProvider
{
    /// <summary>
    /// Api Uri
    /// </summary>
    public Uri ApiUri { get; } = string.IsNullOrEmpty(apiUri) ? throw new ArgumentNullException(nameof(apiUri)) : new Uri(apiUri);

    /// <inheritdoc />
    public virtual void SetHttpHeaders(HttpRequestMessage httpRequestMessage) { }

    /// <inheritdoc />
    public virtual void SetHttpHandlerOptions(HttpClientHandler handler) { }

    /// <summary>
    /// Refresh authorization data
    /// </summary>
    /// <param name="force">Force</param>
    /// <param name="cancellationToken">Cancellation token</param>
    public virtual Task RefreshAuthorizationAsync(bool force = false, CancellationToken cancellationToken = default) => Task.CompletedTask;
}
