/*
 * The ids of the issues to put into automatic approval state.
 */
using System;
using System.Collections.Generic;

namespace AI.Enterprise.Models.UpdateIssue;

public class SetIssuesAutoApprovalStateModel
{
    public IReadOnlyCollection<Guid> IssueIds { get; set; }
}
