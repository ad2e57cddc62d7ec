/*
 * Contract for browsing a branch's sources, with each call scoped by project id and branch id. It
 * lists project file paths for a language group, reads a directory listing, opens a file's content
 * as a stream, and tests whether a path is in the sources.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using AI.Common.PathUtils;
using AI.Domain.ScanSettings.Enums;
using DirectoryContent = Messages.Common.DirectoryContent.DirectoryContent;

namespace AI.Enterprise.Contracts.Clients
{
    public interface IFileSystemClient
    {
        Task<IReadOnlyCollection<string>> GetProgrammingLanguageProjectFilePathsAsync(
            Guid projectId,
            Guid branchId,
            LegacyProgrammingLanguageGroup programmingLanguageGroup,
            CancellationToken cancellationToken = default,
            InvokeOptions options = InvokeOptions.None);

        /// <summary>
        /// The depth is unsigned and defaults to one, so a negative depth cannot be passed.
        /// </summary>
        Task<DirectoryContent> GetDirectoryContentAsync(
            Guid projectId,
            Guid branchId,
            SystemPath directory,
            uint depth = 1u,
            CancellationToken cancellationToken = default,
            InvokeOptions options = InvokeOptions.None);

        Task<Stream> GetFileContentAsync(
            Guid projectId,
            Guid branchId,
            SystemPath file,
            CancellationToken cancellationToken = default,
            InvokeOptions options = InvokeOptions.None);

        /// <summary>
        /// This is the only method here with no invoke options and no default for its cancellation
        /// token.
        /// </summary>
        Task<bool> IsEntryInSourcesAsync(
            Guid projectId,
            Guid branchId,
            SystemPath file,
            bool isDirectory,
            CancellationToken cancellationToken);
    }
}
