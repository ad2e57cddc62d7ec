/*
 * Drives an IKapBoard frame-grabber board through the native IKapBoard library and turns each
 * completed frame into a ResultStuct for the camera framework. Open runs the setup in a fixed
 * order: it loads the newest .vlcf configuration, reads the image size, sets frame count, timeout
 * and grab mode, applies the trigger mode from _setting, registers native callbacks and then
 * starts grabbing. Frames come back through OnFrameReadyFunc, which copies the ready buffer into
 * _Image, steps a ring index over the board's frame buffers and sets TrgWaitImage. GetImage and
 * Trig create a fresh _Image and reset that event, and GetImage then blocks until the callback or
 * a failing status releases it. SetParam must supply _setting before Open, GetImage, Trig or
 * CamTrgMode, since all of them read it.
 */
using System;
using System.Collections.Generic;
using AI.Cameras.Entitys;
using System.Text;
using System.Runtime.InteropServices;
using IKapBoardClassLibrary;
using System.IO;
using System.Threading;
using System.Linq;
using static IKapBoardClassLibrary.IKapBoard;

namespace AI.Cameras.CamerasPart
{
    class IKapBoardCameraPart : CameraBase, ICameraPart
    {
        /// <summary>
        /// Parameter identifiers passed to IKapGetInfo and IKapSetInfo, each selecting one board
        /// setting or readout, for example InfoGrabWidth for the width that CreateBuffer reads.
        /// </summary>
        private const uint InfoGrabWidth = 0x10000001;
        private const uint InfoGrabHeight = 0x10000002;
        private const uint InfoPixelDepth = 0x10000003;
        private const uint InfoGrabTimeout = 0x10000005;
        private const uint InfoBufferSize = 0x10000009;
        private const uint InfoPixelFormat = 0x1000000A;
        private const uint InfoFrameCount = 0x1000000B;
        private const uint InfoGrabMode = 0x1000000C;
        private const uint InfoTriggerMode = 0x1000000E;
        private const uint InfoTriggerSource = 0x1000001C;
        private const uint InfoTriggerMethod = 0x1000001D;

        /// <summary>
        /// Event types given to IKapRegisterCallback and IKapUnRegisterCallback; RegisterCallBack
        /// and UnRegisterCallback use the same five values, so the two lists must stay in step.
        /// </summary>
        private const uint CallbackGrabStart = 0;
        private const uint CallbackFrameReady = 1;
        private const uint CallbackGrabStop = 2;
        private const uint CallbackFrameLost = 3;
        private const uint CallbackTimeout = 4;

        /// <summary>
        /// Settings supplied through SetParam; SetTrigMode (called from Open), GetImage, Trig and
        /// CamTrgMode dereference this, so it must be set first.
        /// </summary>
        AI.Cameras.Entitys.IKapBoardCameraParamEntity _setting;


        /// <summary>
        /// Board handle, where -1 means no board: Open compares the result of IKapOpen against it,
        /// and Close restores it after IKapClose.
        /// </summary>
        private IntPtr m_hBoard = new IntPtr(-1);
        private readonly string configFileName = "CamFiles";
        /// <summary>
        /// Status of the last board call that writes this field, where 1 means success; SetTrigMode
        /// and CreateBuffer declare locals of the same name and never change it. GetImage reads it
        /// to decide whether to wait for a frame.
        /// </summary>
        private int ret = 1;
        private bool m_bGrabbing;
        public string m_strFileName = @"C:\CSharpImage.tif";
        private Thread m_hReceiveThread = null;

        /// <summary>
        /// These delegates are kept in fields because native code holds only the function pointers
        /// made from them by Marshal.GetFunctionPointerForDelegate; if a delegate were collected,
        /// the board would call a stale pointer.
        /// </summary>
        private IKapCallBackProc OnGrabStartProc;
        private IKapCallBackProc OnFrameLostProc;
        private IKapCallBackProc OnTimeoutProc;
        private IKapCallBackProc OnFrameReadyProc;
        private IKapCallBackProc OnGrabStopProc;
        private IKapCallBackProc OnGrabLineEndProc;

        /// <summary>
        /// Ring of board frame buffers: SetParamaInfo writes m_nTotalFrameCount to the board as the
        /// frame count, and m_nCurFrameIndex names the buffer OnFrameReadyFunc reads next, wrapping
        /// to 0 after the last one.
        /// </summary>
        public int m_nCurFrameIndex = 0;
        public int m_nTotalFrameCount = 5;

