/*
 * CVE feed settings that add a feed folder, a start year, a check interval, an auto-update switch
 * and a CWE URL.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AI.Enterprise.Contracts.SettingsProvider;

namespace AI.Enterprise.Contracts.ServicesSettings
{
    public class CveFeedSettings : BaseCveFeedSettings
    {
        public string FeedFolder { get; set; } = null!; 
        public int StartYear { get; set; }

        public TimeSpan CheckInterval { get; set; }

        public bool AutoUpdate { get; set; }

        public string CweUrl { get; set; } = null!;

        /// <summary>
        /// Lists every year from StartYear through the current local year. For example, a StartYear
        /// three years back gives four years. A StartYear two or more years ahead makes the count
        /// negative, which Range rejects.
        /// </summary>
        public IReadOnlyCollection<int> GetNvdFeedYears() => Enumerable.ToArray(Enumerable.Range(StartYear, DateTime.Now.Year - StartYear + 1));
    }
}
