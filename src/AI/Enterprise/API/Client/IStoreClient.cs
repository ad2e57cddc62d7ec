using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using AI.Enterprise.API.Client.Compression;
using AI.Enterprise.Contracts;
using AI.Enterprise.Contracts.Constants;
using AI.Enterprise.Contracts.Models;
using AI.Enterprise.Security;
using Messages.DataContracts;
using Microsoft.Extensions.Logging;
using Polly;
using Polly.Registry;
using Polly.Retry;

namespace AI.Enterprise.API.Client {
    /// <summary>
    /// Interface for work with project store.
    /// </summary>
    public interface IStoreClient {
        /// <summary>
        /// Delete project data from store.
        /// </summary>
        /// <param name="projectId">Project ID.</param>
        /// <param name="cancellationToken">Special cancellation token.</param>
        /// <param name="options">API-call options.</param>
        /// <returns>Task object</returns>
        Task DeleteAsync(Guid projectId, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None);

        /// <summary>
        /// Delete project logs from store.
        /// </summary>
        /// <param name="projectId">Project ID.</param>
        /// <param name="cancellationToken">Special cancellation token.</param>
        /// <param name="options">API-call options.</param>
        /// <returns>Task object</returns>
        Task DeleteLogsAsync(Guid projectId, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None);

        /// <summary>
        /// Delete project reports from store.
        /// </summary>
        /// <param name="projectId">Project ID.</param>
        /// <param name="cancellationToken">Special cancellation token.</param>
        /// <param name="options">API-call options.</param>
        /// <returns>Task object</returns>
        Task DeleteReportsAsync(Guid projectId, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None);

        /// <summary>
        /// Delete project sources from store.
        /// </summary>
        /// <param name="projectId">Project ID.</param>
        /// <param name="cancellationToken">Special cancellation token.</param>
        /// <param name="options">API-call options.</param>
        /// <returns>Task object</returns>
        Task DeleteSourcesAsync(Guid projectId, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None);

        /// <summary>
        /// Delete project temporary data from store.
        /// </summary>
        /// <param name="projectId">Project ID.</param>
        /// <param name="cancellationToken">Special cancellation token.</param>
        /// <param name="options">API-call options.</param>
        /// <returns>Task object</returns>
        Task DeleteTempAsync(Guid projectId, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None);

        /// <summary>
        /// Detect programming language of project sources.
        /// </summary>
        /// <param name="projectId">Project ID.</param>
        /// <param name="depth">Folder depth to look through.</param>
        /// <param name="count">Maximum count of files to look through.</param>
        /// <param name="cancellationToken">Special cancellation token.</param>
        /// <param name="options">API-call options.</param>
        /// <returns>Detected programming language.</returns>
        Task<ProgrammingLanguage> DetectProgrammingLanguageAsync(Guid projectId, int depth = 2, int count = 1000, CancellationToken cancellationToken = default,
            InvokeOptions options = InvokeOptions.None);

        /// <summary>
        /// Download scan logs to a specified path.
        /// </summary>
        /// <param name="projectId">Project ID.</param>
        /// <param name="scanResultId">Scan result ID.</param>
        /// <param name="pathToDownload">Path to download to.</param>
        /// <param name="progress">Download progress callback in percents.</param>
        /// <param name="cancellationToken">Special cancellation token.</param>
        /// <param name="options">API-call options.</param>
        /// <returns>Task object</returns>
        Task DownloadLogsAsync(Guid projectId, Guid scanResultId, string pathToDownload, Action<int> progress, CancellationToken cancellationToken = default,
            InvokeOptions options = InvokeOptions.None);

        /// <summary>
        /// Download scan logs.
        /// </summary>
        /// <param name="projectId">Project ID.</param>
        /// <param name="scanResultId">Scan result ID.</param>
        /// <param name="progress">Download progress callback in percents.</param>
        /// <param name="cancellationToken">Special cancellation token.</param>
        /// <param name="options">API-call options.</param>
        /// <returns>Task object</returns>
        Task DownloadLogsAsync(Guid projectId, Guid scanResultId, Action<int> progress, CancellationToken cancellationToken = default,
            InvokeOptions options = InvokeOptions.None);

