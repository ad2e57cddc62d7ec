/*
 * Adds feed folder, schedule, auto-update and CWE URL settings to the CVE feed base settings.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using AI.Domain.SettingsProvider;

namespace AI.Enterprise.Contracts.ServicesSettings;

public class CveFeedSettings : BaseCveFeedSettings
{
    public string FeedFolder { get; set; }

    public int StartYear { get; set; }

    public TimeSpan CheckInterval { get; set; }

    public bool AutoUpdate { get; set; }

    public string CweUrl { get; set; }

    /// <summary>
    /// A StartYear ten before the current year yields eleven years ending with the current one. A
    /// StartYear one year ahead yields none, and one further ahead makes Enumerable.Range throw.
    /// </summary>
    public IReadOnlyCollection<int> GetNvdFeedYears() => Enumerable.Range(StartYear, DateTime.Now.Year - StartYear + 1).ToArray();
}
