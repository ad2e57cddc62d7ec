/*
 * Reads project directory listings and language-specific project file paths through GET requests
 * built under the directoryContent route. The constructor creates the HTTP client at once, so
 * instances are ready to use without a separate setup call. GetDirectoryContentAsync rejects paths
 * containing commands or rooted paths before building the request.
 */
namespace AI.Enterprise.API.Client
{
    using AI.Enterprise.API.Client.Authorization;
    using AI.Enterprise.Contracts;
    using AI.Enterprise.Contracts.ApiException;
    using Messages.DataContracts;
    using Messages.DataContracts.Enums;
    using Microsoft.Extensions.Logging;
    using System;
    using System.Collections.Generic;
    using System.Net;
    using System.Threading;
    using System.Threading.Tasks;
    using Utilities.Common.Extensions;

    public sealed class DirectoryContentClient : BaseApiHttpClient, IDirectoryContentClient
    {
        /// <summary>
        /// Starts with a slash, so the base class's debug message joins it to ApiUri without adding
        /// a separator.
        /// </summary>
        private const string DirectoryContentControllerName = "/api/directoryContent";

        /// <summary>Initializes an instance of <see cref="DirectoryContentClient"/></summary>
        /// <param name="tokenProvider">Rest API token provider</param>
        /// <param name="logger">Client logger</param>
        /// <param name="apiUrl">Rest API URL</param>
        public DirectoryContentClient(ITokenProvider tokenProvider, ILogger logger, string apiUrl) 
            : base(new AuthorizationProviderByJwtToken(tokenProvider, apiUrl), logger)
        {
            // Reuses the provider passed to the base constructor, so the client exists before any
            // request method runs.
            InitializeHttpClient(AuthProvider);
        }

        public Task<IReadOnlyCollection<string>> GetProgrammingLanguageProjectFilePathsAsync(Guid projectId, ProgrammingLanguageGroup programmingLanguageGroup, CancellationToken cancellationToken = default,
            InvokeOptions options = InvokeOptions.None)
        {
            // The enum is interpolated by name into the query string inside the URI, so no
            // separate request parameters are passed.
            var controller = $"{DirectoryContentControllerName}/{projectId}/projectFilePaths?programmingLanguageGroup={programmingLanguageGroup}";
            return GetDataAsync<IReadOnlyCollection<string>>(controller, null, DataType.Json, null, cancellationToken, options);
        }

        public Task<DirectoryContent> GetDirectoryContentAsync(Guid projectId, string directory, uint depth = 1U, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None)
        {
            //Security threat
            if (directory != null && directory.AsPath().ContainsCommand())
                throw new EnterpriseApiException(ApiErrorType.InvalidDirectoryPath, HttpStatusCode.BadRequest);

            var inputPath = directory.AsPath();
            // Rooted paths are refused, so only paths relative to the project reach the request
            // URI.
            if (inputPath.IsRooted())
                throw new ArgumentException("invalid directory path", directory);

            // Depth always goes as a query parameter, with 1 when the caller does not choose a
            // value.
            var parameters = new Dictionary<string, string> { {"depth", depth.ToString()} };
            var path = $"{DirectoryContentControllerName}/{projectId}";
            // An empty path lists the project root; otherwise the path has its first trailing
            // slash cut, is URI-escaped and is appended as the next path segment.
            if (!inputPath.IsEmpty())
            {
                var parameter = inputPath.CutFirstTrailingSlash().EscapeUriString();
                path += "/" + parameter;
            }
            return GetDataAsync<DirectoryContent>(path, parameters, DataType.Json, null, cancellationToken, options);
        }
    }
}
