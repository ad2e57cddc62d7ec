using System;
using System.Runtime.InteropServices;

namespace Meldemex.Control
{
    /// <summary>
    /// The drag image of a ListView, drawn by the Windows common controls (comctl32). Where that
    /// library or a function of it is missing, as under Mono on Linux, each call fails as a
    /// refused call does and returns false: BeginDrag failing means no drag is started.
    /// </summary>
    internal static class DragHelper
    {
        [DllImport("comctl32.dll", EntryPoint = "ImageList_BeginDrag")]
        private static extern bool beginDrag(IntPtr himlTrack, int iTrack, int dxHotspot, int dyHotspot);

        [DllImport("comctl32.dll", EntryPoint = "ImageList_DragEnter")]
        private static extern bool dragEnter(IntPtr hwndLock, int x, int y);

        [DllImport("comctl32.dll", EntryPoint = "ImageList_DragMove")]
        private static extern bool dragMove(int x, int y);

        [DllImport("comctl32.dll", EntryPoint = "ImageList_DragLeave")]
        private static extern bool dragLeave(IntPtr hwndLock);

        [DllImport("comctl32.dll", EntryPoint = "ImageList_EndDrag")]
        private static extern void endDrag();

        private static bool call(Func<bool> function)
        {
            try
            {
                return function();
            }
            catch (DllNotFoundException)
            {
                return false;
            }
            catch (EntryPointNotFoundException)
            {
                return false;
            }
        }

        public static bool ImageList_BeginDrag(IntPtr himlTrack, int iTrack, int dxHotspot, int dyHotspot)
        {
            return call(() => beginDrag(himlTrack, iTrack, dxHotspot, dyHotspot));
        }

        public static bool ImageList_DragEnter(IntPtr hwndLock, int x, int y)
        {
            return call(() => dragEnter(hwndLock, x, y));
        }

        public static bool ImageList_DragMove(int x, int y)
        {
            return call(() => dragMove(x, y));
        }

        public static bool ImageList_DragLeave(IntPtr hwndLock)
        {
            return call(() => dragLeave(hwndLock));
        }

        public static void ImageList_EndDrag()
        {
            call(() => { endDrag(); return true; });
        }
    }
}
