/*
 * Moves a project's artifacts to and from the server's file store through the file-capable base
 * HTTP client. Each method builds a relative URL from the store prefix, the project id, a kind
 * segment and, for per-scan kinds, the scan result id, then hands it to an inherited upload,
 * download or delete helper. The upload and download of a kind use the same URL, so a download
 * reads back what the matching upload wrote. All constructors end in the one that wraps the token
 * provider in a JWT provider and builds the HTTP client before any call is made.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using AI.Common.PathUtils;
using AI.Domain.API.Error;
using AI.Enterprise.API.Client.Authorization;
using AI.Enterprise.API.Client.Base;
using AI.Enterprise.Configuration.Providers;
using AI.Enterprise.Contracts;
using AI.Enterprise.Contracts.ApiException;
using AI.Enterprise.Contracts.Clients;
using Microsoft.Extensions.Logging;
using Utilities.Common.Compression;

namespace AI.Enterprise.API.Client.FilesStore;

/// <summary>
/// Moves project artifacts under api/store/{projectId}. Logs, reports and graphs are also keyed by
/// scan result id, while sources and temp are keyed by project alone.
/// </summary>
public sealed class StoreClient : BaseApiFileHttpClient, IStoreClient
{
        /// <summary>
        /// Kind segments placed after the project id; changing one moves both the upload and the
        /// download of that kind, e.g. Logs gives api/store/p/logs/s for project p and scan s.
        /// </summary>
        private const string Logs = "logs";
        private const string Reports = "reports";
        private const string Graphs = "graphs";
        private const string Sources = "sources";
        /// <summary>
        /// Prefix for every URL here except the archive upload, which writes "api/store" out
        /// itself.
        /// </summary>
        private const string Store = "api/store";
        /// <summary>
        /// Like Sources, this kind takes no scan result id, so a project has a single temp
        /// location.
        /// </summary>
        private const string Temp = "temp";
        
        /// <summary>
        /// Reads ApiUrl from the provider once, here, and forwards it to the string-URL
        /// constructor.
        /// </summary>
        public StoreClient(
            ITokenProvider tokenProvider, 
            ICompressor compressor, 
            ILogger<StoreClient> logger,
            IApiUrlProvider apiUrlProvider) : this(tokenProvider, compressor, (ILogger)logger, apiUrlProvider.ApiUrl)
        {
        }
        
        /// <summary>
        /// The same forwarding for callers that hold a plain ILogger instead of the typed one.
        /// </summary>
        public StoreClient(
            ITokenProvider tokenProvider, 
            ICompressor compressor, 
            ILogger logger,
            IApiUrlProvider apiUrlProvider) : this(tokenProvider, compressor, logger, apiUrlProvider.ApiUrl)
        {
        }

        /// <summary>
        /// retrySettings is optional and goes straight to the base client.
        /// </summary>
        public StoreClient(ITokenProvider tokenProvider, ICompressor compressor, ILogger logger, string apiUrl, RetryHttpRequestSettings? retrySettings = null)
            : base(new AuthorizationProviderByJwtToken(tokenProvider, apiUrl),
                compressor,
                logger,
                new HttpClientSettings(false, true, null, null),
                retrySettings: retrySettings)
        {
            // AuthProvider is read after the base constructor has stored the JWT provider, so the
            // HTTP client is built with it.
            InitializeHttpClient(AuthProvider);
        }

        /// <summary>
        /// The string argument selects the inherited path-based DeleteAsync; for project p this
        /// sends a delete to api/store/p.
        /// </summary>
        public Task DeleteAsync(Guid projectId, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None)
        {
            // Removes the project's whole store, not a single artifact kind.
            return DeleteAsync($"{Store}/{projectId}", cancellationToken: cancellationToken, options: options);
        }

        public Task<bool> GraphExistsAsync(Guid projectId, Guid scanResultId, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None)
        {
            // Answers with a JSON boolean, so callers can check for a graph before downloading it.
            var contentLocation = $"{Store}/{projectId}/{Graphs}/{scanResultId}/graphExists";
            // The data type is set to Json explicitly so the reply is parsed as a boolean value.
            return GetDataAsync<bool>(contentLocation, dataType: DataType.Json, cancellationToken: cancellationToken, options: options);
        }

        /// <summary>
        /// Writes to the caller's path; unlike the sources and temp downloads, the target is not
        /// deleted first and there is no unpack progress.
        /// </summary>
        public Task DownloadLogsAsync(Guid projectId, Guid scanResultId, SystemPath pathToDownload, Action<int> progress, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None)
        {
            var contentLocation = $"{Store}/{projectId}/{Logs}/{scanResultId}";
            return DownloadFileAsync(contentLocation, pathToDownload, progress, cancellationToken: cancellationToken, options: options);
        }
        
        /// <summary>
        /// Variant without a target: the returned SystemPath is where the base helper put the logs.
        /// </summary>
        public Task<SystemPath> DownloadLogsAsync(Guid projectId, Guid scanResultId, Action<int> progress, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None)
        {
            var contentLocation = $"{Store}/{projectId}/{Logs}/{scanResultId}";
            return DownloadFileAsync(contentLocation, progress, cancellationToken: cancellationToken, options: options);
        }

        /// <summary>
        /// Reports have only this path-taking download, so the caller must always supply the
        /// target.
        /// </summary>
        public Task DownloadReportsAsync(Guid projectId, Guid scanResultId, SystemPath pathToDownload, Action<int> progress, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None)
        {
            var contentLocation = $"{Store}/{projectId}/{Reports}/{scanResultId}";
            return DownloadFileAsync(contentLocation, pathToDownload, progress, cancellationToken: cancellationToken, options: options);
        }

        /// <summary>
        /// Graphs have only the returning download; e.g. project p and scan s read
        /// api/store/p/graphs/s, the URL GraphExistsAsync adds graphExists to.
        /// </summary>
        public Task DownloadGraphAsync(Guid projectId, Guid scanResultId, Action<int> progress, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None)
        {
            var contentLocation = $"{Store}/{projectId}/{Graphs}/{scanResultId}";
            return DownloadFileAsync(contentLocation, progress, cancellationToken: cancellationToken, options: options);
        }

        /// <summary>
        /// Two callbacks are reported separately: progress for the transfer and unpackProgress for
        /// unpacking the received data.
        /// </summary>
        public Task DownloadSourcesAsync(Guid projectId, SystemPath pathToDownload, Action<int> progress, Action<int> unpackProgress,
            CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None)
        {
            // The target is deleted first so files from an earlier download are not left mixed in
            // with the new sources.
            pathToDownload.Delete();
            
            // The sources URL has no scan result id, so every sources download of a project reads
            // the same location.
            return DownloadFileAsync($"{Store}/{projectId}/{Sources}", pathToDownload, progress, unpackProgress, cancellationToken: cancellationToken, options: options);
        }

        /// <summary>
        /// Nothing is deleted before this variant, since no target path is known until the helper
        /// returns one.
        /// </summary>
        public Task<SystemPath>  DownloadSourcesAsync(Guid projectId, Action<int> progress, Action<int> unpackProgress,
            CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None)
        {
            // Without a target path, the location written to is returned to the caller.
            return DownloadFileAsync($"{Store}/{projectId}/{Sources}", progress, unpackProgress, cancellationToken: cancellationToken, options: options);
        }

        public Task DownloadTempAsync(Guid projectId, SystemPath pathToDownload, Action<int> progress, Action<int> unpackProgress,
            CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None)
        {
            // Cleared first for the same reason as the sources download.
            pathToDownload.Delete();
            
            // For project p this is api/store/p/temp, the same URL UploadTempAsync writes to.
            var contentLocation = $"{Store}/{projectId}/{Temp}";
            return DownloadFileAsync(contentLocation, pathToDownload, progress, unpackProgress, cancellationToken: cancellationToken, options: options);
        }

        /// <summary>
        /// Returning variant of the temp download; like the sources one, it deletes nothing
        /// beforehand.
        /// </summary>
        public Task<SystemPath> DownloadTempAsync(Guid projectId, Action<int> progress, Action<int> unpackProgress,
            CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None)
        {
            var contentLocation = $"{Store}/{projectId}/{Temp}";
            return DownloadFileAsync(contentLocation, progress, unpackProgress, cancellationToken: cancellationToken, options: options);
        }

        /// <summary>
        /// Passes no excluded paths, so the helper gets only the path, the progress callback and
        /// the options.
        /// </summary>
        public Task UploadLogsAsync(Guid projectId, Guid scanResultId, SystemPath pathToLogs, Action<int> progress, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None)
        {
            var contentLocation = $"{Store}/{projectId}/{Logs}/{scanResultId}";
            // Logs, reports and graphs are uploaded to the same URLs their downloads read from.
            return UploadAsync(contentLocation, pathToLogs, progress: progress, options:options, cancellationToken: cancellationToken);
        }

        /// <summary>
        /// Reports go to api/store/p/reports/s, which DownloadReportsAsync reads for the same
        /// project and scan.
        /// </summary>
        public Task UploadReportsAsync(Guid projectId, Guid scanResultId, SystemPath path, Action<int> progress, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None)
        {
            var contentLocation = $"{Store}/{projectId}/{Reports}/{scanResultId}";
            return UploadAsync(contentLocation, path, progress: progress, options: options, cancellationToken: cancellationToken);
        }

        /// <summary>
        /// The graph uploaded here is what GraphExistsAsync checks for and DownloadGraphAsync
        /// fetches, under the same scan result id.
        /// </summary>
        public Task UploadGraphAsync(Guid projectId, Guid scanResultId, SystemPath path, Action<int> progress, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None)
        {
            var contentLocation = $"{Store}/{projectId}/{Graphs}/{scanResultId}";
            return UploadAsync(contentLocation, path, progress: progress, options: options, cancellationToken: cancellationToken);
        }

        /// <summary>
        /// With the default the URL is
        /// api/store/p/sources?archived=true&amp;noNeedToActualize=False for project p.
        /// </summary>
        public Task UploadSourcesAsync(Guid projectId, SystemPath pathToSources, Action<int> progress, bool noNeedToActualize = false,
            CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None)
        {
            // The query is built by hand, not through QueryHelper. archived is always true and
            // noNeedToActualize is sent as "True" or "False", so any value added here must already
            // be URL-safe.
            return UploadAsync($"{Store}/{projectId}/{Sources}?archived=true&noNeedToActualize={noNeedToActualize}", 
                pathToSources, 
                progress: progress, 
                options: options,
                cancellationToken: cancellationToken);
        }
        
        /// <summary>
        /// Same endpoint as the overload above; excludedPaths is also passed on to the upload.
        /// </summary>
        public Task UploadSourcesAsync(Guid projectId, SystemPath pathToSources, IReadOnlyCollection<SystemPath> excludedPaths, Action<int> progress, bool noNeedToActualize = false,
            CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None)
        {
            // The query string is the same as in the overload above; excludedPaths goes third,
            // right after the source path.
            return UploadAsync($"{Store}/{projectId}/{Sources}?archived=true&noNeedToActualize={noNeedToActualize}", 
                pathToSources, 
                excludedPaths,
                progress: progress, 
                options: options,
                cancellationToken: cancellationToken);
        }

        /// <summary>
        /// Not tied to an existing project. The server's reply is read as a Guid, and
        /// customSourcesName is optional.
        /// </summary>
        public Task<Guid> UploadSourcesAsArchiveAsync(
            SystemPath pathToSources,
            IReadOnlyCollection<SystemPath> excludedPaths,
            Action<int> progress,
            string? customSourcesName = null,
            CancellationToken cancellationToken = default,
            InvokeOptions options = InvokeOptions.None)
        {
            // This path does not use the Store constant, so a change to that constant does not
            // reach this URL; customSourcesName is passed by name and stays null when omitted.
            return UploadAsyncAndGetResultAsync<Guid>("api/store/project/archive",
                pathToSources, 
                excludedPaths,
                progress: progress,
                customSourcesName: customSourcesName,
                options: options,
                cancellationToken: cancellationToken);
        }

        /// <summary>
        /// Unlike the sources upload, the temp upload sends no archived or noNeedToActualize query,
        /// though both are keyed by project alone.
        /// </summary>
        public Task UploadTempAsync(Guid projectId, SystemPath pathToTemp, Action<int> progress, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None)
        {
            return UploadAsync($"{Store}/{projectId}/{Temp}", pathToTemp, progress: progress, options: options, cancellationToken: cancellationToken);
        }
    }
