/*
 * Declares two queue reads: the current queue as ScanQueueModel items, and a bool for whether the
 * scheduler is locked.
 */
using AI.Enterprise.Models.ScanScheduler;

namespace AI.Enterprise.Contracts.Clients;

public interface IScanQueueServiceApiClient
{
    Task<IReadOnlyCollection<ScanQueueModel>> GetScanQueueAsync(CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None);
    Task<bool> IsScanSchedulerLockedAsync(CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None);
}
