/*
 * The tracker kinds a TicketLink names: Jira is 0, Tfs is 1 and Youtrack is 2. TicketLink's hash
 * uses these int values.
 */
namespace AI.Domain.IssueTracker
{
    public enum TrackerType
    {
        Jira,
        Tfs,
        Youtrack
    }
}
