/*
 * Wraps a native routine that finds a sub-rectangle of an image. Only BGR or BGRA images are
 * passed to it. On rejection, native failure or an out-of-range result, the method returns false
 * with a rectangle covering the whole image, so callers always receive a usable rect.
 */
using System.Runtime.InteropServices;

namespace AI.Common.UsImageRegionSeg
{
    public class UsImageRegionSegHelper
    {
        [DllImport("CvCropUltImgRegion.dll", EntryPoint = "CropImage", CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool CropImage(byte[] scrImgData, int[] imgInfoIn, int[] rectInfoOut);

        public static bool CropWithCvCore(RawImage img, out Rect rect)
        {
            if(img.ColorType != EnumColorType.Bgr && img.ColorType != EnumColorType.Bgra)
            {
                rect = new Rect(0, 0, img.Width, img.Height);
                return false;
            }
            // The layout is width, height, row stride and bytes per pixel, and the stride assumes
            // tightly packed rows: a 640-pixel BGRA image gives 2560.
            int[] ptSrcInfo = new int[4]
            {
                img.Width,
                img.Height,
                img.Width * img.BytesPerPixel,
                img.BytesPerPixel,
            };
            int[] ptRectOut = new int[4];
            if (!CropImage(img.DataBuffer, ptSrcInfo, ptRectOut))
            {
                rect = new Rect(0, 0, img.Width, img.Height);
                return false;
            }
            int left = ptRectOut[0];        //新区域左上角点坐标x
            int top = ptRectOut[1];         //新区域左上角点坐标y
            int width = ptRectOut[2];       //新区域宽度
            int height = ptRectOut[3];      //新区域高度
            // The result must lie fully inside the image: on a 640-wide image, left 600 with width
            // 100 reaches 700 and is rejected.
            if (left < 0 ||top < 0 || width <= 0 || height <= 0
                || left + width > img.Width || top + height > img.Height)
            {
                rect = new Rect(0, 0, img.Width, img.Height);
                return false;
            }
            rect = new Rect(left, top, width, height);
            return true;
        }
    }
}
