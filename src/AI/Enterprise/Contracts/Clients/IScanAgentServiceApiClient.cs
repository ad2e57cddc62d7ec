/*
 * Declares scan-agent administration: listing and counting agents, checking for active ones,
 * suspending one with a choice to stop its scan, making one active and deleting an inactive one,
 * each with a defaulted token and InvokeOptions.
 */
using AI.Enterprise.Models.ScanScheduler;

namespace AI.Enterprise.Contracts.Clients;

public interface IScanAgentServiceApiClient
{
    Task<IReadOnlyCollection<ScanAgentModel>> GetAllAgentsAsync(CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None);
    Task<int> CountScanAgentsAsync(CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None);
    Task SuspendAsync(Guid scanAgentId, bool stopScan, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None);
    Task<bool> HasActiveAgentsAsync(CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None);
    Task DeleteInactiveAgentAsync(Guid scanAgentId, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None);
    Task SetActiveAgentAsync(Guid scanAgentId, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None);
}
