/*
 * Outcome values written into the audit record's outcome field.
 */
namespace AI.Enterprise.Audit;

public static class KnownEventOutcome
{
    public const string Success = "Success";
    public const string Failed = "Failed";
}
