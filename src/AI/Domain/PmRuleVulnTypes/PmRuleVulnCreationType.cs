/*
 * The creation kind of a PmRule vulnerability; User, which is 0, is the only named value.
 */
namespace AI.Domain.PmRuleVulnTypes
{
    public enum PmRuleVulnCreationType
    {
        User
    }
}
