/*
 * Defines SystemPath, an immutable value that wraps one path string and offers string-level path
 * operations. These include slash handling, name and extension parts, combining, relative and
 * rebased paths, and escaping of invalid file-name chars. Equality, hashing and prefix tests use
 * the platform comparison from _impl, which is case-insensitive on Windows and case-sensitive
 * elsewhere. They compare the strings literally, so "a/" and "a" are different paths.
 * Whitespace-only strings count as empty, and most operations return an empty path unchanged.
 */
using AI.Common.StringUtils;

using System.IO.Compression;
using System.Runtime.InteropServices;

namespace AI.Common.PathUtils;

public readonly partial struct SystemPath: IEquatable<SystemPath>
{
    /// <summary>
    /// Longest single path segment that the back ends' IsValid accepts.
    /// </summary>
    public const int MaxNameLength = 255;

    public static readonly SystemPath Empty = FromString(string.Empty);
    public static readonly SystemPath CurDir = FromString(".");
    public static readonly SystemPath HomeDir = FromString("~");
    private readonly string _value = string.Empty;

    [System.Diagnostics.CodeAnalysis.SuppressMessage("ReSharper", "MergeSequentialLabels")]
    private static readonly char[] _invalidFileNameChars = Path.GetInvalidFileNameChars();

    [System.Diagnostics.CodeAnalysis.SuppressMessage("ReSharper", "MergeSequentialLabels")]
    private static readonly char[] _invalidPathChars = Path.GetInvalidPathChars();

    private static readonly char[] _directorySeparatorChars = new[] { Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar };
    
    /// <summary>
    /// Escaping writes each invalid file-name char, and '#' itself, as '#' plus at least two
    /// lowercase hex digits of its code, e.g. ':' (58) becomes "#3a" and '#' becomes "#23".
    /// </summary>
    private static readonly IReadOnlyDictionary<char, string> _escapeMap = InvalidCharsToEscapeMap(_invalidFileNameChars);
    private static readonly IReadOnlyDictionary<string, string> _unescapeMap = InvalidCharsToUnescapeMap(_invalidFileNameChars);

    /// <summary>
    /// Chosen once per process from the running OS and shared by every SystemPath.
    /// </summary>
    private static readonly IPlatformImpl _impl = RuntimeInformation.IsOSPlatform(OSPlatform.Windows)
        ? new WindowsImpl()
        : new NonWindowsImpl();
    
    /// <summary>
    /// Case sensitivity comparison
    /// </summary>
    /// <remarks>
    /// Depends on a platform.
    /// Usually windows uses case insensitive comparison while unix-like platforms uses case sensitive comparison
    /// </remarks>
    public static StringComparison StringComparison => _impl.StringComparison;

    /// <summary>
    /// Case sensitivity comparer
    /// </summary>
    /// <remarks>
    /// Depends on a platform.
    /// Usually windows uses case insensitive comparison while unix-like platforms uses case sensitive comparison
    /// </remarks>
    public static StringComparer StringComparer => _impl.StringComparer;

    /// <summary>
    /// ToDictionary throws on duplicate keys, so a caller-supplied char list must not repeat a
    /// character. '#' is added last, so that a '#' in the name is escaped too.
    /// </summary>
    private static Dictionary<char, string> InvalidCharsToEscapeMap(IEnumerable<char> invalidChars)
        => invalidChars.Where(x => x != '#').Append('#').ToDictionary(x => x,
            static x => $"#{Convert.ToInt32(x):x2}");

    /// <summary>
    /// Two chars give the same key only if they repeat, so the same duplicate rule applies here.
    /// "#23" comes last, so the '#' it gives back starts no other escape.
    /// </summary>
    private static Dictionary<string, string> InvalidCharsToUnescapeMap(IEnumerable<char> invalidChars)
        => invalidChars.Where(x => x != '#').Append('#').ToDictionary(
            static x => $"#{Convert.ToInt32(x):x2}",
            static x => x.ToString());
    
    private static bool IsDirectorySeparator(char c)
        => c == Path.DirectorySeparatorChar || c == Path.AltDirectorySeparatorChar;

    /// <summary>
    /// Three checks in order: not empty, no invalid path char anywhere, then the back end's
    /// per-segment check.
    /// </summary>
    public bool IsValid()
        => !IsEmpty() && _value.IndexOfAny(_invalidPathChars) == -1 && _impl.IsValid(_value);

    public bool IsRooted()
        => !IsEmpty() && Path.IsPathRooted(_value);

    public bool HasTrailingSlash()
    {
        if(IsEmpty())
            return false;

        var c = _value[^1];
        return IsDirectorySeparator(c);
    }

    public bool HasLeadingSlash()
    {
        if (IsEmpty())
            return false;

        var c = _value[0];
        return IsDirectorySeparator(c);
    }

    /// <summary>
    /// Appends the separator the path already uses, so "a/b" becomes "a/b/" even on Windows; an
    /// empty path stays empty.
    /// </summary>
    public SystemPath EnsureTrailingSlash()
    {
        if (!IsEmpty() && !HasTrailingSlash()) 
            return FromString($"{_value}{GetDirectorySeparator()}");
        return this;
    }

    /// <summary>
    /// Removes one separator only, so "a//" becomes "a/". A drive root such as "C:\" keeps its
    /// separator, since "C:" alone would mean that drive's current directory.
    /// </summary>
    public SystemPath CutLastTrailingSlash()
    {
        if (IsEmpty())
            return this;

        if(!HasTrailingSlash())
            return this;

        if (_value.Length >= 2 && _value[^2] == ':')
            return this;

        return new SystemPath(_value[..^1]);
    }

    public SystemPath CutFirstLeadingSlash()
    {
        if (IsEmpty() || !HasLeadingSlash()) 
            return this;
            
        return new SystemPath(_value[1..]);
    }

    /// <summary>
    /// Unlike CutLastTrailingSlash, this removes every trailing separator: "a//" becomes "a".
    /// </summary>
    public SystemPath TrimTrailingSlashes()
    {
        if (IsEmpty() || !HasTrailingSlash()) 
            return this;

        return new SystemPath(_value.TrimEnd(_directorySeparatorChars));
    }

    public SystemPath TrimLeadingSlashes()
    {
        if (IsEmpty() || !HasLeadingSlash()) 
            return this;

        return new SystemPath(_value.TrimStart(_directorySeparatorChars));
    }

    /// <summary>
    /// The trailing separator is cut so that the directory path "a/b/" gives "b" rather than an
    /// empty name; the next four members rely on the same step.
    /// </summary>
    public string GetName()
        => IsEmpty() ? string.Empty : Path.GetFileName(CutLastTrailingSlash()._value);

    public string GetNameWithoutExtension()
        => IsEmpty() ? string.Empty : Path.GetFileNameWithoutExtension(CutLastTrailingSlash()._value);

    public string GetExtension()
        => IsEmpty() ? string.Empty : Path.GetExtension(CutLastTrailingSlash()._value);

    public bool HasExtension()
        => !IsEmpty() && Path.HasExtension(CutLastTrailingSlash()._value);

    public SystemPath ChangeExtension(string extension)
        => IsEmpty() ? this : new SystemPath(Path.ChangeExtension(CutLastTrailingSlash()._value, extension));

    /// <summary>
    /// Plain concatenation, so the caller supplies the dot: "a/b/" with ".zip" gives "a/b.zip".
    /// </summary>
    public SystemPath AppendExtension(string extension)
        => IsEmpty() ? this : new SystemPath(CutLastTrailingSlash()._value + extension);

    /// <summary>
    /// Path.GetDirectoryName returns null for a root such as "/", and the constructor turns that
    /// null into an empty path; "a/b/" gives "a".
    /// </summary>
    public SystemPath GetDirectoryPath()
        => IsEmpty() ? this : new SystemPath(Path.GetDirectoryName(CutLastTrailingSlash()._value));

    /// <summary>
    /// Resolved against the current directory, after which any \\?\ device prefix is stripped.
    /// </summary>
    public SystemPath GetFullPath()
        => IsEmpty() 
            ? this 
            : new SystemPath(Path.GetFullPath(_value))
                .GetStandardPath();

    /// <summary>
    /// Both slash kinds become the platform separator before the full path is resolved, so
    /// "a\b/../c" ends as "a/c" under the current directory, written with the platform separator.
    /// </summary>
    public SystemPath NormalizePath()
        => IsEmpty() 
            ? this 
            : ForceDirectorySeparator(new char[] { '\\', '/'})
                .GetFullPath();

    public SystemPath ExpandHomeDir()
    {
        if (IsEmpty())
            return this;
            
        // Expands "~" alone, or "~" followed by the platform separator, because StartsWith adds
        // the platform separator to "~". On Unix, "~/x" becomes the user profile path plus "x",
        // while "~user" is left as it is.
        return !StartsWith(HomeDir) 
            ? this 
            : Rebase(HomeDir,  Environment.GetFolderPath(Environment.SpecialFolder.UserProfile).AsPath());
    }

    /// <summary>
    /// Path.Combine rules apply: a rooted later part drops everything before it, so appending "/b"
    /// to "a" gives "/b".
    /// </summary>
    public SystemPath Append(params string[] others) => new (Path.Combine(_value, Path.Combine(others)));

    public SystemPath Append(SystemPath other) => new (Path.Combine(_value, other._value));

    /// <summary>
    /// The combined path is made absolute, with its "." and ".." parts resolved.
    /// </summary>
    public SystemPath AppendRelative(string other) => Append(other.AsPath()).NormalizePath();

    /// <summary>
    /// Keeps the root as it is and splits the rest on both separators, dropping empty parts. Each
    /// part is converted, and the parts are joined again with the platform separator. With
    /// escaping, "/tmp/x#y/" gives root "/" and parts "tmp" and "x#23y", which join to
    /// "/tmp/x#23y". Repeated and trailing separators are lost.
    /// </summary>
    private static string ConvertPath(string path, Func<string, string> converter)
    {
        var pathRoot = Path.GetPathRoot(path);
        var tokens = path[(pathRoot?.Length ?? 0)..].SplitToEnumerable(
                _directorySeparatorChars,
                StringSplitOptions.RemoveEmptyEntries)
            .Select(converter)
            .ToArray();

        return !string.IsNullOrWhiteSpace(pathRoot) 
            ? Path.Join(pathRoot, Path.Join(tokens)) 
            : Path.Join(tokens);
    }

    /// <summary>
    /// Separators are never escaped, since the path is split before each part is converted.
    /// </summary>
    public SystemPath EscapePath(IEnumerable<char>? invalidChars = null)
    {
        var escapeMap = invalidChars is not null
            ? InvalidCharsToEscapeMap(invalidChars)
            : _escapeMap;
        return new SystemPath(ConvertPath(_value, x => EscapeFileName(x, escapeMap)));
    }

    public SystemPath UnescapePath(IEnumerable<char>? invalidChars = null)
    {
        var unescapeMap = invalidChars is not null
            ? InvalidCharsToUnescapeMap(invalidChars)
            : _unescapeMap;
        return new SystemPath(ConvertPath(_value, x => UnescapeFileName(x, unescapeMap)));
    }

    public FileAttributes GetAttributes() => File.GetAttributes(_value);

    public FileSystemEntry GetInfo(EntryOptions options = EntryOptions.None) => _impl.GetEntry(this, options);

    /// <summary>
    /// Not an iterator itself, so the existence check runs at call time and a missing directory
    /// gives an empty sequence. The disk walk only starts when the result is enumerated. A
    /// depthLimit of -1 means unlimited, and 0 yields only the direct children.
    /// </summary>
    public IEnumerable<FileSystemEntry> EnumerateEntries(
        int depthLimit = -1,
        EntryOptions options = EntryOptions.None, 
        Func<FileSystemEntry, bool>? filter = null, 
        CancellationToken cancellationToken = default)
    {
        if (!DirectoryExists())
            return Enumerable.Empty<FileSystemEntry>();

        return _impl.EnumerateEntries(this, 
            0,
            depthLimit, 
            options,
            filter, 
            cancellationToken);
    }

    public SystemPath ForceDirectorySeparator(char[]? separators = null)
        => ForceDirectorySeparator(Path.DirectorySeparatorChar, separators);

    /// <summary>
    /// Replaces each listed separator other than the target, so "a\b/c" with target '/' becomes
    /// "a/b/c". By default both slash kinds are listed.
    /// </summary>
    public SystemPath ForceDirectorySeparator(char separator, char[]? separators = null)
    {
        return IsEmpty() 
            ? this
            : new SystemPath((separators ?? _directorySeparatorChars).Aggregate(_value, 
                (x, s) => 
                    s == separator
                        ? x
                        : x.Replace(s, separator)));
    }

    /// <summary>
    /// Both sides get a trailing separator for the prefix test. "/a/b/c" from "/a" gives "b/c",
    /// "/a" from "/a" gives an empty path, and a path outside the root gives Empty. Math.Min keeps
    /// the slice in range when this path is the root without its separator.
    /// </summary>
    public SystemPath GetRelativeFrom(SystemPath rootPath)
    {
        rootPath = rootPath.EnsureTrailingSlash();
        return StartsWith(rootPath)
            ? new SystemPath(_value[Math.Min(rootPath._value.Length, _value.Length)..])
            : Empty;
    }

    public SystemPath GetStandardPath()
        => new (_impl.ToStandardPath(_value));

    public SystemPath GetDevicePath()
        => new (_impl.ToDevicePath(_value));

    public string EscapeUriString()
        => Uri.EscapeUriString(_value);

    public string EscapeDataString()
        => Uri.EscapeDataString(_value);

    /// <summary>
    /// Adding trailing separators makes the test work per segment: "/ab" does not start with "/a",
    /// because "/ab/" does not start with "/a/". Separators are compared as plain chars, so "a/b"
    /// and "a\b" do not match.
    /// </summary>
    public bool StartsWith(SystemPath other)
        => EnsureTrailingSlash()._value.StartsWith(other.EnsureTrailingSlash()._value, StringComparison);

    public SystemPath Rebase(SystemPath from, SystemPath to)
    {
        // Needed because an equal path has an empty relative part, which would otherwise turn into
        // an empty result instead of "to". A path under "from" keeps its relative tail:
        // "/src/a/f.txt" from "/src" to "/dst" gives "/dst/a/f.txt". Any other path gives an empty
        // path.
        if (EnsureTrailingSlash().Equals(from.EnsureTrailingSlash()))
            return to;

        var relative = GetRelativeFrom(from);
        return !relative.IsEmpty() 
            ? to.Append(relative) 
            : relative;
    }

    public IEnumerable<string> Split(char[]? separators = null)
        => _value.SplitToEnumerable(separators ?? _directorySeparatorChars, StringSplitOptions.RemoveEmptyEntries);

    public static SystemPath FromString(string path) => new (path);

    private SystemPath(string? value)
    {
        _value = value ?? string.Empty;
    }

    public int Length => _value.Length;

    public bool Equals(SystemPath other) => Equals(other._value);

    /// <summary>
    /// Literal comparison under the platform rule, with no normalising, so "a/" and "a" differ.
    /// </summary>
    public bool Equals(string? other) => _value.Equals(other, StringComparison);

    public override bool Equals(object? obj)
    {
        return obj switch
        {
            string str => Equals(str),
            SystemPath path => Equals(path),
            _ => false
        };
    }

    /// <summary>
    /// Hashes with the same comparison as Equals, so paths that are equal case-insensitively on
    /// Windows hash alike.
    /// </summary>
    public override int GetHashCode() => -1939223833 + _value.GetHashCode(StringComparison);

    /// <summary>
    /// HashCode is a struct taken by value, so the caller must use the returned copy.
    /// </summary>
    public HashCode AddToHashCode(HashCode hashCode)
    {
        hashCode.Add(_value, StringComparer);
        return hashCode;
    }

    public override string ToString() => _value;

    /// <summary>
    /// Whitespace-only paths count as empty.
    /// </summary>
    public bool IsEmpty() => string.IsNullOrWhiteSpace(_value);

    public static bool operator ==(SystemPath left, SystemPath right) => left.Equals(right);

    public static bool operator !=(SystemPath left, SystemPath right) => !left.Equals(right);

    public static SystemPath operator /(SystemPath left, string right) => left.Append(right);
}
