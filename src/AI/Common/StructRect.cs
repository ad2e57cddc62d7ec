using System.Runtime.InteropServices;

namespace AI.Common
{
    /// <summary>
    /// A rectangle handed to ImageProcessUtilsLib.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct StructRect
    {
        public int left;
        public int top;
        public int width;
        public int height;
    }
}
