namespace AI.Common
{
    /// <summary>
    /// Values of the "Orientation" description.
    /// </summary>
    public enum EnumDesOrientationValue
    {
    }
}