        /// <summary>
        /// Image size filled in by CreateBuffer and copied into every image built by
        /// OnFrameReadyFunc.
        /// </summary>
        private int image_height = 0;
        private int image_width = 0;
        public IKapBoardCameraPart()
        {

        }

        /// <summary>
        /// Counts boards of type 2 and queries each name in two passes. The first call uses a
        /// zero-capacity StringBuilder so the library reports the required size in nBufferSize.
        /// When the last error is the more-data code, a second call is made with a builder of that
        /// size. A final error code other than 0x01 is logged for that board.
        /// </summary>
        public override void Init()
        {
            uint nCount = 0;
            StringBuilder szLindeviceName;
            uint nBufferSize = 0;
            IKapBoard.IKAPERRORINFO logid;
            logid = new IKapBoard.IKAPERRORINFO();
            ret = IKapBoardClassLibrary.IKapBoard.IKapGetBoardCount(2, ref nCount);
            CheckIKapBoard(ret);
            if (ret != 0)
            {
                for (uint i = 0; i < nCount; i++)
                {
                    nBufferSize = 0;
                    szLindeviceName = new StringBuilder(0);
                    IKapBoardClassLibrary.IKapBoard.IKapGetBoardName(2, i, szLindeviceName, ref nBufferSize);
                    IKapBoardClassLibrary.IKapBoard.IKapGetLastError(ref logid);
                    if (logid.uErrorCode == 0x1D) //Code : GEVERR_MORE_DATA :0x1D
                    {
                        szLindeviceName = new StringBuilder((int)nBufferSize);
                        IKapBoardClassLibrary.IKapBoard.IKapGetBoardName(2, i, szLindeviceName, ref nBufferSize);
                    }
                    IKapBoardClassLibrary.IKapBoard.IKapGetLastError(ref logid);
                    if (logid.uErrorCode != 0x01)//Code : OK :0x01
                    {
                        Log.Info(String.Format("Get Device Name Fail. Error Code:{0}", logid.uErrorCode));
                    }

                }
            }
        }

        /// <summary>
        /// Parses the TRGMode text; text that cannot be parsed yields default(CameraTrgMode)
        /// through ItemEntity.ToEnum.
        /// </summary>
        public override CameraTrgMode CamTrgMode()
        {
            return _setting.TRGMode.ToEnum<CameraTrgMode>();
        }
        /// <summary>
        /// The configuration file is loaded before CreateBuffer reads width and height. Parameters,
        /// trigger mode and callbacks are all set up before IKapStartGrab starts acquisition.
        /// Exceptions from any step are caught here and are not rethrown.
        /// </summary>
        public override void Open()
        {
            try
            {
                m_hBoard = IKapOpen(2, 0);
                if (m_hBoard == new IntPtr(-1))
                {
                    Log.Info("Open device failure");
                }
                LoadConfigurationFromFile();
                CreateBuffer();
                SetParamaInfo();
                SetTrigMode();
                RegisterCallBack();
                ret = IKapStartGrab(m_hBoard, 0);
                CheckIKapBoard(ret);
            }
            catch (Exception)
            {
            }
        }


        /// <summary>
        /// 读取采集卡配置文件
        /// </summary>
        private void LoadConfigurationFromFile()
        {
            // The file name comes from GetLastFileName, which picks the newest .vlcf file under
            // ITEK_ROOT\CamFiles.
            ret = IKapLoadConfigurationFromFile(m_hBoard, GetLastFileName());
            CheckIKapBoard(ret);
        }
        /// <summary>
        /// Set Grab Information 
        /// </summary>
        private void SetParamaInfo()
        {
            ret = IKapSetInfo(m_hBoard, InfoFrameCount, m_nTotalFrameCount);
            CheckIKapBoard(ret);
            int nFrameLostMax = -1; // never timeout
            ret = IKapSetInfo(m_hBoard, InfoGrabTimeout, nFrameLostMax);
            CheckIKapBoard(ret);
            int nGrabMode = 2;
            ret = IKapSetInfo(m_hBoard, InfoGrabMode, nGrabMode);
            CheckIKapBoard(ret);
        }

