/*
 * Declares the kernel32 calls and native data layout for enumerating a folder with FindFirstFileW,
 * FindNextFileW and FindClose, plus a helper that joins the two 32-bit halves of a file size.
 */
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace AI.Common.PathUtils;

/// <summary>
/// Win32 file search calls that SystemPath uses on Windows.
/// </summary>
internal static class NativeMethods
{
    /// <summary>
    /// FindFirstFileW returns this all-bits-set handle, not zero, when it finds nothing or fails.
    /// </summary>
    public static readonly IntPtr INVALID_HANDLE_VALUE = new(-1);

    /// <summary>
    /// A sequential Unicode layout matches the native struct; the file names are inline fixed
    /// buffers of 260 and 14 characters.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct WIN32_FIND_DATAW
    {
        public FileAttributes dwFileAttributes;
        public FILETIME ftCreationTime;
        public FILETIME ftLastAccessTime;
        public FILETIME ftLastWriteTime;
        public uint nFileSizeHigh;
        public uint nFileSizeLow;
        public uint dwReserved0;
        public uint dwReserved1;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
        public string cFileName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 14)]
        public string cAlternateFileName;
    }

    [DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
    public static extern IntPtr FindFirstFileW(string lpFileName, out WIN32_FIND_DATAW lpFindFileData);

    [DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true, EntryPoint = "FindNextFileW")]
    public static extern bool FindNextFile(IntPtr hFindFile, out WIN32_FIND_DATAW lpFindFileData);

    [DllImport("kernel32.dll", SetLastError = true)]
    public static extern bool FindClose(IntPtr hFindFile);

    /// <summary>
    /// High 1 and low 5 give 4294967301. The low half is widened as unsigned, so a low value above
    /// 2^31 stays positive.
    /// </summary>
    public static long GetFileSize(uint high, uint low) => ((long)high << 32) | low;
}
