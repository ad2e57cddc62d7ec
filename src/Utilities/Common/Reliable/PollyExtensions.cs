using System;
using System.Threading;
using System.Threading.Tasks;
using Polly;
using Utilities.Common.Extensions;

namespace Utilities.Common.Reliable;

public static class PollyExtensions
{
    /// <summary>
    /// Runs the call through the policy, or once when there is none. A failure that is not a
    /// cancellation is handed to the error handler before it is thrown on.
    /// </summary>
    public static async Task<T> ExecuteReliableTaskAndCaptureErrorAsync<T>(this AsyncPolicy policy,
        Func<CancellationToken, Task<T>> action, CancellationToken cancellationToken = default,
        Func<Exception, Task> errorHandler = null)
    {
        try
        {
            return policy == null
                ? await action(cancellationToken)
                : await policy.ExecuteAsync(action, cancellationToken);
        }
        catch (Exception exception) when (errorHandler != null && !exception.IsCanceledException())
        {
            await errorHandler(exception);
            throw;
        }
    }
}
