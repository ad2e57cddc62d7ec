/*
 * Pairs an imported rule file with the existing rule it conflicts with.
 */
using AI.Enterprise.Models.Configs.PmRules.Import;



namespace AI.Enterprise.Models.Configs.PmRules.ImportErrors
{
    public class PmRuleImportConflictModel
    {
        public ImportedPmRuleFileModel ImportedPmRule { get; set; }
        public PmRuleModel ExistingPmRule { get; set; }
    }
}
