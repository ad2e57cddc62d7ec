/*
 * Stores model, runtime and per-cell settings, then loads the shared configuration and a Halcon or
 * PyTorch model the same way DeepLearn.Init does; SetParams has to come before Init.
 */
using AI.DeepLearning.Entitys;
using AI.DeepLearning.VisionDll;
using AI.Entitys;
using System;
using System.Collections.Generic;

namespace AI.DeepLearning
{
    public class DeepLearningHelp
    {
        private Log logger = new Log();
        private bool runcpu = false;
        private VisionEx visionAction;
        private string modelPath;
        private string visiondllPath;
        private string runMode = "halcon";

        private string cellID = "";
        private List<DeepLearningResultEntity> cellVisionResult;
        private List<object> sourceImages;

        public event Action<string> NewMsgEvent;
        public void SetParams(string modelpath, string visiondllpath,
            bool isruncpu, string runmode,
            string cellid,
            List<DeepLearningResultEntity> cellResult,
            List<object> images)
        {
            this.runcpu = isruncpu;
            this.modelPath = modelpath;
            this.visiondllPath = visiondllpath;
            this.runMode = runmode;
            // The result and image lists are kept by reference, so later changes made by the
            // caller through the same lists are seen here.
            this.cellVisionResult = cellResult;
            this.cellID = cellid;
            this.sourceImages = images;
        }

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
            // subscribed afterwards are not forwarded, and calling Init again adds them twice.
            Log.NewMsgEvent += NewMsgEvent;
            Log.Info("模型初始化");
            visionAction.InitModel(modelPath, runcpu);
            Log.Info("模型初始化结束");
            return true;
        }
    }
}
