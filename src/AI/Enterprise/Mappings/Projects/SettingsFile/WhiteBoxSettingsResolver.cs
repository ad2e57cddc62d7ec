/*
 * Builds the white-box settings for a project settings update from a parsed settings file, turning
 * the file's list of enabled scan modules into one boolean flag per module.
 */
using AI.Domain.SettingsFile;
using AI.Domain.ScanSettings.Enums;
using AI.Enterprise.Models.ProjectWizard;
using AI.Enterprise.Models.ProjectWizard.ProjectSettingsModelItems;
using AutoMapper;

namespace AI.Enterprise.Mappings.Projects.SettingsFile
{
    internal class WhiteBoxSettingsResolver: IValueResolver<AiprojSettingsFile, ProjectSettingsUpdatedModel, WhiteBoxSettingsModel?>
    {
        public WhiteBoxSettingsModel? Resolve(AiprojSettingsFile source, ProjectSettingsUpdatedModel destination, WhiteBoxSettingsModel? member, ResolutionContext context)
        {
            WhiteBoxSettingsModel res = new WhiteBoxSettingsModel();

            // A null source or module list still returns a new model with its flags at their
            // initial values, so the result is never null.
            if (source != null && source.ScanModules != null)
            {
                // Each flag is true exactly when its module appears in the list, duplicates change
                // nothing, and modules other than these five are ignored.
                res.SearchForVulnerableSourceCodeEnabled = source.ScanModules.Contains(ScanModuleType.SearchForVulnerableSourceCode);
                res.PatternMatchingEnabled = source.ScanModules.Contains(ScanModuleType.PatternMatching);
                res.DataFlowAnalysisEnabled = source.ScanModules.Contains(ScanModuleType.DataflowScanner);
                res.SearchForConfigurationFlawsEnabled = source.ScanModules.Contains(ScanModuleType.SearchForConfigurationFlaws);
                res.SearchForVulnerableComponentsEnabled = source.ScanModules.Contains(ScanModuleType.SearchForVulnerableComponents);
            }

            return res;
        }
    }
}
