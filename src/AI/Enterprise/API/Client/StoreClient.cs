using AI.Enterprise.API.Client.Authorization;
using AI.Enterprise.API.Client.Base;
using AI.Enterprise.API.Client.Compression;
using AI.Enterprise.Contracts;
using Messages.DataContracts;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Utilities.Common;
using Utilities.Common.Extensions;

namespace AI.Enterprise.API.Client
{
    /// <summary>
    /// Client for the server's project store: deletes, downloads, uploads and queries for a
    /// project's sources, logs, reports and temporary data. All routes start with
    /// api/store/projectId.
    /// </summary>
    public sealed class StoreClient : BaseApiFileHttpClient, IStoreClient
    {
        private const string Logs = "logs";
        private const string Reports = "reports";
        private const string Sources = "sources";
        private const string Store = "api/store";
        private const string Temp = "temp";

        /// <summary>
        /// Initializes a new instance of the <see cref="StoreClient"/> class.
        /// </summary>
        /// <param name="tokenProvider">The token provider.</param>
        /// <param name="logger">The logger.</param>
        /// <param name="apiUrl">The API URL.</param>
        public StoreClient(ITokenProvider tokenProvider, ILogger logger, string apiUrl)
            : base(new AuthorizationProviderByJwtToken(tokenProvider, apiUrl), new DotNetCompressor(),
                  logger, new HttpClientSettings(false))
        {
            // Must run after the base constructor, which receives the JWT provider, the compressor
            // used for transfers and settings built with a false flag.
            InitializeHttpClient(AuthProvider);
        }

        /// <summary>
        /// Deletes the project.
        /// </summary>
        /// <param name="projectId">The project identifier.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <param name="options">The options.</param>
        /// <returns>Task</returns>
        public Task DeleteAsync(Guid projectId,
            CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.ThrowOnFailure)
        {
            return DeleteAsync($"{Store}/{projectId}",
                cancellationToken: cancellationToken, options: options);
        }

        /// <summary>
        /// Deletes the logs.
        /// </summary>
        /// <param name="projectId">The project identifier.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <param name="options">The options.</param>
        /// <returns>Task</returns>
        public Task DeleteLogsAsync(Guid projectId,
            CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.ThrowOnFailure)
        {
            return DeleteAsync($"{Store}/{projectId}/{Logs}",
                cancellationToken: cancellationToken, options: options);
        }

        /// <summary>
        /// Deletes the reports.
        /// </summary>
        /// <param name="projectId">The project identifier.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <param name="options">The options.</param>
        /// <returns>Task</returns>
        public Task DeleteReportsAsync(Guid projectId,
            CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.ThrowOnFailure)
        {
            return DeleteAsync($"{Store}/{projectId}/{Reports}",
                cancellationToken: cancellationToken, options: options);
        }

        /// <summary>
        /// Deletes the sources.
        /// </summary>
        /// <param name="projectId">The project identifier.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <param name="options">The options.</param>
        /// <returns>Task</returns>
        public Task DeleteSourcesAsync(Guid projectId,
            CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.ThrowOnFailure)
        {
            return DeleteAsync($"{Store}/{projectId}/{Sources}",
                cancellationToken: cancellationToken, options: options);
        }

        /// <summary>
        /// Deletes the temporary.
        /// </summary>
        /// <param name="projectId">The project identifier.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <param name="options">The options.</param>
        /// <returns>Task</returns>
        public Task DeleteTempAsync(Guid projectId,
            CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.ThrowOnFailure)
        {
            return DeleteAsync($"{Store}/{projectId}/{Temp}",
                cancellationToken: cancellationToken, options: options);
        }

