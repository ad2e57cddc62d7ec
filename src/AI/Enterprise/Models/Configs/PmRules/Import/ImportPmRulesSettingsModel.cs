using System.Collections.Generic;

namespace AI.Enterprise.Models.Configs.PmRules.Import
{
    /// <summary>
    /// How to import a rules file: what to do with each rule that conflicts with an existing one.
    /// </summary>
    public class ImportPmRulesSettingsModel
    {
        public IReadOnlyCollection<ImportConflictSolutionModel> ConflictSolutions { get; set; }
    }
}
