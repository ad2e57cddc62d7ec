/*
 * Drives a camera through the ThridLibray SDK, and SetParam must come first because Init,
 * CamTrgMode and Trig read _setting. Init opens the first enumerated device, sets its trigger
 * source, hooks OnImageGrabbed, and starts the SDK grab loop and a background ShowThread. The SDK
 * callback raises the exposure event and queues a cloned frame under m_mutex. ShowThread takes the
 * newest queued frame, converts it through a Bitmap into _Image and, for Mono8, sets TrgWaitImage.
 * Trig resets that event, triggers or waits, then raises the acquisition event with _Image even
 * after a timeout.
 */
using System;
using System.Runtime.InteropServices;
using ThridLibray;
using System.Threading;
using System.Collections.Generic;
using System.Linq;
using HalconDotNet;
using AI.Cameras.Entitys;

namespace AI.Cameras
{
    sealed class DaHuaCameraPart : CameraBase, ICameraPart
    {
        /// <summary>
        /// Stays null until SetParam runs, and CamTrgMode, Init and Trig all dereference it.
        /// </summary>
        private DaHuaCameraParamEntity _setting;
        List<IDeviceInfo> m_devInfoList;
        /// <summary>
        /// Frames passed from the SDK callback thread to ShowThread. Adding a frame and the
        /// take-and-clear step both hold m_mutex.
        /// </summary>
        List<IGrabbedRawData> m_frameList = new List<IGrabbedRawData>();
        static bool m_bGrabbing;
        IDevice m_camera = null;
        Thread renderThread = null;
        /// <summary>
        /// ShowThread runs while this is true. Close clears it and then joins the thread.
        /// </summary>
        bool m_bShowLoop = true;

        public DaHuaCameraPart()
        {

        }
        public override CameraTrgMode CamTrgMode()
        {
            return _setting.TRGMode.ToEnum<CameraTrgMode>();
        }

        public override void Init()
        {
            Log.Info("***相机开始初始化***");
            // If no device is found, Init returns with m_camera still null and no render thread
            // started.
            m_devInfoList = Enumerator.EnumerateDevices();
            if (m_devInfoList.Count == 0)
            {
                Log.Info("***没有查找到相机***");
                return;
            }
            m_camera = Enumerator.GetDeviceByIndex(0);
            // If the device will not open, Init returns with m_camera set but closed. Trig later
            // retries Open when IsOpen is false.
            if (!m_camera.Open())
            {
                Log.Info("***开启相机失败***");
                return;
            }
            Log.Info("***开启相机成功***");
            // IO mode triggers from hardware Line1, and SoftWare mode from ExecuteSoftwareTrigger
            // in Trig. Any other mode leaves the trigger settings untouched.
            if (_setting.TRGMode.ToEnum<CameraTrgMode>() == CameraTrgMode.IO)
            {
                m_camera.TriggerSet.Open(TriggerSourceEnum.Line1);
            }
            else if (_setting.TRGMode.ToEnum<CameraTrgMode>() == CameraTrgMode.SoftWare)
            {
                m_camera.TriggerSet.Open(TriggerSourceEnum.Software);
            }


            // The handler is attached before grabbing starts so the first frames reach
            // OnImageGrabbed.
            m_camera.StreamGrabber.SetBufferCount(8);
            m_camera.StreamGrabber.ImageGrabbed += OnImageGrabbed;


            if (m_camera.GrabUsingGrabLoopThread())
            {
                Log.Info("***相机开始采集***");
            }
            // The render thread starts even if the grab loop failed to start. As a background
            // thread it does not keep the process alive.
            renderThread = new Thread(ShowThread);
            renderThread.IsBackground = true;
            renderThread.Start();
        }
        public override void Open()
        {
        }

        /// <summary>
        /// Hides the inherited public IsCallBack, and code in this class uses this field.
        /// ShowThread sets it when it takes a frame and Trig clears it before waiting, so after the
        /// wait it shows whether any frame was taken.
        /// </summary>
        bool IsCallBack = false;
        private void OnImageGrabbed(Object sender, GrabbedEventArgs e)
        {
            // Raised on the SDK's grab thread before the frame is stored, so a listener can see
            // the exposure before ShowThread has converted the image.
            this.UpDataExposereCompletEvent();



            Log.Info("***码流数据回调***");
            m_mutex.WaitOne();
            // A clone is stored rather than the callback's own result object.
            m_frameList.Add(e.GrabResult.Clone());
            m_mutex.ReleaseMutex();
        }
        System.Threading.Mutex m_mutex = new Mutex();
        System.DateTime TrgTime = System.DateTime.Now;
        UInt32 g_nPayloadSize = 0;


