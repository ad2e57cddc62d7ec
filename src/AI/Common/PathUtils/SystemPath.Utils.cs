/*
 * Adds the file-system actions to SystemPath. These cover existence and access checks; create,
 * delete, copy and move; stream, text and zip I/O; temp-path helpers; file-name escaping; and
 * handling of a leading "./". Most members pass the raw path string straight to System.IO.
 * Visibility, permission and directory-creation work goes through the platform back end in _impl
 * instead. Methods that act on a directory cut one trailing separator first, and several mutating
 * methods return the same path so calls can be chained.
 */
using System.IO.Compression;
using System.Text;

namespace AI.Common.PathUtils;

public readonly partial struct SystemPath
{
    /// <summary>
    /// One trailing separator is cut before the check; CutLastTrailingSlash keeps a drive root such
    /// as "C:\" intact.
    /// </summary>
    public bool DirectoryExists()
        => !IsEmpty() && Directory.Exists(CutLastTrailingSlash()._value);

    public bool FileExists()
        => !IsEmpty() && File.Exists(_value);

    public DirectoryInfo GetDirectoryInfo()
        => new (_value);

    public FileInfo GetFileInfo()
        => new(_value);

    public bool IsDirectoryVisible()
        => _impl.IsDirectoryVisible(_value);

    public bool IsFileVisible()
        => _impl.IsFileVisible(_value);

    public bool IsFileReadable()
    {
        try 
        {
            // Only read access is requested, so a read-only file can still be checked; a missing,
            // inaccessible or locked file reports false.
            using var stream = new FileStream(_value, FileMode.Open, FileAccess.Read);
            return stream.CanRead;   
        }
        catch (UnauthorizedAccessException)
        {
            return false;
        }
        catch (IOException)
        {
            return false;
        }
    }

    /// <summary>
    /// FileMode.Open with no access argument opens for read and write. So a read-only file fails
    /// with UnauthorizedAccessException and reports false. A file held open elsewhere can fail with
    /// IOException and also report false.
    /// </summary>
    public bool IsFileReadableAndWritable()
    {
        try 
        {
            using var stream = new FileStream(_value, FileMode.Open);
            return stream.CanRead && stream.CanWrite;
        }
        catch (UnauthorizedAccessException)
        {
            return false;
        }
        catch (IOException)
        {
            return false;
        }
    }

    public void SetRWPermissions() 
        => _impl.SetRWPermissions(_value);

    public void SetUnixFileMode(int mode) 
        => _impl.SetUnixFileMode(_value, mode);

    public SystemPath DeleteFile()
    {
        File.Delete(_value);
        return this;
    }

    public SystemPath DeleteDirectory(bool recursive)
    {
        Directory.Delete(_value, recursive);
        return this;
    }

    public SystemPath CreateDirectory()
    {
        // One trailing separator is cut before the platform call; on Windows that call retries
        // creation.
        _impl.CreateDirectory(CutLastTrailingSlash()._value);
        return this;
    }

    public SystemPath ChangeDirectory()
    {
        // Changes the process-wide current directory, which affects every relative path resolved
        // afterwards.
        Directory.SetCurrentDirectory(CutLastTrailingSlash()._value);
        return this;
    }

    public FileStream OpenFile(FileMode mode) => new (_value, mode);

    public FileStream OpenFile(FileMode mode, FileAccess access) => new (_value, mode, access);

    public FileStream OpenFile(FileMode mode, FileAccess access, FileShare share) => new (_value, mode, access, share);

    public FileStream OpenFile(FileMode mode, FileAccess access, FileShare share, int bufferSize)
        => new (_value, mode, access, share, bufferSize);

    public FileStream OpenFile(FileMode mode, FileAccess access, FileShare share, int bufferSize, FileOptions options)
        => new (_value, mode, access, share, bufferSize, options);

    public FileStream OpenFileRead() => File.OpenRead(_value);

    public FileStream OpenFileWrite() => File.OpenWrite(_value);

    public FileStream CreateFile() => File.Create(_value);

    /// <summary>
    /// Creates an empty file when nothing exists at the path, and leaves an existing file's
    /// contents untouched. An empty path or an existing directory is left alone. The parent
    /// directory must already exist.
    /// </summary>
    public SystemPath Touch()
    {
        if(IsEmpty() || DirectoryExists())
            return this;

        File.Open(_value, FileMode.OpenOrCreate).Close();
        return this;
    }

    public StreamReader GetStreamReader() => new(_value);
    public StreamReader GetStreamReader(Encoding encoding) => new(_value, encoding);

    public StreamWriter GetStreamWriter () => new (_value);
    public StreamWriter GetStreamWriter (bool append) => new (_value, append);
    public StreamWriter GetStreamWriter (bool append, Encoding encoding) => new (_value, append, encoding);

    public void WriteAllText(string contents) => File.WriteAllText(_value, contents);
    public void WriteAllText(string contents, Encoding encoding) => File.WriteAllText(_value, contents, encoding);

    public void AppendAllText(string contents) => File.AppendAllText(_value, contents);
    public void AppendAllText(string contents, Encoding encoding) => File.AppendAllText(_value, contents, encoding);

    public string ReadAllText(CancellationToken token = default) => File.ReadAllText(_value);

    public string ReadAllText(Encoding encoding, CancellationToken token = default) => File.ReadAllText(_value, encoding);

    public Task WriteAllTextAsync(string contents, CancellationToken token = default) => File.WriteAllTextAsync(_value, contents, token);

    public Task WriteAllTextAsync(string contents, Encoding encoding, CancellationToken token = default) => File.WriteAllTextAsync(_value, contents, encoding, token);

    public Task AppendAllTextAsync(string contents, CancellationToken token = default) => File.AppendAllTextAsync(_value, contents, token);

    public Task AppendAllTextAsync(string contents, Encoding encoding, CancellationToken token = default) => File.AppendAllTextAsync(_value, contents, encoding, token);

    public Task<string> ReadAllTextAsync(CancellationToken token = default) => File.ReadAllTextAsync(_value, token);

    public Task<string> ReadAllTextAsync(Encoding encoding, CancellationToken token = default) => File.ReadAllTextAsync(_value, encoding, token);

    public string[] ReadAllLines() => File.ReadAllLines(_value);

    public byte[] ReadAllBytes() => File.ReadAllBytes(_value);

    public void WriteAllBytes(byte[] bytes) => File.WriteAllBytes(_value, bytes);

    public void CopyFile(SystemPath destination) => File.Copy(_value, destination._value);

    public void CopyFile(SystemPath destination, bool overwrite) => File.Copy(_value, destination._value, overwrite);

    public void CopyDirectory(SystemPath destination)
        => CopyDirectory(destination, (Func<SystemPath, bool>?)null);

    /// <summary>
    /// Copies file by file. Each file from EnumerateFiles(true) that passes the predicate is mapped
    /// from this root onto destination by Rebase. Its parent directory is created, and the file is
    /// copied with overwrite. Directories are only created as parents of copied files, so an empty
    /// source directory does not appear in the destination.
    /// </summary>
    public void CopyDirectory(SystemPath destination, Func<SystemPath, bool>? filterPredicate)
    {
        var files = this.EnumerateFiles(true);
        if (filterPredicate is not null)
            files = files.Where(filterPredicate);

        foreach (var file in files)
        {
            // With this path "/src", destination "/dst" and file "/src/a/f.txt", dest is
            // "/dst/a/f.txt".
            var dest = file.Rebase(this, destination);
            dest.GetDirectoryPath().CreateDirectory();
            file.CopyFile(dest, true);
        }
    }

    public void MoveFile(SystemPath destination) => File.Move(_value, destination._value);

    public void MoveFile(SystemPath destination, bool overwrite) => File.Move(_value, destination._value, overwrite);

    public void MoveDirectory(SystemPath destination) => Directory.Move(_value, destination._value);

    public ZipArchive OpenZipFile(ZipArchiveMode mode) => ZipFile.Open(_value, mode);

    public ZipArchive OpenZipFile(ZipArchiveMode mode, Encoding encoding) => ZipFile.Open(_value, mode, encoding);

    public static SystemPath GetCurrentDirectory() => new (Directory.GetCurrentDirectory());

    private const string TempPathSuffix = "ai";
    /// <summary>
    /// Each call appends "ai" to the system temp path and makes sure that directory exists, so it
    /// touches the file system every time.
    /// </summary>
    public static SystemPath GetTempDirectoryPath()
    {
        return new SystemPath(Path.GetTempPath())
            .Append(TempPathSuffix)
            .CreateDirectoryIfNotExists();
    }

    public static string GetRandomFileName()
        => Path.GetRandomFileName();

    /// <summary>
    /// Only builds a random name under the temp directory; nothing is created at the path itself.
    /// </summary>
    public static SystemPath GetRandomTempPath()
        => GetTempDirectoryPath().Append(GetRandomFileName());

    /// <summary>
    /// Replaces each char found in escapeMap with its mapped string and copies other chars as they
    /// are. With the default map, "a#b" becomes "a#23b".
    /// </summary>
    public static string EscapeFileName(string fileName, IReadOnlyDictionary<char, string> escapeMap)
    {
        var sb = new StringBuilder();
        foreach (var c in fileName)
        {
            if (escapeMap.TryGetValue(c, out var value))
            {
                sb.Append(value);
            }
            else
            {
                sb.Append(c);
            }
        }

        return sb.ToString();
    }

    public static string EscapeFileName(string fileName, IEnumerable<char>? invalidChars = null)
    {
        // A caller-supplied char list builds a fresh map on every call; otherwise the shared
        // default map is used.
        var escapeMap = invalidChars is not null 
            ? InvalidCharsToEscapeMap(invalidChars) 
            : _escapeMap;
        return EscapeFileName(fileName, escapeMap);
    }

    private static string UnescapeFileName(string fileName, IReadOnlyDictionary<string, string> unescapeMap)
    {
        // Applies each escape-to-char replacement to the whole string in turn. With the default
        // map, "a#23b" becomes "a#b".
        return unescapeMap.Aggregate(fileName, 
            static (current, pair) => 
                current.Replace(pair.Key, pair.Value));
    }

    public static string UnescapeFileName(string fileName, IEnumerable<char>? invalidChars = null)
    {
        var unescapeMap = invalidChars is not null
            ? InvalidCharsToUnescapeMap(invalidChars)
            : _unescapeMap;

        return UnescapeFileName(fileName, unescapeMap);
    }

    public static SystemPath CreateRandomTempDirectory()
        => GetRandomTempPath().CreateDirectory();

    public static SystemPath CreateRandomTempFile()
        => GetRandomTempPath().Touch();

    public static SystemPath GetExecutingPath()
        => System.Reflection.Assembly.GetExecutingAssembly().Location.AsPath();

    public static SystemPath GetExecutingDirectory()
        => GetExecutingPath().GetDirectoryPath();

    /// <summary>
    /// Removes every leading "." segment. "././a" loses two chars per pass and becomes "a", and a
    /// lone "." becomes empty. "../a" stays as it is, because its '.' is followed by another '.'
    /// rather than a separator. Rooted paths are returned unchanged.
    /// </summary>
    public SystemPath TrimStartCurrentDirectoryNotation()
    {
        if (IsEmpty())
            return this;

        if (IsRooted())
            return this;

        var path = this;
        while (path._value.Length > 0)
        {
            if (path._value[0] != '.')
                break;

            if (path._value.Length != 1 && !IsDirectorySeparator(path._value[1]))
                break;

            // Math.Min keeps the slice inside the string when the path is just ".".
            path = new SystemPath(path._value[Math.Min(2, path._value.Length)..]);
        }

        return path;
    }

    /// <summary>
    /// Puts "." and the platform separator in front of a relative path, so "a" becomes "./a" on
    /// Unix and an empty path becomes "./". A path already starting with "." plus a separator, a
    /// lone ".", or a path beginning with whitespace is returned unchanged.
    /// </summary>
    public SystemPath AppendCurrentDirectoryNotationAtStart()
    {
        if (IsRooted())
            return this;

        if (IsEmpty()) 
            return new SystemPath($".{Path.DirectorySeparatorChar}");

        if (char.IsWhiteSpace(_value[0])) 
            return this;

        if (_value[0] is '.' && (_value.Length == 1 || IsDirectorySeparator(_value[1]))) 
            return this;

        return new SystemPath($".{Path.DirectorySeparatorChar}{_value}");
    }

    /// <summary>
    /// Reports the first separator the path already uses, such as '/' for "a/b\c", so that added
    /// separators match it; the platform separator is the fallback.
    /// </summary>
    public char GetDirectorySeparator()
    {
        if (IsEmpty())
            return Path.DirectorySeparatorChar;

        var charIndex = _value.IndexOfAny(_directorySeparatorChars);
        return charIndex == -1
            ? Path.DirectorySeparatorChar
            : _value[charIndex];
    }

    public SystemPath GetUrlAbsolutePath()
        => IsEmpty() 
            ? this 
            : new SystemPath(new Uri(_value).AbsolutePath);

    /// <summary>
    /// True for any "..", including one inside a name such as "a..b".
    /// </summary>
    public bool ContainsCommand() 
        => !IsEmpty() && _value.Contains("..");
}
