/*
 * Holds one shared instance of each run-time-loaded vision library. The instances start unloaded
 * until Init loads each from visionpath and logs one message per library. Each load has its own
 * try block, so one failure does not stop the others.
 */
using AI.DeepLearning;
using System;

namespace AI.DeepLearning.VisionDll
{
    public class GlobalVision
    {
        public static AOIVisionLorvebexEx aoivision = new AOIVisionLorvebexEx();
        public static ZalsalixVisionAIEx aivision = new ZalsalixVisionAIEx();
        public static ZalsalixVisionRegionEx regionvision = new ZalsalixVisionRegionEx();
        public static HalconRegionCornerEx cornervision = new HalconRegionCornerEx();
        public static void Init(string visionpath)
        {
            try
            {
                aoivision.LaodDll(System.IO.Path.Combine(visionpath, "AOI.Vision.Lorvebex.dll"));
                // The success message is logged whenever LaodDll returns. LaodDll swallows
                // assembly load failures itself, so only type lookup or creation errors reach the
                // catch.
                Log.Info("加载算法库[AOI.Vision.Lorvebex.dll]成功！");
            }catch(Exception)
            {
                Log.Info("加载算法库[AOI.Vision.Lorvebex.dll]失败！");
            }
            try
            {
                // This LaodDll also catches and logs its own type errors.
                aivision.LaodDll(System.IO.Path.Combine(visionpath, "Zalsalix.Vision.AI.dll"));
                Log.Info("加载算法库[Zalsalix.Vision.AI.dll]成功！");
            }
            catch (Exception)
            {
                Log.Info("加载算法库[Zalsalix.Vision.AI.dll]失败！");
            }
            try
            {
                regionvision.LaodDll(System.IO.Path.Combine(visionpath, "Zalsalix.Vision.Region.dll"));
                Log.Info("加载算法库[Zalsalix.Vision.Region.dll]成功！");
            }
            catch (Exception)
            {
                Log.Info("加载算法库[Zalsalix.Vision.Region.dll]失败！");
            }
            try
            {
                cornervision.LaodDll(System.IO.Path.Combine(visionpath, "Zalsalix.Vision.Corner.dll"));
                Log.Info("加载算法库[Zalsalix.Vision.Corner.dll]成功！");
            }
            catch (Exception)
            {
                Log.Info("加载算法库[Zalsalix.Vision.Corner.dll]失败！");
            }

        }
    }
}
