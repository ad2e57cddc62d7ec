/*
 * Positional record adding an id and a creation type to name and description.
 */
using System;
using AI.Domain.PmRuleVulnTypes;

namespace AI.Enterprise.Models.PmRuleVulnTypes;

public record PmRuleVulnTypeModel(Guid Id, string Name, string Description, PmRuleVulnCreationType CreationType);
