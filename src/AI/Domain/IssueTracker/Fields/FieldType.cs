/*
 * An enum of issue-tracker field types; it declares no named values.
 */
namespace AI.Domain.IssueTracker.Fields
{
    public enum FieldType
    {
    }
}
