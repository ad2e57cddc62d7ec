/*
 * Runs a configurable chain of vision checks on one cell. SetParams stores the model paths, defect
 * names and gray limits. Init loads the shared XML configuration and builds a Halcon or PyTorch
 * backend. Run then drives that backend through preprocessing, classification, a gray-level
 * override of the 暗片/OK decision, segmentation and a corner-region count. Each step after
 * preprocessing runs only when the configuration holds an entity with the matching label. Class
 * lists come from the same backend.
 */
using AI.DeepLearning.Entitys;
using AI.DeepLearning.VisionDll;
using AI.Entitys;
using OpenCvSharp;
using System;
using System.Diagnostics;
using System.Linq;

namespace AI.DeepLearning
{
    public class DeepLearn
    {
        private Log logger = new Log();
        private bool runcpu = false;
        private VisionEx visionAction;
        private string modelPath;
        private string visiondllPath;
        private string runMode = "halcon";
        

        private string okDefectName;
        private string anpianDefectName;
        private double anpianMaxMean;
        private double anpianMinMean;

        public event Action<string> NewMsgEvent;
        public DeepLearn()
        {
        }
        /// <summary>
        /// Must be called before Init, which reads modelPath, visiondllPath, runcpu and runMode;
        /// the defect names and gray limits are read on each Run.
        /// </summary>
        public void SetParams(string modelpath, string visiondllpath, bool isruncpu, string runmode,
            string okdefectname,
            string anpiandefectname,
            double anpianmaxmean,
            double anpianminmean)
        {
            this.runcpu = isruncpu;
            this.modelPath = modelpath;
            this.visiondllPath = visiondllpath;
            this.runMode = runmode;
            this.okDefectName = okdefectname;
            this.anpianDefectName = anpiandefectname;
            this.anpianMaxMean = anpianmaxmean;
            this.anpianMinMean = anpianminmean;
        }

        /// <summary>
        /// Reads the configuration first, so the label checks in Run and GetCLSClasses see the
        /// file's entities. runMode is compared case-insensitively, and any value other than
        /// "halcon" selects PyTorch. Nothing is caught, so any exception thrown here reaches the
        /// caller; otherwise the result is true.
        /// </summary>
        public bool Init()
        {

            Config.ReadConfig();
            GlobalVision.Init(visiondllPath);
            if (runMode.ToLower() == "halcon")
            {
                visionAction = new HalconEx();
            }
            else
            {
                visionAction = new Pytorch.PyTorchEx();
            }
            // Adds the handlers NewMsgEvent holds at this moment to the static Log event; handlers
            // subscribed afterwards are not forwarded, and a second Init adds the same handlers
            // again.
            Log.NewMsgEvent += NewMsgEvent;
            Log.Info("模型初始化");
            visionAction.InitModel(modelPath, runcpu);
            Log.Info("模型初始化结束");
            return true;
        }

        public void SaveConfig()
        {
            Config.SaveConfig();
        }

        /// <summary>
        /// Appends "缺角" when the corner check is configured, because Run can write that value into
        /// CLSResultValue. Any exception, including a null backend before Init, is logged and
        /// yields null.
        /// </summary>
        public string[] GetCLSClasses()
        {
            string[] clsClasses;
            try
            {
                clsClasses = visionAction.GetClsDefects();
                if (Config.SingleVisionConfig.VisionEntities.Where(s => s.Label == "缺角漏判").FirstOrDefault() != null)
                {
                    clsClasses = clsClasses.Concat(new string[] { "缺角" }).ToArray();
                }
            }
            catch (Exception)
            {
                Log.Info("[错误]缺陷列表获取失败");
                clsClasses = null;
            }
            return clsClasses;
        }

        public string[] GetSEGClasses()
        {
            try
            {
                return visionAction.GetSegDefects();
            }
            catch (Exception)
            {
                Log.Info("[错误]缺陷列表获取失败");
                return null;
            }
        }

        public void RunTestVision()
        {
            visionAction.TestVisonAction();
        }



