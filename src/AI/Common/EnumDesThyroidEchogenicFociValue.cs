namespace AI.Common
{
    /// <summary>
    /// Values of the "ThyroidEchogenicFoci" description.
    /// </summary>
    public enum EnumDesThyroidEchogenicFociValue
    {
    }
}
