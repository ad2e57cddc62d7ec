namespace AI.Common
{
    /// <summary>
    /// Min-max scaling of network input pixels; the values are passed to ImageProcessUtilsLib.
    /// </summary>
    public enum EnumNormalizationType
    {
        NoMinMaxScaling = 0,
        MinMaxScalingImage = 1
    }
}