        private void ShowThread()
        {
            // The size comes from g_nPayloadSize. Inside the loop, pRGBBuffer is repointed at each
            // frame's locked bitmap data.
            IntPtr pRGBBuffer = Marshal.AllocHGlobal((Int32)(g_nPayloadSize * 3));
            if (pRGBBuffer == IntPtr.Zero)
            {
                return;
            }


            while (m_bShowLoop)
            {
                // Polls every 10 ms while no frame is queued.
                if (m_frameList.Count == 0)
                {
                    Thread.Sleep(10);
                    continue;
                }

                // Set as soon as a frame is taken, so Trig sees a callback even if the conversion
                // below fails or the format is unsupported.
                IsCallBack = true;

                m_mutex.WaitOne();
                // Only the newest frame is kept. For example, with three frames queued the third
                // is converted and the other two are dropped.
                IGrabbedRawData rawData = m_frameList.ElementAt(m_frameList.Count - 1);
                Log.Info(String.Format("采图成功,{0}X{1}", rawData.Width, rawData.Height));
                m_frameList.Clear();
                m_mutex.ReleaseMutex();
                GC.Collect();

                try
                {
                    Log.Info("图像转码成bitmap图像");
                    System.Drawing.Bitmap bitmap = rawData.ToBitmap(false);
                    // Mono8 frames are locked as 8-bit indexed, one byte per pixel. Every other
                    // format is locked as 32-bit RGB, four bytes per pixel. In both cases
                    // pRGBBuffer then points at the locked pixels.
                    if (rawData.PixelFmt == GvspPixelFormatType.Mono8)
                    {//黑白相机 
                        Log.Info("图像格式为黑白mono8格式");
                        bitmap = rawData.ToBitmap(false);
                        System.Drawing.Imaging.BitmapData bmpData = bitmap.LockBits(new System.Drawing.Rectangle(0, 0, bitmap.Width, bitmap.Height)
                            , System.Drawing.Imaging.ImageLockMode.ReadWrite, System.Drawing.Imaging.PixelFormat.Format8bppIndexed);
                        pRGBBuffer = bmpData.Scan0;
                    }
                    else
                    { //彩色相机    
                        Log.Info("图像格式为彩色格式");
                        System.Drawing.Imaging.BitmapData bmpData = bitmap.LockBits(new System.Drawing.Rectangle(0, 0, bitmap.Width, bitmap.Height)
                            , System.Drawing.Imaging.ImageLockMode.ReadWrite, System.Drawing.Imaging.PixelFormat.Format32bppRgb);
                        pRGBBuffer = bmpData.Scan0;


                    }

                    Log.Info(String.Format("采图成功:{0}", rawData.PixelFmt));
                    IntPtr pBayerBuffer = IntPtr.Zero;
                    HObject image = new HObject();
                    HObject imageC = new HObject();
                    switch (rawData.PixelFmt)
                    {
                        case GvspPixelFormatType.BayerGB8:
                            Log.Info("当前为彩色相机GB8模式");
                            pBayerBuffer = pRGBBuffer;
                            HOperatorSet.GenImage1Extern(out image, "byte", rawData.Width, rawData.Height, pBayerBuffer, IntPtr.Zero);
                            HOperatorSet.CfaToRgb(image, out imageC, "bayer_bg", "bilinear");
                            _Image.IsOK = true;
                            _Image.Image = new ImageStuct();
                            // Copies Width*Height*3 bytes straight from the locked data; for
                            // example, 640x480 gives 921,600 bytes.
                            _Image.Image.Buffer = new byte[rawData.Width * rawData.Height * 3];
                            Marshal.Copy(pBayerBuffer, _Image.Image.Buffer, 0, rawData.Width * rawData.Height * 3);
                            _Image.Image.Width = rawData.Width;
                            _Image.Image.Height = rawData.Height;
                            _Image.Image.IntPtr = pRGBBuffer;
                            _Image.Image.Type = "RGB";
                            break;
                        case GvspPixelFormatType.RGB8:
                            Log.Info("当前为彩色相机RGB模式");
                            pBayerBuffer = pRGBBuffer;
                            HOperatorSet.GenImageInterleaved(out image, pBayerBuffer, "rgb", rawData.Width, rawData.Height, -1, "byte", 0, 0, 0, 0, -1, 0);
                            _Image.IsOK = true;
                            _Image.Image = new ImageStuct();
                            _Image.Image.Buffer = new byte[rawData.Width * rawData.Height * 3];
                            Marshal.Copy(pBayerBuffer, _Image.Image.Buffer, 0, rawData.Width * rawData.Height * 3);
                            _Image.Image.Width = rawData.Width;
                            _Image.Image.Height = rawData.Height;
                            _Image.Image.IntPtr = pRGBBuffer;
                            _Image.Image.Type = "RGB";
                            break;
                        case GvspPixelFormatType.BayerBG8:
                            Log.Info("当前为彩色相机BG8模式");
                            pBayerBuffer = pRGBBuffer;
                            HOperatorSet.GenImage1Extern(out image, "byte", rawData.Width, rawData.Height, pBayerBuffer, IntPtr.Zero);
                            HOperatorSet.CfaToRgb(image, out imageC, "bayer_bg", "bilinear");
                            _Image.IsOK = true;
                            _Image.Image = new ImageStuct();
                            _Image.Image.Buffer = new byte[rawData.Width * rawData.Height * 3];
                            Marshal.Copy(pBayerBuffer, _Image.Image.Buffer, 0, rawData.Width * rawData.Height * 3);
                            _Image.Image.Width = rawData.Width;
                            _Image.Image.Height = rawData.Height;
                            _Image.Image.IntPtr = pRGBBuffer;
                            _Image.Image.Type = "RGB";
                            break;
                        case GvspPixelFormatType.BayerRG8:
                            Log.Info("当前为彩色相机RG8模式");
                            pBayerBuffer = pRGBBuffer;
                            // Unlike the other colour cases, the HALCON image here is built from
                            // the bitmap's dimensions as bgrx. Only Width*Height bytes are copied,
                            // for example 307,200 for 640x480.
                            HOperatorSet.GenImageInterleaved(out image, pBayerBuffer, "bgrx", bitmap.Width, bitmap.Height, -1, "byte", 0, 0, 0, 0, -1, 0);
                            HOperatorSet.CfaToRgb(image, out imageC, "bayer_rg", "bilinear");
                            _Image.IsOK = true;
                            _Image.Image = new ImageStuct();
                            _Image.Image.Buffer = new byte[rawData.Width * rawData.Height];
                            Marshal.Copy(pRGBBuffer, _Image.Image.Buffer, 0, rawData.Width * rawData.Height);
                            _Image.Image.Width = rawData.Width;
                            _Image.Image.Height = rawData.Height;
                            _Image.Image.IntPtr = pRGBBuffer;
                            _Image.Image.Type = "RGB";
                            break;
                        case GvspPixelFormatType.Mono8:
                            Log.Info("当前为黑白相机Mono8模式");
                            pBayerBuffer = pRGBBuffer;
                            bool channel = rawData.PixelFmt == GvspPixelFormatType.Mono8;
                            _Image.IsOK = true;
                            _Image.Image = new ImageStuct();
                            _Image.Image.Buffer = new byte[rawData.Width * rawData.Height];
                            Marshal.Copy(pRGBBuffer, _Image.Image.Buffer, 0, rawData.Width * rawData.Height);
                            _Image.Image.Width = rawData.Width;
                            _Image.Image.Height = rawData.Height;
                            _Image.Image.IntPtr = pRGBBuffer;
                            _Image.Image.Type = "Gray";
                            // Only the Mono8 branch signals TrgWaitImage. For other formats a
                            // waiting Trig returns only through its timeout, or never in IO mode
                            // without a TokTime.
                            TrgWaitImage.Set();
                            break;
                        default:
                            Log.Info("相机图像格式不支持");
                            // This return leaves ShowThread itself, so after one unsupported frame
                            // no further frames are converted.
                            return;

                    }



                }
                catch (Exception ex)
                {
                    // Conversion errors are logged and the loop moves on to the next frame.
                    Log.Info(ex.ToString());
                }



            }
        }

