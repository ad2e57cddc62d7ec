/*
 * Defines the device contract and a base class for subclasses to extend. Subclasses fill _Image
 * and signal TrgWaitImage when a frame is ready. They call the two UpData methods to raise the
 * exposure event with ID and the acquisition event with the current _Image.
 */
using System;
using AI.Cameras.Entitys;
using System.Collections.Generic;
using HalconDotNet;
using System.Threading;

namespace AI.Cameras
{
    /// <summary>
    /// 相机初始化统一接口
    /// </summary>
    interface ICameraPart
    {
        void Init();
        void Open();
        void Close();
        ResultStuct GetImage();

        void SetParam(CameraParamEntity entity);

        void RushParam(CameraParamEntity entity);

        void Trig(double t);
        /// <summary>
        /// 获取到相机列表
        /// </summary>
        /// <returns></returns>
        List<string> FindCameras();
    }

    public abstract class CameraBase : ICameraPart
    {
        protected ResultStuct _Image = new ResultStuct();
        public event Action<string> ExposureComplet;
        public event Action<ResultStuct> AcquisitionCompleteEvent;
        public void UpDataExposereCompletEvent()
        {
            this.ExposureComplet?.Invoke(ID);
        }
        public void UpDataAcquisitionCompleteEvent()
        {
            this.AcquisitionCompleteEvent?.Invoke(_Image);
        }
        public String ID = "1";
        public bool IsCallBack = false;
        /// <summary>
        /// Starts unsignaled. A subclass resets it before a trigger and sets it when a frame is
        /// ready.
        /// </summary>
        protected ManualResetEvent TrgWaitImage = new ManualResetEvent(false);
        public CameraStateType StateType { get; set; } = CameraStateType.UnInit;

        public abstract CameraTrgMode CamTrgMode();

        public abstract void Init();
        public abstract void Open();

        public abstract void Close();
        public abstract ResultStuct GetImage();
        public abstract void SetParam(CameraParamEntity entity);

        public abstract void RushParam(CameraParamEntity entity);

        /// <summary>
        /// The default of 800 applies only when Trig is called through CameraBase, since the
        /// interface declares no default.
        /// </summary>
        public abstract void Trig(double t=800);
        public abstract List<string> FindCameras();



    }
}
