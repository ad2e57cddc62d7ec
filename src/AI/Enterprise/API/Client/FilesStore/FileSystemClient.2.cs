/*
 * Typed HTTP client for project file storage: it lists a project's file paths for a language
 * group, reads directory listings, streams file contents and asks whether an entry exists. Each
 * method validates the relative path locally before any request is sent. It then builds an
 * endpoint under one of the two route constants and hands it to the inherited GetDataAsync,
 * GetAsStreamAsync or PostDataAsync. All of these go through the JWT-authorized HTTP client that
 * the constructor sets up.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using AI.Common.PathUtils;
using AI.Domain.API.Error;
using AI.Domain.ScanSettings.Enums;
using AI.Enterprise.API.Client.Authorization;
using AI.Enterprise.API.Client.Base;
using AI.Enterprise.Configuration.Providers;
using AI.Enterprise.Contracts;
using AI.Enterprise.Contracts.ApiException;
using AI.Enterprise.Contracts.Clients;
using Messages.Common.DirectoryContent;
using Microsoft.Extensions.Logging;

namespace AI.Enterprise.API.Client.FilesStore;

public class FileSystemClient : BaseApiHttpClient, IFileSystemClient
{
        private const string DirectoryContent = "/api/directoryContent";
        private const string FileContent = "api/fileContent";

        /// <summary>
        /// Reads ApiUrl once here and passes the string on to the main constructor.
        /// </summary>
        public FileSystemClient(ITokenProvider tokenProvider, ILogger<FileSystemClient> logger, IApiUrlProvider apiUrlProvider)
            : this(tokenProvider, (ILogger) logger, apiUrlProvider.ApiUrl)
        {
        }
        
        public FileSystemClient(ITokenProvider tokenProvider, ILogger logger, IApiUrlProvider apiUrlProvider)
            : this(tokenProvider, logger, apiUrlProvider.ApiUrl)
        {
        }

        public FileSystemClient(ITokenProvider tokenProvider, ILogger logger, string apiUrl)
            : base(new AuthorizationProviderByJwtToken(tokenProvider, apiUrl), logger, settings: new HttpClientSettings())
        {
            // Must follow the base call, which creates AuthProvider as the JWT provider the HTTP
            // client is built around.
            InitializeHttpClient(AuthProvider);
        }

        public Task<IReadOnlyCollection<string>> GetProgrammingLanguageProjectFilePathsAsync(
            Guid projectId,
            LegacyProgrammingLanguageGroup programmingLanguageGroup,
            CancellationToken cancellationToken = default,
            InvokeOptions options = InvokeOptions.None)
        {
            // The enum is interpolated with its default ToString, so a group X gives
            // "...projectFilePaths?programmingLanguageGroup=X"; the reply is parsed as JSON.
            return GetDataAsync<IReadOnlyCollection<string>>($"{DirectoryContent}/{projectId}/projectFilePaths?programmingLanguageGroup={programmingLanguageGroup}",
                dataType: DataType.Json, 
                cancellationToken: cancellationToken, 
                options: options);
        }

        public Task<DirectoryContent> GetDirectoryContentAsync(Guid projectId, SystemPath directoryPath, uint depth = 1, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None)
        {
            // A path flagged by ContainsCommand fails as an API error (InvalidRequestData, 400),
            // while a rooted path below fails with ArgumentException instead.
            if (directoryPath.ContainsCommand())
            {
                throw new EnterpriseApiException(ApiErrorType.InvalidRequestData, HttpStatusCode.BadRequest);
            }
            
            if (directoryPath.IsRooted())
            {
                throw new ArgumentException("invalid directory path", $"{directoryPath}");
            }

            // depth goes as a request parameter rather than in the route; its default is 1.
            var parameters = new Dictionary<string, string>()
            {
                { "depth", $"{depth}"}
            };

            var endpoint = $"{DirectoryContent}/{projectId}";
            // An empty path leaves the endpoint at the project itself; otherwise the path is
            // trimmed by CutFirstLeadingSlash, escaped and appended as "/{projectId}/{path}".
            if (!directoryPath.IsEmpty())
            {
                var path = directoryPath.CutFirstLeadingSlash().EscapeUriString();
                endpoint += $"/{path}";
            }

            return GetDataAsync<DirectoryContent>(endpoint,
                parameters,
                DataType.Json,
                cancellationToken: cancellationToken,
                options: options);
        }

        public Task<Stream> GetFileContentAsync(Guid projectId, SystemPath filePath, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None)
        {
            // Only IsRooted is checked here before the path is trimmed and escaped as in
            // GetDirectoryContentAsync.
            if (filePath.IsRooted())
            {
                throw new ArgumentException("invalid file path", $"{filePath}");
            }

            var path = filePath.CutFirstLeadingSlash().EscapeUriString();
            // The body comes back as a raw Stream rather than parsed data, with no extra headers
            // or parameters.
            return GetAsStreamAsync($"{FileContent}/{projectId}/{path}", headers: default,
                parameters: default, cancellationToken: cancellationToken, options);
        }

        public Task<bool> IsEntryInSourcesAsync(Guid projectId, SystemPath file, bool isDirectory, CancellationToken cancellationToken)
        {
            // All three checks share one API error (InvalidRequestData, 400), so an empty path is
            // rejected here too.
            if (file.IsEmpty() || file.IsRooted() || file.ContainsCommand())
            {
                throw new EnterpriseApiException(ApiErrorType.InvalidRequestData, HttpStatusCode.BadRequest);
            }

            // The trimmed path is the POST body, while isDirectory is sent as a parameter
            // formatted "True" or "False"; no options argument is passed.
            string formattedEntry = file.CutFirstLeadingSlash().ToString();
            string url = $"{DirectoryContent}/{projectId}/entries/exists";
            

            return PostDataAsync<string, bool>(url,
                formattedEntry,
                new Dictionary<string, string> { { "isDirectory", $"{isDirectory}" } },
                cancellationToken: cancellationToken);
        }
}
