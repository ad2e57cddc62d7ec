namespace AI.Common
{
    /// <summary>
    /// A set of contours with their hierarchy.
    /// </summary>
    public interface IContour
    {
    }
}
