/*
 * Declares read access to a project's stored files, with every call keyed by project Guid: file
 * paths for a language group, directory listings, file content streams and a check that an entry
 * is in the sources.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

using AI.Common.PathUtils;
using AI.Domain.ScanSettings.Enums;

using Messages.Common.DirectoryContent;

namespace AI.Enterprise.Contracts.Clients;

public interface IFileSystemClient
{
    Task<IReadOnlyCollection<string>> GetProgrammingLanguageProjectFilePathsAsync(Guid projectId, LegacyProgrammingLanguageGroup programmingLanguageGroup, CancellationToken cancellationToken = default,
                                                                                  InvokeOptions options = InvokeOptions.None);

    /// <summary>
    /// depth defaults to 1 and is unsigned, so it can't be negative.
    /// </summary>
    Task<DirectoryContent> GetDirectoryContentAsync(Guid projectId, SystemPath directory, uint depth = 1, CancellationToken cancellationToken = default,
                                                    InvokeOptions options = InvokeOptions.None);

    Task<System.IO.Stream> GetFileContentAsync(Guid projectId, SystemPath file, CancellationToken cancellationToken = default,
                                               InvokeOptions options = InvokeOptions.None);

    /// <summary>
    /// Unlike the other members, this one requires a cancellation token and takes no InvokeOptions.
    /// isDirectory tells whether the path names a directory.
    /// </summary>
    Task<bool> IsEntryInSourcesAsync(Guid projectId, SystemPath file, bool isDirectory, CancellationToken cancellationToken);
}
