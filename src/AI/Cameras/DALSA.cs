/*
 * Drives a frame-grabber camera through the Sapera classes. Open first reads the last server,
 * resource index and configuration file from the current user's registry. It then works out the
 * configuration directory, picks the first acquisition server and saves that choice back. Finally
 * it builds the acquisition, a two-buffer set and the acquisition-to-buffer transfer, and starts a
 * continuous grab. Each finished frame reaches xfer_XferNotify, which copies the buffer into the
 * shared _Image result, raises the completion event and signals TrgWaitImage. GetImage and Trig
 * create a fresh _Image, reset that signal and start capture according to the configured trigger
 * mode; only GetImage then blocks on the signal. SetParam must have supplied config before any
 * trigger, image or mode call.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;

using AI.Cameras.Entitys;
using AI.Languages;
using AI.Tools;

using DALSA.SaperaLT.SapClassBasic;

using Microsoft.Win32;

namespace AI.Cameras
{
    /// <summary>
    /// Implements the camera contract for one frame grabber; Open drops the Sapera object
    /// references and builds new ones, and Close disposes them.
    /// </summary>
    class DALSA : CameraBase, ICameraPart
    {
        #region
        /// <summary>
        /// Cleared at the start of Open and set true only after the Sapera objects are created,
        /// just before continuous grabbing starts.
        /// </summary>
        private bool isOk;
        private int stat;
        private int width;
        private int height;
        /// <summary>
        /// 图像获取设备
        /// </summary>
        SapAcquisition m_Acquisition;

        /// <summary>
        ///图像存储缓冲区的对象
        /// </summary>
        SapBuffer m_Buffers;

        /// <summary>
        /// 图像传输流程的对象
        /// </summary>
        SapAcqToBuf m_Xfer;

        /// <summary>
        /// 是否相机连接状态
        /// </summary>
        bool m_IsSignalDetected;

        /// <summary>
        /// 图像采集正常开启标志
        /// </summary>
        bool m_online;

        /// <summary>
        /// 第一相机设备文件(*.ccf)
        /// </summary>
        const string Acquisition_Default_folder = "\\CamFiles\\User";

        /// <summary>
        /// 图像服务器位置
        /// </summary>
        SapLocation m_ServerLocation;

        /// <summary>
        ///  图像服务器资源索引
        /// </summary>
        int m_ResourceIndex = 0;

        /// <summary>
        /// 选中的图像服务器名称
        /// </summary>
        string m_ServerNames = "";

        /// <summary>
        /// 用户定义的ccf文件名
        /// </summary>
        string m_ConfigFile = "";

        /// <summary>
        /// 图像结构参数集
        /// </summary>
        DalsaCameraParamEntity config;

        /// <summary>
        /// 当前产品的配置文件路径
        /// </summary>
        string m_ProductDir = "";

        /// <summary>
        /// 配置的父文件路径
        /// </summary>
        string m_currentConfigDir;

        /// <summary>
        /// 当前配置文件全名
        /// </summary>
        string m_currentConfigFileName = "";

        /// <summary>
        /// 搜索的服务器的类型
        /// </summary>
        ServerCategory m_ServerCategory = ServerCategory.ServerAll;

        /// <summary>
        /// 当前配置文件名称
        /// </summary>
        string m_ConfigFileName;

        /// <summary>
        /// 图像服务器属性
        /// </summary>
        SapLocation ServerLocation
        {
            get
            {
                // A new location is built on each read from the current server name and resource
                // index, so it reflects whatever InitServerCombo or LoadSettings last stored.
                return new SapLocation(m_ServerNames, m_ResourceIndex);
            }
        }
        #endregion
        public DALSA()
        {

        }
        /// <summary>
        /// 设置当前调用文件的路径
        /// </summary>
        private void SetDirectories()
        {
            // m_ProductDir is used as the name of an environment variable, not as a path; when it
            // is empty, productDir stays empty.
            string productDir = "";
            if (!string.IsNullOrEmpty(m_ProductDir))
                productDir = Environment.GetEnvironmentVariable(m_ProductDir);
            string saperaDir = Environment.GetEnvironmentVariable("SAPERADIR");
            // A known configuration file, such as one restored by LoadSettings, supplies only its
            // directory; in both branches the file name becomes the same fixed default. Without
            // one, the product directory wins over the Sapera install directory plus the user
            // camera-file folder, e.g. a SAPERADIR of D:\Sap gives D:\Sap\CamFiles\User.
            if (m_ConfigFile.Length != 0)
            {
                m_currentConfigDir = Path.GetDirectoryName(m_ConfigFile);
                m_currentConfigFileName = "N_No_Name_Default_Default.ccf";
            }
            else
            {
                m_currentConfigFileName = "N_No_Name_Default_Default.ccf";

                if (!string.IsNullOrEmpty(productDir))
                    m_currentConfigDir = productDir;
                else if (saperaDir.Length != 0)
                    m_currentConfigDir = saperaDir + Acquisition_Default_folder;
            }

            Log.Info($"***相机配置{m_currentConfigFileName}***");
        }
        /// <summary>
        /// 初始化服务列表
        /// </summary>
        /// <returns></returns>
        private bool InitServerCombo()
        {
            List<string> lstCamera = new List<string>();
            List<string> lstCamera2 = new List<string>();
            // Scans every Sapera server. A server with acquisition resources goes to lstCamera;
            // one with only acquisition-device resources goes to lstCamera2, unless its name
            // contains CameraLink_. m_ServerCategory defaults to ServerAll, so both tests apply.
            for (int nServer = 0; nServer < SapManager.GetServerCount(); nServer++)
            {
                bool server = (m_ServerCategory == ServerCategory.ServerAcq ||
                                m_ServerCategory == ServerCategory.ServerAll) &&
                                SapManager.GetResourceCount(nServer, SapManager.ResourceType.Acq) > 0;

                bool device = (m_ServerCategory == ServerCategory.ServerAcqDevice ||
                                m_ServerCategory == ServerCategory.ServerAll) &&
                                SapManager.GetResourceCount(nServer, SapManager.ResourceType.AcqDevice) > 0;

                if (server)
                {
                    string sname = SapManager.GetServerName(nServer);
                    lstCamera.Add(sname);
                }
                else if (device)
                {
                    string scamera = SapManager.GetServerName(nServer);
                    if (!scamera.Contains("CameraLink_"))
                    {
                        lstCamera2.Add(scamera);
                    }

                }
            }

            // Fails when lstCamera is empty, since the else branch always reads lstCamera[0].
            // Only frame-grabber servers from lstCamera are ever used.
            if (lstCamera.Count <= 0)
            {
                return false;
            }
            else
            {
                Log.Info($"***相机{lstCamera[0]}找到,开始初始化相机***");
                // The first frame-grabber server is chosen; the resource index stays whatever
                // LoadSettings restored, or 0 by default.
                m_ServerNames = lstCamera[0];

                // m_online tells CreateNewObjects to build the real acquisition chain instead of
                // an empty buffer.
                m_online = true;
                // The file path is the directory from SetDirectories joined to the default file
                // name, so SetDirectories must run first. The choice is then written to the
                // registry for the next LoadSettings.
                m_ConfigFile = m_currentConfigDir + "\\" + m_currentConfigFileName;
                SaveSettings();
                return true;
            }
        }

        private void SaveSettings()
        {
            // Uses the same subkey as LoadSettings, under the current user and named after the
            // running application domain, so each executable keeps its own server, configuration
            // file and resource index; CreateSubKey opens the key or creates it.
            string registrySubKey = "Software\\Teledyne DALSA\\" + AppDomain.CurrentDomain.FriendlyName + "\\SapAcquisition";
            RegistryKey saveKey = Registry.CurrentUser?.CreateSubKey(registrySubKey);
            Log.Info($"***相机配置{m_ConfigFile}***");
            saveKey?.SetValue("Server", m_ServerNames);
            saveKey?.SetValue("ConfigFile", m_ConfigFile);
            saveKey?.SetValue("Resource", m_ResourceIndex);

        }

        /// <summary>
        /// 创建对象
        /// </summary>
        /// <param name="Restore"></param>
        /// <returns></returns>
        public bool CreateNewObjects(bool Restore)
        {
            if (m_online)
            {
                // With Restore false, the location and file just chosen are taken; with Restore
                // true, those saved by an earlier call are reused.
                if (!Restore)
                {
                    m_ServerLocation = ServerLocation;
                    m_ConfigFileName = m_ConfigFile;
                }

                // Only the managed wrappers are constructed here; hardware resources are allocated
                // later by CreateObjects. Two buffers plus a trash buffer follow, in
                // scatter-gather memory when the server supports it and physical scatter-gather
                // otherwise.
                m_Acquisition = new SapAcquisition(m_ServerLocation, m_ConfigFileName);
                // Create buffer object
                if (SapBuffer.IsBufferTypeSupported(m_ServerLocation, SapBuffer.MemoryType.ScatterGather))
                    m_Buffers = new SapBufferWithTrash(2, m_Acquisition, SapBuffer.MemoryType.ScatterGather);
                else
                    m_Buffers = new SapBufferWithTrash(2, m_Acquisition, SapBuffer.MemoryType.ScatterGatherPhysical);
                // The transfer links the acquisition to those buffers, so it must be built after
                // both.
                m_Xfer = new SapAcqToBuf(m_Acquisition, m_Buffers);
                // Notification is requested at the end of each frame, so xfer_XferNotify runs once
                // per completed image.
                m_Xfer.Pairs[0].EventType = SapXferPair.XferEventType.EndOfFrame;
                // The handler reads and writes this instance's _Image and TrgWaitImage.
                m_Xfer.XferNotify += new SapXferNotifyHandler(xfer_XferNotify);
                m_Xfer.XferNotifyContext = this;
                m_Acquisition.SignalNotify += new SapSignalNotifyHandler(GetSignalStatus);
                m_Acquisition.SignalNotifyContext = this;

            }
            else
            {
                // Create an empty sapbuffer object.
                m_Buffers = new SapBuffer();
            }


            // When offline, only the empty buffer exists, so CreateObjects skips the null
            // acquisition and transfer. If creation fails, DisposeObjects releases all three
            // fields and nulls them.
            if (!CreateObjects())
            {
                DisposeObjects();
                return false;
            }
            return true;
        }

        /// <summary>
        /// 获取相机连接状态
        /// </summary>
        /// <param name="sender"></param>
        private static void GetSignalStatus(object sender, SapSignalNotifyEventArgs argsSignal)
        {
        }
        /// <summary>
        /// 相机bufer中存入图片事件
        /// </summary>
        public void xfer_XferNotify(object sender, SapXferNotifyEventArgs argsNotify)
        {
            // Records that a frame notification arrived, a trash frame included.
            IsCallBack = true;
            // A frame delivered to the trash buffer is not copied; it is reported as a timeout
            // instead.
            if (!argsNotify.Trash)
            {
                Log.Info($"***相机图像格式为{m_Buffers.Format}***");
                IntPtr addr;
                // Address of the buffer's current frame, which is copied below.
                m_Buffers.GetAddress(out addr);
                try
                {
                    ImageStuct _image = new ImageStuct();
                    _image.Height = m_Buffers.Height;
                    _image.Width = m_Buffers.Width;
                    _image.Type = m_Buffers.Format.ToString();
                    _image.IntPtr = addr;
                    // The length assumes one byte per pixel, matching Bits = 8: a 2048 x 1024
                    // frame copies 2,097,152 bytes. The copy into a managed array keeps the pixels
                    // after the Sapera buffer is refilled; IntPtr still refers to that buffer.
                    _image.ByteLenght = _image.Height * _image.Width;
                    _image.Bits = 8;
                    _image.Buffer = new byte[_image.ByteLenght];
                    Marshal.Copy(_image.IntPtr, _image.Buffer, 0, _image.ByteLenght);
                    // Fields are filled only after a successful copy; an exception is logged and
                    // leaves _Image without an image.
                    _Image.Image = _image;
                    _Image.IsOK = true;
                    _Image.StateType = CameraStateType.OK;
                    Log.Info($"***相机图片大小{_image.Height}：{_image.Width}：{_image.ByteLenght}***");
                }
                catch (Exception e)
                {
                    Log.Info(e.Message);
                }


            }
            else
            {
                _Image.IsOK = false;
                _Image.StateType = CameraStateType.TimeOut;
            }
            // 相机采集图片完成，触发事件
            UpDataAcquisitionCompleteEvent();
            // Set in both the normal and the trash case, which is what releases GetImage's wait;
            // the completion event is raised before the wait is released.
            TrgWaitImage.Set();
        }
        /// <summary>
        /// 创建相机对象
        /// </summary>
        private bool CreateObjects()
        {
            // Creation order is acquisition, buffers, transfer, since the buffers are built from
            // the acquisition and the transfer links both. Objects already initialised are left as
            // they are.
            if (m_Acquisition != null && !m_Acquisition.Initialized)
            {
                if (!m_Acquisition.Create())
                {
                    DestroyObjects();
                    return false;
                }
            }

            if (m_Buffers != null && !m_Buffers.Initialized)
            {
                // On any failure, DestroyObjects frees whatever was created so far and false is
                // returned.
                if (!m_Buffers.Create())
                {
                    DestroyObjects();
                    return false;
                }

                // New buffers are cleared before the first frame is written.
                m_Buffers.Clear();
            }

            if (m_Xfer != null && !m_Xfer.Initialized)
            {
                if (!m_Xfer.Create())
                {
                    DestroyObjects();
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// 注销对象
        /// </summary>
        private void DestroyObjects()
        {
            // Destroys in reverse creation order, transfer first, and only objects that report
            // Initialized, so it can follow a partial creation.
            if (m_Xfer != null && m_Xfer.Initialized)
                m_Xfer.Destroy();
            if (m_Buffers != null && m_Buffers.Initialized)
                m_Buffers.Destroy();
            if (m_Acquisition != null && m_Acquisition.Initialized)
                m_Acquisition.Destroy();
        }

        /// <summary>
        /// 销毁对象
        /// </summary>
        private void DisposeObjects()
        {
            // Releases the managed wrappers in the same order and nulls each field, so the next
            // CreateNewObjects starts from nothing.
            if (m_Xfer != null)
            {
                m_Xfer.Dispose();
                m_Xfer = null;
            }
            if (m_Buffers != null)
            {
                m_Buffers.Dispose();
                m_Buffers = null;
            }
            if (m_Acquisition != null)
            {
                m_Acquisition.Dispose();
                m_Acquisition = null;
            }
        }

        /// <summary>
        /// 是否打开相机
        /// </summary>
        public bool IsOk
        {
            get { return isOk; }
            set { isOk = value; }
        }



        public int Stat
        {
            get
            {
                return stat;
            }

            set
            {
                stat = value;
            }
        }

        /// <summary>
        ///  图像宽度
        /// </summary>
        public int Width
        {
            get
            {
                return width;
            }
        }

        /// <summary>
        /// 图像高度
        /// </summary>
        public int Height
        {
            get
            {
                return height;
            }
        }

        /// <summary>
        /// 触发模式
        /// </summary>
        /// <returns></returns>
        public override CameraTrgMode CamTrgMode()
        {
            // TRGMode is parsed into CameraTrgMode on each call, so a changed config is seen
            // without reopening.
            return config.TRGMode.ToEnum<CameraTrgMode>();
        }
        /// <summary>
        /// 打开相机
        /// </summary>
        public override void Open()
        {
            // References to any previous objects are dropped here without disposal; Close is what
            // releases them.
            isOk = false;
            m_Acquisition = null;
            m_Buffers = null;
            m_Xfer = null;

            //获取相机采集活动信号
            m_IsSignalDetected = true;
            // Order matters here: LoadSettings restores the server and file, SetDirectories
            // derives the directory from that file, and InitServerCombo builds the final path from
            // that directory.
            Log.Info("***加载相机配置***");
            // 加载相机配置
            LoadSettings();
            Log.Info("***加载相机配置完成***");

            Log.Info("***开始查找相机***");
            // 设置当前调用文件的路径
            SetDirectories();

            Log.Info("***查找相机完成***");
            // 初始化服务列表
            bool bit = InitServerCombo();
            if (bit)
            {
                Log.Info("***相机开始初始化***");
                // Create Acquisition Object
                if (!CreateNewObjects(false))
                {
                    Log.Info("***相机初始化失败***");
                }
                else
                {
                    Log.Info("***相机初始化完成***");
                    isOk = true;
                    // Starts a continuous grab right away. The SoftWare trigger path stops it
                    // before calling Snap on this same transfer.
                    m_Xfer.Grab();
                }

            }
            else
            {
                Log.Info("***相机未找到***");
            }

        }

        private void LoadSettings()
        {
            // Choose the Server and Resource Index of the frame grabber
            string registrySubKey = "Software\\Teledyne DALSA\\" + AppDomain.CurrentDomain.FriendlyName + "\\SapAcquisition";
            // A missing key leaves the defaults. The configuration file is taken only if it still
            // exists on disk, and the resource index is read back as the int that SaveSettings
            // wrote.
            RegistryKey loadKey = Registry.CurrentUser?.OpenSubKey(registrySubKey);
            if (loadKey != null)
            {
                m_ServerNames = loadKey.GetValue("Server", "").ToString();
                m_ResourceIndex = (System.Int32)loadKey.GetValue("Resource", 0);
                if (File.Exists(loadKey.GetValue("ConfigFile", "").ToString()))
                    m_ConfigFile = loadKey.GetValue("ConfigFile", "").ToString();
            }

        }

        public class CameraMsg
        {
            internal void Add(string message, string m_currentConfigFileName)
            {
            }

            internal void Add(string message)
            {
            }
        }



        /// <summary>
        /// 关闭相机
        /// </summary>
        public override void Close()
        {
            // After this, the fields are null, and Open must run again before any trigger.
            DisposeObjects();
        }



        #region 相机触发
        /// <summary>
        /// 触发相机
        /// </summary>
        public void Triger()
        {

            // The mode decides how one image is requested. Off and IO only make sure continuous
            // grabbing is running, so the next free-running or externally triggered frame ends the
            // wait. SoftWare stops continuous grabbing and snaps a single frame.
            switch (config.TRGMode.ToEnum<CameraTrgMode>())
            {
                case CameraTrgMode.Off:
                    // The grab that a software trigger stopped starts again for the camera's own frames.
                    if (!m_Xfer.Grabbing)
                        m_Xfer.Grab();
                    break;
                case CameraTrgMode.SoftWare:
                    if (m_Xfer.Grabbing)
                        m_Xfer.Abort();
                    // A failed Snap means no notification will come, so the wait is released here
                    // to keep GetImage from blocking; _Image then carries only its identity
                    // fields.
                    if (!m_Xfer.Snap())
                    {
                        TrgWaitImage.Set();
                        Log.Info("***采图失败***");
                    }

                    break;
                case CameraTrgMode.IO:
                    if (!m_Xfer.Grabbing)
                        m_Xfer.Grab();
                    break;
                default:
                    break;
            }
            Log.Info("***等待相机采图完成***");


        }

        public override ResultStuct GetImage()
        {
            // A fresh result per call, filled with the camera's identity before triggering, so
            // xfer_XferNotify only adds the image and status.
            _Image = new ResultStuct();
            _Image.CameraID = config.SerialNumber.Value;
            _Image.CameraIndex = config.CameraIndex.ToInt;
            _Image.CameraName = config.CameraName.Value;
            // Reset must come before Triger; otherwise a signal left over from an earlier frame
            // would let the wait return at once.
            TrgWaitImage.Reset();
            Triger();

            // A positive TokTime is a timeout in milliseconds, e.g. 500 waits at most half a
            // second; zero or less waits with no limit. The wait's outcome is not checked, so
            // after a timeout the result is returned as it stands.
            if (config.TokTime.ToInt>0)
            {
                TrgWaitImage.WaitOne(config.TokTime.ToInt);
            }
            else
            {
                TrgWaitImage.WaitOne();
            }

            return _Image;
        }
        #endregion



        #region  未定义
        /// <summary>
        /// 初始化
        /// </summary>
        public override void Init()
        {
        }

        /// <summary>
        /// 设置参数
        /// </summary>
        /// <param name="entity"></param>
        public override void SetParam(CameraParamEntity entity)
        {
            // Any other entity, null included, is replaced by a default DalsaCameraParamEntity, so
            // this call never leaves config null.
            if (entity is DalsaCameraParamEntity)
            {
                config = entity as DalsaCameraParamEntity;
            }
            else
            {
                config = new DalsaCameraParamEntity();
            }
        }

        /// <summary>
        /// 刷新相机参数
        /// </summary>
        /// <param name="entity"></param>
        public override void RushParam(CameraParamEntity entity)
        {
            // A null entity keeps the current config.
            if (entity != null)
            {
                SetParam(entity);
            }
        }

        /// <summary>
        /// 查找相机
        /// </summary>
        /// <returns></returns>
        public override List<string> FindCameras()
        {
            List<string> lstCamera = new List<string>();
            List<string> lstCamera2 = new List<string>();
            // Same scan as InitServerCombo, but it changes neither the selected server nor the
            // registry, and returns the frame-grabber server names.
            for (int nServer = 0; nServer < SapManager.GetServerCount(); nServer++)
            {
                bool server = (m_ServerCategory == ServerCategory.ServerAcq ||
                                m_ServerCategory == ServerCategory.ServerAll) &&
                                SapManager.GetResourceCount(nServer, SapManager.ResourceType.Acq) > 0;

                bool device = (m_ServerCategory == ServerCategory.ServerAcqDevice ||
                                m_ServerCategory == ServerCategory.ServerAll) &&
                                SapManager.GetResourceCount(nServer, SapManager.ResourceType.AcqDevice) > 0;

                if (server)
                {
                    string sname = SapManager.GetServerName(nServer);
                    lstCamera.Add(sname);
                }
                else if (device)
                {
                    string scamera = SapManager.GetServerName(nServer);
                    if (!scamera.Contains("CameraLink_"))
                    {
                        lstCamera2.Add(scamera);
                    }

                }
            }

            return lstCamera;
        }

        public event Action TOK;

        /// <summary>
        /// 触发
        /// </summary>
        /// <param name="t"></param>
        public override void Trig(double t = 800.0)
        {
            // Same request as Triger, with a fresh identity-filled result, but it returns without
            // waiting. IsCallBack is cleared so that callers can tell whether xfer_XferNotify has
            // run since.
            IsCallBack = false;
            _Image = new ResultStuct();
            _Image.CameraID = config.SerialNumber.Value;
            _Image.CameraIndex = config.CameraIndex.ToInt;
            _Image.CameraName = config.CameraName.Value;
            TrgWaitImage.Reset();
            switch (config.TRGMode.ToEnum<CameraTrgMode>())
            {
                case CameraTrgMode.Off:
                    if (!m_Xfer.Grabbing)
                        m_Xfer.Grab();
                    break;
                case CameraTrgMode.SoftWare:
                    if (m_Xfer.Grabbing)
                        m_Xfer.Abort();
                    if (!m_Xfer.Snap())
                    {
                        TrgWaitImage.Set();
                        Log.Info("***采图失败***");
                    }
                    Log.Info("***等待相机采图完成***");
                    break;
                case CameraTrgMode.IO:
                    if (!m_Xfer.Grabbing)
                        m_Xfer.Grab();
                    Log.Info("***等待相机采图完成***");
                    break;
                default:
                    break;
            }
        }




        #endregion
    }
}
