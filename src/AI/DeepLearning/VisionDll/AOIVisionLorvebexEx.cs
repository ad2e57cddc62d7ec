/*
 * Wraps the AOI inspection assembly loaded at run time. LaodDll loads it and creates its
 * HDevelopExport object. Detection and CorrectImage call that object's Run and CorrectImage
 * methods through reflection. Both calls swallow any failure, including use before a load, and
 * return null instead.
 */
using AI.DeepLearning;
using HalconDotNet;
using System;
using System.Reflection;

namespace AI.DeepLearning.VisionDll
{
    public class AOIVisionLorvebexEx
    {
        private Assembly assembly;
        private Type hd;
        private object obj;
        public AOIVisionLorvebexEx()
        {
        }

        public AOIVisionLorvebexEx( string dll)
        {
            LaodDll(dll);
        }

        // 加载检测方法
        public void LaodDll(string dll)
        {
            try
            {
                assembly = Assembly.LoadFrom(dll);
            }
            catch (Exception)
            {
                try
                {
                    // The fallback file name resolves against the current directory.
                    assembly = Assembly.LoadFrom("AOI.Vision.Lorvebex.dll");
                }
                catch (Exception)
                {
                    assembly = null;
                }
            }
            if (assembly != null)
            {
                hd = assembly.GetType("HDevelopExport");
                obj = Activator.CreateInstance(hd);
            }
        }

        // 检测图像中的缺陷
        public void Detection(HObject Image, HObject ImageRegion, out HObject DetectedImage)
        {
            try
            {
                MethodInfo hdmi = hd.GetMethod("Run");
                // Slot 2 is the out argument, which Invoke fills.
                object[] objs = { Image, ImageRegion, null };
                hdmi.Invoke(obj, objs);
                DetectedImage = (HObject)objs[2];
            }
            catch (Exception)
            {
                DetectedImage = null;
            }
        }

        // 图像校正
        public HObject CorrectImage(HObject image, HTuple tuple)
        {
            try
            {
                MethodInfo hdmi = hd.GetMethod("CorrectImage");
                // The image goes in as argument 0, the corrected image comes back in slot 1, and
                // the tuple is argument 2.
                object[] objs = { image, null, tuple };
                hdmi.Invoke(obj, objs);
                return objs[1] as HObject;
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
