/*
 * Drives a camera through the DVP camera API. Init enumerates the connected cameras into a shared
 * table and opens the one whose serial number, user ID or friendly name matches the settings. It
 * then registers an image callback and an exposure-end callback and switches the camera to
 * software triggering; if the handle is already valid, Init stops and closes the camera instead.
 * Open toggles the stream, starting it when stopped and stopping it when running. Trig and
 * GetImage prepare a fresh _Image and reset TrgWaitImage; _dvpStreamCallback copies each frame
 * into _Image and sets the signal, which ends their wait. SetParam must supply _setting before
 * Init, Trig or GetImage.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;

using AI.Cameras.Entitys;
using AI.Languages;
using AI.Tools;
namespace AI.Cameras
{
    sealed class Do3ThinkCameraPart : CameraBase, ICameraPart
    {

        //相机参数配置
        Do3ThinkCameraParamEntity _setting;

        /// <summary>
        /// Shared by all instances. Init resets it and counts the cameras that enumerated
        /// successfully, so it is also the next free slot in m_info.
        /// </summary>
        static int m_CamCount = 0;  //相机数量
        /// <summary>
        /// Zero means no open camera. Init sets it on a successful open and zeroes it when opening
        /// fails or when it closes an already valid handle.
        /// </summary>
        uint m_handle = 0;
        private string m_strFriendlyName;

        /// <summary>
        /// 触发模式
        /// </summary>
        /// <returns></returns>
        public override CameraTrgMode CamTrgMode()
        {
            return _setting.TRGMode.ToEnum<CameraTrgMode>();
        }


        /// <summary>
        /// 更新参数
        /// </summary>
        /// <param name="entity"></param>
        public override void RushParam(CameraParamEntity entity)
        {
            SetExposureTime();
            SetBalance();
        }

        /// <summary>
        /// 断开连接
        /// </summary>
        public override void Close()
        {
            DVPCameraType.DVPCamera.dvpClose(m_handle);
        }

        public override void Open()
        {
            DVPCameraType.dvpStatus status;
            DVPCameraType.dvpStreamState state = 0;
            // Writes the settings' RedExposureTime, converted to an unsigned integer, to a device
            // register, then asks for one frame per trigger.
            status = DVPCameraType.DVPCamera.dvpWriteGenICamReg(m_handle, 0x1501000u, (uint)(double)_setting.RedExposureTime);

            //需要拍摄几副图片
            status = DVPCameraType.DVPCamera.dvpSetFramesPerTrigger(m_handle, 1);

            // Toggles the stream: a running stream is stopped and a stopped one is started.
            // m_b_start ends up true when a start succeeded or a stop failed, i.e. when the stream
            // is left running.
            if (IsValidHandle(m_handle))
            {
                status = DVPCameraType.DVPCamera.dvpGetStreamState(m_handle, ref state);
                Debug.Assert(status == DVPCameraType.dvpStatus.DVP_STATUS_OK);
                if (state == DVPCameraType.dvpStreamState.STATE_RUNNING)
                {
                    status = DVPCameraType.DVPCamera.dvpStop(m_handle);
                    Debug.Assert(status == DVPCameraType.dvpStatus.DVP_STATUS_OK);
                    m_b_start = status == DVPCameraType.dvpStatus.DVP_STATUS_OK ? false : true;
                }
                else
                {
                    status = DVPCameraType.DVPCamera.dvpStart(m_handle);
                    Log.Info("***相机开启采图***");
                    Debug.Assert(status == DVPCameraType.dvpStatus.DVP_STATUS_OK);
                    m_b_start = status == DVPCameraType.dvpStatus.DVP_STATUS_OK ? true : false;
                }
                Log.Info("***相机可以取图***");
            }
        }

        /// <summary>
        /// 设置参数
        /// </summary>
        /// <param name="entity"></param>
        public override void SetParam(CameraParamEntity entity)
        {
            // A null entity keeps the current settings; a non-null entity of another type is
            // replaced by defaults.
            if (entity is Do3ThinkCameraParamEntity)
            {
                _setting = entity as Do3ThinkCameraParamEntity;
            }
            else if (entity != null)
            {
                _setting = new Do3ThinkCameraParamEntity();
            }
        }


        #region 私有参数
        static IntPtr m_ptr_wnd = new IntPtr();
        private static double m_dfDisplayCount = 0;
        private static bool m_b_start = false;
        /// <summary>
        /// The delegates are kept in fields so the garbage collector does not reclaim them while
        /// the native driver still holds pointers to them.
        /// </summary>
        private DVPCameraType.DVPCamera.dvpStreamCallback _proc;
        private DVPCameraType.DVPCamera.dvpEventCallback _callBack;

        public Do3ThinkCameraPart()
        {

        }

        /// <summary>
        /// Passed as the context to both callback registrations; neither callback reads its context
        /// argument.
        /// </summary>
        static IntPtr m_ptr = new IntPtr();
        static Stopwatch m_Stopwatch = new Stopwatch();

        /// <summary>
        /// Holds up to 16 enumerated cameras; it is shared by all instances and refilled by each
        /// Init.
        /// </summary>
        static DVPCameraType.dvpCameraInfo[] m_info = new DVPCameraType.dvpCameraInfo[16];

        #endregion

        /// <summary>
        /// 初始化
        /// </summary>
        public override void Init()
        {
            Log.Info("***相机开始初始化***");
            DVPCameraType.dvpStatus status;

            // 获取相机数量
            uint u32_Counts = 0;


            DVPCameraType.dvpCameraInfo info = new DVPCameraType.dvpCameraInfo();
            // dvpRefresh rescans the devices and reports how many there are, and dvpEnum then
            // describes each one. Entries that fail to enumerate are skipped, so the first
            // m_CamCount slots of m_info hold the good ones in order.
            status = DVPCameraType.DVPCamera.dvpRefresh(ref u32_Counts);
            Debug.Assert(status == DVPCameraType.dvpStatus.DVP_STATUS_OK);
            if (status == DVPCameraType.dvpStatus.DVP_STATUS_OK)
            {
                m_CamCount = 0;
                for (uint i = 0; i < u32_Counts; i++)
                {
                    status = DVPCameraType.DVPCamera.dvpEnum(i, ref info);
                    if (status == DVPCameraType.dvpStatus.DVP_STATUS_OK)
                    {
                        // 获取相机FriendlyName
                        m_info[m_CamCount] = info;
                        m_CamCount++;
                    }
                    else
                    {
                        Debug.Assert(status == DVPCameraType.dvpStatus.DVP_STATUS_OK);
                    }
                }

                // Opens a camera only when no valid handle exists. With a valid handle, the else
                // branch stops and closes the camera, so a second Init acts as a disconnect.
                if (!IsValidHandle(m_handle))
                {
                    //打开相机//
                    int index = FindCamera(m_info, (string)_setting.SerialNumber);
                    status = DVPCameraType.DVPCamera.dvpOpenByName(m_info[index].FriendlyName, DVPCameraType.dvpOpenMode.OPEN_NORMAL, ref m_handle);
                    if (status != DVPCameraType.dvpStatus.DVP_STATUS_OK)
                    {
                        // A failed open leaves the handle at zero, so the next Init tries again.
                        m_handle = 0;
                        Log.Info("***开启相机失败***");
                    }
                    else
                    {
                        Log.Info("***开启相机成功***");
                        // Image frames go to _dvpStreamCallback and exposure-end events go to
                        // OnExposureEnd.
                        _proc = new DVPCameraType.DVPCamera.dvpStreamCallback(_dvpStreamCallback);
                        _callBack = new DVPCameraType.DVPCamera.dvpEventCallback(OnExposureEnd);
                        using (Process curProcess = Process.GetCurrentProcess())
                        {
                            using (ProcessModule module = curProcess.MainModule)
                            {
                                status = DVPCameraType.DVPCamera.dvpRegisterStreamCallback(m_handle, _proc, DVPCameraType.dvpStreamEvent.STREAM_EVENT_IMAGE, m_ptr);
                                Debug.Assert(status == DVPCameraType.dvpStatus.DVP_STATUS_OK);
                                status = DVPCameraType.DVPCamera.dvpRegisterEventCallback(m_handle, _callBack, DVPCameraType.dvpEvent.EVENT_EXPOSURE_END, m_ptr);
                            }
                        }
                        DVPCameraType.dvpStreamState state = 0;

                        // The display counter is reset, then Set stops the stream and switches the
                        // camera to software triggering.
                        m_dfDisplayCount = 0;
                        Set();
                    }

                }
                else
                {
                    Log.Info("***相机状态异常***");
                    // Stops a running stream before closing, then clears m_b_start and the handle.
                    DVPCameraType.dvpStreamState state1 = 0;
                    status = DVPCameraType.DVPCamera.dvpGetStreamState(m_handle, ref state1);
                    Debug.Assert(status == DVPCameraType.dvpStatus.DVP_STATUS_OK);
                    if (state1 == DVPCameraType.dvpStreamState.STATE_RUNNING)
                    {
                        m_dfDisplayCount = 0;
                        status = DVPCameraType.DVPCamera.dvpStop(m_handle);
                        Debug.Assert(status == DVPCameraType.dvpStatus.DVP_STATUS_OK);
                    }
                    m_b_start = false;
                    status = DVPCameraType.DVPCamera.dvpClose(m_handle);
                    Debug.Assert(status == DVPCameraType.dvpStatus.DVP_STATUS_OK);
                    m_handle = 0;
                }
            }
            else
            {
                Log.Info("***没有查找到相机***");
            }
        }
        public int OnExposureEnd(uint handle, DVPCameraType.dvpEvent _event, IntPtr pContext, int param, ref DVPCameraType.dvpVariant refVariant)
        {

            //消息触发相机曝光完成
            UpDataExposereCompletEvent();
            // Raises the exposure-complete event and ignores the event arguments.
            return 0;

        }

        /// <summary>
        /// 查找相机
        /// </summary>
        /// <returns></returns>
        public override List<string> FindCameras()
        {
            // Lists the serial numbers of all cameras that enumerate successfully, without
            // touching m_info, m_CamCount or the open handle.
            List<string> strs = new List<string>();
            // 获取相机数量
            DVPCameraType.dvpStatus status;
            uint u32_Counts = 0;
            DVPCameraType.dvpCameraInfo info = new DVPCameraType.dvpCameraInfo();
            status = DVPCameraType.DVPCamera.dvpRefresh(ref u32_Counts);
            if (status == DVPCameraType.dvpStatus.DVP_STATUS_OK)
            {
                for (uint i = 0; i < u32_Counts; i++)
                {
                    status = DVPCameraType.DVPCamera.dvpEnum(i, ref info);
                    if (status == DVPCameraType.dvpStatus.DVP_STATUS_OK)
                    {
                        strs.Add(info.SerialNumber);
                    }
                }
            }
            return strs;
        }
        private int FindCamera(DVPCameraType.dvpCameraInfo[] m_info, string str)
        {
            // Returns the first slot whose serial number, user ID or friendly name equals the
            // trimmed text, and 0 when nothing matches or the text is null. Example: " ABC " is
            // trimmed to "ABC" and matches a camera whose user ID is "ABC".
            int index = 0;
            if (str != null)
            {
                string strName = str.Trim();
                for (int i = 0; i < m_info.Length; i++)
                {
                    bool b = false;
                    b |= m_info[i].SerialNumber == strName;
                    b |= m_info[i].UserID == strName;
                    b |= m_info[i].FriendlyName == strName;
                    if (b)
                    {
                        index = i;
                        break;
                    }
                }
            }
            return index;
        }

        /// <summary>
        /// 相机委托
        /// </summary>
        /// <param name="handle"></param>
        /// <param name="_event"></param>
        /// <param name="pContext"></param>
        /// <param name="refFrame"></param>
        /// <param name="pBuffer"></param>
        /// <returns></returns>
        private int _dvpStreamCallback(uint handle, DVPCameraType.dvpStreamEvent _event, IntPtr pContext, ref DVPCameraType.dvpFrame refFrame, IntPtr pBuffer)
        {
            // Runs for each delivered frame; IsCallBack lets Trig tell whether a frame arrived
            // before its timeout.
            IsCallBack = true;
            try
            {

                double height = (double)_setting.ImageHeight;
                double width = (double)_setting.ImageWidth;
                Log.Info($"'{_Image.CameraID}'相机CallBack取图片信息");
                _Image.IsOK = true;
                _Image.Image = new ImageStuct();
                // Bits grows by two per step of the frame's bit setting: 0 gives 8, 1 gives 10 and
                // 2 gives 12.
                _Image.Image.Bits = 8 + 2 * (int)refFrame.bits;
                int u32_ImageBufferSize = (int)refFrame.uBytes;
                _Image.Image.Buffer = new byte[u32_ImageBufferSize];
                // uBytes bytes are copied from the driver's buffer into a managed array, so the
                // image stays usable after the callback returns; IntPtr keeps the driver's address
                // alongside it.
                Marshal.Copy(pBuffer, _Image.Image.Buffer, 0, u32_ImageBufferSize);
                _Image.Image.ByteLenght = u32_ImageBufferSize;
                _Image.Image.Height = refFrame.iHeight;
                _Image.Image.Width = refFrame.iWidth;
                _Image.Image.Type = refFrame.format.ToString();
                _Image.Image.IntPtr = pBuffer;



            }
            catch (Exception ex)
            {
                Log.Info($"[错误]'{_Image.CameraID}':{ex}");
            }
            // Set after both success and an exception, so a waiting Trig or GetImage wakes
            // whenever a frame arrives.
            TrgWaitImage.Set();
            return 0;
        }
        /// <summary>
        /// 判断是否有效handle
        /// </summary>
        bool IsValidHandle(uint handle)
        {
            // The handle counts as valid only when the query succeeds and the driver reports it
            // valid; a failed query counts as invalid.
            bool bValid = false;
            DVPCameraType.dvpStatus status;
            status = DVPCameraType.DVPCamera.dvpIsValid(handle, ref bValid);
            if (status == DVPCameraType.dvpStatus.DVP_STATUS_OK)
            {
                Log.Info("相机状态OK");
                return bValid;
            }
            else
            {
                Log.Info("相机状态NG");
                return false;
            }
        }

        /// <summary>
        /// 设置采图参数
        /// </summary>
        void Set()
        {
            // Stops a running stream before changing the trigger settings. The stream stays
            // stopped afterwards, and only Open starts it again.
            if (IsValidHandle(m_handle))
            {
                DVPCameraType.dvpStatus status = 0;

                Log.Info("设置相机为软触发");
                DVPCameraType.dvpStreamState state = 0;
                status = DVPCameraType.DVPCamera.dvpGetStreamState(m_handle, ref state);
                Debug.Assert(status == DVPCameraType.dvpStatus.DVP_STATUS_OK);
                if (state == DVPCameraType.dvpStreamState.STATE_RUNNING)
                {
                    status = DVPCameraType.DVPCamera.dvpStop(m_handle);
                    Debug.Assert(status == DVPCameraType.dvpStatus.DVP_STATUS_OK);
                }

                // 设置为软触发
                status = DVPCameraType.DVPCamera.dvpSetTriggerState(m_handle, true);
                status = DVPCameraType.DVPCamera.dvpSetTriggerSource(m_handle, DVPCameraType.dvpTriggerSource.TRIGGER_SOFTWARE);
                // 设置采集模式为取三帧
                status = DVPCameraType.DVPCamera.dvpSetFramesPerTrigger(m_handle, 3);
                // Three frames per trigger here, while Open writes one, so whichever runs later
                // decides. With three frames, the first frame ends the wait and the later ones
                // overwrite _Image.
                Debug.Assert(status == DVPCameraType.dvpStatus.DVP_STATUS_OK);
            }

        }
        /// <summary>
        /// 软触发
        /// </summary>
        public override void Trig(double t = 800.0)
        {
            // The reset comes before any trigger, so only a frame from this call ends the wait.
            TrgWaitImage.Reset();
            IsCallBack = false;
            // Off only prepares an empty result and returns. SoftWare fires the trigger and waits,
            // and IO waits for an externally triggered frame. Both waiting modes use TokTime
            // milliseconds when it is positive, otherwise the t argument, e.g. the default 800 ms.
            switch (_setting.TRGMode.ToEnum<CameraTrgMode>())
            {
                case CameraTrgMode.Off:
                    _Image = new ResultStuct();
                    _Image.IsOK = false;
                    _Image.CameraName = (string)_setting.CameraName;
                    _Image.CameraIndex = (int)_setting.CameraIndex;
                    _Image.CameraID = (string)_setting.SerialNumber;
                    break;
                case CameraTrgMode.SoftWare:
                    // A failed fire produces no frame, so the wait below then lasts its full
                    // timeout.
                    DVPCameraType.dvpStatus status = DVPCameraType.DVPCamera.dvpTriggerFire(m_handle);
                    _Image = new ResultStuct();
                    _Image.IsOK = false;
                    _Image.CameraName = (string)_setting.CameraName;
                    _Image.CameraIndex = (int)_setting.CameraIndex;
                    _Image.CameraID = (string)_setting.SerialNumber;
                    if (_setting.TokTime.ToInt > 0)
                    {
                        TrgWaitImage.WaitOne(_setting.TokTime.ToInt);
                        // IsCallBack still false after the wait means the time ran out, and the
                        // result keeps IsOK false.
                        if (!IsCallBack)
                        {
                            Log.Info($"相机'{_Image.CameraID}'超时'{_setting.TokTime.ToInt}'返回");
                        }
                    }
                    else
                    {
                        TrgWaitImage.WaitOne((int)t);
                        if (!IsCallBack)
                        {
                            Log.Info($"相机'{_Image.CameraID}'超时'{t}'返回");
                        }
                    }
                    // 相机采集图片完成，触发事件
                    UpDataAcquisitionCompleteEvent();
                    Log.Info($"相机'{_Image.CameraID}'Trigger'{_setting.TokTime.ToInt}'返回");
                    break;
                case CameraTrgMode.IO:
                    _Image = new ResultStuct();
                    _Image.IsOK = false;
                    _Image.CameraName = (string)_setting.CameraName;
                    _Image.CameraIndex = (int)_setting.CameraIndex;
                    _Image.CameraID = (string)_setting.SerialNumber;
                    if (_setting.TokTime.ToInt > 0)
                    {
                        TrgWaitImage.WaitOne(_setting.TokTime.ToInt);
                        if (!IsCallBack)
                        {
                            Log.Info($"相机'{_Image.CameraID}'超时'{_setting.TokTime.ToInt}'返回");
                        }
                    }
                    else
                    {
                        TrgWaitImage.WaitOne((int)t);
                        if (!IsCallBack)
                        {
                            Log.Info($"相机'{_Image.CameraID}'超时'{t}'返回");
                        }
                    }
                    // 相机采集图片完成，触发事件
                    UpDataAcquisitionCompleteEvent();
                    Log.Info($"相机'{_Image.CameraID}'Trigger'{_setting.TokTime.ToInt}'返回");
                    break;
                default:
                    break;
            }
        }


        /// <summary>
        /// 设置曝光时间 
        /// </summary>
        private void SetExposureTime()
        {

        }
        private void SetBalance()
        {
        }
        public override ResultStuct GetImage()
        {
            // Unlike Trig, it ignores the trigger mode, always fires a software trigger and waits
            // with no time limit.
            _Image = new ResultStuct();
            _Image.IsOK = false;
            _Image.CameraName = (string)_setting.CameraName;
            _Image.CameraIndex = (int)_setting.CameraIndex;
            _Image.CameraID = (string)_setting.SerialNumber;
            if (IsValidHandle(m_handle))
            {
                TrgWaitImage.Reset();
                DVPCameraType.dvpStatus status = DVPCameraType.DVPCamera.dvpTriggerFire(m_handle);
                // A failed fire would never produce a frame, so the signal is set at once and the
                // result returns with IsOK false.
                if (status != DVPCameraType.dvpStatus.DVP_STATUS_OK)
                {
                    TrgWaitImage.Set();
                }
                TrgWaitImage.WaitOne();
            }
            else
            {
                // With no valid handle, nothing is fired and the identity-only result is returned.
                Log.Info($"[相机]{GetType().Name}:状态异常");
            }
            return _Image;
        }
    }

}
