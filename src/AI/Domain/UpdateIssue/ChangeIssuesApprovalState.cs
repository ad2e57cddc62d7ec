/*
 * A request that puts every listed issue into one approval state, with one comment for the whole
 * change.
 */
using System;
using System.Collections.Generic;

namespace AI.Domain.UpdateIssue
{
    /// <summary>
    /// Gives issues an approval state.
    /// </summary>
    public class ChangeIssuesApprovalState
    {
        public IReadOnlyCollection<Guid> IssueIds { get; set; }

        public IssueApprovalState ApprovalState { get; set; }

        public string Comment { get; set; }
    }
}
