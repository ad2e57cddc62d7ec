/*
 * Loads a region assembly at run time, falling back to a fixed file name in the current directory.
 * It then creates the assembly's HDevelopExport object and keeps the type and instance private.
 * Loading is the only operation this class offers.
 */
using HalconDotNet;
using System;
using System.Reflection;

namespace AI.DeepLearning.VisionDll
{
    public class ZalsalixVisionRegionEx
    {
        private Assembly assembly;
        private Type halconType;
        private object halconObj;

        public ZalsalixVisionRegionEx()
        {
        }

        public ZalsalixVisionRegionEx( string dll)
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
                    assembly = Assembly.LoadFrom("Zalsalix.Vision.Region.dll");
                }
                catch (Exception)
                {
                    assembly = null;
                }
            }
            if (assembly != null)
            {
                // A missing type makes CreateInstance throw out of LaodDll.
                halconType = assembly.GetType("HDevelopExport");
                halconObj = Activator.CreateInstance(halconType);
            }
        }
    }
}
