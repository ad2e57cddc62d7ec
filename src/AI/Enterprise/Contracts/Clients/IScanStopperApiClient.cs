/*
 * Declares stopping one scan by project and scan result id, or stopping all scans; both return a
 * bool.
 */
namespace AI.Enterprise.Contracts.Clients;

public interface IScanStopperApiClient
{
    Task<bool> StopScanAsync(Guid projectId, Guid scanResultId, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None);
    Task<bool> StopAllScansAsync(CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None);
}
