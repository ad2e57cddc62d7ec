/*
 * Drives a USB3 Vision camera through VisionKitApi. Init finds the camera whose name contains the
 * configured serial. Open connects with a disconnect callback, registers ImageCallback and starts
 * grabbing. The SDK calls ImageCallback for each frame; it copies the pixels into a pinned buffer,
 * stores them in _Image and sets TrgWaitImage. GetImage and Trig wait on that event after an
 * optional software trigger. SetParam must run before Init and the trigger methods, because they
 * all read CameraParamEntity.
 */
using AI.Cameras.Entitys;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using VisionKitApi;
using VkCamera = VisionKitApi.Camera;

namespace AI.Cameras
{
    /// <summary>
    /// VisionKit相机控制（默认一个相机）
    /// </summary>
    internal class VisionKitCameraPart : CameraBase, ICameraPart
    {
        /// <summary>
        /// 参数实体
        /// </summary>
        private VisionKitCameraParamEntity CameraParamEntity;

        /// <summary>
        /// 相机实体
        /// </summary>
        private VkCamera camera;

  


        public override void Close()
        {
            if (camera == null)
                return;
            // Stops the grab before disconnecting and releasing.
            camera.VkCpStopGrab(0);
            camera.VkCpDisconnectCamera();
            camera.VkCpCameraRelease();
            camera = null;
        }

        public override CameraTrgMode CamTrgMode()
        {
           return CameraParamEntity.TRGMode.ToEnum<CameraTrgMode>();
        }

        public override void Open()
        {
            if (camera == null)
                return;
 
          
            // The return codes of connect, register and start are checked, so StateType
            // becomes Conn only if all succeed.
            var result = camera.VkCpConnectCamera(disconnectCallback, IntPtr.Zero);
            if (result != 0)
                return;

            result =camera.VkCpCallBackRegister(0, ImageCallback);
            if (result != 0)
                return;

            result = camera.VkCpStartGrab(0, 50, IntPtr.Zero);
            if (result != 0)
                return;

            StateType = CameraStateType.Conn;
        }

        public override List<string> FindCameras()
        {
            List<string> cameraNames = new List<string>();
            CardManager mgr = new CardManager();
            // For each USB3 Vision card, each camera name is cut at the first NUL in its 128-byte
            // buffer. A name of the form "a@b" adds b, so "Cam@SN123" adds "SN123". Names without
            // exactly one '@' are skipped, and a card with no cameras sets the state to UnInit.
            int CardNum = mgr.VkCpEnumCard(Device_Type.USB3VISION_DEVICE);
            byte[] Namebuff = new byte[128];
            for (int i = 0; i < CardNum; ++i)
            {
                mgr.VkCpCardNameGet(i, ref Namebuff[0], Namebuff.Length);
                //索引字符串
                string CardStr = Encoding.Default.GetString(Namebuff, 0, Namebuff.Length);
                int pos = CardStr.IndexOf((Char)0);
                string CardName = CardStr.Substring(0, pos);
                Card card = mgr.VkCpGetCard(CardStr);
                int CamNum = card.VkCpEnumCamera();
                if (CamNum == 0)
                {
                    StateType = CameraStateType.UnInit;
                    continue;
                }
                byte[] CamNameBuff = new byte[128];
                for (int j = 0; j < CamNum; ++j)
                {
                    card.VkCpCameraNameGet(j, ref CamNameBuff[0], CamNameBuff.Length);
                    string CamStr = Encoding.Default.GetString(CamNameBuff, 0, CamNameBuff.Length);
                    int pos1 = CamStr.IndexOf((Char)0);
                    string CamName = CamStr.Substring(0, pos1);
                    string[] infos = CamName.Split('@');
                    if (infos.Length == 2)
                        cameraNames.Add(infos[1]??"");
                }
            }
            // The found names replace the cached list.
            Cameras.Clear();
            Cameras.AddRange(cameraNames);

            return cameraNames;
        }
        private List<string> Cameras = new List<string>();
        /// <summary>
        /// 获取选择的相机名称
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        private VkCamera FindCamera(string name)
        {
            // Returns the first camera on any card whose NUL-trimmed name contains the trimmed
            // argument. This is a substring match, so "SN12" also matches "Cam@SN123". An empty or
            // null name, or no match, gives null.
            if (!string.IsNullOrEmpty(name))
            {
                CardManager mgr = new CardManager();
                int CardNum = mgr.VkCpEnumCard(Device_Type.USB3VISION_DEVICE);
                byte[] Namebuff = new byte[128];
                for (int i = 0; i < CardNum; ++i)
                {
                    mgr.VkCpCardNameGet(i, ref Namebuff[0], Namebuff.Length);
                    //索引字符串
                    string CardStr = Encoding.Default.GetString(Namebuff, 0, Namebuff.Length);
                    Card card = mgr.VkCpGetCard(CardStr);
                    int CamNum = card.VkCpEnumCamera();
                    byte[] CamNameBuff = new byte[128];
                    for (int j = 0; j < CamNum; ++j)
                    {
                        card.VkCpCameraNameGet(j, ref CamNameBuff[0], CamNameBuff.Length);
                        string CamStr = Encoding.Default.GetString(CamNameBuff, 0, CamNameBuff.Length);
                        int pos1 = CamStr.IndexOf((Char)0);
                        string CamName = CamStr.Substring(0, pos1);

                        if (CamName.Contains(name.Trim()))
                        {
                            VkCamera cam = card.VkCpGetCamera(CamStr);

                            return cam;
                        }
                    }
                }
            }
            return null;

        }

