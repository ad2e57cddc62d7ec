/*
 * Packs a single file or a whole folder tree into a new zip archive, and unpacks an archive into a
 * folder. The short CompressFolder overload forwards to the full one with no exclusions and no
 * cancellation. Entry names are built relative to the source root. Unpacking reports whole-percent
 * progress per entry through PercentageCalculator.
 */
using System;
using System.Collections.Generic;
using System.IO.Compression;
using System.Linq;
using System.Threading;
using AI.Common.PathUtils;

namespace Utilities.Common.Compression;

/// <summary>
/// Zip archives through System.IO.Compression; entry names use '/' whatever the platform.
/// </summary>
public sealed class DotNetCompressor : ICompressor
{
    public void CompressFile(SystemPath sourceFile, SystemPath destinationFile)
    {
        using var archive = destinationFile.OpenZipFile(ZipArchiveMode.Create);
        archive.CreateEntryFromFile(sourceFile, sourceFile.GetName(), CompressionLevel.Optimal);
    }

    public void CompressFolder(SystemPath sourceFolder, SystemPath destinationFile, bool includeRootDirectory) =>
        CompressFolder(sourceFolder, destinationFile, Array.Empty<SystemPath>(), includeRootDirectory, default);

    /// <summary>
    /// A relative excluded path is taken from the source folder.
    /// </summary>
    public void CompressFolder(SystemPath sourceFolder, SystemPath destinationFile,
        IReadOnlyCollection<SystemPath> excludedPaths, bool includeRootDirectory, CancellationToken cancellationToken)
    {
        // The root and each excluded path are made full, so they can be compared with the files
        // enumerated under the root.
        var root = sourceFolder.GetFullPath();
        var excluded = (excludedPaths ?? Array.Empty<SystemPath>())
            .Select(x => (x.IsRooted() ? x : root.Append(x)).GetFullPath())
            .ToArray();
        // With includeRootDirectory, every entry sits under the folder's own name: for root
        // /data/app and file /data/app/sub/a.txt the entry is app/sub/a.txt, and without it,
        // sub/a.txt.
        var prefix = includeRootDirectory ? root.GetName() + "/" : string.Empty;

        using var archive = destinationFile.OpenZipFile(ZipArchiveMode.Create);
        foreach (var file in root.EnumerateFiles(true, cancellationToken))
        {
            cancellationToken.ThrowIfCancellationRequested();
            // A file is skipped when StartsWith matches any excluded full path, which lets one
            // excluded folder drop the files under it.
            if (excluded.Any(file.StartsWith))
                continue;

            var entryName = prefix + file.GetRelativeFrom(root).ToString().Replace('\\', '/');
            archive.CreateEntryFromFile(file, entryName, CompressionLevel.Optimal);
        }
    }

    public void DecompressFolder(SystemPath sourceFile, SystemPath destinationFolder, CancellationToken cancellationToken,
        Action<int> unpackProgress = null)
    {
        using var archive = sourceFile.OpenZipFile(ZipArchiveMode.Read);
        destinationFolder.CreateDirectoryIfNotExists();
        var root = destinationFolder.GetFullPath();
        // Starts at -1 so that the first computed percentage, even 0, differs and is reported.
        long progress = -1;

        for (var i = 0; i < archive.Entries.Count; i++)
        {
            cancellationToken.ThrowIfCancellationRequested();
            var entry = archive.Entries[i];
            var target = root.AppendRelative(entry.FullName);
            // An entry whose name ends in '/' is a directory entry and only creates its folder.
            if (entry.FullName.EndsWith('/'))
            {
                target.CreateDirectoryIfNotExists();
            }
            else
            {
                // The parent folder is created first, since an archive need not hold separate
                // directory entries; an existing file is overwritten.
                target.GetDirectoryPath().CreateDirectoryIfNotExists();
                entry.ExtractToFile(target, true);
            }

            // With 4 entries the callback gets 25, 50, 75 and 100; with 300 entries it gets 0
            // after the first, then only when the whole percentage changes.
            PercentageCalculator.CalculateAndNotifyIfNew(ref progress, archive.Entries.Count, i + 1, unpackProgress);
        }
    }
}
