/*
 * Drives a GigE or USB3 camera through the MvCamCtrl SDK. Init enumerates devices and finds the
 * one whose serial matches the setting. It creates and opens that device, sets continuous
 * acquisition and applies the trigger mode. Open starts a background thread that polls for frames
 * while m_bGrabbing is true, copies each frame into the shared _Image and signals TrgWaitImage.
 * GetImage and Trig prepare a fresh _Image, reset the event, send a software trigger when
 * configured, and wait on that event. Close stops and joins the thread, then closes the device.
 * SetParam must run before Init, because Init and every trigger path read _setting.
 */
using AI.Cameras.Entitys;
using MvCamCtrl.NET;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading;

namespace AI.Cameras
{
    /// <summary>
    /// 海康相机
    /// </summary>
    internal class HikvisionCameraPart : CameraBase, ICameraPart
    {
        /// <summary>
        /// 参数实体
        /// </summary>
        private HikVisonCameraParamEntity _setting;

        /// <summary>
        /// 设备列表
        /// </summary>
        MyCamera.MV_CC_DEVICE_INFO_LIST m_stDeviceList;

        /// <summary>
        /// 相机控件实例类（被赋值）
        /// </summary>
        MyCamera m_MyCamera;

        /// <summary>
        /// 是否抓图（true：是,false：否（相机主动发送图像））
        /// </summary>
        bool m_bGrabbing;

        /// <summary>
        /// 图像结构体
        /// </summary>
        MyCamera.MV_FRAME_OUT_INFO_EX m_stFrameInfo = new MyCamera.MV_FRAME_OUT_INFO_EX();

        /// <summary>
        /// 主动接收图像线程
        /// </summary>
        private Thread m_hReceiveThread = null;


        /// <summary>
        /// The receive thread replaces this with a pinned array sized from the camera's
        /// PayloadSize, and locks on that new array around each frame read.
        /// </summary>
        byte[] m_BufForDriver = new byte[3000000];

        /// <summary>
        /// 构造
        /// </summary>
        public HikvisionCameraPart() 
        {
            m_stDeviceList = new MyCamera.MV_CC_DEVICE_INFO_LIST();
        }
     
        /// <summary>
      /// ch:显示错误信息 | en:Show error message
      /// </summary>
      /// <param name="csMessage">错误信息</param>
      /// <param name="nErrorNum">错误号</param>
        private void ShowErrorMsg(string csMessage, int nErrorNum)
        {
            // A nonzero code is appended in hexadecimal, so code 255 gives "msg: Error =FF". A
            // known SDK code then also gets its text, and the message goes to Log and to the
            // console.
            string errorMsg;
            if (nErrorNum == 0)
            {
                errorMsg = csMessage;
            }
            else
            {
                errorMsg = csMessage + ": Error =" + String.Format("{0:X}", nErrorNum);
            }

            switch (nErrorNum)
            {
                case MyCamera.MV_E_HANDLE: errorMsg += " Error or invalid handle "; break;
                case MyCamera.MV_E_SUPPORT: errorMsg += " Not supported function "; break;
                case MyCamera.MV_E_BUFOVER: errorMsg += " Cache is full "; break;
                case MyCamera.MV_E_CALLORDER: errorMsg += " Function calling order error "; break;
                case MyCamera.MV_E_PARAMETER: errorMsg += " Incorrect parameter "; break;
                case MyCamera.MV_E_RESOURCE: errorMsg += " Applying resource failed "; break;
                case MyCamera.MV_E_NODATA: errorMsg += " No data "; break;
                case MyCamera.MV_E_PRECONDITION: errorMsg += " Precondition error, or running environment changed "; break;
                case MyCamera.MV_E_VERSION: errorMsg += " Version mismatches "; break;
                case MyCamera.MV_E_NOENOUGH_BUF: errorMsg += " Insufficient memory "; break;
                case MyCamera.MV_E_UNKNOW: errorMsg += " Unknown error "; break;
                case MyCamera.MV_E_GC_GENERIC: errorMsg += " General error "; break;
                case MyCamera.MV_E_GC_ACCESS: errorMsg += " Node accessing condition error "; break;
                case MyCamera.MV_E_ACCESS_DENIED: errorMsg += " No permission "; break;
                case MyCamera.MV_E_BUSY: errorMsg += " Device is busy, or network disconnected "; break;
                case MyCamera.MV_E_NETER: errorMsg += " Network error "; break;
            }

            Log.Info($"[相机]{_setting.CameraName}:{errorMsg}");

             Console.WriteLine(errorMsg);
        }

