namespace AI.Common
{
    /// <summary>
    /// Values of the "LiverShape" description.
    /// </summary>
    public enum EnumDesLiverShapeValue
    {
    }
}