        /// <summary>
        /// 获取图像
        /// </summary>
        /// <returns></returns>
        public override ResultStuct GetImage()
        {

            // A fresh result is stored before the event is reset, and ImageCallback fills it. The
            // wait has no timeout: in Off or IO mode it returns only when a frame callback runs.
            _Image = new ResultStuct();
            _Image.CameraID = CameraParamEntity.SerialNumber.Value;
            _Image.CameraIndex = CameraParamEntity.CameraIndex.ToInt;
            _Image.CameraName = CameraParamEntity.CameraName.Value;

            TrgWaitImage.Reset();

            Trigger();

            TrgWaitImage.WaitOne();

            return _Image;
        }

        /// <summary>
        /// 触发相机
        /// </summary>
        private void Trigger()
        {
            switch (CameraParamEntity.TRGMode.ToEnum<CameraTrgMode>())
            {
                case CameraTrgMode.Off:
                    break;
                case CameraTrgMode.SoftWare:
                    // With camera null, result is a null int?, and null != 0 is true. That case
                    // therefore also counts as a failure and releases the waiter at once.
                    var  result =camera?.VkCpExecuteFeatureCommand("FrameSoftwareTrigger");
                    if (result!=0)
                    {
                        TrgWaitImage.Set();
                        Log.Info($"相机'{ID}'软触发失败");
                        //相机没有返回图片
                    }
              
                    break;
                case CameraTrgMode.IO:
                    break;
            }

        
        }

        /// <summary>
        /// 初始化
        /// </summary>
        public override void Init()
        {
            // When no camera matches, camera stays null and the state is unchanged, so Open then
            // does nothing.
            camera = FindCamera(CameraParamEntity.SerialNumber);
            if (camera != null)
            {
                StateType = CameraStateType.OK;

                Log.Info("相机Init");
            }
        }   

        /// <summary>
        /// 图片返回
        /// </summary>
        /// <param name="img"></param>
        /// <param name="context"></param>
        private void ImageCallback(Image img, IntPtr context)
        {
            // Runs on the SDK's thread for each frame once Open has registered it. The
            // exposure-complete event is raised on every call. A non-null image is copied into the
            // _Image that the current trigger created; a null image marks that result TimeOut. In
            // both cases TrgWaitImage is set to release the waiter.
            Log.Info("相机回调");
            UpDataExposereCompletEvent();
            if (img != null)
            {
                IsCallBack = true;
                Log.Info("相机返回图片");
                IMAGEINFO imgInfo =new IMAGEINFO();
                img.VkCpGetImageInfo(ref imgInfo);

                ImageStuct image = new ImageStuct();
 

                image.Height = (int)imgInfo.height;
                image.Width = (int)imgInfo.width;
                image.Type = imgInfo.imageType.ToString();
                // The buffer length comes from the SDK's required size, not from width times
                // height.
                image.ByteLenght = img.VkCpGetBuffNeed();
                image.Bits = 8;
                // Allocated pinned, so the address taken below stays valid for the buffer's life.
                image.Buffer = GC.AllocateArray<byte>(image.ByteLenght, pinned: true);


                Stopwatch sw = new Stopwatch();
                sw.Start();

                Log.Info($"相机图像数据：{imgInfo.width}---{imgInfo.height}--{image.ByteLenght}");

                Marshal.Copy(img.VkCpGetImageBuff(), image.Buffer, 0, image.ByteLenght);
                image.IntPtr = Marshal.UnsafeAddrOfPinnedArrayElement(image.Buffer, 0);


                sw.Stop();

                // Released only after Marshal.Copy, because the source pointer belongs to the SDK
                // image.
                img.VkCpImageRelease();
                _Image.Image = image;
                _Image.IsOK = true;
                _Image.StateType = CameraStateType.OK;

                TrgWaitImage.Set();
            }
            else
            {

                _Image.IsOK = false;
                _Image.StateType = CameraStateType.TimeOut;

                TrgWaitImage.Set();
            }

        }
    
