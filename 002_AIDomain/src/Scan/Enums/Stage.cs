namespace AI.Domain.Scan.Enums
{
    /// <summary>
    /// Stage of a scan as reported in ScanProgress.
    /// </summary>
    public enum Stage
    {
        Initialize,
        Done,
        Failed,
        Aborted
    }
}
