using AI.Enterprise.Models.ScanScheduler;

namespace AI.Enterprise.Contracts.Clients;

/// <summary>
/// Api wrapper.
/// </summary>
public interface IScanAgentServiceApiClient
{
    /// <summary>
    /// Get all scan agents.
    /// </summary>
    /// <param name="cancellationToken">Cancellation token.</param>
    /// <param name="options">Options for invoking service.</param>
    /// <returns>Scan agents.</returns>
    Task<IReadOnlyCollection<ScanAgentModel>> GetAllAgentsAsync(
        CancellationToken cancellationToken = default,
        InvokeOptions options = InvokeOptions.None);

    /// <summary>
    /// Get scan agents count.
    /// </summary>
    /// <param name="cancellationToken">Cancellation token.</param>
    /// <param name="options">Options for invoking service.</param>
    /// <returns>Scan agents.</returns>
    Task<int> CountScanAgentsAsync(
        CancellationToken cancellationToken = default,
        InvokeOptions options = InvokeOptions.None);

    /// <summary>
    /// Suspend scan agent service.
    /// </summary>
    /// <param name="scanAgentId">Scan agent id.</param>
    /// <param name="stopScan">Indicates if scan process should be stopped.</param>
    /// <param name="cancellationToken">Cancellation token.</param>
    /// <param name="options">Options for invoking service.</param>
    Task SuspendAsync(
        Guid scanAgentId,
        bool stopScan,
        CancellationToken cancellationToken = default,
        InvokeOptions options = InvokeOptions.None);

    /// <summary>
    /// Does any active agent exist.
    /// </summary>
    /// <param name="cancellationToken">Cancellation token.</param>
    /// <param name="options">Options for invoking service.</param>
    /// <returns>True if active agent exists, otherwise false.</returns>
    Task<bool> HasActiveAgentsAsync(
        CancellationToken cancellationToken = default,
        InvokeOptions options = InvokeOptions.None);

    /// <summary>
    /// Delete inactive agent from database.
    /// </summary>
    /// <param name="scanAgentId">ScanAgent id.</param>
    /// <param name="cancellationToken">Cancellation token.</param>
    /// <param name="options">Options for invoking service.</param>
    Task DeleteInactiveAgentAsync(
        Guid scanAgentId,
        CancellationToken cancellationToken = default,
        InvokeOptions options = InvokeOptions.None);

    /// <summary>
    /// Activate suspended scan agent service.
    /// </summary>
    /// <param name="scanAgentId">Scan agent id.</param>
    /// <param name="cancellationToken">Cancellation token.</param>
    /// <param name="options">Options for invoking service.</param>
    Task SetActiveAgentAsync(
        Guid scanAgentId,
        CancellationToken cancellationToken = default,
        InvokeOptions options = InvokeOptions.None);
}