        private void disconnectCallback(uint uevent, IntPtr context)
        {
            // Registered through VkCpConnectCamera in Open; it marks the camera DisConn and logs
            // the event.
            StateType = CameraStateType.DisConn;
            Log.Info("heart beat timeout");
            Console.WriteLine("heart beat timeout");
        }

        /// <summary>
        /// 白平衡
        /// </summary>
        private void SetBalance()
        {
        }

        /// <summary>
        /// 相机曝光时间
        /// </summary>
        private void SetExposureTime()
        {
        }

        /// <summary>
        /// 参数设置
        /// </summary>
        /// <param name="entity"></param>
        public override void SetParam(CameraParamEntity entity)
        {
            // A null or non-VisionKit entity gives a new default entity, so the field is never
            // left null.
            if (entity is VisionKitCameraParamEntity)
            {
                CameraParamEntity = entity as VisionKitCameraParamEntity;
            }
            else
            {
                CameraParamEntity = new VisionKitCameraParamEntity();
            }
        }

        /// <summary>
        /// 刷新参数
        /// </summary>
        /// <param name="entity"></param>
        public override void RushParam(CameraParamEntity entity)
        {
            // A null entity keeps the current parameters.
            if (entity != null)
            {
                SetParam(entity);
            }
            SetBalance();
            SetExposureTime();
        }

        /// <summary>
        /// Off mode only prepares a fresh result and returns without waiting. SoftWare and IO wait
        /// on TrgWaitImage, up to TokTime ms when that is positive (500 caps the wait at 500 ms)
        /// and with no limit otherwise. After the wait, a timeout is logged if no callback set
        /// IsCallBack, and the acquisition-complete event is raised.
        /// </summary>
        public override void Trig(double t = 800)
        {
           
            IsCallBack = false;


            TrgWaitImage.Reset();

            switch (CameraParamEntity.TRGMode.ToEnum<CameraTrgMode>())
            {
                case CameraTrgMode.Off:
                    _Image = new ResultStuct();
                    _Image.CameraID = CameraParamEntity.SerialNumber.Value;
                    _Image.CameraIndex = CameraParamEntity.CameraIndex.ToInt;
                    _Image.CameraName = CameraParamEntity.CameraName.Value;

                    break;
                case CameraTrgMode.SoftWare:
                    var result = camera?.VkCpExecuteFeatureCommand("FrameSoftwareTrigger");
                    // A failed trigger, or a missing camera, sets the event so the wait below
                    // returns at once.
                    if (result != 0)
                    {
                        TrgWaitImage.Set();
                        Log.Info($"相机'{ID}'软触发失败");
                        //相机没有返回图片
                    }
                    _Image = new ResultStuct();
                    _Image.CameraID = CameraParamEntity.SerialNumber.Value;
                    _Image.CameraIndex = CameraParamEntity.CameraIndex.ToInt;
                    _Image.CameraName = CameraParamEntity.CameraName.Value;

                    if (CameraParamEntity.TokTime.ToInt >0)
                    {
                        TrgWaitImage.WaitOne(CameraParamEntity.TokTime.ToInt);

                        if (!IsCallBack)
                            Log.Info($"相机'{ID}'超时'{CameraParamEntity.TokTime.ToInt}'返回");

                        UpDataAcquisitionCompleteEvent();
                    }
                    else
                    {
                        TrgWaitImage.WaitOne();
                        UpDataAcquisitionCompleteEvent();
                    }

                    break;
                case CameraTrgMode.IO:
                    // IO mode sends nothing and waits for a frame from the hardware trigger.
                    _Image = new ResultStuct();
                    _Image.CameraID = CameraParamEntity.SerialNumber.Value;
                    _Image.CameraIndex = CameraParamEntity.CameraIndex.ToInt;
                    _Image.CameraName = CameraParamEntity.CameraName.Value;
                    if (CameraParamEntity.TokTime.ToInt > 0)
                    {
                        TrgWaitImage.WaitOne(CameraParamEntity.TokTime.ToInt);

                        if (!IsCallBack)
                            Log.Info($"相机'{ID}'超时'{CameraParamEntity.TokTime.ToInt}'返回");

                        UpDataAcquisitionCompleteEvent();
                    }
                    else
                    {
                        TrgWaitImage.WaitOne();
                        if (!IsCallBack)
                            Log.Info($"相机'{ID}'超时'{t}'返回");

                        UpDataAcquisitionCompleteEvent();
                    }
                    break;
            }          
        }
    }
}
