namespace AI.Common
{
    /// <summary>
    /// Values of the "ThyroidEchoPattern" description.
    /// </summary>
    public enum EnumDesThyroidEchoPatternValue
    {
    }
}