        /// <summary>
        /// Register Callback
        /// </summary>
        private void RegisterCallBack()
        {
            OnGrabStartProc = new IKapCallBackProc(OnGrabStartFunc);
            // m_hBoard is registered as the callback context and returns as pParam, which
            // OnFrameReadyFunc uses as the board handle.
            ret = IKapRegisterCallback(m_hBoard, CallbackGrabStart, Marshal.GetFunctionPointerForDelegate(OnGrabStartProc), m_hBoard);
            CheckIKapBoard(ret);
            OnFrameReadyProc = new IKapCallBackProc(OnFrameReadyFunc);
            ret = IKapRegisterCallback(m_hBoard, CallbackFrameReady, Marshal.GetFunctionPointerForDelegate(OnFrameReadyProc), m_hBoard);
            CheckIKapBoard(ret);
            OnFrameLostProc = new IKapCallBackProc(OnFrameLostFunc);
            ret = IKapRegisterCallback(m_hBoard, CallbackFrameLost, Marshal.GetFunctionPointerForDelegate(OnFrameLostProc), m_hBoard);
            CheckIKapBoard(ret);
            OnTimeoutProc = new IKapCallBackProc(OnTimeoutFunc);
            ret = IKapRegisterCallback(m_hBoard, CallbackTimeout, Marshal.GetFunctionPointerForDelegate(OnTimeoutProc), m_hBoard);
            CheckIKapBoard(ret);
            OnGrabStopProc = new IKapCallBackProc(OnGrabStopFunc);
            ret = IKapRegisterCallback(m_hBoard, CallbackGrabStop, Marshal.GetFunctionPointerForDelegate(OnGrabStopProc), m_hBoard);
            CheckIKapBoard(ret);
        }




        public override void Close()
        {
            // Waits for the current grab, stops it and removes the callbacks, then closes the
            // board and resets the handle to -1, so on a repeated Close the handle check skips
            // IKapClose.
            ret = IKapWaitGrab(m_hBoard);
            CheckIKapBoard(ret);
            ret = IKapStopGrab(m_hBoard);
            CheckIKapBoard(ret);
            UnRegisterCallback();
            if (m_hBoard != new IntPtr(-1))
            {
                IKapClose(m_hBoard);
                m_hBoard = (IntPtr)(-1);
            }
        }

        public override List<string> FindCameras()
        {
            // Returns null rather than an empty list, so callers must check for null.
            return null;
        }

        /// <summary>
        /// Builds a fresh result with IsOK false and the camera identity from _setting, then blocks
        /// on TrgWaitImage until OnFrameReadyFunc fills the result and sets the event. If the
        /// stored status is not 1, the event is set first, so WaitOne returns at once with IsOK
        /// still false. WaitOne has no timeout here.
        /// </summary>
        public override ResultStuct GetImage()
        {
            _Image = new ResultStuct();
            _Image.IsOK = false;
            _Image.CameraName = _setting.CameraName;
            _Image.CameraIndex = _setting.CameraIndex;
            _Image.CameraID = _setting.SerialNumber;
            TrgWaitImage.Reset();
            if (ret != 1)
            {

                TrgWaitImage.Set();
            }
            TrgWaitImage.WaitOne();
            return _Image;
        }

        /// <summary>
        /// An IKapBoardCameraParamEntity is kept as given, any other non-null entity is replaced by
        /// a new default IKapBoardCameraParamEntity, and null leaves _setting unchanged.
        /// </summary>
        public override void SetParam(CameraParamEntity entity)
        {
            if (entity is IKapBoardCameraParamEntity)
            {
                _setting = entity as IKapBoardCameraParamEntity;
            }
            else if (entity != null)
            {
                _setting = new IKapBoardCameraParamEntity();
            }
        }

        /// <summary>
        /// Null is ignored, so the current settings stay in place; any other entity goes through
        /// SetParam.
        /// </summary>
        public override void RushParam(CameraParamEntity paramEntity)
        {
            if (paramEntity != null)
            {
                this.SetParam(paramEntity);
            }

        }

