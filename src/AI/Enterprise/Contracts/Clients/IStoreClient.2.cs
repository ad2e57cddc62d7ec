using AI.Common.PathUtils;

namespace AI.Enterprise.Contracts.Clients;

/// <summary>
/// Client for store service.
/// </summary>
public interface IStoreClient
{
    /// <summary>
    /// Delete project.
    /// </summary>
    /// <param name="projectId">Project id.</param>
    /// <param name="cancellationToken">Cancellation token.</param>
    /// <param name="options">Options for invoking service.</param>
    Task DeleteAsync(
        Guid projectId,
        CancellationToken cancellationToken = default,
        InvokeOptions options = InvokeOptions.None);

    /// <summary>
    /// Download logs of project.
    /// </summary>
    /// <param name="projectId">Project id.</param>
    /// <param name="scanResultId">Scan result id.</param>
    /// <param name="pathToDownload">Path to downloaded logs.</param>
    /// <param name="progress">Action to report downloading progress.</param>
    /// <param name="cancellationToken">Cancellation token.</param>
    /// <param name="options">Options for invoking service.</param>
    Task DownloadLogsAsync(
        Guid projectId,
        Guid scanResultId,
        SystemPath pathToDownload,
        Action<int> progress,
        CancellationToken cancellationToken = default,
        InvokeOptions options = InvokeOptions.None);

    /// <summary>
    /// Download logs of project.
    /// </summary>
    /// <param name="projectId">Project id.</param>
    /// <param name="scanResultId">Scan result id.</param>
    /// <param name="progress">Action to report downloading progress.</param>
    /// <param name="cancellationToken">Cancellation token.</param>
    /// <param name="options">Options for invoking service.</param>
    /// <returns>Path to downloaded logs.</returns>
    Task<SystemPath> DownloadLogsAsync(
        Guid projectId,
        Guid scanResultId,
        Action<int> progress,
        CancellationToken cancellationToken = default,
        InvokeOptions options = InvokeOptions.None);

    /// <summary>
    /// Download project reports.
    /// </summary>
    /// <param name="projectId">Project id.</param>
    /// <param name="scanResultId">Scan result id.</param>
    /// <param name="pathToDownload">Path to downloaded project reports.</param>
    /// <param name="progress">Action to report downloading progress.</param>
    /// <param name="cancellationToken">Cancellation token.</param>
    /// <param name="options">Options for invoking service.</param>
    Task DownloadReportsAsync(
        Guid projectId,
        Guid scanResultId,
        SystemPath pathToDownload,
        Action<int> progress,
        CancellationToken cancellationToken = default,
        InvokeOptions options = InvokeOptions.None);

    /// <summary>
    /// Download sources of project.
    /// </summary>
    /// <param name="projectId">Project id.</param>
    /// <param name="pathToDownload">Path to downloaded sources.</param>
    /// <param name="progress">Action to report resource downloading progress.</param>
    /// <param name="unpackProgress">Action to report resource unpacking progress.</param>
    /// <param name="cancellationToken">Cancellation token.</param>
    /// <param name="options">Options for invoking service.</param>
    Task DownloadSourcesAsync(
        Guid projectId,
        SystemPath pathToDownload,
        Action<int> progress,
        Action<int> unpackProgress,
        CancellationToken cancellationToken = default,
        InvokeOptions options = InvokeOptions.None);

    /// <summary>
    /// Download sources of project.
    /// </summary>
    /// <param name="projectId">Project id.</param>
    /// <param name="progress">Action to report resource downloading progress.</param>
    /// <param name="unpackProgress">Action to report resource unpacking progress.</param>
    /// <param name="cancellationToken">Cancellation token.</param>
    /// <param name="options">Options for invoking service.</param>
    /// <returns>Path to downloaded sources.</returns>
    Task<SystemPath> DownloadSourcesAsync(
        Guid projectId,
        Action<int> progress,
        Action<int> unpackProgress,
        CancellationToken cancellationToken = default,
        InvokeOptions options = InvokeOptions.None);

    /// <summary>
    /// Download project sources from temp.
    /// </summary>
    /// <param name="projectId">Project id.</param>
    /// <param name="pathToDownload">Path to downloaded sources.</param>
    /// <param name="progress">Action to report resource downloading progress.</param>
    /// <param name="unpackProgress">Action to report resource unpacking progress.</param>
    /// <param name="cancellationToken">Cancellation token.</param>
    /// <param name="options">Options for invoking service.</param>
    Task DownloadTempAsync(
        Guid projectId,
        SystemPath pathToDownload,
        Action<int> progress,
        Action<int> unpackProgress,
        CancellationToken cancellationToken = default,
        InvokeOptions options = InvokeOptions.None);

    /// <summary>
    /// Download project sources from temp.
    /// </summary>
    /// <param name="projectId">Project id.</param>
    /// <param name="progress">Action to report resource downloading progress.</param>
    /// <param name="unpackProgress">Action to report resource unpacking progress.</param>
    /// <param name="cancellationToken">Cancellation token.</param>
    /// <param name="options">Options for invoking service.</param>
    /// <returns>Path to downloaded sources.</returns>
    Task<SystemPath> DownloadTempAsync(
        Guid projectId,
        Action<int> progress,
        Action<int> unpackProgress,
        CancellationToken cancellationToken = default,
        InvokeOptions options = InvokeOptions.None);

