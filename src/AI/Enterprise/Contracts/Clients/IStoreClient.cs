/*
 * Declares file transfer with the store. Logs, reports and graphs are addressed by project and
 * scan result id, while sources and temp data are addressed by project and branch id. Each
 * transfer reports progress through an Action<int> callback, and the source and temp downloads
 * take a second callback for unpacking. Several downloads come in pairs: one writes to a
 * SystemPath the caller gives, and the other returns the SystemPath it used. Source uploads are
 * overloaded by argument shape, from a plain path to excluded paths, an explicit branch, a new
 * branch, or an archive with no project id.
 */
using AI.Common.PathUtils;
using AI.Enterprise.Models.Branch;

namespace AI.Enterprise.Contracts.Clients
{
    public interface IStoreClient
    {
        Task DownloadLogsAsync(Guid projectId, Guid scanResultId, SystemPath pathToDownload, Action<int> progress, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None);
        /// <summary>
        /// With no target path given, this returns a SystemPath, so the caller learns the location
        /// only from the result.
        /// </summary>
        Task<SystemPath> DownloadLogsAsync(Guid projectId, Guid scanResultId, Action<int> progress, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None);
        Task DownloadReportsAsync(Guid projectId, Guid scanResultId, SystemPath pathToDownload, Action<int> progress, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None);
        Task DownloadSourcesAsync(Guid projectId, Guid branchId, SystemPath pathToDownload, Action<int> progress, Action<int> unpackProgress, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None);
        Task<SystemPath> DownloadSourcesAsync(Guid projectId, Guid branchId, Action<int> progress, Action<int> unpackProgress, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None);
        Task DownloadTempAsync(Guid projectId, Guid branchId, SystemPath pathToDownload, Action<int> progress, Action<int> unpackProgress, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None);
        Task<SystemPath> DownloadTempAsync(Guid projectId, Guid branchId, Action<int> progress, Action<int> unpackProgress, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None);
        /// <summary>
        /// Takes a branch id and a scan result id but no project id, unlike the graph upload.
        /// </summary>
        Task<bool> GraphExistsAsync(Guid branchId, Guid scanResultId, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None);
        Task UploadLogsAsync(Guid projectId, Guid scanResultId, SystemPath pathToLogs, Action<int> progress, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None);
        Task UploadReportsAsync(Guid projectId, Guid scanResultId, SystemPath path, Action<int> progress, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None);
        Task UploadGraphAsync(Guid projectId, Guid scanResultId, SystemPath path, Action<int> progress, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None);
        Task UploadSourcesAsync(Guid projectId, SystemPath pathToSources, Action<int> progress, bool needToActualize = true, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None);
        /// <summary>
        /// Its flag is named noNeedToActualize, while the overload above uses needToActualize; both
        /// default to true, so check which overload a call binds to.
        /// </summary>
        Task UploadSourcesAsync(Guid projectId, SystemPath pathToSources, IReadOnlyCollection<SystemPath> excludedPaths, Action<int> progress, bool noNeedToActualize = true, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None);
        Task<Guid> UploadSourcesToNewBranchAsync(Guid projectId, string branchName, string branchDescription, SystemPath pathToSources, IReadOnlyCollection<SystemPath> excludedPaths, Action<int> progress, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None);
        Task UploadSourcesAsync(Guid projectId, Guid branchId, SystemPath pathToSources, IReadOnlyCollection<SystemPath> excludedPaths, Action<int> progress, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None);
        /// <summary>
        /// Takes no project or branch id, customName defaults to null, and a result model comes
        /// back in place of a Guid.
        /// </summary>
        Task<ProjectWithBranchCreationResultModel> UploadSourcesAsArchiveAsync(SystemPath pathToSources, IReadOnlyCollection<SystemPath> excludedPaths, Action<int> progress, string customName = null, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None);
        Task UploadTempAsync(Guid projectId, Guid branchId, SystemPath pathToTemp, Action<int> progress, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None);
    }
}
