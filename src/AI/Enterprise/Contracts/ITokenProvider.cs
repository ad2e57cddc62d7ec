/*
 * Declares an asynchronously disposable holder of the current subject, access token and refresh
 * token. It offers refresh and validity calls and settable callbacks for errors, proxy-required
 * errors and disposal.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace AI.Enterprise.Contracts;

public interface ITokenProvider : IAsyncDisposable
{
    Guid CurrentSubject { get; }

    string CurrentToken { get; }

    string RefreshToken { get; }

    Task RefreshTokenAsync(bool force = false, CancellationToken cancellationToken = default);

    Task<bool> IsValidAsync(CancellationToken cancellationToken);

    public Func<Exception, Task> ErrorHandler { get; set; }

    public Func<Task<bool>> ProxyRequiredErrorHandler { get; set; }

    public Func<Task> DisposeHandler { get; set; }
}
