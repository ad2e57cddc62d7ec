/*
 * Filter for time-distribution queries: the projects to include and a date range, either end of
 * which may be null.
 */
using System;
using System.Collections.Generic;

namespace AI.Enterprise.Contracts.Model.IssueStatistic
{
    public class VulnTimeDistribFilter
    {
        public IReadOnlyCollection<Guid> ProjectIds { get; set; } = null!;
        public DateTime? From { get; set; }
        public DateTime? To { get; set; }
    }
}