        /// <summary>
        /// 初始化
        /// </summary>
        public override void Init()
        {
            int nRet;

            // An exception from the SDK during enumeration marks the camera UnInit and stops. A
            // nonzero return code stops without changing the state.
            try
            {
                //   ch:枚举相机 | en:Enum camera
                nRet = MyCamera.MV_CC_EnumDevices_NET(MyCamera.MV_GIGE_DEVICE | MyCamera.MV_USB_DEVICE, ref m_stDeviceList);
            }
            catch (Exception e)
            {
                StateType = CameraStateType.UnInit;
                return;
            }


            if (0 != nRet)
            {

                return;
            }

            //   ch:创建设备 | en:Create device
            int cameraIndex = FindCamera(_setting.SerialNumber.Value);
            // The native device info at that position is copied into a managed struct so it can be
            // passed by reference to CreateDevice.
            MyCamera.MV_CC_DEVICE_INFO device = (MyCamera.MV_CC_DEVICE_INFO)Marshal.PtrToStructure(m_stDeviceList.pDeviceInfo[cameraIndex], typeof(MyCamera.MV_CC_DEVICE_INFO));
            // The SDK object is created once and reused by later Init calls.
            if (null == m_MyCamera)
            {
                m_MyCamera = new MyCamera();
                if (null == m_MyCamera)
                {

                    return;
                }
            }

            nRet = m_MyCamera.MV_CC_CreateDevice_NET(ref device);
            if (0 != nRet)
            {

                return;
            }

            //   ch:打开设备 | en:Open device
            nRet = m_MyCamera.MV_CC_OpenDevice_NET();
            if (0 != nRet)
            {
                // The handle created above is destroyed before returning, so a failed open leaves
                // no device handle behind.
                m_MyCamera.MV_CC_DestroyDevice_NET();

                ShowErrorMsg("Device open fail!", nRet);

                return;
            }
            // The state becomes OK as soon as the device is open. RushParam with no argument keeps
            // the current _setting and applies its trigger mode.
            StateType = CameraStateType.OK;

            // ch:设置采集模式：连续
            m_MyCamera.MV_CC_SetEnumValue_NET("AcquisitionMode", (uint)MyCamera.MV_CAM_ACQUISITION_MODE.MV_ACQ_MODE_CONTINUOUS);

            RushParam();
        }

        /// <summary>
        /// 打开
        /// </summary>
        public override void Open()
        {
            // ch:开启抓图 || en: start grab image
            m_bGrabbing = true;
            // The thread is started before StartGrabbing. If grabbing fails, the flag is cleared
            // and Join waits for the loop to end before the error is reported.
            m_hReceiveThread = new Thread(ReceiveThreadProcess);
            m_hReceiveThread.Start();

            m_stFrameInfo.nFrameLen = 0;//取流之前先清除帧长度
            m_stFrameInfo.enPixelType = MyCamera.MvGvspPixelType.PixelType_Gvsp_Undefined;

            int nRet = m_MyCamera.MV_CC_StartGrabbing_NET();
            if (MyCamera.MV_OK != nRet)
            {
                m_bGrabbing = false;
                m_hReceiveThread.Join();
                ShowErrorMsg("Start Grabbing Fail!", nRet);
            }
            else
                StateType = CameraStateType.Conn;
        }

