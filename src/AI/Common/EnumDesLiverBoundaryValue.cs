namespace AI.Common
{
    /// <summary>
    /// Values of the "LiverBoundary" description.
    /// </summary>
    public enum EnumDesLiverBoundaryValue
    {
    }
}
