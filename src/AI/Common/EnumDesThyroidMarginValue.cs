namespace AI.Common
{
    /// <summary>
    /// Values of the "ThyroidMargin" description.
    /// </summary>
    public enum EnumDesThyroidMarginValue
    {
    }
}
