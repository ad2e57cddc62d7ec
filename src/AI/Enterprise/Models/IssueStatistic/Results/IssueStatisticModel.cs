/*
 * One row of issue statistics for a scan result. It covers issues of one class, type and level,
 * with their suppression flag and approval state.
 */
using System;
using AI.Domain.Issue;
using AI.Domain.UpdateIssue;
using Messages.DataContracts.Enums;

namespace AI.Enterprise.Models.IssueStatistic.Results
{
    public class IssueStatisticModel
    {
        public Guid Id { get; set; }

        public Guid ScanResultId { get; set; }

        public IssueType Class { get; set; }

        public string Type { get; set; }

        public IssueLevel Level { get; set; }

        /// <summary>
        /// The number of issues this row stands for.
        /// </summary>
        public int Count { get; set; }

        public bool IsSuppressed { get; set; }

        public IssueApprovalState State { get; set; }
    }
}
