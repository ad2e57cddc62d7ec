namespace AI.Common
{
    /// <summary>
    /// Values of the "EchoPattern" description.
    /// </summary>
    public enum EnumDesEchoPatternValue
    {
    }
}
