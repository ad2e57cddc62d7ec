using AI.Domain.Scan.Enums;

namespace AI.Enterprise.Contracts.Clients;

/// <summary>
/// Api wrapper.
/// </summary>
public interface IScanServiceApiClient
{
    /// <summary>
    /// Start scan.
    /// </summary>
    /// <param name="projectId">Project id.</param>
    /// <param name="scanType">Scan type.</param>
    /// <param name="additionalParameters">Additional parameters for web scan type.</param>
    /// <param name="cancellationToken">Cancellation token.</param>
    /// <param name="options">Options for invoking service.</param>
    /// <returns>ScanResultId.</returns>
    /// <exception cref="Exception">When error with awaiting response.</exception>
    Task<Guid> StartScanAsync(
        Guid projectId,
        ScanType scanType,
        IReadOnlyCollection<KeyValuePair<string, string>> additionalParameters,
        CancellationToken cancellationToken = default,
        InvokeOptions options = InvokeOptions.None);
}
