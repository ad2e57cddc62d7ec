/*
 * Sets the same approval state on several issues at once, with one comment for all of them.
 */
using System;
using System.Collections.Generic;
using AI.Domain.UpdateIssue;

namespace AI.Enterprise.Models.UpdateIssue;

public class ChangeIssuesApprovalStateModel
{
    public IReadOnlyCollection<Guid> IssueIds { get; set; }

    public IssueApprovalState ApprovalState { get; set; }

    public string Comment { get; set; }
}
