using AI.Cameras.Entitys;
using System.Collections.Generic;

namespace AI.Cameras
{
    /// <summary>
    /// Lifecycle shared by camera parts: Init, SetParam, Open, GetImage, Close.
    /// </summary>
    interface ICameraPart
    {
        void Open();
        void Close();
        ResultStuct GetImage();

        void Init();

        void SetParam(CameraParamEntity entity);

        /// <summary>
        /// In IKapBoardCameraPart, RushParam ignores null and otherwise behaves like SetParam.
        /// </summary>
        void RushParam(CameraParamEntity entity);

        List<string> FindCameras();
    }

    public enum ServerCategory
    {
        ServerAll,

        ServerAcq,

        ServerAcqDevice
    }
}