    /// <summary>
    /// Indicates if graph contains.
    /// </summary>
    /// <param name="projectId">Project id.</param>
    /// <param name="scanResultId">Scan result id.</param>
    /// <param name="cancellationToken">Cancellation token.</param>
    /// <param name="options">Options for invoking service.</param>
    /// <returns>True if resource contains.</returns>
    Task<bool> GraphExistsAsync(
        Guid projectId,
        Guid scanResultId,
        CancellationToken cancellationToken = default,
        InvokeOptions options = InvokeOptions.None);

    /// <summary>
    /// Upload logs of project.
    /// </summary>
    /// <param name="projectId">Project id.</param>
    /// <param name="scanResultId">Scan result id.</param>
    /// <param name="pathToLogs">Path to logs.</param>
    /// <param name="progress">Action to report resource uploading progress.</param>
    /// <param name="cancellationToken">Cancellation token.</param>
    /// <param name="options">Options for invoking service.</param>
    Task UploadLogsAsync(
        Guid projectId,
        Guid scanResultId,
        SystemPath pathToLogs,
        Action<int> progress,
        CancellationToken cancellationToken = default,
        InvokeOptions options = InvokeOptions.None);

    /// <summary>
    /// Upload report of project.
    /// </summary>
    /// <param name="projectId">Project id.</param>
    /// <param name="scanResultId">Scan result id.</param>
    /// <param name="path">Path to report content.</param>
    /// <param name="progress">Action to report resource uploading progress.</param>
    /// <param name="cancellationToken">Cancellation token.</param>
    /// <param name="options">Options for invoking service.</param>
    Task UploadReportsAsync(
        Guid projectId,
        Guid scanResultId,
        SystemPath path,
        Action<int> progress,
        CancellationToken cancellationToken = default,
        InvokeOptions options = InvokeOptions.None);

    /// <summary>
    /// Upload sources image of project.
    /// </summary>
    /// <param name="projectId">Project id.</param>
    /// <param name="scanResultId">Scan result id.</param>
    /// <param name="path">Path to graph data.</param>
    /// <param name="progress">Action to report resource uploading progress.</param>
    /// <param name="cancellationToken">Cancellation token.</param>
    /// <param name="options">Options for invoking service.</param>
    Task UploadGraphAsync(
        Guid projectId,
        Guid scanResultId,
        SystemPath path,
        Action<int> progress,
        CancellationToken cancellationToken = default,
        InvokeOptions options = InvokeOptions.None);

    /// <summary>
    /// Upload sources image of project.
    /// </summary>
    /// <param name="projectId">Project id.</param>
    /// <param name="pathToSources">Path to sources data.</param>
    /// <param name="needToActualize">Do need to actualize project sources.</param>
    /// <param name="progress">Action to report resource uploading progress.</param>
    /// <param name="cancellationToken">Cancellation token.</param>
    /// <param name="options">Options for invoking service.</param>
    Task UploadSourcesAsync(
        Guid projectId,
        SystemPath pathToSources,
        Action<int> progress,
        bool needToActualize = true,
        CancellationToken cancellationToken = default,
        InvokeOptions options = InvokeOptions.None);

    /// <summary>
    /// Upload sources image of project.
    /// </summary>
    /// <param name="projectId">Project id.</param>
    /// <param name="pathToSources">Path to sources data.</param>
    /// <param name="excludedPaths">Paths to exclude.</param>
    /// <param name="progress">Action to report resource uploading progress.</param>
    /// <param name="noNeedToActualize">Do need to actualize project sources.</param>
    /// <param name="cancellationToken">Cancellation token.</param>
    /// <param name="options">Options for invoking service.</param>
    Task UploadSourcesAsync(
        Guid projectId,
        SystemPath pathToSources,
        IReadOnlyCollection<SystemPath> excludedPaths,
        Action<int> progress,
        bool noNeedToActualize = true,
        CancellationToken cancellationToken = default,
        InvokeOptions options = InvokeOptions.None);

    /// <summary>
    /// Upload sources image of project.
    /// </summary>
    /// <param name="pathToSources">Path to sources data.</param>
    /// <param name="excludedPaths">Paths to exclude.</param>
    /// <param name="progress">Action to report resource uploading progress.</param>
    /// <param name="customName">Custom name.</param>
    /// <param name="cancellationToken">Cancellation token.</param>
    /// <param name="options">Options for invoking service.</param>
    Task<Guid> UploadSourcesAsArchiveAsync(
        SystemPath pathToSources,
        IReadOnlyCollection<SystemPath> excludedPaths,
        Action<int> progress,
        string? customName = null,
        CancellationToken cancellationToken = default,
        InvokeOptions options = InvokeOptions.None);

    /// <summary>
    /// Upload project sources to temp.
    /// </summary>
    /// <param name="projectId">Project id.</param>
    /// <param name="pathToTemp">Path to temp data.</param>
    /// <param name="progress">Action to report resource uploading progress.</param>
    /// <param name="cancellationToken">Cancellation token.</param>
    /// <param name="options">Options for invoking service.</param>
    Task UploadTempAsync(
        Guid projectId,
        SystemPath pathToTemp,
        Action<int> progress,
        CancellationToken cancellationToken = default,
        InvokeOptions options = InvokeOptions.None);
}
