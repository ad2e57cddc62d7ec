using System;
using System.Collections.Generic;
using System.Threading;
using AI.Common.PathUtils;

namespace Utilities.Common.Compression;

/// <summary>
/// Packs files and folders into zip archives and unpacks them.
/// </summary>
public interface ICompressor
{
    void CompressFile(SystemPath sourceFile, SystemPath destinationFile);

    /// <summary>
    /// With includeRootDirectory the archive holds the folder itself, otherwise only its content.
    /// </summary>
    void CompressFolder(SystemPath sourceFolder, SystemPath destinationFile, bool includeRootDirectory);

    /// <summary>
    /// As above, leaving out the excluded files and folders.
    /// </summary>
    void CompressFolder(SystemPath sourceFolder, SystemPath destinationFile, IReadOnlyCollection<SystemPath> excludedPaths,
        bool includeRootDirectory, CancellationToken cancellationToken);

    void DecompressFolder(SystemPath sourceFile, SystemPath destinationFolder, CancellationToken cancellationToken,
        Action<int> unpackProgress = null);
}
