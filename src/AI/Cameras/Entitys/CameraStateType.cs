namespace AI.Cameras.Entitys
{
    /// <summary>
    /// 相机状态类型
    /// </summary>
    public enum CameraStateType
    {
        OK,
        UnInit,
        Conn,
        DisConn,
        /// <summary>
        /// 超时
        /// </summary>
        TimeOut,
    }
}
