/*
 * Starts a scan for a branch id and ScanType with extra key–value string parameters, returning a
 * Guid.
 */
using Messages.DataContracts.Enums;
using AI.Domain.Scan.Enums;

namespace AI.Enterprise.Contracts.Clients;

public interface IScanServiceApiClient
{
    Task<Guid> StartScanAsync(Guid branchId, ScanType scanType, IReadOnlyCollection<KeyValuePair<string, string>> additionalParameters, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None);
}