        /// <summary>
        /// Off writes 1 to the trigger-mode setting. SoftWare and IO both write trigger source 1
        /// and trigger method 0, so the board receives the same values in either mode. Any other
        /// mode writes nothing.
        /// </summary>
        private void SetTrigMode()
        {
            int ret = 1;

            switch (_setting.TRGMode.ToEnum<CameraTrgMode>())
            {
                case CameraTrgMode.Off:
                    int nTriggerMode = 1;
                    ret = IKapBoardClassLibrary.IKapBoard.IKapSetInfo(m_hBoard, InfoTriggerMode, nTriggerMode);
                    CheckIKapBoard(ret);
                    break;
                case CameraTrgMode.SoftWare:
                    ret = IKapBoardClassLibrary.IKapBoard.IKapSetInfo(m_hBoard, InfoTriggerSource, 1);
                    CheckIKapBoard(ret);
                    ret = IKapBoardClassLibrary.IKapBoard.IKapSetInfo(m_hBoard, InfoTriggerMethod, 0);
                    CheckIKapBoard(ret);
                    break;
                case CameraTrgMode.IO:
                    ret = IKapBoardClassLibrary.IKapBoard.IKapSetInfo(m_hBoard, InfoTriggerSource, 1);
                    CheckIKapBoard(ret);
                    ret = IKapBoardClassLibrary.IKapBoard.IKapSetInfo(m_hBoard, InfoTriggerMethod, 0);
                    CheckIKapBoard(ret);
                    break;
            }
        }


        /// <summary>
        /// Pop Error Message with Code
        /// </summary>
        /// <param name="ret">error code</param>
        private void CheckIKapBoard(int ret)
        {
            if (ret != 1)
            {
                string strMsg = "";
                IKapBoard.IKAPERRORINFO info;
                info = new IKapBoard.IKAPERRORINFO();
                IKapGetLastError(ref info);
                strMsg = "Error" + strMsg + "Board Type\t = 0x" + info.uBoardType.ToString("X4") + "\n"
                                    + "Board Index\t = 0x" + info.uBoardIndex.ToString("X4") + "\n"
                                    + "Error Code\t = 0x" + info.uErrorCode.ToString("X4") + "\n";
                Console.Write(strMsg);
                Console.ReadLine();
            }
        }
        /// <summary>
        ///  Create Device Buffer
        /// </summary>
        private void CreateBuffer()
        {
            int ret = 0;
            int bufferSize = 0;
            int nWidth = 0;
            int nHeight = 0;
            int nPixelDepth = 3;
            int nPixelByte = 8;
            ret = IKapBoardClassLibrary.IKapBoard.IKapGetInfo(m_hBoard, InfoGrabWidth, ref nWidth);
            image_width = nWidth;
            CheckIKapBoard(ret);
            ret = IKapBoardClassLibrary.IKapBoard.IKapGetInfo(m_hBoard, InfoGrabHeight, ref nHeight);
            CheckIKapBoard(ret);
            image_height = nHeight;
            // bufferSize is reused to hold first the pixel depth and then the pixel format.
            ret = IKapBoardClassLibrary.IKapBoard.IKapGetInfo(m_hBoard, InfoPixelDepth, ref bufferSize);
            CheckIKapBoard(ret);
            if (bufferSize == 8)
                nPixelByte = 8;
            else
                nPixelByte = 16;
            ret = IKapBoardClassLibrary.IKapBoard.IKapGetInfo(m_hBoard, InfoPixelFormat, ref bufferSize);
            CheckIKapBoard(ret);
            switch (bufferSize)
            {
                case 0: // mono
                    nPixelDepth = 1;
                    break;
                case 1: // 24-bit colour
                case 3:
                    nPixelDepth = 3;
                    break;
                case 2: // 32-bit colour
                case 4:
                    nPixelDepth = 4;
                    break;
            }
        }

        /// <summary>
        /// Unregister Call back functions
        /// </summary>
        private void UnRegisterCallback()
        {
            // Removes the five callbacks that RegisterCallBack added; each status overwrites the
            // one before, and none is checked.
            int ret = 1;
            ret = IKapBoardClassLibrary.IKapBoard.IKapUnRegisterCallback(m_hBoard, CallbackGrabStart);
            ret = IKapBoardClassLibrary.IKapBoard.IKapUnRegisterCallback(m_hBoard, CallbackFrameReady);
            ret = IKapBoardClassLibrary.IKapBoard.IKapUnRegisterCallback(m_hBoard, CallbackFrameLost);
            ret = IKapBoardClassLibrary.IKapBoard.IKapUnRegisterCallback(m_hBoard, CallbackTimeout);
            ret = IKapBoardClassLibrary.IKapBoard.IKapUnRegisterCallback(m_hBoard, CallbackGrabStop);
        }
        /// <summary>
        /// Shape of the native callbacks: a single pointer argument, which is the context given at
        /// registration.
        /// </summary>
        private delegate void IKapCallBackProc(IntPtr pParam);
        public void OnGrabStartFunc(IntPtr pParam)
        {
            Log.Info("Start grabbing image");
        }