        private void SetCallback()
        {

        }
        /// <summary>
        /// The handler is removed before ShutdownGrab so no callback arrives during teardown. A
        /// null device throws into the catch, which passes it to Catcher.Show and skips stopping
        /// the render thread.
        /// </summary>
        public override void Close()
        {
            try
            {
                // 判断设备句柄是否为空
                if (m_camera == null)
                {
                    throw new InvalidOperationException("Device is invalid");
                }
                m_camera.StreamGrabber.ImageGrabbed -= OnImageGrabbed;
                // 结束抓图
                m_camera.ShutdownGrab();
                // 关闭设备
                m_camera.Close();
                if (m_camera != null)
                {
                    m_camera.Dispose();
                    m_camera = null;
                }


                // Join waits until ShowThread sees the cleared flag, which is at most one 10 ms
                // sleep or one conversion later.
                m_bShowLoop = false;
                renderThread.Join();
            }
            catch (Exception exception)
            {
                Catcher.Show(exception);
            }
        }

        public override ResultStuct GetImage()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// A DaHua entity is kept as it is. Any other non-null entity is replaced by a default
        /// DaHuaCameraParamEntity, and null keeps the previous setting.
        /// </summary>
        public override void SetParam(CameraParamEntity entity)
        {

            if (entity is DaHuaCameraParamEntity)
                _setting = entity as DaHuaCameraParamEntity;
            else if (entity != null)
                _setting = new DaHuaCameraParamEntity();
        }
        /// <summary>
        /// The entity argument is not read. Fixed values go to the device: auto gain off, heartbeat
        /// timeout 500 and frame rate 7.0. A failure to set the last two is only logged.
        /// </summary>
        public override void RushParam(CameraParamEntity entity)
        {
            using (IEnumParameter parameter = m_camera.ParameterCollection[new EnumName("GainAuto")])
            {
                parameter.SetValue("Off");   // 关闭自动增益
            }
            Log.Info("***设置心跳***");
            using (IIntegraParameter parameter = m_camera.ParameterCollection[new IntegerName("GevHeartbeatTimeout")])
            {
                if (!parameter.SetValue(500))
                {
                    Log.Info("***设置心跳失败***");
                }
            }



            Log.Info("***设置帧率***");

            using (IFloatParameter parameter = m_camera.ParameterCollection[new FloatName("AcquisitionFrameRate")])
            {
                if (!parameter.SetValue(7.0))
                {
                    Log.Info("***设置帧率失败***");
                }
                else
                {
                    Log.Info("***设置帧率成功***");
                }
            }
        }

