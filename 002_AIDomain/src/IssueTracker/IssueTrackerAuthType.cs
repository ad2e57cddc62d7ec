namespace AI.Domain.IssueTracker
{
    public enum IssueTrackerAuthType
    {
    }
}
