namespace AI.Common
{
    /// <summary>
    /// Device an inference core runs on.
    /// </summary>
    public enum EnumDeviceType
    {
        CPU
    }
}
