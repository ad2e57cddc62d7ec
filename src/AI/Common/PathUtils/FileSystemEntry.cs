/*
 * Holds what a directory search reports for one entry: its depth, parent, path and name, plus,
 * from the full constructor, its times, size, folder flag and attributes. Every property is
 * read-only once built.
 */
namespace AI.Common.PathUtils;

/// <summary>
/// A file or folder found on disk. An entry made from only a path does not exist.
/// </summary>
public sealed class FileSystemEntry
{
    /// <summary>
    /// With only a path, the times keep default DateTime, FileSize is 0, IsFolder is false and
    /// Exists is false.
    /// </summary>
    public FileSystemEntry(int depth, SystemPath parent, SystemPath path, string? name = null)
    {
        Depth = depth;
        Parent = parent;
        Path = path;
        Name = name;
    }

    public FileSystemEntry(int depth, SystemPath parent, SystemPath path, string? name,
        DateTime creationTime, DateTime lastAccessTime, DateTime lastWriteTime,
        long fileSize, bool isFolder, FileAttributes attributes)
        : this(depth, parent, path, name)
    {
        CreationTime = creationTime;
        LastAccessTime = lastAccessTime;
        LastWriteTime = lastWriteTime;
        FileSize = fileSize;
        IsFolder = isFolder;
        Attributes = attributes;
        // Only this constructor sets Exists.
        Exists = true;
    }

    public int Depth { get; }

    public SystemPath Parent { get; }

    public SystemPath Path { get; }

    public string? Name { get; }

    public DateTime CreationTime { get; }

    public DateTime LastAccessTime { get; }

    public DateTime LastWriteTime { get; }

    public long FileSize { get; }

    public bool IsFolder { get; }

    public FileAttributes Attributes { get; }

    public bool Exists { get; }
}
