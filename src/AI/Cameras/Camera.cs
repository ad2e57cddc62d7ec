/*
 * Wraps one CameraBase device that is created at run time from its parameter entity, and passes
 * calls and events through to it. SetParams must run first, because it creates the device, hooks
 * the events and passes the parameters. Until then the state reads UnInit and the trigger mode
 * reads Off, while Open and Close do nothing and return true.
 */
using System;
using HalconDotNet;
using AI.Cameras.Entitys;
using System.Windows;
using AI.Tools;
using System.Collections;
using System.Collections.Generic;

namespace AI.Cameras
{
    class Camera
    {
        public event Action<string> ExposureComplet;

        public CameraTrgMode cameraTrgMode
        {
            get
            {
                if (cameraBase != null)
                {
                    return cameraBase.CamTrgMode();
                }
                else
                {
                    return CameraTrgMode.Off;

                }
            }
        }
        private CameraBase cameraBase;
        public Queue<string> Messages { get; } = new Queue<string>();
        public event Action<ResultStuct> AcquisitionCompleteEvent;

        public CameraStateType StateType()
        {
            if (cameraBase == null)
                return CameraStateType.UnInit;
            return cameraBase.StateType;
        }
        public void SetParams(CameraParamEntity paramEntity)
        {
            Init(paramEntity);
            cameraBase?.SetParam(paramEntity);
        }
        /// <summary>
        /// Each call with a non-null type replaces the device. The type must derive from CameraBase
        /// and have a parameterless constructor.
        /// </summary>
        private void Init(CameraParamEntity paramEntity)
        {
            if (paramEntity.CameraEnityType != null)
            {
                cameraBase = Activator.CreateInstance(paramEntity.CameraEnityType) as CameraBase;
                // Adding one event to another copies its current handler list, so handlers
                // attached to this Camera after this line are not passed on to the device.
                cameraBase.ExposureComplet += ExposureComplet;
                cameraBase.AcquisitionCompleteEvent += AcquisitionCompleteEvent;
            }
        }
        /// <summary>
        /// Runs the device's Init and then its Open. A failure in either is logged and yields
        /// false, and Open is skipped if Init failed.
        /// </summary>
        public bool Open()
        {
            try
            {
                cameraBase?.Init();
            }
            catch (Exception ex)
            {
                Log.Info("初始化失败！" + ex.ToString());
                return false;
            }
            try
            {
                cameraBase?.Open();
            }
            catch (Exception ex)
            {
                Log.Info("打开失败！" + ex.ToString());
                return false;
            }
            return true;
        }

        public bool Close()
        {
            try
            {
                cameraBase?.Close();
            }
            catch (Exception ex)
            {
                Log.Info("关闭失败！" + ex.ToString());
                return false;
            }
            return true;
        }
        public ResultStuct GetImage()
        {
            return cameraBase.GetImage();
        }

        public ResultStuct GetImage(int OutTime)
        {
            return GetImage();
        }

        public void TrigerImage()
        {
            cameraBase.Trig();
        }
        public bool SetCameraParam(string prop, object value)
        {
            throw Debugs.MethodUnfinished("SetCameraParam");
        }

    }
}
