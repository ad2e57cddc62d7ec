using System.Collections.Generic;

namespace AI.Domain.Configs
{
    /// <summary>
    /// How to import a rules file: what to do with each rule that conflicts with an existing one.
    /// </summary>
    public class ImportPmRulesSettings
    {
        public IReadOnlyCollection<ImportConflictSolution> ConflictSolutions { get; set; }
    }
}
