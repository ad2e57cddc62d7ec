/*
 * Builds one Camera per configured entry and merges their callbacks into events that cover the
 * whole set. Exposure and acquisition callbacks from each camera go into two shared lists. When a
 * list reaches the number of cameras, ExposureCompletEvent or NewImagesEvent fires. GetImages
 * reads all cameras one after another, while TrigerImages starts one thread per camera and returns
 * at once, leaving the results to the events. Both clear the two lists first, and SetParam must
 * run before either.
 */
using AI.Cameras.Entitys;
using HalconDotNet;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace AI.Cameras
{
    public class CameraHelp
    {
        /// <summary>
        /// 相机状态类型
        /// </summary>
        public CameraStateType StateType { get; set; } = CameraStateType.UnInit;
        public event Action ExposureCompletEvent;
        public event Action<List<ResultStuct>> NewImagesEvent;
        public event Action<string> NewMsgEvent;
        public int CurrImageIndex = 0;
        public CameraHelp()
        {
            cameras = new List<Camera>();
            Log.NewMsgEvent += Log_NewMsgEvent;
        }

        private void Log_NewMsgEvent(string obj)
        {
            this.NewMsgEvent?.Invoke(obj);
        }

        /// <summary>
        /// 配置
        /// </summary>
        public void SetParam()
        {
            Config.ReadConfig();
            foreach (var item in Config.CameraConfig.Cameras)
            {
                // Handlers are attached before SetParams because the camera passes on only the
                // handlers present when its device is created.
                Camera camera = new Camera();//初始化Camera实例
                camera.ExposureComplet += Help_ExposureComplete; //添加相机曝光完成回调
                camera.AcquisitionCompleteEvent += Help_AcquisitionCompleteEvent;//添加相机采集完成回调
                camera.SetParams(item);//设置参数
                cameras.Add(camera);//cameras集合添加相机
            }
        }
        /// <summary>
        /// 相机采集完成回调
        /// </summary>
        /// <param name="obj"></param>
        private void Help_AcquisitionCompleteEvent(ResultStuct obj)
        {
            Log.Info("采图回调");
            lock (AcquisitionCompletes)
            {
                AcquisitionCompletes.Add(obj);//AcquisitionCompletes集合中添加相机采集到的图像
                                              //当cameras集合中相机个数等于AcquisitionCompletes集合中相机数量时进行下一步
                if (AcquisitionCompletes.Count == cameras.Count)
                {
                    // The batch is copied before clearing so listeners keep their own list. For
                    // example, with three cameras the third callback raises the event and the list
                    // starts again empty. Results stay in arrival order, not CameraIndex order.
                    List<ResultStuct> images = new List<ResultStuct>();
                    images.AddRange(AcquisitionCompletes);
                    AcquisitionCompletes.Clear();
                    NewImagesEvent?.Invoke(images);
                }

            }
        }
        List<object> exposedCameraIds = new List<object>();
        List<ResultStuct> AcquisitionCompletes = new List<ResultStuct>();

        /// <summary>
        /// 相机曝光完成回调
        /// </summary>
        /// <param name="obj">相机ID</param>
        private void Help_ExposureComplete(string obj)
        {
            Log.Info("曝光回调" + obj);
            lock (exposedCameraIds)
            {
                exposedCameraIds.Add(obj);//exposedCameraIds集合中添加相机ID
                Log.Info(string.Format("曝光回调:{0}-----{1}", exposedCameraIds?.Count, cameras.Count));
                //当cameras集合中相机个数等于exposedCameraIds集合中相机数量时,执行ExposureCompletEvent事件
                if (exposedCameraIds.Count == cameras.Count)
                {
                    // IDs are not deduplicated, and only GetImages and TrigerImages empty the
                    // list. So the event fires once, when the count first equals the camera count,
                    // and later callbacks push the count past it.
                    ExposureCompletEvent?.Invoke();
                }
            }

        }

        /// <summary>
        /// 打开相机
        /// </summary>
        public void Open()
        {
            //打开所有的相机
            foreach (Camera camera in cameras)
            {
                camera.Open();
            }
        }
        /// <summary>
        /// 关闭相机
        /// </summary>
        public void Close()
        {
            //释放所有的相机
            foreach (Camera camera in cameras)
            {
                camera.Close();
                // State becomes DisConn whether or not a camera's Close succeeded. With no cameras
                // it stays unchanged.
                StateType = CameraStateType.DisConn;
            }
        }

        /// <summary>
        /// 获取所有的相机的一张图片
        /// </summary>
        /// <returns></returns>
        public List<ResultStuct> GetImages()
        {
            exposedCameraIds.Clear();
            AcquisitionCompletes.Clear();
            List<ResultStuct> images = new List<ResultStuct>();
            foreach (var item in cameras)
            {
                images.Add(item.GetImage());
            }
            // Sorting by CameraIndex makes the order follow the configured indices rather than the
            // list order.
            images = images.OrderBy(o => o.CameraIndex).ToList();
            return images;
        }

        /// <summary>
        /// 外触发获取所有的相机的一张图片
        /// </summary>
        /// <returns></returns>
        public void TrigerImages()
        {
            exposedCameraIds.Clear();
            AcquisitionCompletes.Clear();
            List<ResultStuct> images = new List<ResultStuct>();
            foreach (var item in cameras)
            {
                // Each thread captures its own loop camera. TrigerImage may block while it waits
                // for a frame, so separate threads let all cameras wait in parallel.
                Thread thread = new Thread(() =>
                    {
                        item.TrigerImage();
                    });
                thread.Start();
            }
        }

        private List<Camera> cameras = new List<Camera>();
    }
}
