using Messages.DataContracts.PmTaint;
using Messages.DataContracts.PmTaint.Files;

namespace AI.Enterprise.PmRulesImport
{
    /// <summary>
    /// An imported rule that matches a rule already stored.
    /// </summary>
    public class PmRuleImportConflict
    {
        public PmRuleFile ImportedPmRule { get; set; }

        public PmRule ExistingPmRule { get; set; }
    }
}
