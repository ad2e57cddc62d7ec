using System;
using AI.Domain.UpdateIssue;

namespace Messages.DataContracts.Issue
{
    /// <summary>
    /// The changed state of one issue of a scan: favourite, approval and exploit.
    /// </summary>
    public class IssueUpdateData
    {
        public Guid Id { get; set; }

        public string Hash { get; set; }

        public bool IsFavorite { get; set; }

        public IssueApprovalState ApprovalState { get; set; }

        public string ExploitUrl { get; set; }

        public string Exploit { get; set; }
    }
}
