namespace AI.Domain.ScanSettings.Enums
{
    /// <summary>
    /// JDK version of a Java project; the settings file writes them as "8", "11", "17" and "21".
    /// </summary>
    public enum JavaVersions
    {
        v1_8,
        v1_11,
        v1_17,
        v1_21
    }
}
