/*
 * Request body for creating a pattern-matching rule vulnerability type, holding name and
 * description.
 */
namespace AI.Enterprise.Models.PmRuleVulnTypes;

public record PmRuleVulnTypeCreatingModel(string Name, string Description);