        /// <summary>
        /// Detects the programming language.
        /// </summary>
        /// <param name="projectId">The project identifier.</param>
        /// <param name="depth">The depth.</param>
        /// <param name="count">The count.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <param name="options">The options.</param>
        /// <returns>Task&lt;ProgrammingLanguage&gt;</returns>
        public Task<ProgrammingLanguage> DetectProgrammingLanguageAsync(Guid projectId, int depth = 2, int count = 1000,
            CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.ThrowOnFailure)
        {
            // Search limits go in request headers rather than the query string; the defaults are a
            // depth of 2 and a count of 1000.
            var headers = new Dictionary<string, string>()
            {
                    { "depth", depth.ToString()},
                    { "count", count.ToString()},
            };
            return GetDataAsync<ProgrammingLanguage>($"{Store}/{projectId}/{Sources}/programmingLanguage",
                headers,
                cancellationToken: cancellationToken, options: options);
        }

        /// <summary>
        /// Paths the exists asynchronous.
        /// </summary>
        /// <param name="projectId">The project identifier.</param>
        /// <param name="path">The path.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <param name="options">The options.</param>
        /// <returns>Task.</returns>
        /// <exception cref="System.ArgumentException">invalid file path - path</exception>
        public Task<bool> PathExistsAsync(Guid projectId, string path,
            CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.ThrowOnFailure)
        {
            // Rooted paths are rejected so the request stays inside the project's sources.
            var filePath = path.AsPath();
            if (filePath.IsRooted())
            {
                throw new ArgumentException("invalid file path", path);
            }
            var requestUrl = $"{Store}/{projectId}/{Sources}/pathExists";
            // An empty path asks about the sources root itself, so no extra segment is added;
            // otherwise a path such as "/src/a b.cs" becomes ".../pathExists/src/a%20b.cs".
            if (!filePath.IsEmpty())
            {
                string completedFilePath = filePath.CutFirstTrailingSlash().EscapeUriString();
                requestUrl = requestUrl + "/" + completedFilePath;
            }
            return GetDataAsync<bool>(requestUrl, cancellationToken: cancellationToken, options: options);
        }

        /// <summary>
        /// Paths the exists asynchronous.
        /// </summary>
        /// <param name="projectId">The project identifier.</param>
        /// <param name="paths">The paths.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <param name="options">The options.</param>
        /// <returns>Task.</returns>
        /// <exception cref="System.ArgumentException">
        /// Path collection is empty - paths
        /// or
        /// invalid file path - the rooted path
        /// </exception>
        public Task<IReadOnlyCollection<bool>> PathsExistsAsync(Guid projectId, IReadOnlyCollection<string> paths,
            CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.ThrowOnFailure)
        {
            // A null or empty collection is refused before any request is made, so the server
            // never gets an empty batch.
            if (paths.IsNullOrEmpty())
            {
                throw new ArgumentException("Path collection is empty", nameof(paths));
            }

            // The first rooted path found fails the whole batch, and the message holds that path.
            // A null element would fail inside AsPath rather than here.
            var fileName = paths.FirstOrDefault(x => x.AsPath().IsRooted());
            if (fileName != null)
            {
                throw new ArgumentException("invalid file path", fileName);
            }

            var requestUrl = $"{Store}/{projectId}/{Sources}/pathsExists";
            // Paths are sent in the request body as given, without trimming or escaping, and the
            // answer holds one bool per path.
            return PostDataAsync<IReadOnlyCollection<string>, IReadOnlyCollection<bool>>(requestUrl, paths,
                cancellationToken: cancellationToken, options: options);
        }

        /// <summary>
        /// Gets the file names.
        /// </summary>
        /// <param name="projectId">The project identifier.</param>
        /// <param name="pattern">The search pattern.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <param name="options">The options.</param>
        /// <returns>Task&lt;IReadOnlyCollection&lt;System.String&gt;&gt;</returns>
        public Task<IReadOnlyCollection<string>> GetFileNamesAsync(Guid projectId, string pattern,
            CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.ThrowOnFailure)
        {
            var headers = new Dictionary<string, string>()
            {
                    { "pattern", Uri.EscapeUriString(pattern)},
            };
            return GetDataAsync<IReadOnlyCollection<string>>($"{Store}/{projectId}/{Sources}/fileNames",
                headers,
                cancellationToken: cancellationToken, options: options);
        }

