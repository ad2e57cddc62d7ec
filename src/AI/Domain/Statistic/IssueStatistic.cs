using System;
using AI.Domain.Issue;
using AI.Domain.UpdateIssue;
using Messages.DataContracts.Enums;

namespace AI.Domain.Statistic
{
    /// <summary>
    /// How many issues of one class, type and level a scan found, and whether they are suppressed
    /// and in which approval state. What it counts is fixed when it is made.
    /// </summary>
    public class IssueStatistic
    {
        public IssueStatistic(Guid id, Guid scanResultId, IssueType @class, string type, IssueLevel level)
        {
            Id = id;
            ScanResultId = scanResultId;
            Class = @class;
            Type = type;
            Level = level;
        }

        public Guid Id { get; }

        public Guid ScanResultId { get; }

        public IssueType Class { get; }

        public string Type { get; }

        public IssueLevel Level { get; }

        public int Count { get; set; }

        public bool IsSuppressed { get; set; }

        public IssueApprovalState State { get; set; }
    }
}
