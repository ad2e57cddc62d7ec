namespace AI.Common
{
    /// <summary>
    /// Level of a log entry.
    /// </summary>
    public enum EnumLogType
    {
        InfoLog,
        WarnLog,
        ErrorLog,
        FatalLog
    }
}