        /// <summary>
        /// Download scan reports to a specified path.
        /// </summary>
        /// <param name="projectId">Project ID.</param>
        /// <param name="scanResultId">Scan result ID.</param>
        /// <param name="pathToDownload">Path to download to.</param>
        /// <param name="progress">Download progress callback in percents.</param>
        /// <param name="cancellationToken">Special cancellation token.</param>
        /// <param name="options">API-call options.</param>
        /// <returns>Task object</returns>
        Task DownloadReportsAsync(Guid projectId, Guid scanResultId, string pathToDownload, Action<int> progress, CancellationToken cancellationToken = default,
            InvokeOptions options = InvokeOptions.None);

        /// <summary>
        /// Download project sources to a specified path.
        /// </summary>
        /// <param name="projectId">Project ID.</param>
        /// <param name="pathToDownload">Path to download to.</param>
        /// <param name="progress">Download progress callback in percents.</param>
        /// <param name="unpackProgress">Unpack progress callback in percents.</param>
        /// <param name="cancellationToken">Special cancellation token.</param>
        /// <param name="options">API-call options.</param>
        /// <returns>Task object</returns>
        Task DownloadSourcesAsync(Guid projectId, string pathToDownload, Action<int> progress, Action<int> unpackProgress, CancellationToken cancellationToken = default,
            InvokeOptions options = InvokeOptions.None);

        /// <summary>
        /// Download project sources.
        /// </summary>
        /// <param name="projectId">Project ID.</param>
        /// <param name="progress">Download progress callback in percents.</param>
        /// <param name="unpackProgress">Unpack progress callback in percents.</param>
        /// <param name="cancellationToken">Special cancellation token.</param>
        /// <param name="options">API-call options.</param>
        /// <returns>Path to downloaded sources.</returns>
        Task<string> DownloadSourcesAsync(Guid projectId, Action<int> progress, Action<int> unpackProgress, CancellationToken cancellationToken = default,
            InvokeOptions options = InvokeOptions.None);

        /// <summary>
        /// Download project temporary data to a specified path.
        /// </summary>
        /// <param name="projectId">Project ID.</param>
        /// <param name="pathToDownload">Path to download to.</param>
        /// <param name="progress">Download progress callback in percents.</param>
        /// <param name="unpackProgress">Unpack progress callback in percents.</param>
        /// <param name="cancellationToken">Special cancellation token.</param>
        /// <param name="options">API-call options.</param>
        /// <returns>Task object</returns>
        Task DownloadTempAsync(Guid projectId, string pathToDownload, Action<int> progress, Action<int> unpackProgress, CancellationToken cancellationToken = default,
            InvokeOptions options = InvokeOptions.None);

        /// <summary>
        /// Download project temporary data.
        /// </summary>
        /// <param name="projectId">Project ID.</param>
        /// <param name="progress">Download progress callback in percents.</param>
        /// <param name="unpackProgress">Unpack progress callback in percents.</param>
        /// <param name="cancellationToken">Special cancellation token.</param>
        /// <param name="options">API-call options.</param>
        /// <returns>Path to downloaded temporary data.</returns>
        Task<string> DownloadTempAsync(Guid projectId, Action<int> progress, Action<int> unpackProgress, CancellationToken cancellationToken = default,
            InvokeOptions options = InvokeOptions.None);

        /// <summary>
        /// Check if path exists in project sources.
        /// </summary>
        /// <param name="projectId">Project ID.</param>
        /// <param name="path">Path to check.</param>
        /// <param name="cancellationToken">Special cancellation token.</param>
        /// <param name="options">API-call options.</param>
        /// <returns>TRUE if path exists.</returns>
        Task<bool> PathExistsAsync(Guid projectId, string path, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None);

