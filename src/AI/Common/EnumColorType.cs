namespace AI.Common
{
    /// <summary>
    /// Pixel format of a RawImage.
    /// </summary>
    public enum EnumColorType
    {
        Gray8,
        Gray16,
        GrayF32,
        Bgr,
        Rgb,
        Bgra,
        Rgba
    }
}
