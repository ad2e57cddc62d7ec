/*
 * Bit flags choosing which entry details enumeration and info calls request; AllTime groups the
 * three timestamps, All sets every flag.
 */
using System;

namespace AI.Common.PathUtils;

[Flags]
public enum EntryOptions : byte
{
    None = 0,
    Parent = 1 << 0,
    Name = 1 << 1,
    CreationTime = 1 << 2,
    LastAccessTime = 1 << 3,
    LastWriteTime = 1 << 4,
    FileSize = 1 << 5,
    AllTime = CreationTime | LastAccessTime | LastWriteTime,
    All = Parent | Name | AllTime | FileSize
}
