namespace AI.Enterprise.Models.Configs.PmRules.Import
{
    public class ImportedPmRuleFileModel
    {
    }
}
