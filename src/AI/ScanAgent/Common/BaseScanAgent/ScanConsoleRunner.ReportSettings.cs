/*
 * Checks the --reports value against the report type options before a run. It rejects progress and
 * statistic reports together, progress without a user report name, a user-set report type with a
 * name alongside statistics only, and a list with no known format. Each failure prints a message
 * and returns false.
 */
using System;
using System.Linq;
using Messages.DataContracts;

namespace AI.ScanAgent.Common.BaseScanAgent
{
    public static partial class ScanConsoleRunner
    {
        /// <summary>
        /// Checks the --reports and --report-type values; reports saved on the server are not
        /// checked here.
        /// </summary>
        private static bool ValidateReportSettings()
        {
            if (!string.IsNullOrWhiteSpace(CommandParameters.Reports) && !CommandParameters.SaveReportsOnServer)
            {
                // Contains is a case-insensitive substring test on the whole value, so
                // "scanprogress,x" counts as ScanProgress.
                var isScanProgress = CommandParameters.Reports.Contains(ReportFormatType.ScanProgress.ToString(), StringComparison.OrdinalIgnoreCase);
                var isVulnerabilityStatistic = CommandParameters.Reports.Contains(ReportFormatType.VulnerabilityStatistic.ToString(), StringComparison.OrdinalIgnoreCase);

                if (isScanProgress && isVulnerabilityStatistic)
                {
                    Console.WriteLine($"Invalid value for the {CommandParametersConstants.ReportsParameterName} parameter.");
                    return false;
                }

                var isOnlyScanProgress = isScanProgress && !isVulnerabilityStatistic;
                var isOnlyVulnerabilityStatistic = isVulnerabilityStatistic && !isScanProgress;

                var hasUserReportName = !string.IsNullOrWhiteSpace(CommandParameters.UserReportName);

                // ScanProgress alone needs a user report name; for example --reports ScanProgress
                // without one fails here.
                if (isOnlyScanProgress && !hasUserReportName)
                {
                    Console.WriteLine($"Invalid value for the {CommandParametersConstants.ReportTypeParameterName} parameter.");
                    return false;
                }

                if (CommandParameters.ReportTypeHasBeenSetByUser && hasUserReportName && isOnlyVulnerabilityStatistic)
                {
                    Console.WriteLine($"Invalid combination of values for {CommandParametersConstants.ReportTypeParameterName} and {CommandParametersConstants.ReportsParameterName}.");
                    return false;
                }

                var outputFormats = ((ReportFormatType[])Enum.GetValues(typeof(ReportFormatType)))
                    .Select(x => x.ToString())
                    .Union(new[] { "WAF" })
                    .ToArray();

                // Fails only when no comma-separated entry matches a ReportFormatType name or
                // "WAF"; "xyz,ScanProgress" passes because one entry matches.
                if (CommandParameters.Reports.Split(',').All(x => !outputFormats.Any(y => y.Equals(x, StringComparison.OrdinalIgnoreCase))))
                {
                    Console.WriteLine($"Invalid value for the {CommandParametersConstants.ReportsParameterName} parameter.  Supported report formats: {string.Join(", ", outputFormats)}");
                    return false;
                }
            }

            // An empty --reports value, or reports saved on the server, skip every check.
            return true;
        }
    }
}
