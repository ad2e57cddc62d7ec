namespace AI.Common
{
    /// <summary>
    /// Values of the "Shape" description.
    /// </summary>
    public enum EnumDesShapeValue
    {
    }
}
