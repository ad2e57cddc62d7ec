/*
 * Tests the SQL repository base class against PostgreSQL: queries through a context with tracing,
 * streaming JSON strings as an array, and the retry policy. A nested Repository subclass exposes
 * the protected members for the tests. CountingRetryPolicy records the delays the base policy
 * picks but retries at once. A loopback TCP relay lets the first connection through to the real
 * server and then refuses every later one, which gives the retry test connection failures on
 * demand.
 */
using System.Net;
using System.Net.Sockets;
using System.Text;
using LinqToDB;
using LinqToDB.Data;
using Microsoft.Extensions.Logging;
using Npgsql;
using Repository.Sql.Common;
using Xunit;

namespace Security.Tests.Storage;

/// <summary>
/// Runs against the PostgreSQL that test.sh starts on 127.0.0.1 (connection string in SECURITY_TEST_POSTGRES).
/// </summary>
public class RepositoryTests
{
    /// <summary>
    /// Read on every access, so a missing variable fails the test that first uses it.
    /// </summary>
    private static string ConnectionString => Environment.GetEnvironmentVariable("SECURITY_TEST_POSTGRES")
        ?? throw new InvalidOperationException("SECURITY_TEST_POSTGRES is not set: run ./test.sh, which starts PostgreSQL");

    private sealed class Repository(ILogger logger, DbContextFactory<DataConnection> factory) : RepositoryImpl<DataConnection>(logger, factory)
    {
        /// <summary>
        /// Exposes UsingContextAsync so tests can run any query on a context the factory makes.
        /// </summary>
        public Task<T> Run<T>(Func<DataConnection, Task<T>> what) => UsingContextAsync(what);

        public static Task WriteJson(Stream stream, IAsyncEnumerator<string> items) => WriteJsonDataToStreamAsync(stream, items, CancellationToken.None);
    }

    /// <summary>
    /// Defaults allow 2 retries, and the 0.01 s maximum delay is never waited because GetNextDelay
    /// returns zero.
    /// </summary>
    private sealed class CountingRetryPolicy(bool useExponentialRetry = false, int maxRetryCount = 2, double maxRetryDelaySeconds = 0.01)
        : RetryPolicy(useExponentialRetry, maxRetryCount, TimeSpan.FromSeconds(maxRetryDelaySeconds))
    {
        public int Failures => ExceptionsEncountered.Count;
        public readonly List<TimeSpan?> Delays = new();

        // Keeps the delays the policy picks, and retries without waiting them.
        protected override TimeSpan? GetNextDelay(Exception lastException)
        {
            var delay = base.GetNextDelay(lastException);
            Delays.Add(delay);
            // A null delay means the base policy gives up, so it is passed on unchanged. Any other
            // delay is kept in Delays but replaced by zero.
            return delay == null ? null : TimeSpan.Zero;
        }
    }

    private sealed class TraceLogger : ILogger
    {
        public readonly List<string> Messages = new();
        public IDisposable BeginScope<TState>(TState state) => null;
        /// <summary>
        /// Every level is enabled, so every trace message is collected.
        /// </summary>
        public bool IsEnabled(LogLevel logLevel) => true;
        public void Log<TState>(LogLevel logLevel, EventId eventId, TState state, Exception exception, Func<TState, Exception, string> formatter) => Messages.Add(formatter(state, exception));
    }

    [Fact]
    public async Task QueryRunsThroughTheRepositoryContextAndIsTraced()
    {
        var logger = new TraceLogger();
        var repository = new Repository(null, new DbContextFactory(ConnectionString, logger: logger));

        var (database, user, sum) = await repository.Run(async context => (
            await context.ExecuteAsync<string>("SELECT current_database()"),
            await context.ExecuteAsync<string>("SELECT current_user"),
            await context.ExecuteAsync<int>("SELECT @a + @b", new DataParameter("a", 2), new DataParameter("b", 3))));

        // @a = 2 and @b = 3 give 5. The database and user names come from the test.sh setup.
        Assert.Equal(("security", "security", 5), (database, user, sum));
        // The SQL text reaches the logger that was handed to DbContextFactory.
        Assert.Contains(logger.Messages, x => x.Contains("SELECT current_database()"));
    }

