/*
 * An enum of issue-tracker field names; it declares no named values.
 */
namespace AI.Domain.IssueTracker.Fields
{
    public enum FieldName
    {
    }
}