        public override List<string> FindCameras()
        {
            throw new NotSupportedException();
        }

        public override void Trig(double t=800)
        {
            // Resetting first stops a signal from an earlier frame from ending this wait.
            TrgWaitImage.Reset();
            IsCallBack = false;
            if (!m_camera.IsOpen)
            {
                m_camera.Open();
            }
            switch (_setting.TRGMode.ToEnum<CameraTrgMode>())
            {
                // Off mode triggers nothing and raises no event. _Image becomes a failed result
                // that carries the camera's name, index and serial number.
                case CameraTrgMode.Off:
                    _Image = new ResultStuct();
                    _Image.IsOK = false;
                    _Image.CameraName = _setting.CameraName;
                    _Image.CameraIndex = _setting.CameraIndex;
                    _Image.CameraID = _setting.SerialNumber;
                    break;
                case CameraTrgMode.SoftWare:
                    // _Image is not renewed here, so after a timeout the acquisition event carries
                    // the last frame ShowThread wrote.
                    m_camera.ExecuteSoftwareTrigger();
                    Log.Info("[相机]" + GetType().Name + "开始采集");
                    // A positive TokTime sets the wait in milliseconds; otherwise t is used, 800
                    // by default.
                    if (_setting.TokTime.ToInt > 0)
                    {
                        TrgWaitImage.WaitOne(_setting.TokTime.ToInt);
                        if (!IsCallBack)
                        {
                            Log.Info(string.Format("相机'{0}'超时'{1}'返回", ID, _setting.TokTime.ToInt));
                            //超时后仍然返回图片
                        }
                        this.UpDataAcquisitionCompleteEvent();
                    }
                    else
                    {
                        TrgWaitImage.WaitOne((int)t);
                        if (!IsCallBack)
                        {
                            Log.Info(string.Format("相机'{0}'超时'{1}'返回", ID, t));
                            //超时后仍然返回图片
                        }
                        this.UpDataAcquisitionCompleteEvent();
                    }
                    break;
                case CameraTrgMode.IO:
                    // ShowThread fills Image and IsOK on this same object, so the identity fields
                    // set here are kept in the event.
                    _Image = new ResultStuct();
                    _Image.IsOK = false;
                    _Image.CameraName = _setting.CameraName;
                    _Image.CameraIndex = _setting.CameraIndex;
                    _Image.CameraID = _setting.SerialNumber;
                    Log.Info("[相机]等待" + GetType().Name + "[cell.ID]外触发采集完成");
                    if (_setting.TokTime.ToInt > 0)
                    {
                        TrgWaitImage.WaitOne(_setting.TokTime.ToInt);
                        if (!IsCallBack)
                        {
                            Log.Info(string.Format("相机'{0}'超时'{1}'返回", ID, _setting.TokTime.ToInt));
                            //超时后仍然返回图片
                        }
                        this.UpDataAcquisitionCompleteEvent();
                    }
                    else
                    {
                        // When TokTime is not positive, the IO wait has no timeout and returns
                        // only once TrgWaitImage is set.
                        TrgWaitImage.WaitOne();
                        if (!IsCallBack)
                        {
                            Log.Info(string.Format("相机'{0}'超时'{1}'返回", ID, t));
                            //超时后仍然返回图片
                        }
                        this.UpDataAcquisitionCompleteEvent();
                    }
                    break;
            }
        }
    }
}
