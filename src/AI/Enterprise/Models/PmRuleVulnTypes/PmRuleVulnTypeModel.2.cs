/*
 * Immutable view of a vulnerability type: id, name, description and creation type.
 */
using AI.Domain.PmRuleVulnTypes;
using System;

namespace AI.Enterprise.Models.PmRuleVulnTypes;

public record PmRuleVulnTypeModel(Guid Id, string Name, string Description, PmRuleVulnCreationType CreationType);
