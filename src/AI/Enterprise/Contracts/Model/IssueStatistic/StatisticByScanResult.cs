/*
 * Pairs a collection of vulnerability time-distribution records with a total count; Records is a
 * field, null until assigned.
 */
using System.Collections.Generic;

namespace AI.Enterprise.Contracts.Model.IssueStatistic
{
    public class StatisticByScanResult
    {
        public IReadOnlyCollection<VulnerabilityTimeDistribResult> Records = null!;
        public long TotalCount { get; set; }
    }
}
