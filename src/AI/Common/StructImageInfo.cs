using System;
using System.Runtime.InteropServices;

namespace AI.Common
{
    /// <summary>
    /// An image handed to ImageProcessUtilsLib: packed rows of width * channel bytes at pData.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct StructImageInfo
    {
        public int width;
        public int height;
        public int channel;
        public IntPtr pData;
    }
}
