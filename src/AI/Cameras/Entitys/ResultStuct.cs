namespace AI.Cameras.Entitys
{

    /// <summary>
    /// 图像结果
    /// </summary>
    public struct ResultStuct
    {
        /// <summary>
        /// 图像结构
        /// </summary>
        public ImageStuct Image;

        /// <summary>
        /// 相机名称
        /// </summary>
        public string CameraName;

        /// <summary>
        /// 相机唯一标识符
        /// </summary>
        public string CameraID;

        /// <summary>
        /// 相机索引
        /// </summary>
        public int CameraIndex;

        /// <summary>
        /// 是否OK
        /// </summary>
        public bool IsOK;

        /// <summary>
        /// 状态
        /// </summary>
        public CameraStateType StateType;
    }
}
