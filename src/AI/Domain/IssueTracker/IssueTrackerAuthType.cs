/*
 * The issue-tracker sign-in kinds: Basic is 0 and the default, and OAuth1A is 1.
 */
namespace AI.Domain.IssueTracker
{
    public enum IssueTrackerAuthType
    {
        Basic,
        OAuth1A
    }
}
