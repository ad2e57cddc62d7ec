/*
 * Adds file upload and download to the base API HTTP client. An upload first compresses a file or
 * folder into an archive inside a fresh temp directory. It then sends the archive through the
 * retry policy from BuildPolicy, reporting progress as percentages, and deletes the temp directory
 * afterwards whether or not the send succeeded. A download streams the response into its own temp
 * directory under the same policy, then either unpacks a zip archive into the target or moves the
 * file there. Each operation keeps its percentage in a local variable that callbacks update under
 * a lock.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using AI.Common.PathUtils;
using AI.Enterprise.API.Client.Authorization.Abstract;
using AI.Enterprise.API.Client.Exceptions;
using AI.Enterprise.API.Client.Helpers;
using AI.Enterprise.Contracts;
using Microsoft.Extensions.Logging;
using Polly.Timeout;
using Utilities.Common;
using Utilities.Common.Compression;
using Utilities.Common.Reliable;

namespace AI.Enterprise.API.Client.Base
{
    public abstract class BaseApiFileHttpClient : BaseApiHttpClient
    {
        /// <summary>
        /// Serves both directions: it compresses before upload and decompresses after download.
        /// </summary>
        private readonly ICompressor _compressor;

        protected BaseApiFileHttpClient(
            IAuthorizationProvider authProvider,
            ICompressor compressor,
            ILogger logger,
            HttpClientSettings settings = default,
            RetryHttpRequestSettings retrySettings = null
            ) : base(authProvider, logger, settings, retrySettings)
        {
            _compressor = compressor;
        }

        protected async Task UploadFileAsync(string requestUrl, SystemPath pathToFile, Action<int> onProgress,
            HttpMethod requestMethod,
            IDictionary<string, string> formParams = default, InvokeOptions options = default,
            CancellationToken cancellationToken = default)
        {
            // Curried factory that takes the byte-progress callback first and a token second. The
            // policy therefore receives a function it invokes with its own token, not a task that
            // is already running.
            Func<Action<long, long>, Func<CancellationToken, Task<bool>>> responseProvider =
                action => ct => HttpClientHelper
                    .SendPutOrPostFileAsStreamAsync(HttpClient, AuthProvider, requestMethod, requestUrl, pathToFile,
                        default, action, formParams, ct);

            // The helper's bool result is dropped here; callers only observe success or an
            // exception.
            await UploadFileInternalAsync(requestUrl, pathToFile, onProgress, responseProvider, options,
                cancellationToken);
        }

        protected async Task<T> UploadFileAndGetResponseAsync<T>(string requestUrl, SystemPath pathToFile,
            Action<int> onProgress, HttpMethod requestMethod, IDictionary<string, string> formParams = default,
            InvokeOptions options = default, CancellationToken cancellationToken = default)
        {
            // Same shape as the untyped variant, but the helper's typed response is passed back
            // through the policy to the caller.
            Func<Action<long, long>, Func<CancellationToken, Task<T>>> responseProvider =
                action => ct => HttpClientHelper
                    .SendPutOrPostFileAsStreamAsync<T>(HttpClient, AuthProvider, requestMethod, requestUrl, pathToFile,
                        default, action, formParams, ct);

            return await UploadFileInternalAsync(requestUrl, pathToFile, onProgress, responseProvider, options,
                cancellationToken);
        }

        private async Task<T> UploadFileInternalAsync<T>(string requestUrl, SystemPath pathToFile,
            Action<int> onProgress, Func<Action<long, long>, Func<CancellationToken, Task<T>>> responseProvider,
            InvokeOptions options = default, CancellationToken cancellationToken = default
            )
        {
            // Starts at -1, below any real percentage, so the first value computed from sent/total
            // differs from it.
            long progress = -1;
            var progressLocker = new object();
            // Tags every log line of this one upload so concurrent uploads to the same URL can be
            // told apart.
            var operationId = Guid.NewGuid();

            // With no onProgress, a null callback is handed to the helper, so no byte progress is
            // computed or logged.
            var uploadProgressSubscription = onProgress == null ? default : (Action<long, long>) ((sent, total) =>
            {
                // Serializes callbacks so the read, compare and write of progress and its log line
                // do not interleave.
                lock (progressLocker)
                {
                    PercentageCalculator.CalculateAndNotifyIfNew(ref progress, total, sent, onProgress);
                    Logger.LogDebug("{} upload file. File path: {}. Progress {} %",
                        GetBaseDebugMessageWithoutType(requestUrl, operationId), pathToFile, progress
                    );
                }
            });

            Logger.LogDebug("{} upload file. File path: {}", GetBaseDebugMessageWithoutType(requestUrl, operationId),
                pathToFile
            );

            // Подготавливает авторизацию. Конкретный тип авторизации определяется внутри этого метода.
            await AuthProvider.RefreshAuthorizationAsync(false, cancellationToken);

            // Only builds the send function; nothing goes over the wire until the policy invokes
            // it.
            var responseTask = responseProvider(uploadProgressSubscription);

            var response = await BuildPolicy(options).ExecuteReliableTaskAndCaptureErrorAsync(responseTask,
                cancellationToken);
            // 100 is reported once the policy returns, regardless of what the byte callback last
            // reported.
            onProgress?.Invoke(100);

            Logger.LogDebug("{} upload file. File path: {}. Progress 100 %",
                GetBaseDebugMessageWithoutType(requestUrl, operationId), pathToFile
            );

            return response;
        }

        /// <summary>
        /// If targetPath does not exist, this returns without sending anything and without an
        /// error. The cancellation token reaches only the upload, not Task.Run.
        /// </summary>
        protected async Task UploadAsync(string requestUrl, SystemPath targetPath, bool includeRootDirectory = false,
            Action<int> progress = null, InvokeOptions options = default, CancellationToken cancellationToken = default)
        {
            var tempZipFileDir = SystemPath.CreateRandomTempDirectory();
            // The archive file takes the target's name, e.g. target /data/report becomes <random
            // temp dir>/report.
            var tempZipFilePath = tempZipFileDir.Append(targetPath.GetName());

            try
            {
                // Moves the synchronous compression off the caller's thread.
                await Task.Run(async () =>
                {
                    // Exists also reports whether the target is a directory, which selects folder
                    // or single-file compression.
                    if (!SystemPathTools.Exists(targetPath, out var isDir))
                        return;

                    if (isDir)
                    {
                        Logger.LogDebug("Compress folder {} before send", targetPath);

                        _compressor.CompressFolder(targetPath, tempZipFilePath, includeRootDirectory);
                    }
                    else
                    {
                        Logger.LogDebug("Compress file {} before send", targetPath);

                        _compressor.CompressFile(targetPath, tempZipFilePath);
                    }

                    await UploadFileAsync(requestUrl, tempZipFilePath, progress, HttpMethod.Post,
                        default, options, cancellationToken);
                });
            }
            finally
            {
                // Runs on success, failure and the missing-target return, removing the archive
                // together with its directory.
                SystemPathTools.Delete(tempZipFileDir);
            }
        }

        protected async Task UploadAsync(string requestUrl, SystemPath targetPath,
            IReadOnlyCollection<SystemPath> excludedPaths, bool includeRootDirectory = false, Action<int> progress = null,
            InvokeOptions options = default, CancellationToken cancellationToken = default)
        {
            // Returns true only to fit the generic signature of UploadInternalAsync; no custom
            // archive name is passed.
            Func<SystemPath, Task<bool>> uploader = async path =>
            {
                await UploadFileAsync(requestUrl, path, progress, HttpMethod.Post, default, options, cancellationToken);

                return await Task.FromResult(true);
            };

            await UploadInternalAsync(targetPath, excludedPaths, includeRootDirectory, uploader,
                default, cancellationToken);
        }

        protected async Task<T> UploadAsyncAndGetResultAsync<T>(string requestUrl, SystemPath targetPath,
            IReadOnlyCollection<SystemPath> excludedPaths, bool includeRootDirectory = false, Action<int> progress = null,
            string customSourcesName = default, InvokeOptions options = default,
            CancellationToken cancellationToken = default, IDictionary<string, string> customUri = null)
        {
            // customUri holds query parameters added to the request URL.
            if (customUri != null)
                requestUrl = QueryHelper.AddQueryString(requestUrl, customUri);

            // Each uploader call sends the given archive path and yields the typed response that
            // UploadInternalAsync returns.
            Func<SystemPath, Task<T>> uploader = async path =>
                await UploadFileAndGetResponseAsync<T>(requestUrl, path, progress, HttpMethod.Post,
                    default, options, cancellationToken
                    );

            // customSourcesName, when given, becomes the archive file name instead of the target's
            // name.
            return await UploadInternalAsync(targetPath, excludedPaths, includeRootDirectory, uploader,
                customSourcesName, cancellationToken);
        }

        /// <summary>
        /// A missing target yields default(T), e.g. null for a reference type, without any request.
        /// Task.Run with an async delegate returns a proxy for the inner task, so awaiting it waits
        /// for the upload itself. The finally block therefore deletes the archive only after
        /// sending has finished.
        /// </summary>
        private async Task<T> UploadInternalAsync<T>(SystemPath targetPath,
            IReadOnlyCollection<SystemPath> excludedPaths, bool includeRootDirectory,
            Func<SystemPath, Task<T>> uploader, string customArchiveName = default,
            CancellationToken cancellationToken = default)
        {
            var tempZipFileDir = SystemPath.CreateRandomTempDirectory();
            var tempZipFilePath = tempZipFileDir.Append(customArchiveName ?? targetPath.GetName());

            try
            {
                // Passing the token means a request cancelled before the work starts runs neither
                // compression nor upload.
                return await Task.Run(() =>
                {
                    if (!SystemPathTools.Exists(targetPath, out var isDir))
                        return Task.FromResult(default(T));

                    if (isDir)
                    {
                        Logger.LogDebug("Compress folder {} before send", targetPath);

                        // Unlike the simpler overload, exclusions and the token reach the
                        // compressor, so a long folder compression can be cancelled.
                        _compressor.CompressFolder(targetPath, tempZipFilePath, excludedPaths,
                            includeRootDirectory, cancellationToken
                        );
                    }
                    else
                    {
                        Logger.LogDebug("Compress file {} before send", targetPath);

                        _compressor.CompressFile(targetPath, tempZipFilePath);
                    }

                    // Returned without await; the Task.Run proxy unwraps it.
                    return uploader(tempZipFilePath);
                }, cancellationToken);
            }
            finally
            {
                SystemPathTools.Delete(tempZipFileDir);
            }
        }

        protected Task<SystemPath> DownloadFileAsync(string requestUrl, SystemPath downloadTo, Action<int> progress = default,
            Action<int> unpackProgress = default, bool readFileNameFromResponse = false, InvokeOptions options = default,
            CancellationToken cancellationToken = default
            )
        {
            return BaseDownloadFileAsync(requestUrl, downloadTo, progress, unpackProgress, readFileNameFromResponse, options, cancellationToken);
        }

        /// <summary>
        /// Passes an empty path so BaseDownloadFileAsync picks a temp location.
        /// </summary>
        protected Task<SystemPath> DownloadFileAsync(string requestUrl, Action<int> progress = default,
            Action<int> unpackProgress = default, bool readFileNameFromResponse = false, InvokeOptions options = default,
            CancellationToken cancellationToken = default
            )
        {
            return BaseDownloadFileAsync(requestUrl, SystemPath.Empty, progress, unpackProgress, readFileNameFromResponse, options, cancellationToken);
        }

        private async Task<SystemPath> BaseDownloadFileAsync(string requestUrl, SystemPath pathToDownload, Action<int> onProgress,
            Action<int> unpackProgress, bool readFileNameFromResponse, InvokeOptions options = default,
            CancellationToken cancellationToken = default)
        {
            // With an empty target, name-from-response mode uses the temp directory as the
            // destination folder. Otherwise a random temp path serves as the destination file.
            if (pathToDownload.IsEmpty())
                pathToDownload = readFileNameFromResponse
                    ? SystemPath.GetTempDirectoryPath()
                    : SystemPath.GetRandomTempPath();

            long progress = -1;
            var progressLocker = new object();
            var operationId = Guid.NewGuid();
            // Stays null when onProgress is null, so the helper gets no byte callback.
            Action<long, long> progressCallback = null;

            if (onProgress != null)
            {
                progressCallback = (receive, total) =>
                {
                    lock (progressLocker)
                    {
                        PercentageCalculator.CalculateAndNotifyIfNew(ref progress, total, receive, onProgress);
                        Logger.LogDebug("{} download file. Download path: {}. Progress {} %",
                            GetBaseDebugMessageWithoutType(requestUrl, operationId), pathToDownload, progress
                            );
                    }
                };
            }

            // Raw download lands here, apart from the final destination, so a failed or retried
            // attempt leaves nothing at the target.
            var tempDir = SystemPath.CreateRandomTempDirectory();

            try
            {
                // In name-from-response mode the helper gets the temp directory itself and chooses
                // the file name. Otherwise the target's name is used, e.g. /out/a.bin downloads to
                // <temp>/a.bin.
                var filePath = readFileNameFromResponse ? string.Empty : pathToDownload.GetName();
                var tempPathToDownload = tempDir.Append(filePath);

                Logger.LogDebug("{} download file. Download path: {}", GetBaseDebugMessageWithoutType(requestUrl, operationId), pathToDownload);

                // Each policy attempt runs a new Task.Run with the attempt's token ct, writing to
                // the same temp path.
                var downloadedFileOptions = await BuildPolicy(options).ExecuteReliableTaskAndCaptureErrorAsync(
                    ct => Task.Run(async () =>
                    {
                        try
                        {
                            // Percentages come only through progressCallback; the helper's own int
                            // progress hook is left unset.
                            return await HttpClientHelper.DownloadFileAsync(HttpClient, AuthProvider,
                                requestUrl, tempPathToDownload, onProgress: default, progressCallback,
                                downloadFileNameFromResponse: readFileNameFromResponse, cancellationToken: ct
                                );
                        }
                        catch (ResponseStreamReadException)
                        {
                            // В случае проблемы с потоком надо сделать сброс прогресса.
                            progress = -1;

                            // Rethrown after the reset so the policy still sees the failure.
                            throw;
                        }
                    }, ct), cancellationToken);

                // If no file was written, nothing is unpacked or moved, yet 100 is still reported
                // and a path returned.
                if (downloadedFileOptions.FilePath.FileExists())
                {
                    await Task.Run(() =>
                    {
                        Logger.LogDebug("File {} downloaded. Request id {}", downloadedFileOptions.FilePath, operationId);

                        // Only an exact match of the content type selects unpacking; any other
                        // value, including one with added parameters, takes the move branch.
                        if (downloadedFileOptions.ContentType == "application/zip")
                        {
                            Logger.LogDebug("Decompress downloaded file: {} to {}. Request id {}", downloadedFileOptions.FilePath,
                                pathToDownload, operationId
                            );

                            // Полученный файл архива распаковывается
                            _compressor.DecompressFolder(downloadedFileOptions.FilePath, pathToDownload, cancellationToken, unpackProgress);
                        }
                        else
                        {
                            // Пересохранение прочитанного файла в нужную папку
                            var pathForDownloadedFile = readFileNameFromResponse
                                ? SystemPathTools.CreateDirectoryIfNotExists(pathToDownload)
                                    .Append(downloadedFileOptions.FilePath.GetName())
                                : pathToDownload;

                            Logger.LogDebug("Move downloaded file: {} to {}. Request id {}", downloadedFileOptions.FilePath, pathForDownloadedFile, operationId);

                            // In name-from-response mode the folder was already created above;
                            // here only the target file's parent needs creating.
                            if (!readFileNameFromResponse)
                                SystemPathTools.CreateDirectoryIfNotExists(pathToDownload.GetDirectoryPath());

                            downloadedFileOptions.FilePath.MoveFile(pathForDownloadedFile, true);
                        }
                    }, cancellationToken);
                }

                // Reported after placement, regardless of the last byte-based percentage.
                onProgress?.Invoke(100);

                Logger.LogDebug("{} download file. Download path: {}. Progress 100 %",
                    GetBaseDebugMessageWithoutType(requestUrl, operationId), pathToDownload
                );

                // Matches the placement above: folder plus response name, or the caller's path
                // unchanged (also the folder that an archive was unpacked into).
                return readFileNameFromResponse && downloadedFileOptions.ContentType != "application/zip"
                    ? pathToDownload.Append(downloadedFileOptions.FilePath.GetName())
                    : pathToDownload;
            }
            finally
            {
                // Removes the temp directory and whatever is left in it, such as an already
                // unpacked archive.
                SystemPathTools.TryDelete(tempDir);
            }
        }

    }
}
