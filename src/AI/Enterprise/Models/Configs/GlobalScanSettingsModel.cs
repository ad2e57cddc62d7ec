/*
 * Two global scan flags for ignoring line numbers and additional conditions when diffing.
 */
namespace AI.Enterprise.Models.Configs
{
    public class GlobalScanSettingsModel
    {
        public bool IgnoreLineNumbersOnDiff { get; set; }
        public bool IgnoreAdditionalConditionOnDiff { get; set; }
    }
}