    [Fact]
    public async Task JsonItemsAreStreamedAsAnArray()
    {
        static async IAsyncEnumerable<string> Items(params string[] items)
        {
            foreach (var item in items)
            {
                // Yields before each item so the items arrive asynchronously, as from a database
                // reader.
                await Task.Yield();
                yield return item;
            }
        }

        using var stream = new MemoryStream();
        await Repository.WriteJson(stream, Items("{\"a\":1}", "[2]", "\"c\"").GetAsyncEnumerator());
        using var empty = new MemoryStream();
        await Repository.WriteJson(empty, Items().GetAsyncEnumerator());

        // Items are written as they are, joined by ", " inside brackets. No items give "[]".
        Assert.Equal("[{\"a\":1}, [2], \"c\"]", Encoding.UTF8.GetString(stream.ToArray()));
        Assert.Equal("[]", Encoding.UTF8.GetString(empty.ToArray()));
    }

    [Fact]
    public async Task RetryPolicyRetriesARefusedConnectionOnlyAndGivesUp()
    {
        // A door on 127.0.0.1 that lets one connection through to the server (the one linq2db opens to
        // detect the server's version when the context is made) and then refuses every other.
        var door = new TcpListener(IPAddress.Loopback, 0);
        door.Start();
        var target = new NpgsqlConnectionStringBuilder(ConnectionString);
        // Relays the first accepted client to the real server until either direction ends.
        // Stopping the listener right after that accept makes later connects to the port fail.
        _ = Task.Run(async () =>
        {
            using var client = await door.AcceptTcpClientAsync();
            door.Stop();
            using var server = new TcpClient();
            await server.ConnectAsync(target.Host, target.Port);
            await Task.WhenAny(client.GetStream().CopyToAsync(server.GetStream()), server.GetStream().CopyToAsync(client.GetStream()));
        });
        // Pooling is off so each attempt opens a new connection and meets the refusal, instead of
        // reusing the pooled connection from the version check.
        var refused = new NpgsqlConnectionStringBuilder(ConnectionString) { Port = ((IPEndPoint)door.LocalEndpoint).Port, Pooling = false };
        var policy = new CountingRetryPolicy();
        var repository = new Repository(null, new DbContextFactory(refused.ConnectionString, retryPolicy: policy));

        var ex = await Assert.ThrowsAsync<NpgsqlException>(() => repository.Run(context => context.ExecuteAsync<int>("SELECT 1")));
        Assert.IsType<SocketException>(ex.InnerException);
        // Three failures are the first attempt plus the two retries maxRetryCount allows.
        Assert.Equal(3, policy.Failures);

        // Exponential retry doubles the delay up to the maximum.
        policy = new CountingRetryPolicy(true, 3, 4);
        repository = new Repository(null, new DbContextFactory(refused.ConnectionString, retryPolicy: policy));
        await Assert.ThrowsAsync<NpgsqlException>(() => repository.Run(context => context.ExecuteAsync<int>("SELECT 1")));
        // With 3 retries and a 4 s cap, the delays go 1 s, 2 s, 4 s. The fourth failure gets null
        // and ends the retries.
        Assert.Equal(new TimeSpan?[] { TimeSpan.FromSeconds(1), TimeSpan.FromSeconds(2), TimeSpan.FromSeconds(4), null }, policy.Delays);

        // A server error is no connection failure: it comes back at once, not retried.
        policy = new CountingRetryPolicy();
        repository = new Repository(null, new DbContextFactory(ConnectionString, retryPolicy: policy));
        await Assert.ThrowsAsync<PostgresException>(() => repository.Run(context => context.ExecuteAsync<int>("SELECT * FROM no_such_table")));
        // The server's error for a missing table is not counted as a failure, so the policy never
        // retries it.
        Assert.Equal(0, policy.Failures);
    }
}
