using System;
using System.Collections.Generic;

namespace AI.Domain.UpdateIssue
{
    /// <summary>
    /// Gives the issues of a scan, named by their hash, each its approval state.
    /// </summary>
    public class ChangeIssuesApprovalStateByHashId
    {
        public IReadOnlyDictionary<string, IssueApprovalState> IssuesStates { get; set; }

        public string Comment { get; set; }

        public Guid ScanResultId { get; set; }
    }
}
