/*
 * The approval state of an issue, as ChangeIssuesApprovalStateByHashId sets it by hash; it
 * declares no named values.
 */
namespace AI.Domain.UpdateIssue
{
    public enum IssueApprovalState
    {
    }
}
