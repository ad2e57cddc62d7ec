using System.IO;
using System.Net.Sockets;
using LinqToDB.Data.RetryPolicy;
using Npgsql;

namespace Repository.Sql.Common;

public class RetryPolicy(bool useExponentialRetry, int maxRetryCount, TimeSpan maxRetryDelay) : RetryPolicyBase(useExponentialRetry, maxRetryCount, maxRetryDelay)
{
    public bool UseExponentialRetry => useExponentialRetry;
    protected override bool ShouldRetryOn(Exception ex)
    {
        // Retries only connection-level failures; other server errors are raised without retrying.
        return ex is SocketException
            or ObjectDisposedException
            or IOException
            or PostgresException { SqlState: PostgresErrorCodes.CannotConnectNow or PostgresErrorCodes.ProtocolViolation };
    }

    protected override TimeSpan? GetNextDelay(Exception lastException)
    {
        // The count includes the current failure, so the first retry has attempt 0.
        var retryAttempt = ExceptionsEncountered.Count - 1;
        // Returning null ends retrying once MaxRetryCount is reached.
        if (retryAttempt >= MaxRetryCount)
        {
            return null;
        }

        return useExponentialRetry
            ? TimeSpan.FromSeconds(MaxRetryDelay.TotalSeconds * retryAttempt)
            : MaxRetryDelay;
    }
}
