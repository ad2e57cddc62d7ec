namespace AI.Common
{
    /// <summary>
    /// Values of the "QlaqueLocation" description.
    /// </summary>
    public enum EnumDesQlaqueLocationValue
    {
    }
}
