namespace AI.Domain.Report.Enums
{
    /// <summary>
    /// Report template type. The names are the values that --report-type and --reports accept.
    /// </summary>
    public enum ReportType
    {
        Unknown,
        None,
        PlainReport,
        HTML,
        Html = HTML,
        XML,
        JSON,
        MD,
        Sarif,
        AutoCheck,
        Nist,
        Oud4,
        Owasp,
        Owaspm,
        Pcidss,
        Sans,
        Custom
    }
}
