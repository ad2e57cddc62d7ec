/*
 * Reads a project branch's stored source tree over HTTP: project file lists for a language group,
 * directory listings, raw file streams and existence checks for single entries. The two
 * provider-based constructors chain to the string-URL one. That constructor wraps the token
 * provider in a JWT authorization provider and calls InitializeHttpClient with it. Each method
 * that takes a path checks it before any request is made. It then builds a route under the project
 * and branch IDs and passes it to a base-class GET or POST helper.
 */
using System.IO;
using System.Net;
using AI.Common.PathUtils;
using AI.Enterprise.API.Client.Authorization;
using AI.Enterprise.API.Client.Base;
using AI.Enterprise.Contracts;
using AI.Enterprise.Contracts.ApiException;
using AI.Enterprise.Contracts.Clients;
using AI.Enterprise.Contracts.Providers;
using AI.Domain.ScanSettings.Enums;
using Messages.Common.DirectoryContent;
using Microsoft.Extensions.Logging;

namespace AI.Enterprise.API.Client.FilesStore;

public class FileSystemClient : BaseApiHttpClient, IFileSystemClient
{
    private const string DirectoryContent = "/api/directoryContent";
    private const string FileContent = "api/fileContent";
    private const string Branches = "branches";

    /// <summary>
    /// The cast selects the ILogger overload, so the typed-logger constructor used by dependency
    /// injection ends in the same string-URL constructor.
    /// </summary>
    public FileSystemClient(
        ITokenProvider tokenProvider,
        ILogger<FileSystemClient> logger,
        IApiUrlProvider apiUrlProvider)
        : this(tokenProvider, (ILogger)logger, apiUrlProvider.ApiUrl)
    {
    }

    public FileSystemClient(
        ITokenProvider tokenProvider,
        ILogger logger,
        IApiUrlProvider apiUrlProvider)
       : this(tokenProvider, logger, apiUrlProvider.ApiUrl)
    {
    }

    public FileSystemClient(
        ITokenProvider tokenProvider,
        ILogger logger,
        string apiUrl)
        : base(new AuthorizationProviderByJwtToken(tokenProvider, apiUrl), logger)
    {
        InitializeHttpClient(AuthProvider);
    }

    public Task<IReadOnlyCollection<string>> GetProgrammingLanguageProjectFilePathsAsync(
        Guid projectId,
        Guid branchId,
        LegacyProgrammingLanguageGroup programmingLanguageGroup,
        CancellationToken cancellationToken = default,
        InvokeOptions options = default)
    {
        // The enum value is written with its default ToString form, its member name, as the
        // programmingLanguageGroup query value.
        return GetDataAsync<IReadOnlyCollection<string>>(
            $"{DirectoryContent}/{projectId}/{Branches}/{branchId}/projectFilePaths?programmingLanguageGroup={programmingLanguageGroup}",
            cancellationToken: cancellationToken,
            options: options);
    }

    public Task<DirectoryContent> GetDirectoryContentAsync(
        Guid projectId,
        Guid branchId,
        SystemPath directoryPath,
        uint depth = 1u,
        CancellationToken cancellationToken = default,
        InvokeOptions options = default)
    {
        // A path containing a command is refused with a BadRequest API error before any request is
        // sent.
        if (directoryPath.ContainsCommand())
        {
            throw new EnterpriseApiException(ApiErrorType.Undefined_InvalidPath, HttpStatusCode.BadRequest);
        }

        if (directoryPath.IsRooted())
        {
            throw new ArgumentException("invalid directory path", directoryPath.ToString());
        }

        var uri = new Dictionary<string, string>
            { { "depth", depth.ToString() } };

        var fullPath = $"{DirectoryContent}/{projectId}/{Branches}/{branchId}";

        // An empty path lists the branch root, so the route stays
        // /api/directoryContent/{projectId}/branches/{branchId}. Otherwise one leading slash is
        // cut, the rest is escaped and it is appended as extra route segments.
        if (!directoryPath.IsEmpty())
        {
            var requestPath = directoryPath.CutFirstLeadingSlash().EscapeUriString();

            fullPath += "/" + requestPath;
        }
        
        return GetDataAsync<DirectoryContent>(
            fullPath,
            uri,
            cancellationToken: cancellationToken,
            options: options);
    }

    public Task<Stream> GetFileContentAsync(
        Guid projectId,
        Guid branchId,
        SystemPath filePath,
        CancellationToken cancellationToken = default,
        InvokeOptions options = default)
    {
        if (filePath.IsRooted())
        {
            throw new ArgumentException("invalid file path", filePath.ToString());
        }

        // One leading slash is cut and the path is escaped to form the tail of the file route; the
        // base helper returns the response body as a Stream.
        var requestPath = filePath.CutFirstLeadingSlash().EscapeUriString();

        return GetAsStreamAsync(
            $"{FileContent}/{projectId}/{Branches}/{branchId}/{requestPath}",
            cancellationToken: cancellationToken,
            options: options);
    }

    public Task<bool> IsEntryInSourcesAsync(Guid projectId, Guid branchId, SystemPath file, bool isDirectory, CancellationToken cancellationToken)
    {
        // An empty path, a rooted path and one containing a command all raise the same BadRequest
        // API error.
        if (file.IsEmpty() || file.IsRooted() || file.ContainsCommand())
        {
            throw new EnterpriseApiException(ApiErrorType.Undefined_InvalidPath, HttpStatusCode.BadRequest);
        }

        // The path travels unescaped in the POST body rather than in the route, while isDirectory
        // goes in the query as True or False.
        var pathToPost = file.CutFirstLeadingSlash().ToString();

        var url = $"{DirectoryContent}/{projectId}/{Branches}/{branchId}/entries/exists";

        return PostDataAsync<string, bool>(url, pathToPost, new Dictionary<string, string> { { "isDirectory", isDirectory.ToString() } }, cancellationToken: cancellationToken);
    }
}
