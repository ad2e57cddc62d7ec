/*
 * Asks a native library for a crop rectangle inside a colour image. It returns the full image
 * bounds with false whenever the image is not BGR or BGRA, the native call fails, or the returned
 * rectangle does not fit inside the image.
 */
using System;
using System.Runtime.InteropServices;

namespace AI.Common.Tools
{
    /// <summary>
    /// 超声图像区域分割助手
    /// </summary>
    public class UsImageRegionSegHelper
    {
        [DllImport("CvCropUltImgRegion", EntryPoint = "CropImage", CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool CropImage(IntPtr scrImgData, int[] imgInfoIn, int[] rectInfoOut);

        public static bool CropWithCvCore(RawImage img, out Rect rect)
        {
            if (img.ColorType != EnumColorType.Bgr && img.ColorType != EnumColorType.Bgra)
            {
                rect = new Rect(0, 0, img.Width, img.Height);
                return false;
            }

            // Layout passed to native code: width, height, row stride taken as width times bytes
            // per pixel, then bytes per pixel.
            int[] imgInfoIn = new int[4];
            imgInfoIn[0] = img.Width;
            imgInfoIn[1] = img.Height;
            imgInfoIn[2] = img.Width * img.BytesPerPixel;
            imgInfoIn[3] = img.BytesPerPixel;

            // Filled by the native call as x, y, width and height.
            int[] rectInfoOut = new int[4];

            GCHandle handleSrc = GCHandle.Alloc(img.DataBuffer, GCHandleType.Pinned);
            IntPtr ptrSrc = handleSrc.AddrOfPinnedObject();
            bool bOk = CropImage(ptrSrc, imgInfoIn, rectInfoOut);
            if (handleSrc.IsAllocated)
            {
                handleSrc.Free();
            }

            if (!bOk)
            {
                rect = new Rect(0, 0, img.Width, img.Height);
                return false;
            }

            int x = rectInfoOut[0];
            int y = rectInfoOut[1];
            int w = rectInfoOut[2];
            int h = rectInfoOut[3];

            // For example, a 100 by 80 image with a result of (10, 5, 95, 70) is rejected because
            // 10 + 95 exceeds 100.
            if (x < 0 || y < 0 || w <= 0 || h <= 0 || (x + w) > img.Width || (y + h) > img.Height)
            {
                rect = new Rect(0, 0, img.Width, img.Height);
                return false;
            }

            rect = new Rect(x, y, w, h);
            return true;
        }
    }

}