        /// <summary>
        /// 相机触发方式
        /// </summary>
        /// <returns></returns>
        public override CameraTrgMode CamTrgMode()
        {
            return _setting.TRGMode.ToEnum<CameraTrgMode>();
        }

        /// <summary>
        /// 刷新相机参数
        /// </summary>
        /// <param name="value"></param>
        public override void RushParam(CameraParamEntity paramEntity = null)
        {

            // A null entity keeps the current _setting. The trigger mode is applied again in
            // either case.
            if (paramEntity != null)
            {
                SetParam(paramEntity);
            }

            SetTrigMode();
        }

        /// <summary>
        /// 抓图线程
        /// </summary>
        private void ReceiveThreadProcess()
        {
            // PayloadSize is read once per run of the thread, so the frame buffer keeps this size
            // until the next Open.
            MyCamera.MVCC_INTVALUE stParam = new MyCamera.MVCC_INTVALUE();
            int nRet = m_MyCamera.MV_CC_GetIntValue_NET("PayloadSize", ref stParam);
            if (MyCamera.MV_OK != nRet)
            {
                ShowErrorMsg("Get PayloadSize failed", nRet);
                return;
            }
            ShowErrorMsg("ReceiveThreadProcess!1", nRet);
            uint nPayloadSize = stParam.nCurValue;    //获取数据包大小

            // Allocated pinned, so the same pointer stays valid for every frame read by this
            // thread.
            m_BufForDriver = GC.AllocateArray<byte>((int)nPayloadSize, pinned: true);
            IntPtr pData = Marshal.UnsafeAddrOfPinnedArrayElement(m_BufForDriver, 0);
    
            if (pData == IntPtr.Zero)
            {
                return;
            }
            ShowErrorMsg("ReceiveThreadProcess!2", nRet);
            MyCamera.MV_FRAME_OUT_INFO_EX stFrameInfo = new MyCamera.MV_FRAME_OUT_INFO_EX();
            // Each pass waits up to 1000 ms for a frame. A timeout or error simply loops again, so
            // the loop ends only when m_bGrabbing becomes false.
            while (m_bGrabbing)
            {
                lock (m_BufForDriver)
                {
                    nRet = m_MyCamera.MV_CC_GetOneFrameTimeout_NET(pData, nPayloadSize, ref stFrameInfo, 1000);
                }

                if (nRet == MyCamera.MV_OK)
                {
                    // IsCallBack lets Trig tell whether a frame arrived before its wait ended. The
                    // exposure-complete event is raised before the frame is copied.
                    IsCallBack = true;
                    UpDataExposereCompletEvent();

                    ShowErrorMsg("ReceiveThreadProcess!——start", nRet);
                    // Fills the result that GetImage or Trig last created. Buffer receives a
                    // managed copy of the full payload, while IntPtr keeps pointing at the driver
                    // buffer that the next frame overwrites.
                    _Image.IsOK = true;
                    _Image.Image = new ImageStuct();
                    _Image.Image.Bits = 8;
                    _Image.Image.ByteLenght =(int) nPayloadSize;
                    _Image.Image.Height = stFrameInfo.nHeight;
                    _Image.Image.Width = stFrameInfo.nWidth;
                    _Image.Image.Type = stFrameInfo.enPixelType.ToString();
                    _Image.Image.Buffer = new byte[_Image.Image.ByteLenght];
                    Marshal.Copy(pData, _Image.Image.Buffer, 0, _Image.Image.ByteLenght);
                    _Image.Image.IntPtr = pData;

                    ShowErrorMsg("ReceiveThreadProcess!图片长度："+ _Image.Image.Height.ToString() + "-" + _Image.Image.Width.ToString(), 1);
                    // Releases the GetImage or Trig call that is waiting on this event.
                    TrgWaitImage.Set();

                    ShowErrorMsg("ReceiveThreadProcess! ----end", 0);
                }
            }
        }
   

