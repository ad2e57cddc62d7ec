namespace AI.Common
{
    /// <summary>
    /// Memory order of a network input tensor: channel planes first or channels interleaved.
    /// </summary>
    public enum EnumAxisOrder
    {
        CHW = 0,
        HWC = 1
    }
}
