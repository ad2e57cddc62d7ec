/*
 * Sets one issue's approval state, with a comment on the change.
 */
using AI.Domain.UpdateIssue;

namespace AI.Enterprise.Models.UpdateIssue;

public class ChangeIssueApprovalStateModel
{
    public IssueApprovalState State { get; set; }

    public string Comment { get; set; }
}
