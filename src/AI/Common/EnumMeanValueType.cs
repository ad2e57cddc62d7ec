namespace AI.Common
{
    /// <summary>
    /// Mean subtracted from network input pixels; the values are passed to ImageProcessUtilsLib.
    /// </summary>
    public enum EnumMeanValueType
    {
        NoMean = 0,
        CalcMeanImage = 1,
        CalcMeanPerChannel = 2
    }
}
