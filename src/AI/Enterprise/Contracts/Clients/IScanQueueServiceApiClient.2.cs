using AI.Enterprise.Models.ScanScheduler;

namespace AI.Enterprise.Contracts.Clients;

/// <summary>
/// Api wrapper.
/// </summary>
public interface IScanQueueServiceApiClient
{
    /// <summary>
    /// Get scan queue filtered by type.
    /// </summary>
    /// <param name="cancellationToken">Cancellation token.</param>
    /// <param name="options">Options for invoking service.</param>
    /// <returns>Scan queue.</returns>
    Task<IReadOnlyCollection<ScanQueueModel>> GetScanQueueAsync(
        CancellationToken cancellationToken = default,
        InvokeOptions options = InvokeOptions.None);

    /// <summary>
    /// Is scan scheduler locked.
    /// </summary>
    /// <param name="cancellationToken">Cancellation token.</param>
    /// <param name="options">Options for invoking service.</param>
    /// <returns>True if scan scheduler is locked, else otherwise.</returns>
    Task<bool> IsScanSchedulerLockedAsync(
        CancellationToken cancellationToken = default,
        InvokeOptions options = InvokeOptions.None);
}
