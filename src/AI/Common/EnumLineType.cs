namespace AI.Common
{
    /// <summary>
    /// Connectivity of a rasterised line.
    /// </summary>
    public enum EnumLineType
    {
        EightNeighborhood,
        FourNeighborhood
    }
}
