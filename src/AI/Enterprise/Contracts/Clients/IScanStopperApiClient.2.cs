namespace AI.Enterprise.Contracts.Clients;

/// <summary>
/// Api wrapper.
/// </summary>
public interface IScanStopperApiClient
{
    /// <summary>
    /// Stop scan.
    /// </summary>
    /// <param name="projectId">Project id.</param>
    /// <param name="scanResultId">Scan result id.</param>
    /// <param name="cancellationToken">Cancellation token.</param>
    /// <param name="options">Options for invoking service.</param>
    /// <returns>True if success.</returns>
    /// <exception cref="Exception">When error with awaiting response.</exception>
    Task<bool> StopScanAsync(
        Guid projectId,
        Guid scanResultId,
        CancellationToken cancellationToken = default,
        InvokeOptions options = InvokeOptions.None);

    /// <summary>
    /// Stop all scans.
    /// </summary>
    /// <param name="cancellationToken">Cancellation token.</param>
    /// <param name="options">Options for invoking service.</param>
    /// <returns>True if success.</returns>
    /// <exception cref="Exception">When error with awaiting response.</exception>
    Task<bool> StopAllScansAsync(
        CancellationToken cancellationToken = default,
        InvokeOptions options = InvokeOptions.None);
}
