namespace AI.Common
{
    /// <summary>
    /// How a region of interest is fitted into the network input.
    /// </summary>
    public enum EnumResizeMode
    {
        Warp,
        FitLargeSizeAndPad,
        FitSmallSizeAndCrop
    }
}
