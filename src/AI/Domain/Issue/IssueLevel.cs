/*
 * Severity of an issue; None is lowest and Potential comes after High in value order.
 */
namespace AI.Domain.Issue
{
    public enum IssueLevel
    {
        None,
        Low,
        Medium,
        High,
        Potential
    }
}
