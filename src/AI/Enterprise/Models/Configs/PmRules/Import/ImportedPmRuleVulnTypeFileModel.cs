/*
 * Vulnerability type of an imported rule, given by name and description.
 */
namespace AI.Enterprise.Models.Configs.PmRules.Import
{
    public class ImportedPmRuleVulnTypeFileModel
    {
        public string Name { get; set; }

        public string Description { get; set; }
    }
}
