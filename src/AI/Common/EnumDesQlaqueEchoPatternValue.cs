namespace AI.Common
{
    /// <summary>
    /// Values of the "QlaqueEchoPattern" description.
    /// </summary>
    public enum EnumDesQlaqueEchoPatternValue
    {
    }
}