        public void OnFrameLostFunc(IntPtr pParam)
        {
            Log.Info("Frame lost");
        }

        public void OnTimeoutFunc(IntPtr pParam)
        {
            Log.Info("Grab image timeout");
        }

        /// <summary>
        /// When buffer m_nCurFrameIndex is full, its bytes are copied into a new managed array
        /// sized by the board's buffer size, while IntPtr still points at the native buffer. The
        /// index then advances modulo m_nTotalFrameCount (with 5 frames, 4 + 1 = 5 becomes 0).
        /// After that, TrgWaitImage is set to release GetImage and the acquisition-complete event
        /// is raised. A buffer that is not full changes only IsCallBack. _Image must already exist,
        /// since only GetImage or Trig create it.
        /// </summary>
        public void OnFrameReadyFunc(IntPtr pParam)
        {
            IsCallBack = true;
            IntPtr hBoard = pParam;
            IntPtr curPtr = IntPtr.Zero;
            int nbufferSize = 0;
            int nFrameCount = 0;
            IKapBoard.IKAPBUFFERSTATUS bfStatus = new IKapBoard.IKAPBUFFERSTATUS();
            IKapBoardClassLibrary.IKapBoard.IKapGetInfo(hBoard, InfoFrameCount, ref nFrameCount);
            IKapBoardClassLibrary.IKapBoard.IKapGetBufferStatus(hBoard, m_nCurFrameIndex, ref bfStatus);
            if (bfStatus.uFull == 1)
            {
                IKapBoardClassLibrary.IKapBoard.IKapGetInfo(hBoard, InfoBufferSize, ref nbufferSize);
                IKapBoardClassLibrary.IKapBoard.IKapGetBufferAddress(hBoard, m_nCurFrameIndex, ref curPtr);
                _Image.IsOK = true;
                _Image.Image = new ImageStuct();
                _Image.Image.Bits = 8;
                _Image.Image.ByteLenght = nbufferSize;
                _Image.Image.Height = image_height;
                _Image.Image.Width = image_width;
                _Image.Image.Type = null;
                _Image.Image.Buffer = new byte[_Image.Image.ByteLenght];
                _Image.Image.IntPtr = curPtr;
                Marshal.Copy(curPtr, _Image.Image.Buffer, 0, _Image.Image.ByteLenght);
                m_nCurFrameIndex++;
                m_nCurFrameIndex %= m_nTotalFrameCount;
                TrgWaitImage.Set();
                UpDataAcquisitionCompleteEvent();
            }
        }

        public void OnGrabStopFunc(IntPtr pParam)
        {
            Log.Info("Stop grabbing image");
        }

        /// <summary>
        /// With no .vlcf file in the folder, the lookup returns null and reading FileName throws
        /// NullReferenceException, which the catch in Open absorbs.
        /// </summary>
        private string GetLastFileName()
        {
            string itekRoot = Environment.GetEnvironmentVariable("ITEK_ROOT");
            FileTimeInfo fileInfo = GetLatestFileTimeInfo(Path.Combine(itekRoot, configFileName), ".vlcf");
            return fileInfo.FileName;
        }

        /// <summary>
        /// 查找指定路径的文件下的最新指定后缀名的文件
        /// </summary>
        /// <param name="dir"></param>
        /// <param name="ext"></param>
        /// <returns></returns>
        private static FileTimeInfo GetLatestFileTimeInfo(string dir, string ext)
        {
            List<FileTimeInfo> list = new List<FileTimeInfo>();

            DirectoryInfo root = new DirectoryInfo(dir);

            foreach (FileInfo subFile in root.GetFiles())
            {

                if (subFile.Extension.ToUpper() == ext.ToUpper())
                {
                    list.Add(new FileTimeInfo()
                    {
                        FileName = subFile.FullName,
                        FileCreateTime = subFile.CreationTime
                    });
                }

            }

            var order = list.OrderBy(x => x.FileCreateTime);

            return order.LastOrDefault();
        }

        /// <summary>
        /// Only prepares for the next frame: it clears IsCallBack, replaces _Image with an empty
        /// result carrying the camera identity, and resets TrgWaitImage. No case of the mode switch
        /// calls the board.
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
                    break;
                case CameraTrgMode.IO:
                    break;
            }
        }

    }


    /// <summary>
    /// 按时间排序对文件信息结构体类
    /// </summary>
    public class FileTimeInfo
    {
        public string FileName;
        public DateTime FileCreateTime;
    }
}
