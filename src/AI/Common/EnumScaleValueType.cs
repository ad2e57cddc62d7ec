namespace AI.Common
{
    /// <summary>
    /// Divisor applied to network input pixels; the values are passed to ImageProcessUtilsLib.
    /// </summary>
    public enum EnumScaleValueType
    {
        NoScale = 0,
        ConstantScale = 1,
        CalcStdImage = 2,
        CalcStdPerChannel = 3
    }
}
