/*
 * Positional record holding only a name and a description.
 */
namespace AI.Enterprise.Models.PmRuleVulnTypes;

public record PmRuleVulnTypeCreatingModel(string Name, string Description);
