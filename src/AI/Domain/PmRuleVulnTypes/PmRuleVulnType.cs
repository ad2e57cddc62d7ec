/*
 * Immutable vulnerability-type record; New gives it a fresh random Guid and marks it as
 * user-created.
 */
namespace AI.Domain.PmRuleVulnTypes;

public record PmRuleVulnType(
    Guid Id,
    string Name,
    PmRuleVulnCreationType CreatedBy,
    string Description
)
{
    public static PmRuleVulnType New(string name, string description)
    {
        return new PmRuleVulnType(Guid.NewGuid(), name, PmRuleVulnCreationType.User, description);
    }
}
