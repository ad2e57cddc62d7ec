namespace Messages.DataContracts
{
    /// <summary>
    /// Output formats that --reports accepts.
    /// </summary>
    public enum ReportFormatType
    {
        Html,
        Xml,
        Json,
        Custom,
        ScanProgress,
        VulnerabilityStatistic
    }
}
