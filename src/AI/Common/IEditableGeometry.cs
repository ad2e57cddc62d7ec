namespace AI.Common
{
    /// <summary>
    /// A shape that can be hit-tested and dragged.
    /// </summary>
    public interface IEditableGeometry : IGeometry
    {
    }
}
