using System;
using AI.Domain.IssueTracker;
using AI.Domain.UpdateIssue;
using AI.Enterprise.Models.Issue;

namespace Messages.DataContracts.Issue
{
    /// <summary>
    /// An issue found by a scan. Id is its hash across scans, InternalId its row in one scan.
    /// VulnerableCode holds where and how the issue is found in the code.
    /// </summary>
    public class IssueBase
    {
        public string Id { get; set; }

        public Guid InternalId { get; set; }

        public bool IsFavorite { get; set; }

        public IssueApprovalState ApprovalState { get; set; }

        public Guid ScanResultId { get; set; }

        public JiraTicketLink JiraTicketLink { get; set; }

        public string Type { get; set; }

        public IssueVulnerability VulnerableCode { get; set; }

        public string VulnerableConfiguration { get; set; }

        public string VulnerableExpression { get; set; }

        public string YaraMatch { get; set; }

        public string BlackBox { get; set; }

        public PygrepVulnerabilityModel Pygrep { get; set; }

        /// <summary>
        /// Null when none is known.
        /// </summary>
        public IssueExploitData Exploit { get; set; }

        public IssueExploitData AutocheckExploit { get; set; }
    }
}
