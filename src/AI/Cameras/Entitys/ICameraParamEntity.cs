namespace AI.Cameras.Entitys
{
    /// <summary>
    /// Marks a camera parameter class that can be configured; Config.GetCameras lists the classes
    /// that carry it.
    /// </summary>
    public interface ICameraParamEntity
    {
    }
}
