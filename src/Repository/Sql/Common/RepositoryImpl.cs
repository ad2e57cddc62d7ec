/*
 * Base for repositories over a LinqToDB connection type: each operation gets a fresh connection
 * from the factory, passing the repository's logger, and disposes it when done. It also writes
 * async sequences to a stream as a JSON array.
 */
using System.Text;
using LinqToDB.Data;
using Microsoft.Extensions.Logging;

namespace Repository.Sql.Common;

public abstract class RepositoryImpl<TContext>
    where TContext : DataConnection
{
    private readonly DbContextFactory<TContext> _contextFactory;

    protected TContext CreateContext()
    {
        return _contextFactory.CreateContext(Logger);
    }

    /// <summary>
    /// The connection is disposed once the awaited delegate finishes, so what must materialize its
    /// results before returning; a deferred query returned as T would outlive its connection.
    /// </summary>
    protected async Task<T> UsingContextAsync<T>(Func<TContext, Task<T>> what)
    {
        await using var context = CreateContext();
        return await what(context);
    }

    protected RepositoryImpl(ILogger? logger, DbContextFactory<TContext> contextFactory)
    {
        Logger = logger;
        _contextFactory = contextFactory;
    }

    protected readonly ILogger? Logger;

    protected static Task WriteJsonDataToStreamAsync(Stream stream, IAsyncEnumerator<string> asyncData, CancellationToken cancellationToken)
    {
        return WriteJsonDataToStreamAsync(stream, asyncData, x => x, cancellationToken);
    }

    /// <summary>
    /// Writes "[", the items joined by ", ", then "]", and flushes. Items are written unescaped, so
    /// toString must already yield JSON text. Two items a and b give [a, b]; an empty sequence
    /// gives [].
    /// </summary>
    protected static async Task WriteJsonDataToStreamAsync<T>(Stream stream, IAsyncEnumerator<T> asyncData, Func<T, string> toString, CancellationToken cancellationToken)
    {
        var encoding = Encoding.UTF8;
        await stream.WriteAsync(encoding.GetBytes("["), cancellationToken);
        var isFirst = true;
        while (await asyncData.MoveNextAsync())
        {
            if (isFirst == false)
            {
                await stream.WriteAsync(encoding.GetBytes(", "), cancellationToken);
            }
            await stream.WriteAsync(encoding.GetBytes(toString(asyncData.Current)), cancellationToken);
            isFirst = false;
        }

        await stream.WriteAsync(encoding.GetBytes("]"), cancellationToken);
        await stream.FlushAsync(cancellationToken);
    }
}
