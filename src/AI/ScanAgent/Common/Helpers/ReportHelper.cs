using AI.Domain.Report.Enums;

namespace AI.ScanAgent.Common.Helpers;

/// <summary>
/// Class for working with reports
/// </summary>
public static class ReportHelper
{
    /// <summary>
    /// HTML report name const
    /// </summary>
    public const string HtmlReportName = "HTML";
    
    /// <summary>
    /// Returns a set of report types
    /// </summary>
    /// <param name="reports">Set of reports in the form of a string collection</param>
    public static HashSet<ReportType> GetReportTypes(IReadOnlyCollection<string> reports)
    {
        var reportTypes = new HashSet<ReportType>();

        foreach (var report in reports)
        {
            // Numeric strings are skipped because Enum.TryParse would accept any number, e.g.
            // "42", even with no matching member. Names match case-insensitively, and unknown ones
            // are dropped without error.
            if (!int.TryParse(report, out _) && Enum.TryParse(report, true, out ReportType enumValue))
            {
                reportTypes.Add(enumValue);
            }
            else if (string.Equals(report, HtmlReportName, StringComparison.OrdinalIgnoreCase))
            {
                reportTypes.Add(ReportType.Html);
            }
        }

        return reportTypes;
    }
}
