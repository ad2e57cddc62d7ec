namespace AI.Common
{
    /// <summary>
    /// Values of the "Calcifications" description.
    /// </summary>
    public enum EnumCalcificationsValue
    {
    }
}
