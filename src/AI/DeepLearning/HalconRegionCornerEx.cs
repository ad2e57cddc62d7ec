/*
 * Wraps a corner-detection assembly loaded at run time. LaodDll loads it and creates its
 * HDevelopExport object. Run calls that object's Action method through reflection and reads four
 * results back from the argument array, so Run needs a successful load first.
 */
using HalconDotNet;
using System;
using System.Reflection;

namespace AI.DeepLearning
{
   // 角点检测工具
   public  class HalconRegionCornerEx
    {
        private Assembly assembly;
        private Type hd;
        private object obj;

        public HalconRegionCornerEx(string dll)
        {
            LaodDll(dll);
        }
        public HalconRegionCornerEx()
        {
        }

        // 加载DLL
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
                    // A relative file name resolves against the current directory.
                    assembly = Assembly.LoadFrom("Zalsalix.Vision.Corner.dll");
                }
                catch (Exception)
                {
                    assembly = null;
                }
            }
            if (assembly != null)
            {
                // If neither load worked, hd and obj keep their old values. A missing type makes
                // CreateInstance throw out of this method.
                hd = assembly.GetType("HDevelopExport");
                obj = Activator.CreateInstance(hd);
            }
        }

        // 角点检测
        public void Run(HObject ho_Image, out HObject ho_RegionQ, out HTuple hv_Area, out HTuple hv_Row, out HTuple hv_Column)
        {
            try
            {
                ho_RegionQ = null;
                hv_Area = null;
                hv_Row = null;
                hv_Column = null;
                MethodInfo hdmi = hd.GetMethod("Action");
                // Reflection writes the out arguments back into this array, so slots 1 to 4 hold
                // the results after Invoke.
                object[] objs = { ho_Image,null,null,null,null};
                hdmi.Invoke(obj,objs);
                ho_RegionQ = (HObject)objs[1];
                hv_Area = (HTuple)objs[2];
                hv_Row = (HTuple)objs[3];
                hv_Column = (HTuple)objs[4];
            }
            catch (Exception ec)
            {
                throw ec;
            }
        }
    }
}