        /// <summary>
        /// Returns false as soon as an enabled step after preprocessing throws, leaving whatever
        /// earlier steps wrote on the cell. The one Stopwatch is restarted before each step, so
        /// each log line shows that step's own milliseconds.
        /// </summary>
        public bool Run(CellEntity cell)
        {

            Stopwatch st = new Stopwatch();//创建一个Stopwatch实例
            st.Start();//开始计时            
            // A preprocessing failure is only logged; the remaining steps still run on the cell.
            try
            {
                Log.Info("正在执行算法预处理" + cell.ID);
                visionAction.PreAction(cell);
                Log.Info(string.Format("算法预处理执行结束{0},耗时_{1}", cell.ID, st.ElapsedMilliseconds));
            }
            catch (Exception ex)
            {
                Log.Info("[错误]算法预处理执行失败" + cell.ID + "：" + ex.ToString());
            }
            if (Config.SingleVisionConfig.VisionEntities.Where(s => s.Label == "分类").FirstOrDefault() != null)
            {
                st.Restart();
                Log.Info("正在执行分类算法" + cell.ID);
                try
                {
                    visionAction.ClsAction(cell);
                    Log.Info(string.Format("分类算法执行结束{0}：{1},耗时_{2}", cell.ID, cell.CLSResultValue, st.ElapsedMilliseconds));
                }
                catch (Exception ex)
                {
                    Log.Info("[错误]分类算法执行失败" + cell.ID + "：" + ex.ToString());
                    return false;
                }
            }

            //暗片过判
            VisionEntity anpian = Config.SingleVisionConfig.VisionEntities.Where(s => s.Label == "暗片过判").FirstOrDefault();
            if (anpian != null)
            {
                st.Restart();
                Log.Info("正在执行暗片过判算法" + cell.ID);
                try
                {
                    // The average gray string is parsed here, so a non-numeric value or a missing
                    // defect entry throws and makes Run return false. With anpianMaxMean 80 and
                    // anpianMinMean 40, a 暗片 cell at gray 95 gets the OK entry's Confidence set to
                    // 1. An OK cell at 30 gets the 暗片 entry's set to 1, and values in between
                    // change nothing.
                    if (cell.CLSResultValue == "暗片" && double.Parse(cell.Image.AvgGrayValue) > this.anpianMaxMean)
                    {
                        cell.DeepLearningCLSResult.Where(s => s.DefectName.ToLower() == this.okDefectName.ToLower()).FirstOrDefault().Confidence = 1;
                    }
                    else if (cell.CLSResultValue.ToLower() == "ok" && double.Parse(cell.Image.AvgGrayValue) < this.anpianMinMean)
                    {
                        cell.DeepLearningCLSResult.Where(s => s.DefectName.ToLower() == this.anpianDefectName.ToLower()).FirstOrDefault().Confidence = 1;
                    }
                    Log.Info(string.Format("分类算法过判结束{0}：{1},耗时_{2}", cell.ID, cell.CLSResultValue, st.ElapsedMilliseconds));
                }
                catch (Exception ex)
                {
                    Log.Info("[错误]暗片过判算法执行失败" + cell.ID + "：" + ex.ToString());
                    return false;
                }
            }

            if (Config.SingleVisionConfig.VisionEntities.Where(s => s.Label == "分割").FirstOrDefault() != null)
            {
                st.Restart();
                //分割算法
                Log.Info("正在执行分割算法" + cell.ID);
                try
                {
                    visionAction.SegAction(cell);
                    Log.Info(string.Format("分割算法执行结束{0},耗时_{1}", cell.ID, st.ElapsedMilliseconds));
                }
                catch (Exception ex)
                {
                    Log.Info("[错误]分割算法执行失败" + cell.ID + "：" + ex.ToString());
                    return false;
                }
            }

            if (Config.SingleVisionConfig.VisionEntities.Where(s => s.Label == "缺角漏判").FirstOrDefault() != null)
            {
                st.Restart();
                Log.Info("正在执行缺角算法" + cell.ID);
                try
                {
                    HalconDotNet.HObject OutRegions;
                    HalconDotNet.HTuple hv_areaCount, hv_bigAreaCount, hv_maxArea;
                    GlobalVision.cornervision.Run(cell.Image.ImageObject as HalconDotNet.HObject, out OutRegions, out hv_areaCount, out hv_bigAreaCount, out hv_maxArea);
                    // Five or more regions set CLSResultValue to "缺角", overwriting the
                    // classification; four or fewer leave it as it was.
                    if (hv_areaCount > 4)
                    {
                        cell.CLSResultValue = "缺角";
                    }
                    Log.Info(string.Format("缺角算法执行结束{0},耗时_{1}", cell.ID, st.ElapsedMilliseconds));
                }
                catch (Exception ex)
                {
                    Log.Info("[错误]缺角算法执行失败" + cell.ID + "：" + ex.ToString());
                    return false;
                }
            }

            return true;
        }
    }
}
