using System;
using AI.Domain.UpdateIssue;

namespace Messages.DataContracts.Issue
{
    /// <summary>
    /// An issue found by a scan. Id is its hash across scans, InternalId its row in one scan.
    /// </summary>
    public class IssueBase
    {
        public string Id { get; set; }

        public Guid InternalId { get; set; }

        public bool IsFavorite { get; set; }

        public IssueApprovalState ApprovalState { get; set; }
    }
}
