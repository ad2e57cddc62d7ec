namespace AI.Common
{
    /// <summary>
    /// Values of the "Margin" description.
    /// </summary>
    public enum EnumDesMarginValue
    {
    }
}
