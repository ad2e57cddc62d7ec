/*
 * Finds the WAF entry in a comma-separated report list.
 */
using System;
using System.Linq;

namespace AI.Common
{
    public static class WafReportHelper
    {
        internal const string WafReportName = "WAF";

        public static bool WafReportIsRequested(string reports)
        {
            // Case-insensitive substring test; null gives false because the lifted comparison is
            // false.
            return reports?.IndexOf(WafReportName, StringComparison.OrdinalIgnoreCase) >= 0;
        }

        internal static bool OnlyWafReportIsRequested(string reports)
        {
            if (string.IsNullOrWhiteSpace(reports))
            {
                return false;
            }

            var reportTypes = reports.Split(',');
            // Entries must match exactly, with case and no trimming: "WAF,WAF" is true, while
            // "waf" or "WAF, WAF" is false.
            return reportTypes.All(x => x == WafReportName);
        }
    }
}
