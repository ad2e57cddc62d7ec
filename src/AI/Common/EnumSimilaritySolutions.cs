namespace AI.Common
{
    /// <summary>
    /// Image similarity algorithm.
    /// </summary>
    public enum EnumSimilaritySolutions
    {
        MSSSIMAddSIFT
    }
}
