namespace AI.Domain.Scan.Enums
{
    /// <summary>
    /// Stage of a scan as reported in ScanProgress.
    /// </summary>
    public enum Stage
    {
        Initialize,
        InQueued,
        Preparation,
        Precheck,
        Analyzing,
        Scanning,
        AutoCheck,
        Finalize,
        Done,
        Completed,
        CompletedWithError,
        Failed,
        Aborted,
        Fetching,
        PolicyManagerRuleValidation
    }
}