        /// <summary>
        /// 设置曝光时间
        /// </summary>
        private void SetExposureTime()
        {
            int result = 0;
            // Auto exposure is set to 0 before the fixed time is written. A null ExposureTime uses
            // 800 µs, and any exception while setting it is ignored.
            m_MyCamera.MV_CC_SetEnumValue_NET("ExposureAuto", 0);
            try
            {
                float fValue = (float)(_setting.ExposureTime == null ? 800 : (int)_setting.ExposureTime);//曝光时间 单位us
                result = m_MyCamera.MV_CC_SetFloatValue_NET("ExposureTime", fValue);
            }
            catch (Exception ex)
            {
            }
        }
        /// <summary>
        /// 设置相机触发模式
        /// </summary>
        private void SetTrigMode()
        {
            // Off disables triggering, so the camera streams frames continuously to the receive
            // thread. SoftWare and IO both write TriggerSelector 6 and turn TriggerMode on. Only
            // SoftWare sets the source; IO keeps the camera's current source, which SetOutLine is
            // able to choose.
            var value = _setting.TRGMode.ToEnum<CameraTrgMode>();
            switch (value)
            {
                case CameraTrgMode.Off:
                    m_MyCamera.MV_CC_SetEnumValue_NET("TriggerMode", (uint)MyCamera.MV_CAM_TRIGGER_MODE.MV_TRIGGER_MODE_OFF);
                    break;
                case CameraTrgMode.SoftWare:
                    m_MyCamera.MV_CC_SetEnumValue_NET("TriggerSelector", 6);
                    m_MyCamera.MV_CC_SetEnumValue_NET("TriggerMode", 1);//打开软触发模式
                    m_MyCamera.MV_CC_SetEnumValue_NET("TriggerSource", (uint)MyCamera.MV_CAM_TRIGGER_SOURCE.MV_TRIGGER_SOURCE_SOFTWARE);
                    break;
                case CameraTrgMode.IO:
                    m_MyCamera.MV_CC_SetEnumValue_NET("TriggerSelector", 6);
                    m_MyCamera.MV_CC_SetEnumValue_NET("TriggerMode", 1);//打开触发模式
                    break;
            }


        }

        private void SetOutLine(string line = "Line1")
        {
            // Maps Line1, Line2 or Line3 to TriggerSource 1, 2 or 3; any other name leaves the
            // source unchanged.
            switch (line)
            {
                case "Line1":
                    m_MyCamera.MV_CC_SetEnumValue_NET("TriggerSource", 1); //选择光耦1
                    break;
                case "Line2":
                    m_MyCamera.MV_CC_SetEnumValue_NET("TriggerSource", 2);//选择光耦2
                    break;
                case "Line3":
                    m_MyCamera.MV_CC_SetEnumValue_NET("TriggerSource", 3);
                    break;
            }
        }

        /// <summary>
        /// 获取图像
        /// </summary>
        /// <returns></returns>
        public override ResultStuct GetImage()
        {
            // A fresh result with IsOK false replaces _Image before the event is reset, so the
            // receive thread fills this object with the next frame.
            _Image = new ResultStuct();
            _Image.IsOK = false;
            _Image.CameraName = _setting.CameraName;
            _Image.CameraIndex = _setting.CameraIndex;
            _Image.CameraID = _setting.SerialNumber;

            // The reset comes after _Image is replaced, so a signal left over from an earlier
            // frame does not release this wait.
            TrgWaitImage.Reset();

            // ch:触发命令 | en:Trigger command
            if ((CameraTrgMode)_setting.TRGMode.ToEnum<CameraTrgMode>() == CameraTrgMode.SoftWare)
            {
                int nRet = m_MyCamera.MV_CC_SetCommandValue_NET("TriggerSoftware");
                if (MyCamera.MV_OK != nRet)
                {

                    ShowErrorMsg("Trigger Software Fail!", nRet);
                    TrgWaitImage.Set();
                }
                ShowErrorMsg("图片返回", nRet);
            }

            // This wait has no timeout. In Off or IO mode it returns only when a frame arrives,
            // and a failed software trigger sets the event itself, so the result comes back with
            // IsOK false.
            TrgWaitImage.WaitOne();

            return _Image;
        }

