namespace AI.Common
{
    /// <summary>
    /// Values of the "LesionBoundary" description.
    /// </summary>
    public enum EnumDesLesionBoundaryValue
    {
    }
}