        /// <summary>
        /// Downloads the logs.
        /// </summary>
        /// <param name="projectId">The project identifier.</param>
        /// <param name="scanResultId">The scan result identifier.</param>
        /// <param name="pathToDownload">The path to download.</param>
        /// <param name="progress">The progress.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <param name="options">The options.</param>
        /// <returns>Task</returns>
        public Task DownloadLogsAsync(Guid projectId, Guid scanResultId, string pathToDownload,
            Action<int> progress,
            CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.ThrowOnFailure)
        {
            // Progress logging is turned off for every download in this class; only the callback
            // reports progress.
            return DownloadFileAsync($"{Store}/{projectId}/{Logs}/{scanResultId}",
                pathToDownload, progress: progress,
                cancellationToken: cancellationToken, logProgress: false, options: options);
        }

        /// <summary>
        /// This overload passes no target path, so the base class chooses where the file goes.
        /// </summary>
        public Task DownloadLogsAsync(Guid projectId, Guid scanResultId,
            Action<int> progress,
            CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.ThrowOnFailure)
        {
            return DownloadFileAsync($"{Store}/{projectId}/{Logs}/{scanResultId}",
                progress: progress,
                cancellationToken: cancellationToken, logProgress: false, options: options);
        }

        /// <summary>
        /// Downloads the reports.
        /// </summary>
        /// <param name="projectId">The project identifier.</param>
        /// <param name="scanResultId">The scan result identifier.</param>
        /// <param name="pathToDownload">The path to download.</param>
        /// <param name="progress">The progress.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <param name="options">The options.</param>
        /// <returns>Task</returns>
        public Task DownloadReportsAsync(Guid projectId, Guid scanResultId, string pathToDownload,
            Action<int> progress,
            CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.ThrowOnFailure)
        {
            return DownloadFileAsync($"{Store}/{projectId}/{Reports}/{scanResultId}",
                pathToDownload, progress: progress,
                cancellationToken: cancellationToken, logProgress: false, options: options);
        }

        /// <summary>
        /// Downloads the sources.
        /// </summary>
        /// <param name="projectId">The project identifier.</param>
        /// <param name="pathToDownload">The path to download.</param>
        /// <param name="progress">The progress.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <returns>Task</returns>
        /// <param name="unpackProgress">The unpack progress.</param>
        /// <param name="options">The options.</param>
        public Task DownloadSourcesAsync(Guid projectId, string pathToDownload, Action<int> progress, Action<int> unpackProgress,
            CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.ThrowOnFailure)
        {
            // Whatever is at the target path is deleted first, so the unpacked sources do not mix
            // with files from an earlier download.
            pathToDownload.AsPath().Delete();
            return DownloadFileAsync($"{Store}/{projectId}/{Sources}",
                pathToDownload, progress: progress, unpackProgress: unpackProgress,
                cancellationToken: cancellationToken, logProgress: false, options: options);
        }

        /// <summary>
        /// Downloads the sources.
        /// </summary>
        /// <param name="projectId">The project identifier.</param>
        /// <param name="progress">The progress.</param>
        /// <param name="unpackProgress">The unpack progress.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <param name="options">The options.</param>
        /// <returns>Task&lt;System.String&gt;.</returns>
        public Task<string> DownloadSourcesAsync(Guid projectId, Action<int> progress, Action<int> unpackProgress,
            CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.ThrowOnFailure)
        {
            // Returns a string from the base download, which is where the data went when no target
            // path was given.
            return DownloadFileAsync($"{Store}/{projectId}/{Sources}",
                progress: progress, unpackProgress: unpackProgress,
                cancellationToken: cancellationToken, logProgress: false, options: options);
        }

        /// <summary>
        /// Downloads the temporary.
        /// </summary>
        /// <param name="projectId">The project identifier.</param>
        /// <param name="pathToDownload">The path to download.</param>
        /// <param name="progress">The progress.</param>
        /// <param name="unpackProgress">The unpack progress.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <param name="options">The options.</param>
        /// <returns>Task</returns>
        public Task DownloadTempAsync(Guid projectId, string pathToDownload, Action<int> progress, Action<int> unpackProgress,
            CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.ThrowOnFailure)
        {
            // The target is cleared first for the same reason as for sources, so no leftover
            // temporary files remain.
            pathToDownload.AsPath().Delete();
            return DownloadFileAsync($"{Store}/{projectId}/{Temp}",
                pathToDownload, progress: progress, unpackProgress: unpackProgress,
                cancellationToken: cancellationToken, logProgress: false, options: options);
        }