        /// <summary>
        /// 关闭相机
        /// </summary>
        public override void Close()
        {
            // The receive thread is stopped and joined before the device is closed, so no frame
            // read is running when the handle is destroyed.
            if (m_bGrabbing == true)
            {
                m_bGrabbing = false;
                m_hReceiveThread.Join();
            }

            // ch:关闭设备 | en:Close device
            if (null != m_MyCamera)
            {
                // The state becomes DisConn only when an SDK object exists.
                m_MyCamera.MV_CC_CloseDevice_NET();
                m_MyCamera.MV_CC_DestroyDevice_NET();
                StateType = CameraStateType.DisConn;
            }
        }

        /// <summary>
        /// 设置参数
        /// </summary>
        /// <param name="entity"></param>
        public override void SetParam(CameraParamEntity entity)
        {
            // A Hikvision entity is kept by reference. Any other non-null entity is replaced by a
            // new default HikVisonCameraParamEntity, and null leaves the current setting.
            if (entity is HikVisonCameraParamEntity)
            {
                _setting = entity as HikVisonCameraParamEntity;
            }
            else if (entity != null)
            {

                _setting = new HikVisonCameraParamEntity();
            }
        }      

        /// <summary>
        /// 调试白平衡
        /// </summary>
        /// <param name="color"></param>
        /// <param name="value"></param>
        private void SetBalance(string color, uint value)
        {
        }

        /// <summary>
        /// 获取相机列表
        /// </summary>
        public override  List<string> FindCameras()
        {
                // Returns the serial numbers of GigE and USB3 devices in enumeration order;
                // devices on other transport layers are skipped.
                List<string> listString = new List<string>();
            // ch:创建设备列表 | en:Create Device List
            int nRet = MyCamera.MV_CC_EnumDevices_NET(MyCamera.MV_GIGE_DEVICE | MyCamera.MV_USB_DEVICE, ref m_stDeviceList);
            for (int i = 0; i < m_stDeviceList.nDeviceNum; i++)
            {
                MyCamera.MV_CC_DEVICE_INFO device = (MyCamera.MV_CC_DEVICE_INFO)Marshal.PtrToStructure(m_stDeviceList.pDeviceInfo[i], typeof(MyCamera.MV_CC_DEVICE_INFO));
                if (device.nTLayerType == MyCamera.MV_GIGE_DEVICE)
                {
                    MyCamera.MV_GIGE_DEVICE_INFO stGigeInfo = (MyCamera.MV_GIGE_DEVICE_INFO)MyCamera.ByteToStruct(device.SpecialInfo.stGigEInfo, typeof(MyCamera.MV_GIGE_DEVICE_INFO));
                    listString.Add(stGigeInfo.chSerialNumber);
                }
                else if (device.nTLayerType == MyCamera.MV_USB_DEVICE)
                {
                    MyCamera.MV_USB3_DEVICE_INFO stUsb3Info = (MyCamera.MV_USB3_DEVICE_INFO)MyCamera.ByteToStruct(device.SpecialInfo.stUsb3VInfo, typeof(MyCamera.MV_USB3_DEVICE_INFO));
                    listString.Add(stUsb3Info.chSerialNumber);
                }
            }

            return listString;
        }

