/*
 * Compares two raw images through a native library, choosing between two similarity routines.
 * CalcSimilarity checks sizes and describes each image by width, height and bytes per pixel. It
 * pins both pixel buffers so the garbage collector cannot move them during the native call, then
 * releases the pins and returns the native success flag with the score in the out value.
 */
using System;
using System.Runtime.InteropServices;

namespace AI.Common.Tools
{
    /// <summary>
    /// 图像相似度计算工具类
    /// </summary>
    public class ImageSimilarityCalcHelper
    {
        /// <summary>
        /// Both native functions return a one-byte boolean and write the score through the ref
        /// argument.
        /// </summary>
        [DllImport("SimilarityCalculation", EntryPoint = "SIFTCalcuSimilarity", CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        internal static extern bool SIFTCalcuSimilarity(IntPtr image1, IntPtr image2, StructCppImgInfo imgInfo1, StructCppImgInfo imgInfo2, ref float similarity);

        [DllImport("SimilarityCalculation", EntryPoint = "MSSSIMAddSIFTCalcuSimilarity", CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        internal static extern bool MSSSIMAddSIFTCalcuSimilarity(IntPtr image1, IntPtr image2, StructCppImgInfo imgInfo1, StructCppImgInfo imgInfo2, ref float similarity);

        /// <summary>
        /// 计算图像相似度
        /// </summary>
        /// <param name="img1">图像1</param>
        /// <param name="img2">图像2</param>
        /// <param name="similaritySolutions">图像相似度算法</param>
        /// <param name="similarity">相似度数值</param>
        /// <returns>计算的结果</returns>
        public static bool CalcSimilarity(RawImage img1, RawImage img2, EnumSimilaritySolutions similaritySolutions, out float similarity)
        {
            // An image with zero or negative area gives false and a similarity of 0 without
            // calling native code.
            if (img1.Width * img1.Height <= 0)
            {
                similarity = 0;
                return false;
            }
            if (img2.Width * img2.Height <= 0)
            {
                similarity = 0;
                return false;
            }

            StructCppImgInfo imgInfo1;
            imgInfo1.width = img1.Width;
            imgInfo1.height = img1.Height;
            imgInfo1.channel = img1.BytesPerPixel;

            StructCppImgInfo imgInfo2;
            imgInfo2.width = img2.Width;
            imgInfo2.height = img2.Height;
            imgInfo2.channel = img2.BytesPerPixel;

            similarity = 0;
            bool ret;

            GCHandle handleSrc = GCHandle.Alloc(img1.DataBuffer, GCHandleType.Pinned);
            IntPtr srcPtrImg1 = handleSrc.AddrOfPinnedObject();

            GCHandle handleDst = GCHandle.Alloc(img2.DataBuffer, GCHandleType.Pinned);
            IntPtr dstPtrImg2 = handleDst.AddrOfPinnedObject();

            // Any solution other than MSSSIMAddSIFT falls back to the SIFT routine.
            if (similaritySolutions == EnumSimilaritySolutions.MSSSIMAddSIFT)
            {
                ret = MSSSIMAddSIFTCalcuSimilarity(srcPtrImg1, dstPtrImg2, imgInfo1, imgInfo2, ref similarity);
            }
            else
            {
                ret = SIFTCalcuSimilarity(srcPtrImg1, dstPtrImg2, imgInfo1, imgInfo2, ref similarity);
            }
            
            if (handleSrc.IsAllocated)
            {
                handleSrc.Free();
            }
            if (handleDst.IsAllocated)
            {
                handleDst.Free();
            }

            return ret;
        }

        /// <summary>
        /// Passed by value to native code as three consecutive ints in field order.
        /// </summary>
        internal struct StructCppImgInfo
        {
            public int width;
            public int height;
            public int channel;
        };
    }
}
