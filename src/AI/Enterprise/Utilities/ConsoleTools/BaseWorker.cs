using Microsoft.Extensions.Logging;

using System;
using System.Threading;
using System.Threading.Tasks;

namespace AI.Enterprise.Utilities.ConsoleTools;

/// <summary>
/// Provides a base class for worker operations that require structured logging and controlled execution flow.
/// </summary>
public abstract class BaseWorker
{
    /// <summary>
    /// Set once by the constructor and shared by the processing helpers.
    /// </summary>
    protected readonly ILogger Logger;

    /// <summary>
    /// Performs the work asynchronously.
    /// </summary>
    /// <param name="args">Arguments of worker operation</param>
    /// <param name="cancellationToken">A token to cancel the operation if needed.</param>
    /// <returns>A task representing the asynchronous operation.</returns>
    public abstract Task DoWorkAsync(string[] args, CancellationToken cancellationToken);

    /// <summary>
    /// Initializes a new instance of the <see cref="BaseWorker"/> class.
    /// </summary>
    /// <param name="logger">The logger instance used for structured logging.</param>
    protected BaseWorker(ILogger logger) => Logger = logger;

    /// <summary>
    /// Executes a processing action synchronously with structured logging.
    /// </summary>
    /// <typeparam name="T">The type of the input data.</typeparam>
    /// <param name="options">The input data to be processed.</param>
    /// <param name="action">The function that processes the input data.</param>
    protected void Process<T>(T options, Action<T> action)
    {
        // On success the process exits with code 0, so code after a call to Process never runs.
        try
        {
            Logger.LogInformation("Operation {} started", options);
            action(options);
            Logger.LogInformation("Operation {} completed", options);
            // Environment.Exit does not unwind through catch, so a successful run never reaches
            // the error path.
            Environment.Exit(0);
        }
        catch (Exception ex)
        {
            // Any failure, including one thrown by logging, ends the process with exit code 1000.
            LogErrorAndExit(options, ex);
        }
    }

    /// <summary>
    /// Executes a processing action asynchronously with structured logging.
    /// </summary>
    /// <typeparam name="T">The type of the input data.</typeparam>
    /// <param name="options">The input data to be processed.</param>
    /// <param name="action">The asynchronous function that processes the input data.</param>
    /// <param name="cancellationToken">A token to cancel the operation if needed.</param>
    /// <returns>A task representing the asynchronous operation.</returns>
    protected async Task ProcessAsync<T>(T options, Func<T, CancellationToken, Task> action, CancellationToken cancellationToken)
    {
        // Exits with 0 once the awaited action completes; cancellation surfaces as an exception
        // and ends with code 1000.
        try
        {
            Logger.LogInformation("Operation {} started", options);
            await action(options, cancellationToken);
            Logger.LogInformation("Operation {} completed", options);
            Environment.Exit(0);
        }
        catch (Exception ex)
        {
            LogErrorAndExit(options, ex);
        }
    }

    /// <summary>
    /// Logs the full exception, prints only its message to the console, then ends the process, so
    /// this method never returns.
    /// </summary>
    private void LogErrorAndExit<T>(T options, Exception ex)
    {
        Logger.LogError(ex, "Operation {} failed", options);
        Console.WriteLine(ex.Message);
        Environment.Exit(1000);
    }
}
