/*
 * Pairs the id of an imported rule with the resolution chosen for its conflict.
 */
using AI.Domain.Configs;

namespace AI.Enterprise.Models.Configs.PmRules.Import
{
    public class ImportConflictSolutionModel
    {
        public string PmRuleId { get; set; }

        public ImportConflictSolutionType ConflictSolution { get; set; }
    }
}
