namespace AI.Common
{
    /// <summary>
    /// Interpolation of RawImage.Resize.
    /// </summary>
    public enum EnumResizeMethod
    {
        NearestNeighbor,
        Bilinear,
        Cubic
    }
}
