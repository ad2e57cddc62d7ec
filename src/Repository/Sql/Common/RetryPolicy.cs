/*
 * Retry policy for LinqToDB over Npgsql that retries only connection failures. It picks the wait
 * before each retry, either a fixed MaxRetryDelay or a doubling series that ends at it. The random
 * factor, exponential base and coefficient come from the library defaults.
 */
using System.IO;
using System.Net.Sockets;
using LinqToDB.Common;
using LinqToDB.Data.RetryPolicy;
using Npgsql;

namespace Repository.Sql.Common;

public class RetryPolicy(bool useExponentialRetry, int maxRetryCount, TimeSpan maxRetryDelay) : RetryPolicyBase(maxRetryCount, maxRetryDelay, Configuration.RetryPolicy.DefaultRandomFactor, Configuration.RetryPolicy.DefaultExponentialBase, Configuration.RetryPolicy.DefaultCoefficient)
{
    public bool UseExponentialRetry => useExponentialRetry;
    protected override bool ShouldRetryOn(Exception ex)
    {
        // Retries only connection-level failures; other server errors are raised without retrying.
        // Npgsql raises a refused or broken connection as an NpgsqlException around the socket error.
        return ex is SocketException
            or ObjectDisposedException
            or IOException
            or NpgsqlException { InnerException: SocketException or IOException }
            or PostgresException { SqlState: PostgresErrorCodes.CannotConnectNow or PostgresErrorCodes.ProtocolViolation };
    }

    protected override TimeSpan? GetNextDelay(Exception lastException)
    {
        // retryAttempt is one less than the number of exceptions recorded so far; once it reaches
        // MaxRetryCount, returning null ends retrying.
        var retryAttempt = ExceptionsEncountered.Count - 1;
        if (retryAttempt >= MaxRetryCount)
        {
            return null;
        }

        // Exponential waits halve back from the maximum: with MaxRetryCount 3 and 8 seconds,
        // attempts 0, 1 and 2 wait 2, 4 and 8 seconds.
        return useExponentialRetry
            ? TimeSpan.FromSeconds(MaxRetryDelay.TotalSeconds / Math.Pow(2, MaxRetryCount - 1 - retryAttempt))
            : MaxRetryDelay;
    }
}