        /// <summary>
        /// Downloads the temporary.
        /// </summary>
        /// <param name="projectId">The project identifier.</param>
        /// <param name="progress">The progress.</param>
        /// <param name="unpackProgress">The unpack progress.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <param name="options">The options.</param>
        /// <returns>Task&lt;System.String&gt;.</returns>
        public Task<string> DownloadTempAsync(Guid projectId, Action<int> progress, Action<int> unpackProgress,
            CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.ThrowOnFailure)
        {
            return DownloadFileAsync($"{Store}/{projectId}/{Temp}",
                progress: progress, unpackProgress: unpackProgress,
                cancellationToken: cancellationToken, logProgress: false, options: options);
        }

        /// <summary>
        /// Uploads the logs.
        /// </summary>
        /// <param name="projectId">The project identifier.</param>
        /// <param name="scanResultId">The scan result identifier.</param>
        /// <param name="pathToLogs">The path to logs.</param>
        /// <param name="progress">The progress.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <param name="options">The options.</param>
        /// <returns>Task</returns>
        public Task UploadLogsAsync(Guid projectId, Guid scanResultId, string pathToLogs, Action<int> progress,
            CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.ThrowOnFailure)
        {
            // The false argument is passed to every upload in this class; its meaning belongs to
            // the base UploadAsync.
            return UploadAsync($"{Store}/{projectId}/{Logs}/{scanResultId}", pathToLogs, false, progress, cancellationToken, options);
        }

        /// <summary>
        /// Uploads the reports.
        /// </summary>
        /// <param name="projectId">The project identifier.</param>
        /// <param name="scanResultId">The scan result identifier.</param>
        /// <param name="path">The path.</param>
        /// <param name="progress">The progress.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <param name="options">The options.</param>
        /// <returns>Task</returns>
        public Task UploadReportsAsync(Guid projectId, Guid scanResultId, string path, Action<int> progress,
            CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.ThrowOnFailure)
        {
            return UploadAsync($"{Store}/{projectId}/{Reports}/{scanResultId}", path, false, progress, cancellationToken, options);
        }

        /// <summary>
        /// Uploads the sources.
        /// </summary>
        /// <param name="projectId">The project identifier.</param>
        /// <param name="pathToSources">The path to sources.</param>
        /// <param name="progress">The progress.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <param name="options">The options.</param>
        /// <returns>Task</returns>
        public Task UploadSourcesAsync(Guid projectId, string pathToSources, Action<int> progress,
            CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.ThrowOnFailure)
        {
            return UploadAsync($"{Store}/{projectId}/{Sources}", pathToSources, false, progress, cancellationToken, options);
        }

        /// <summary>
        /// Uploads the temporary.
        /// </summary>
        /// <param name="projectId">The project identifier.</param>
        /// <param name="pathToTemp">The path to temporary.</param>
        /// <param name="progress">The progress.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <param name="options">The options.</param>
        /// <returns>Task</returns>
        public Task UploadTempAsync(Guid projectId, string pathToTemp, Action<int> progress,
            CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.ThrowOnFailure)
        {
            return UploadAsync($"{Store}/{projectId}/{Temp}", pathToTemp, false, progress, cancellationToken, options);
        }

        /// <summary>
        /// Get scan setting for project
        /// </summary>
        /// <param name="projectId">The project identifier.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <param name="options">The options.</param>
        /// <returns>Task&lt;ScanSettings&gt;.</returns>
        public Task<ScanSettings> GetDefaultScanSettingsAsync(Guid projectId,
             CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.ThrowOnFailure)
        {
            // The settings route sits directly under the project, not under sources, logs, reports
            // or temp.
            return GetDataAsync<ScanSettings>($"{Store}/{projectId}/defaultSettings",
                cancellationToken: cancellationToken, options: options);
        }
    }
}
