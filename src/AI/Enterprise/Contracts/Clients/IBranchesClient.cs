using ScanResultModel = AI.Enterprise.Models.PreviousVersion.ScanResult.ScanResultModel;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using AI.Domain.Branch;
using AI.Enterprise.Models.Branch;
using AI.Enterprise.Models.ProjectWizard.Source;
using AI.Enterprise.Models.ScanResult;

namespace AI.Enterprise.Contracts.Clients;

/// <summary>
/// Most members require a CancellationToken. Only the scan result queries default it.
/// </summary>
public interface IBranchesClient
{
    /// <summary>
    /// Returns only identifiers; GetBranchAsync loads each one.
    /// </summary>
    Task<IReadOnlyCollection<Guid>> GetAllBranchesIdsAsync(CancellationToken cancellationToken);

    Task<BranchModel> GetBranchAsync(Guid branchId, CancellationToken cancellationToken);

    Task UpdateBranchAsync(Guid branchId, BranchBase branchBaseInfo, CancellationToken cancellationToken);

    Task DeleteBranchAsync(Guid branchId, CancellationToken cancellationToken);

    /// <summary>
    /// authToken comes after the required CancellationToken and may be omitted as null.
    /// </summary>
    Task SetWorkingBranchAsync(Guid branchId, CancellationToken cancellationToken, string? authToken = null);
    Task<SourcesSettingsModel> GetSourcesSettingsAsync(Guid branchId, CancellationToken cancellationToken);

    /// <summary>
    /// As in SetWorkingBranchAsync, the optional authToken is the last parameter.
    /// </summary>
    Task UpdateSourcesSettingsAsync(
        Guid branchId,
        SourcesSettingsUpdateModel sourcesSettings,
        CancellationToken cancellationToken,
        string? authToken = null);

    /// <remarks>
    /// Backward compatibility method. Should not be a part of this interface in the ideal world.
    /// </remarks>
    Task<Guid> GetProjectIdByBranchIdAsync(Guid branchId, CancellationToken cancellationToken);

    /// <remarks>
    /// Method from the main API is passed directly. Maybe should be moved to the separate client.
    /// </remarks>
    Task<IReadOnlyCollection<BranchWithProjectInfo>> GetBranchesWithProjectInfoAsync(
        IReadOnlyCollection<Guid> branchesIds,
        CancellationToken cancellationToken);

    /// <remarks>
    /// Method from the main API is passed directly. Maybe should be moved to the separate client.
    /// </remarks>
    Task<BranchWithProjectInfo> GetBranchWithProjectInfoAsync(
        Guid branchId,
        CancellationToken cancellationToken);

    /// <summary>
    /// Get branch scan results for timeline
    /// </summary>
    /// <param name="branchId">Branch identificator</param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    Task<IReadOnlyCollection<ScanResultModel>> GetScanResultsAsync(
        Guid branchId,
        CancellationToken cancellationToken = default);

    /// <summary>
    /// Get last scan result
    /// </summary>
    /// <param name="branchId">Branch identificator</param>
    /// <param name="cancellationToken">Cancellation token</param>
    /// <returns>Last scan result info</returns>
    Task<ScanResultModel> GetLastScanResultAsync(Guid branchId, CancellationToken cancellationToken = default);
}
