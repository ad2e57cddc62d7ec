namespace AI.Common
{
    /// <summary>
    /// Values of the "ThyroidShape" description.
    /// </summary>
    public enum EnumDesThyroidShapeValue
    {
    }
}