        /// <summary>
        /// Check if paths exist in project sources.
        /// </summary>
        /// <param name="projectId">Project ID.</param>
        /// <param name="paths">Paths to check.</param>
        /// <param name="cancellationToken">Special cancellation token.</param>
        /// <param name="options">API-call options.</param>
        /// <returns>Existence flag for each path.</returns>
        Task<IReadOnlyCollection<bool>> PathsExistsAsync(Guid projectId, IReadOnlyCollection<string> paths, CancellationToken cancellationToken = default,
            InvokeOptions options = InvokeOptions.None);

        /// <summary>
        /// Return file names matching a pattern.
        /// </summary>
        /// <param name="projectId">Project ID.</param>
        /// <param name="pattern">Search pattern.</param>
        /// <param name="cancellationToken">Special cancellation token.</param>
        /// <param name="options">API-call options.</param>
        /// <returns>Matching file names.</returns>
        Task<IReadOnlyCollection<string>> GetFileNamesAsync(Guid projectId, string pattern, CancellationToken cancellationToken = default,
            InvokeOptions options = InvokeOptions.None);

        /// <summary>
        /// Upload scan logs.
        /// </summary>
        /// <param name="projectId">Project ID.</param>
        /// <param name="scanResultId">Scan result ID.</param>
        /// <param name="pathToLogs">Path to logs.</param>
        /// <param name="progress">Upload progress callback in percents.</param>
        /// <param name="cancellationToken">Special cancellation token.</param>
        /// <param name="options">API-call options.</param>
        /// <returns>Task object</returns>
        Task UploadLogsAsync(Guid projectId, Guid scanResultId, string pathToLogs, Action<int> progress, CancellationToken cancellationToken = default,
            InvokeOptions options = InvokeOptions.None);

        /// <summary>
        /// Upload scan reports.
        /// </summary>
        /// <param name="projectId">Project ID.</param>
        /// <param name="scanResultId">Scan result ID.</param>
        /// <param name="path">Path to reports.</param>
        /// <param name="progress">Upload progress callback in percents.</param>
        /// <param name="cancellationToken">Special cancellation token.</param>
        /// <param name="options">API-call options.</param>
        /// <returns>Task object</returns>
        Task UploadReportsAsync(Guid projectId, Guid scanResultId, string path, Action<int> progress, CancellationToken cancellationToken = default,
            InvokeOptions options = InvokeOptions.None);

        /// <summary>
        /// Upload project sources.
        /// </summary>
        /// <param name="projectId">Project ID.</param>
        /// <param name="pathToSources">Path to sources.</param>
        /// <param name="progress">Upload progress callback in percents.</param>
        /// <param name="cancellationToken">Special cancellation token.</param>
        /// <param name="options">API-call options.</param>
        /// <returns>Task object</returns>
        Task UploadSourcesAsync(Guid projectId, string pathToSources, Action<int> progress, CancellationToken cancellationToken = default,
            InvokeOptions options = InvokeOptions.None);

        /// <summary>
        /// Upload project temporary data.
        /// </summary>
        /// <param name="projectId">Project ID.</param>
        /// <param name="pathToTemp">Path to temporary data.</param>
        /// <param name="progress">Upload progress callback in percents.</param>
        /// <param name="cancellationToken">Special cancellation token.</param>
        /// <param name="options">API-call options.</param>
        /// <returns>Task object</returns>
        Task UploadTempAsync(Guid projectId, string pathToTemp, Action<int> progress, CancellationToken cancellationToken = default,
            InvokeOptions options = InvokeOptions.None);

        /// <summary>
        /// Return default scan settings for project.
        /// </summary>
        /// <param name="projectId">Project ID.</param>
        /// <param name="cancellationToken">Special cancellation token.</param>
        /// <param name="options">API-call options.</param>
        /// <returns>Default scan settings.</returns>
        Task<ScanSettings> GetDefaultScanSettingsAsync(Guid projectId, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None);
    }
}
