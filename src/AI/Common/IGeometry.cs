namespace AI.Common
{
    /// <summary>
    /// A shape with a rasterised outline.
    /// </summary>
    public interface IGeometry
    {
        ContourPoints Contour { get; }
    }
}