        /// <summary>
        /// 获取相机实体
        /// </summary>
        /// <param name="SerialNumber"></param>
        /// <returns></returns>
        private int FindCamera(string SerialNumber)
        {
            // Re-enumerates and returns the index of the first GigE or USB3 device whose serial
            // equals SerialNumber exactly.
            int nRet = MyCamera.MV_CC_EnumDevices_NET(MyCamera.MV_GIGE_DEVICE | MyCamera.MV_USB_DEVICE, ref m_stDeviceList);
            for (int i = 0; i < m_stDeviceList.nDeviceNum; i++)
            {
                MyCamera.MV_CC_DEVICE_INFO device = (MyCamera.MV_CC_DEVICE_INFO)Marshal.PtrToStructure(m_stDeviceList.pDeviceInfo[i], typeof(MyCamera.MV_CC_DEVICE_INFO));
                if (device.nTLayerType == MyCamera.MV_GIGE_DEVICE)
                {
                    MyCamera.MV_GIGE_DEVICE_INFO stGigeInfo = (MyCamera.MV_GIGE_DEVICE_INFO)MyCamera.ByteToStruct(device.SpecialInfo.stGigEInfo, typeof(MyCamera.MV_GIGE_DEVICE_INFO));
                    if(stGigeInfo.chSerialNumber == SerialNumber)
                    {
                        return i;
                    }
                }
                else if (device.nTLayerType == MyCamera.MV_USB_DEVICE)
                {
                    MyCamera.MV_USB3_DEVICE_INFO stUsb3Info = (MyCamera.MV_USB3_DEVICE_INFO)MyCamera.ByteToStruct(device.SpecialInfo.stUsb3VInfo, typeof(MyCamera.MV_USB3_DEVICE_INFO));
                    if (stUsb3Info.chSerialNumber == SerialNumber)
                    {
                        return i;
                    }
                }
            }

            return 0;
        }


        /// <summary>
        /// Unlike GetImage, this method reports through the acquisition-complete event instead of
        /// returning the image. Off mode resets the event and returns without waiting.
        /// </summary>
        public override void Trig(double t = 800)
        {
            IsCallBack = false;
            _Image = new ResultStuct();
            _Image.IsOK = false;
            _Image.CameraName = _setting.CameraName;
            _Image.CameraIndex = _setting.CameraIndex;
            _Image.CameraID = _setting.SerialNumber;

            TrgWaitImage.Reset();

            switch (_setting.TRGMode.ToEnum<CameraTrgMode>())
            {
                case CameraTrgMode.Off:
                    break;
                case CameraTrgMode.SoftWare:
                    // ch:触发命令 | en:Trigger command
             
                        int nRet = m_MyCamera.MV_CC_SetCommandValue_NET("TriggerSoftware");
                        if (MyCamera.MV_OK != nRet)
                        {
                            ShowErrorMsg("Trigger Software Fail!", nRet);
                        }

                    // A positive TokTime caps the wait; for example, 500 waits at most 500 ms. If
                    // no frame arrived by then, IsCallBack is still false and a timeout is logged.
                    // The acquisition-complete event is raised either way, and zero or less waits
                    // with no limit.
                    if (_setting.TokTime.ToInt > 0)
                    {
                        TrgWaitImage.WaitOne(_setting.TokTime.ToInt);

                        if (!IsCallBack)
                            Log.Info($"相机'{ID}'超时'{_setting.TokTime.ToInt}'返回");

                        UpDataAcquisitionCompleteEvent();
                    }
                    else
                    {
                        TrgWaitImage.WaitOne();
                        UpDataAcquisitionCompleteEvent();
                    }


                    ShowErrorMsg("图片返回", nRet);
                    break;
                case CameraTrgMode.IO:

                    // IO mode sends no command and only waits for the frame from the hardware
                    // trigger, with the same TokTime rules.
                    if (_setting.TokTime.ToInt > 0)
                    {
                        TrgWaitImage.WaitOne(_setting.TokTime.ToInt);
                        if (!IsCallBack)
                            Log.Info($"相机'{ID}'超时'{_setting.TokTime.ToInt}'返回");

                        UpDataAcquisitionCompleteEvent();
                    }
                    else
                    {
                        TrgWaitImage.WaitOne();

                        UpDataAcquisitionCompleteEvent();
                    }

                    break;
            }
        }
    }
}
