/*
 * Supplies the two platform back ends that SystemPath picks between: one for Windows and one for
 * every other OS. Both answer the same questions: how paths compare, whether a path string is well
 * formed, how to read one entry's metadata, how to walk a directory tree, and how to set
 * permissions and create directories. The Windows side reads entries through FindFirstFileW and
 * FindNextFile on \\?\ device paths, while the other side uses DirectoryInfo and FileInfo. Both
 * walkers yield a directory before its contents. Both build each entry through a helper that fills
 * only the fields the EntryOptions flags ask for.
 */
using System.Runtime.InteropServices.ComTypes;
using Microsoft.Win32.SafeHandles;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Text.RegularExpressions;
// ReSharper disable CommentTypo

namespace AI.Common.PathUtils;

public readonly partial struct SystemPath
{
    /// <summary>
    /// Contract that the struct routes platform-dependent work through. In EnumerateEntries, depth
    /// counts from 0 for the root's direct children, and a negative depthLimit means no limit.
    /// </summary>
    public interface IPlatformImpl
    {
        StringComparison StringComparison { get; }
        StringComparer StringComparer { get; }
        bool IsValid(string path);
        FileSystemEntry GetEntry(SystemPath path, EntryOptions options);
        void CreateDirectory(string path);
        string ToDevicePath(string path);
        string ToStandardPath(string path);
        bool IsDirectoryVisible(string path);
        bool IsFileVisible(string path);
        void SetRWPermissions(string path);
        void SetUnixFileMode(string path, int mode);
        bool IsPathRooted(string path);

        IEnumerable<FileSystemEntry> EnumerateEntries(SystemPath path, 
            int depth,
            int depthLimit, 
            EntryOptions options, 
            Func<FileSystemEntry, bool>? filter,
            CancellationToken token);
    }

    /// <summary>
    /// Back end for non-Windows systems: case-sensitive ordinal comparison, no device paths, and
    /// every entry reported as visible.
    /// </summary>
    private class NonWindowsImpl : IPlatformImpl
    {
        StringComparison IPlatformImpl.StringComparison => StringComparison.Ordinal;
        StringComparer IPlatformImpl.StringComparer => StringComparer.Ordinal;

        /// <summary>
        /// Walks the path one segment at a time between separators. A segment fails if it holds a
        /// file-name-invalid char or is longer than MaxNameLength (255). For "a/b" the loop checks
        /// "a" (0..1), then "b" (2..3), and stops when previousIndex reaches 4. An empty string
        /// runs the body once with an empty segment and passes.
        /// </summary>
        public bool IsValid(string path)
        {
            // Check invalid file name chars
            var previousIndex = 0;
            do
            {
                var nextIndex = path.IndexOfAny(_directorySeparatorChars, previousIndex);
                if (nextIndex == -1)
                    nextIndex = path.Length;

                if (path.IndexOfAny(_invalidFileNameChars, previousIndex, nextIndex - previousIndex) != -1)
                    return false;

                if (nextIndex - previousIndex > MaxNameLength)
                    return false;

                previousIndex = nextIndex + 1;
            } while (previousIndex < path.Length);
            return true;
        }
            
        /// <summary>
        /// Picks DirectoryInfo or FileInfo from the attribute flags, so the helper sees the right
        /// kind. An entry that exists gets full metadata at depth 0, with its containing directory
        /// as parent. Otherwise only the short form is returned.
        /// </summary>
        public FileSystemEntry GetEntry(SystemPath path, EntryOptions options = EntryOptions.None)
        {
            var attributes = path.GetAttributes().HasFlag(FileAttributes.Directory)
                ? new DirectoryInfo(path._value)
                : (FileSystemInfo) new FileInfo(path._value);

            return attributes.Exists
                ? TryCreateFileSystemItem(path.GetDirectoryPath(), attributes, 0, options)
                : new FileSystemEntry(0, path.GetDirectoryPath(), path);
        }

        public void CreateDirectory(string path)
        {
            Directory.CreateDirectory(path);
        }

        /// <summary>
        /// Non-Windows paths have no device prefix, so the path is returned as given.
        /// </summary>
        public string ToDevicePath(string path)
        {
            return path;
        }

        public string ToStandardPath(string path)
        {
            if (string.IsNullOrWhiteSpace(path))
                return path;

            // Windows device prefixes are still stripped here. The UNC prefix is tested first
            // because \\?\UNC\ also begins with \\?\, and taking the shorter prefix would leave
            // "UNC\server\share".
            if (path.StartsWith(WindowsImpl.WindowsDevicePathSpecifierUnc))
                return @"\\" + path[WindowsImpl.WindowsDevicePathSpecifierUnc.Length..];
            if (path.StartsWith(WindowsImpl.WindowsDevicePathSpecifier))
                return path[WindowsImpl.WindowsDevicePathSpecifier.Length..];

            return path;
        }

        /// <summary>
        /// There is no ACL-based hiding on this side, so this and IsFileVisible always report
        /// visible.
        /// </summary>
        public bool IsDirectoryVisible(string path)
        {
            return true;
        }

        public bool IsFileVisible(string path)
        {
            return true;
        }

        /// <summary>
        /// Replaces the whole mode with 0644: the owner can read and write, group and others can
        /// only read, and no execute bit is set.
        /// </summary>
        public void SetRWPermissions(string path)
        {
            File.SetUnixFileMode(path,
                UnixFileMode.OtherRead |
                UnixFileMode.GroupRead |
                UnixFileMode.UserWrite |
                UnixFileMode.UserRead);
        }

        /// <summary>
        /// Takes the mode written as decimal digits that read like octal, such as 755, and turns
        /// each digit into a three-bit group.
        /// </summary>
        public void SetUnixFileMode(string path, int mode)
        {
            if (mode is < 0 or > 777)
                throw new ArgumentException($"Invalid unix file mode value: {mode}", nameof(mode));

            // Splits the value into owner, group and other digits: 755 gives [7, 5, 5].
            Span<byte> modes = stackalloc byte[3] {
                (byte)(mode / 100),
                (byte)((mode / 10) % 10),
                (byte)(mode % 10),
            };

            // Rejects values such as 678 that pass the range check but hold the digit 8, which is
            // not an octal digit.
            if (modes[0] > 7 || modes[1] > 7 || modes[2] > 7)
                throw new ArgumentException($"Invalid unix file mode value: {mode}", nameof(mode));

            // Packs the digits as octal: (7<<6)+(5<<3)+5 = 448+40+5 = 493, which is 0755.
            var unixMode = (UnixFileMode)((modes[0] << 6) + (modes[1] << 3) + modes[2]);

            File.SetUnixFileMode(path, unixMode);
        }

        public bool IsPathRooted(string path)
        {
            // Rooted only when the first char is Path.DirectorySeparatorChar.
            return path.Length > 0 && path[0] == _directorySeparatorChars[0];
        }

        /// <summary>
        /// Depth-first, pre-order walk. The subdirectories of root come first, each yielded and
        /// then descended into; the files of root come after. A filter that rejects a directory
        /// also skips everything below it, because the recursion is never reached. With depthLimit
        /// 1, depth-0 children and depth-1 grandchildren are yielded and the walk stops there.
        /// </summary>
        public IEnumerable<FileSystemEntry> EnumerateEntries(
            SystemPath root,
            int depth,
            int depthLimit,
            EntryOptions options,
            Func<FileSystemEntry, bool>? filter,
            CancellationToken cancellationToken)
        {
            // Guards calls made past the limit; a negative depthLimit turns the check off.
            if (depthLimit >= 0 && depth > depthLimit)
                yield break;

            // Cancellation is checked once per call and again per subdirectory; the file loop
            // below does not check it.
            cancellationToken.ThrowIfCancellationRequested();

            var dirs = Directory
                .EnumerateDirectories(root._value, "*", SearchOption.TopDirectoryOnly)
                .Select(x=> new DirectoryInfo(x));

            foreach (var dir in dirs)
            {
                cancellationToken.ThrowIfCancellationRequested();
                if (dir.Name is "." or "..")
                    continue;

                // Root is passed as the parent, so the entry's path is root plus the directory
                // name.
                var entry = TryCreateFileSystemItem(root, dir, depth, options);

                if (!entry.Exists)
                    continue;

                if (filter is not null && !filter.Invoke(entry))
                    continue;

                yield return entry;

                // Descent stops once this entry's children would pass depthLimit; the entry itself
                // has already been yielded.
                if (depthLimit >= 0 && depth + 1 > depthLimit)
                    continue;

                // Nested iterators: each level's enumerator stays open while its subtree is being
                // yielded.
                foreach (var subEntry in EnumerateEntries(
                             entry.Path, depth + 1,
                             depthLimit, options,
                             filter, cancellationToken)) 
                    yield return subEntry;
            }
            
            var entries = Directory
                .EnumerateFiles(root._value, "*", SearchOption.TopDirectoryOnly)
                .Select(x=>new FileInfo(x));

            foreach (var file in entries)
            {
                var entry = TryCreateFileSystemItem(root, file, depth, options);
                if (!entry.Exists)
                    continue;

                if (filter is not null && !filter.Invoke(entry))
                    continue;

                yield return entry;
            }
        }

        /// <summary>
        /// Builds the entry for one child of parent. Only a directory that is not a reparse point
        /// counts as a directory. A directory reparse point is treated as not existing and gets the
        /// short form, which carries just depth, parent, path and name. Timestamps, size and name
        /// are filled only when the matching EntryOptions flag is set; otherwise they stay default,
        /// 0 or null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("ReSharper", "InconsistentNaming")]
        private static FileSystemEntry TryCreateFileSystemItem(
            SystemPath parent,
            FileSystemInfo data,
            int depth,
            EntryOptions options)
        {
            var isDirectory = (data.Attributes & FileAttributes.Directory) != 0 &&
                              (data.Attributes & FileAttributes.ReparsePoint) == 0;

            var exists = isDirectory || (data.Attributes & FileAttributes.Directory) == 0;

            // Directory paths end in a separator: parent "/data" and name "logs" give
            // "/data/logs/".
            var physicalPath = parent.Append(data.Name);
            // Directory has a trailing slash
            if (isDirectory)
                physicalPath = physicalPath.EnsureTrailingSlash();

            if (!exists)
                return new FileSystemEntry(depth, parent, physicalPath, data.Name);

            var creationTime = ((options & EntryOptions.CreationTime) == EntryOptions.CreationTime) ? data.CreationTimeUtc : default;
            var lastAccessTime = ((options & EntryOptions.LastAccessTime) == EntryOptions.LastAccessTime) ? data.LastAccessTimeUtc : default;
            var lastWriteTime = ((options & EntryOptions.LastWriteTime) == EntryOptions.LastWriteTime) ? data.LastWriteTimeUtc : default;
            // Size is read only for files, since a DirectoryInfo cannot be cast to FileInfo.
            var fileSize = (options & EntryOptions.FileSize) == EntryOptions.FileSize && !isDirectory ? ((FileInfo)data).Length : 0;
            var name = (options & EntryOptions.Name) == EntryOptions.Name ? physicalPath.GetName() : null;

            return new FileSystemEntry(depth, 
                parent,
                physicalPath, name,
                creationTime, lastAccessTime, lastWriteTime,
                fileSize, isDirectory, data.Attributes);
        }
    }
    
    /// <summary>
    /// Windows back end: case-insensitive ordinal comparison, with entries read through the Win32
    /// find API on \\?\ device paths.
    /// </summary>
    private class WindowsImpl : IPlatformImpl
    {
        public const string WindowsDevicePathSpecifier = @"\\?\";
        public const string WindowsDevicePathSpecifierUnc = @"\\?\UNC\";
        /// <summary>
        /// Matches a device prefix written with either slash kind, such as "\\?\" or "//?/", at the
        /// start of the path.
        /// </summary>
        private static readonly Regex _windowsDevicePathSpecifierCheckRegex = new(@"^[\\/][\\/]\?[\\/]", RegexOptions.Compiled);
        
        /// <summary>
        /// Directory creation is tried at most DirectoryCreateRetries + 1 = 6 times, with a
        /// DirectoryCreateRetryDelay (30 ms) sleep after each attempt that leaves no directory.
        /// </summary>
        private const int DirectoryCreateRetries = 5;
        private const int DirectoryCreateRetryDelay = 30;

        StringComparison IPlatformImpl.StringComparison => StringComparison.OrdinalIgnoreCase;
        StringComparer IPlatformImpl.StringComparer => StringComparer.OrdinalIgnoreCase;

        /// <summary>
        /// Same segment walk as the non-Windows check, with two differences. It starts after a \\?\
        /// prefix, whose '?' would fail the char check. It also lets a two-char segment ending in
        /// ':' through, even though ':' is an invalid file-name char. For "C:\temp" the segment
        /// "C:" passes by that exception and "temp" passes normally.
        /// </summary>
        public bool IsValid(string path)
        {
            // Check invalid file name chars
            var previousIndex = path.StartsWith(WindowsDevicePathSpecifier)
                ? WindowsDevicePathSpecifier.Length
                : 0;
            do
            {
                var nextIndex = path.IndexOfAny(_directorySeparatorChars, previousIndex);
                if (nextIndex == -1)
                    nextIndex = path.Length;

                if (path.IndexOfAny(_invalidFileNameChars, previousIndex, nextIndex - previousIndex) != -1)
                    if (nextIndex - previousIndex != 2 || path[previousIndex + 1] != Path.VolumeSeparatorChar)
                        return false;

                if (nextIndex - previousIndex > MaxNameLength)
                    return false;

                previousIndex = nextIndex + 1;
            } while (previousIndex < path.Length);

            return true;
        }

        private static bool IsDevicePathWindows(string path)
        {
            return _windowsDevicePathSpecifierCheckRegex.IsMatch(path);
        }

        /// <summary>
        /// Turns a plain path into a device path. Slashes become backslashes; then a UNC path gets
        /// \\?\UNC\ in front, and any other path gets \\?\ with its leading backslashes removed.
        /// "C:/a/b" becomes "\\?\C:\a\b", and "\\server\share" becomes "\\?\UNC\server\share".
        /// Empty paths and paths already in device form come back unchanged.
        /// </summary>
        public string ToDevicePath(string path)
        {
            if (string.IsNullOrWhiteSpace(path) || IsDevicePathWindows(path))
                return path;
            path = path.Replace('/', '\\');
            return !path.StartsWith(@"\\") 
                ? WindowsDevicePathSpecifier + path.TrimStart('\\') 
                : WindowsDevicePathSpecifierUnc + path.TrimStart('\\');
        }

        public string ToStandardPath(string path)
        {
            if (string.IsNullOrWhiteSpace(path))
                return path; 
            
            // UNC prefix first, because \\?\UNC\ also begins with \\?\.
            if (path.StartsWith(WindowsDevicePathSpecifierUnc))
                return @"\\" + path[WindowsDevicePathSpecifierUnc.Length..];
            if (path.StartsWith(WindowsDevicePathSpecifier))
                return path[WindowsDevicePathSpecifier.Length..];

            return path;
        }

        /// <summary>
        /// Looks up a single entry with FindFirstFileW. Trailing slashes are trimmed first so the
        /// call names the entry itself, and the device form lets the path exceed the classic length
        /// limit. A failed lookup or a "." or ".." name gives the short entry form. The find handle
        /// is closed in finally on every way out.
        /// </summary>
        public FileSystemEntry GetEntry(SystemPath physicalPath, EntryOptions options = EntryOptions.None)
        {
            var fileHandle = NativeMethods.INVALID_HANDLE_VALUE;
            try
            {
                fileHandle = NativeMethods.FindFirstFileW(ToDevicePath(physicalPath.TrimTrailingSlashes()._value), out var data);
                if (fileHandle == NativeMethods.INVALID_HANDLE_VALUE || data.cFileName is "." or "..")
                    return new FileSystemEntry(0, physicalPath.GetDirectoryPath(), physicalPath);

                return TryCreateFileSystemItemWindows(physicalPath.GetDirectoryPath(), data, 0, options);
            }
            finally
            {
                if (fileHandle != NativeMethods.INVALID_HANDLE_VALUE)
                    NativeMethods.FindClose(fileHandle);
            }
        }

        private static bool IsValidDriveChar(char value)
        {
            // ASCII letters only.
            return (value is >= 'A' and <= 'Z')
                   || value is >= 'a' and <= 'z';
        }

        /// <summary>
        /// Grants the current user an Allow rule with the listed rights. ListDirectory and
        /// CreateFiles share their flag values with ReadData and WriteData, so on a file this rule
        /// grants reading and writing data. SetAccessRule replaces that user's existing Allow
        /// entries rather than adding to them.
        /// </summary>
        public void SetRWPermissions(string path)
        {
            var rule = new FileSystemAccessRule(WindowsIdentity.GetCurrent().User!,
                FileSystemRights.ListDirectory | //file or directory
                FileSystemRights.CreateFiles | //file or directory
                FileSystemRights.AppendData | //files
                FileSystemRights.ReadExtendedAttributes | //file or directory 
                FileSystemRights.WriteExtendedAttributes | //file or directory 
                FileSystemRights.ReadAttributes | //file or directory 
                FileSystemRights.WriteAttributes | // file or directory 
                FileSystemRights.ReadPermissions, // file or directory 
                AccessControlType.Allow);

            var dirInfo = new FileInfo(path);
            var dirSecurity = dirInfo.GetAccessControl();
            dirSecurity.SetAccessRule(rule);
            dirInfo.SetAccessControl(dirSecurity);
        }

        public void SetUnixFileMode(string path, int mode)
        {
            throw new PlatformNotSupportedException();
        }

        /// <summary>
        /// Rooted when the path starts with either slash kind, or with an ASCII drive letter and
        /// ':'. So the drive-relative "C:file" counts as rooted too.
        /// </summary>
        public bool IsPathRooted(string path)
        {
            var length = path.Length;
            return (length >= 1 && _directorySeparatorChars.Contains(path[0]))
                   || (length >= 2 && IsValidDriveChar(path[0]) && path[1] ==':');
        }

        /// <summary>
        /// Follows the same depth and filter rules as the non-Windows walker, but entries come in
        /// FindNextFile order, with files and directories mixed. The find handle is released in
        /// finally. In an iterator, that also runs when the caller stops early and the enumerator
        /// is disposed. Each recursion level holds its own handle while its subtree is yielded.
        /// </summary>
        public IEnumerable<FileSystemEntry> EnumerateEntries(
            SystemPath root,
            int depth,
            int depthLimit,
            EntryOptions options, 
            Func<FileSystemEntry, bool>? filter,
            CancellationToken cancellationToken)
        {
            if (depthLimit >= 0 && depth > depthLimit)
                yield break;

            cancellationToken.ThrowIfCancellationRequested();

            var findHandle = NativeMethods.INVALID_HANDLE_VALUE;
            try
            {
                // For root "C:\data\" the pattern is "\\?\C:\data\*".
                var pattern = ToDevicePath(root.TrimTrailingSlashes()._value) + "\\*";
                findHandle = NativeMethods.FindFirstFileW(pattern, out var data);
                // Necessary for devices that have folder like "System Volume Information" from FAT or other devices of that kind
                if (findHandle == NativeMethods.INVALID_HANDLE_VALUE)
                    yield break;

                do
                {
                    if(data.cFileName is "." or "..")
                        continue;

                    var entry = TryCreateFileSystemItemWindows(root, data, depth, options);
                    if (!entry.Exists)
                        continue;

                    if (filter is not null && !filter.Invoke(entry))
                        continue;

                    yield return entry;

                    if (depthLimit >= 0 && depth + 1 > depthLimit)
                        continue;

                    foreach (var subEntry in EnumerateEntries(entry.Path, depth + 1, depthLimit, options, filter, cancellationToken))
                        yield return subEntry;
                }
                while (!cancellationToken.IsCancellationRequested && NativeMethods.FindNextFile(findHandle, out data));
            }
            finally
            {
                if (findHandle != NativeMethods.INVALID_HANDLE_VALUE)
                    NativeMethods.FindClose(findHandle);
            }
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("ReSharper", "InconsistentNaming")]
        private static FileSystemEntry TryCreateFileSystemItemWindows(SystemPath parent,
            NativeMethods.WIN32_FIND_DATAW data,
            int depth,
            EntryOptions options)
        {
            // Same shape as the non-Windows helper. The size flag here is not limited to files:
            // the size fields of the find data are read for any existing entry.
            var isDirectory = (data.dwFileAttributes & FileAttributes.Directory) != 0 &&
                              (data.dwFileAttributes & FileAttributes.ReparsePoint) == 0; // Skip junction point directories

            var exists = isDirectory || (data.dwFileAttributes & FileAttributes.Directory) == 0;

            var physicalPath = parent.Append(data.cFileName);
            // Directory has a trailing slash
            if (isDirectory)
                physicalPath = physicalPath.EnsureTrailingSlash();

            if (!exists)
                return new FileSystemEntry(depth, parent, physicalPath, data.cFileName);

            // Find data holds FILETIME values; these are converted to UTC DateTime only when asked
            // for.
            var creationTime = ((options & EntryOptions.CreationTime) == EntryOptions.CreationTime) ? FileTimeToDateTimeUtc(data.ftCreationTime) : default;
            var lastAccessTime = ((options & EntryOptions.LastAccessTime) == EntryOptions.LastAccessTime) ? FileTimeToDateTimeUtc(data.ftLastAccessTime) : default;
            var lastWriteTime = ((options & EntryOptions.LastWriteTime) == EntryOptions.LastWriteTime) ? FileTimeToDateTimeUtc(data.ftLastWriteTime) : default;
            var fileSize = ((options & EntryOptions.FileSize) == EntryOptions.FileSize) ? NativeMethods.GetFileSize(data.nFileSizeHigh, data.nFileSizeLow) : 0;
            var name = (options & EntryOptions.Name) == EntryOptions.Name ? physicalPath.GetName() : null;

            return new FileSystemEntry(depth,
                parent,
                physicalPath, name, 
                creationTime, lastAccessTime, lastWriteTime,
                fileSize, isDirectory, data.dwFileAttributes);
        }

        /// <summary>
        /// Joins the two 32-bit halves into one 64-bit count. The low half is cast to uint first,
        /// so a value with its top bit set, such as 0x80000000, is not sign-extended over the high
        /// half.
        /// </summary>
        private static DateTime FileTimeToDateTimeUtc(FILETIME time)
        {
            long fileTime = time.dwHighDateTime;
            fileTime <<= 32;
            fileTime |= (uint)time.dwLowDateTime;
            return DateTime.FromFileTimeUtc(fileTime);
        }

        /// <summary>
        /// Reports visible when the ACL can be read, and also when reading it is denied. Any other
        /// failure reports not visible.
        /// </summary>
        public bool IsDirectoryVisible(string path)
        {
            try
            {
                var dirSecurity = new DirectoryInfo(path).GetAccessControl();
                return true;
            }
            catch (UnauthorizedAccessException)
            {
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Same rule as IsDirectoryVisible, applied to a file.
        /// </summary>
        public bool IsFileVisible(string path)
        {
            try
            {
                var dirSecurity = new FileInfo(path).GetAccessControl();
                return true;
            }
            catch (UnauthorizedAccessException)
            {
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Retries Directory.CreateDirectory until the directory exists; an existing directory
        /// skips the loop entirely. An IOException is swallowed on attempts 0 to 4 and rethrown on
        /// attempt 5, and the finally block still sleeps and counts before that rethrow leaves. Any
        /// other exception is not caught and ends the loop at once.
        /// </summary>
        public void CreateDirectory(string path)
        {
            var retryCount = 0;
            while (!Directory.Exists(path) && retryCount <= DirectoryCreateRetries)
                try
                {
                    Directory.CreateDirectory(path);
                }
                catch (IOException)
                {
                    if (retryCount >= DirectoryCreateRetries)
                        throw;
                }
                finally
                {
                    if (!Directory.Exists(path))
                        Thread.Sleep(DirectoryCreateRetryDelay);
                    ++retryCount;
                }
        }
    }
}
