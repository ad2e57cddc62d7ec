using System;
using System.Linq;

namespace AI.Common
{
    /// <summary>
    /// We don't need to call all plugins during scan when WAF was requested exclusively
    /// </summary>
    public static class WafReportHelper
    {
        internal const string WafReportName = "WAF";

        /// <summary>
        /// Substring match, so "WAF" anywhere, even inside another name, counts. A null input gives
        /// false.
        /// </summary>
        public static bool WafReportIsRequested(string reports) =>
            reports?.IndexOf(WafReportName, StringComparison.OrdinalIgnoreCase) >= 0;

        /// <summary>
        /// True only when every comma-separated entry is exactly "WAF", case-sensitive, with no
        /// spaces. "WAF,WAF" is true, and "waf" or "WAF, X" is false.
        /// </summary>
        internal static bool OnlyWafReportIsRequested(string reports)
        {
            if (string.IsNullOrWhiteSpace(reports))
            {
                return false;
            }

            return reports.Split(',')
                .All(x => x == WafReportName);
        }
    }
}
