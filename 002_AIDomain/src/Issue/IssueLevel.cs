namespace AI.Domain.Issue
{
    public enum IssueLevel
    {
    }
}
