/*
 * Extension helpers on SystemPath for existence checks, deletion and recreation, enumeration,
 * copying and zip interop. Every enumeration helper funnels into EnumerateEntries with a depth
 * limit: -1 when recursion is requested and 0 for the top level only. Folder and file kinds are
 * split afterwards by filtering on IsFolder. When checkVisible is set, Exists throws
 * UnauthorizedAccessException for a path that is neither file- nor directory-visible. Delete,
 * TryDelete and RecreateDirectory pass that flag through, so they can fail the same way.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading;

namespace AI.Common.PathUtils;

public static class SystemPathTools
{
    public static SystemPath AsPath(this string s)
    {
        return SystemPath.FromString(s);
    }

    /// <summary>
    /// Rooted paths come back unchanged; only relative ones get their separators forced and leading
    /// current-directory notation trimmed.
    /// </summary>
    public static SystemPath NormalizeRelativePath(this SystemPath path)
    {
        if (!path.IsRooted())
        {
            path = path.ForceDirectorySeparator().TrimStartCurrentDirectoryNotation();
        }

        return path;
    }

    /// <summary>
    /// The visibility check runs before the existence check, so with checkVisible set, a path
    /// failing it throws instead of returning false.
    /// </summary>
    public static bool Exists(this SystemPath path, bool checkVisible = false)
    {
        if (checkVisible && !path.IsVisible())
        {
            throw new UnauthorizedAccessException();
        }

        if (path.FileExists() || path.DirectoryExists())
        {
            return true;
        }

        return false;
    }

    public static bool IsVisible(this SystemPath path)
    {
        return path.IsFileVisible() || path.IsDirectoryVisible();
    }

    /// <summary>
    /// A file match wins over a directory match. A missing path ending in a slash returns false but
    /// still reports isDirectory as true, so callers must check the result before trusting
    /// isDirectory.
    /// </summary>
    public static bool Exists(this SystemPath path, out bool isDirectory, bool checkVisible = false)
    {
        if (checkVisible && !path.IsVisible())
        {
            throw new UnauthorizedAccessException();
        }

        isDirectory = false;
        var res = false;
        if (path.FileExists())
        {
            res = true;
        }
        else if (path.DirectoryExists())
        {
            isDirectory = true;
            res = true;
        }
        else if (path.HasTrailingSlash())
        {
            isDirectory = true;
        }

        return res;
    }

    /// <summary>
    /// Missing paths are returned untouched. Directories are always removed recursively, unlike
    /// DeleteDirectoryIfExists whose default is non-recursive.
    /// </summary>
    public static SystemPath Delete(this SystemPath path, bool checkVisible = false)
    {
        if (!path.Exists(out var isDir, checkVisible))
        {
            return path;
        }

        if (!isDir)
        {
            return path.DeleteFile();
        }
        else
        {
            return path.DeleteDirectory(true);
        }
    }

    /// <summary>
    /// Delete runs first, so a file sitting at the path is removed too and the result is a freshly
    /// created empty directory.
    /// </summary>
    public static SystemPath RecreateDirectory(this SystemPath path, bool checkVisible = false)
    {
        if (path.IsEmpty())
        {
            return path;
        }

        path.Delete(checkVisible);
        path.CreateDirectory();

        return path;
    }

    /// <summary>
    /// Exists accepts files as well, so when a file occupies the path nothing is created and the
    /// path is returned as-is.
    /// </summary>
    public static SystemPath CreateDirectoryIfNotExists(this SystemPath path)
    {
        if (path.IsEmpty() || path.Exists())
        {
            return path;
        }

        return path.CreateDirectory();
    }

    public static SystemPath DeleteDirectoryIfExists(this SystemPath path, bool recursive = false)
    {
        if (path.DirectoryExists())
        {
            return path.DeleteDirectory(recursive);
        }

        return path;
    }

    public static SystemPath DeleteFileIfExists(this SystemPath path)
    {
        if (path.FileExists())
        {
            return path.DeleteFile();
        }

        return path;
    }

    /// <summary>
    /// Passes -1 as the depth limit, so the whole tree is enumerated and each entry is checked with
    /// the filter.
    /// </summary>
    public static IEnumerable<FileSystemEntry> EnumerateEntries(
        this SystemPath path, EntryOptions options,
        Func<FileSystemEntry, bool> filter, CancellationToken token = default)
    {
        return path.EnumerateEntries(-1, options, filter, token);
    }

    public static IEnumerable<FileSystemEntry> EnumerateEntries(this SystemPath path, EntryOptions options,
        CancellationToken token = default)
    {
        return path.EnumerateEntries(-1, options, null, token);
    }

    /// <summary>
    /// The IsFolder filter runs after enumeration, so the same options apply whether files or
    /// directories are kept.
    /// </summary>
    public static IEnumerable<FileSystemEntry> EnumerateFileEntries(this SystemPath path, EntryOptions options,
        bool recursive = false, CancellationToken token = default)
    {
        return path
            .EnumerateEntries(recursive ? -1 : 0, options, null, token)
            .Where(x => x.IsFolder == false);
    }

    public static IEnumerable<FileSystemEntry> EnumerateDirectoryEntries(this SystemPath path, EntryOptions options,
        bool recursive = false, CancellationToken token = default)
    {
        return path
            .EnumerateEntries(recursive ? -1 : 0, options, null, token)
            .Where(x => x.IsFolder == true);
    }

    /// <summary>
    /// The depth limit is passed through unchanged, unlike the bool overloads that only choose
    /// between -1 and 0.
    /// </summary>
    public static IEnumerable<SystemPath> EnumerateFiles(this SystemPath path, int depthLimit,
        CancellationToken token = default)
    {
        return path
            .EnumerateEntries(depthLimit, EntryOptions.None, null, token)
            .Where(x => x.IsFolder == false)
            .Select(x => x.Path);
    }

    public static IEnumerable<SystemPath> EnumerateFiles(this SystemPath path, bool recursive = false,
        CancellationToken token = default)
    {
        return EnumerateFileEntries(path, EntryOptions.None, recursive, token)
            .Select(x => x.Path);
    }

    public static IEnumerable<SystemPath> EnumerateDirectories(this SystemPath path, bool recursive = false,
        CancellationToken token = default)
    {
        return EnumerateDirectoryEntries(path, EntryOptions.None, recursive, token)
            .Select(x => x.Path);
    }

    /// <summary>
    /// Returns false for files and missing paths; only an existing directory with no entries at any
    /// depth yields true.
    /// </summary>
    public static bool IsEmptyFolder(this SystemPath path)
    {
        if (path.Exists(out var isDirectory) && isDirectory)
        {
            return !path.EnumerateEntries(-1, EntryOptions.None).Any();
        }

        return false;
    }

    /// <summary>
    /// Candidates are tried in argument order, and the first existing file wins. When none exists,
    /// FirstOrDefault yields the default SystemPath.
    /// </summary>
    public static SystemPath GetFirstExisting(this SystemPath directory, params string[] filenames)
    {
        return filenames.Select(x => directory.Append(x)).FirstOrDefault(x => x.FileExists());
    }

    /// <summary>
    /// Each basename expands to itself, then .exe, then .dll, for example "tool" becomes "tool",
    /// "tool.exe", "tool.dll". All variants of one basename are tried before the next basename.
    /// </summary>
    public static SystemPath FindExecutable(this SystemPath directory, params string[] basenames)
    {
        return directory.GetFirstExisting(basenames
            .SelectMany(basename => new[] { basename, $"{basename}.exe", $"{basename}.dll" }).ToArray());
    }

    /// <summary>
    /// Falls back to the directory itself when no candidate file exists.
    /// </summary>
    public static SystemPath FindExecutableOrReturnDir(this SystemPath directory, params string[] basenames)
    {
        return directory
            .GetFirstExisting(basenames.SelectMany(basename => new[] { basename, $"{basename}.exe", $"{basename}.dll" })
                .ToArray())
            .OrIfEmpty(directory);
    }

    /// <summary>
    /// Returns other only when path is empty; any non-empty path wins even if nothing exists there.
    /// </summary>
    public static SystemPath OrIfEmpty(this SystemPath path, SystemPath other)
    {
        if (path.IsEmpty())
        {
            return other;
        }

        return path;
    }

    /// <summary>
    /// Any exception, including the UnauthorizedAccessException raised by the visibility check, is
    /// turned into false.
    /// </summary>
    public static bool TryDelete(this SystemPath path, bool checkVisible = false)
    {
        try
        {
            path.Delete(checkVisible);

            return true;
        }
        catch (Exception)
        {
            return false;
        }
    }

    /// <summary>
    /// These overloads only convert SystemPath to its string form for the System.IO.Compression
    /// methods.
    /// </summary>
    public static void ExtractToFile(this ZipArchiveEntry source, SystemPath destinationPath)
    {
        source.ExtractToFile(destinationPath.ToString());
    }

    public static void ExtractToFile(this ZipArchiveEntry source, SystemPath destinationPath, bool overwrite)
    {
        source.ExtractToFile(destinationPath.ToString(), overwrite);
    }

    public static ZipArchiveEntry CreateEntryFromFile(this ZipArchive destination, SystemPath sourceFilePath,
        string entryName, CompressionLevel compressionLevel)
    {
        return destination.CreateEntryFromFile(sourceFilePath.ToString(), entryName, compressionLevel);
    }

    /// <summary>
    /// Walks depth-first, directories before files, and descends only into directories for which
    /// createNode returns non-null. File results from createNode are discarded. Name is always
    /// added to options because it builds the logical path.
    /// </summary>
    public static void WalkThroughEntries<TNode>(this SystemPath path, TNode node, SystemPath logicalPath,
        EntryOptions options,
        Func<TNode, SystemPath, FileSystemEntry, TNode?> createNode, CancellationToken token = default)
        where TNode : class
    {
        foreach (var info in path.EnumerateDirectoryEntries(options | EntryOptions.Name, token: token))
        {
            // The null-forgiving operator relies on Name having been added to the options above.
            var logicalPathNext = logicalPath.Append(info.Name!);
            var subNode = createNode(node, logicalPathNext, info);
            if (subNode != null)
            {
                info.Path.WalkThroughEntries(subNode, logicalPathNext, options, createNode, token);
            }
        }

        foreach (var info in path.EnumerateFileEntries(options | EntryOptions.Name, token: token))
        {
            var logicalPathNext = logicalPath.Append(info.Name!);

            createNode(node, logicalPathNext, info);
        }
    }

    /// <summary>
    /// Missing paths count as 0 and a file returns its own size. A folder sums FileSize over an
    /// unlimited-depth enumeration.
    /// </summary>
    public static long CountSize(this SystemPath path, CancellationToken token = default)
    {
        var info = path.GetInfo(EntryOptions.FileSize);
        if (!info.Exists)
        {
            return 0;
        }

        if (!info.IsFolder)
        {
            return info.FileSize;
        }

        var size = path.EnumerateEntries(EntryOptions.FileSize, null, token).Sum(x => x.FileSize);

        return size;
    }

    /// <summary>
    /// Each level enumerates only its direct children and recurses by calling itself for each
    /// subdirectory. The filter applies to directories as well, so a rejected directory is skipped
    /// with all its contents. The token is checked on entry and before every file and directory.
    /// </summary>
    public static void CopyFolder(this SystemPath sourceFolder, SystemPath destFolder,
        EntryOptions options = EntryOptions.None, Func<FileSystemEntry, bool>? filter = null,
        CancellationToken token = default)
    {
        token.ThrowIfCancellationRequested();

        // The destination must exist before the files below are copied into it.
        destFolder.CreateDirectoryIfNotExists();
        var files = sourceFolder.EnumerateFileEntries(options);
        if (filter != null)
        {
            files = files.Where(filter);
        }

        foreach (var file in files)
        {
            token.ThrowIfCancellationRequested();

            // Uses the path's own name whenever the entry's Name is null.
            file.Path.CopyFile(destFolder.Append(file.Name ?? file.Path.GetName()));
        }

        var directories = sourceFolder.EnumerateDirectoryEntries(options);
        if (filter != null)
        {
            directories = directories.Where(filter);
        }

        foreach (var directory in directories)
        {
            token.ThrowIfCancellationRequested();

            CopyFolder(directory.Path, destFolder.Append(directory.Name ?? directory.Path.GetName()), options, filter,
                token);
        }
    }

    /// <summary>
    /// Anything that is not an existing directory goes to CopyFile, including a missing source.
    /// </summary>
    public static void Copy(this SystemPath src, SystemPath dest)
    {
        if (src.DirectoryExists())
        {
            CopyFolder(src, dest);
        }
        else
        {
            src.CopyFile(dest);
        }
    }

    /// <summary>
    /// The exception message defaults to the path text, and the path is returned for chaining.
    /// </summary>
    public static SystemPath ThrowIfFileNotFound(this SystemPath filePath, string? message = null)
    {
        if (!filePath.FileExists())
        {
            throw new FileNotFoundException(message ?? filePath.ToString());
        }

        return filePath;
    }

    public static SystemPath ThrowIfDirectoryNotFound(this SystemPath dirPath, string? message = null)
    {
        if (!dirPath.DirectoryExists())
        {
            throw new DirectoryNotFoundException(message ?? dirPath.ToString());
        }

        return dirPath;
    }

    /// <summary>
    /// Returns silently for empty, missing or file paths. Only the contents are removed and the
    /// directory itself is kept.
    /// </summary>
    public static void ClearDirectory(this SystemPath directoryPath)
    {
        if (directoryPath.IsEmpty() || !directoryPath.Exists(out var isDirectory) || !isDirectory)
        {
            return;
        }

        var directory = directoryPath.GetDirectoryInfo();
        foreach (var item in directory.GetFileSystemInfos())
        {
            // The Directory attribute separates subdirectories, which are deleted recursively with
            // everything below them, from plain files.
            if (item.Attributes.HasFlag(FileAttributes.Directory))
            {
                Directory.Delete(item.FullName, true);
            }
            else
            {
                File.Delete(item.FullName);
            }
        }
    }
}
