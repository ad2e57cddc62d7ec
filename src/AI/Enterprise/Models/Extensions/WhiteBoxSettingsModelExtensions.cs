/*
 * Derives the set of scan engines, as a combination of ScanAppType flags, from the white-box
 * settings, the selected language groups and two JavaScript switches.
 */
using System.Linq;
using AI.Domain.ScanSettings.Enums;
using AI.Enterprise.Models.ProjectWizard;
using Messages.DataContracts.Enums;
using Messages.DataContracts.Enums.Extensions;

namespace AI.Enterprise.Models.Extensions
{
    public static class WhiteBoxSettingsModelExtensions
    {
        public static ScanAppType ToScanAppType(this WhiteBoxSettingsModel model, LegacyProgrammingLanguageGroup[] languages, bool useTaintJsAnalysis, bool useJsaJsAnalysis)
        {
            // With all five features off the result is None, even if languages are given.
            if (   !model.StaticCodeAnalysisEnabled
                && !model.PatternMatchingEnabled
                && !model.SearchForConfigurationFlawsEnabled
                && !model.SearchForVulnerableComponentsEnabled
                && !model.SearchWithScaEnabled)
                return ScanAppType.None;

            var result = ScanAppType.None;

            // The flags derived from languages reach the result only when static code analysis is
            // enabled.
            var codeAnalysis = languages.ToScanAppType();
            
            if (languages.Contains(LegacyProgrammingLanguageGroup.JavaScript))
            {
                // Example: JavaScript with both switches false keeps the language flags minus
                // OverflowCheckJS. With taint analysis on, TaintPM is added as well.
                if (!useJsaJsAnalysis)
                    codeAnalysis &= ~ScanAppType.OverflowCheckJS;
                
                if (useTaintJsAnalysis)
                    codeAnalysis |= ScanAppType.TaintPM;
            }

            if (languages.Contains(LegacyProgrammingLanguageGroup.EcmaScript))
            {
                codeAnalysis |= ScanAppType.TaintPM;
            }
            
            // This is an assignment, not an OR, and the features below add their own flags on top.
            // Example: pattern matching alone yields just TaintPM.
            if (model.StaticCodeAnalysisEnabled)
                result = codeAnalysis;

            if (model.PatternMatchingEnabled)
                result |= ScanAppType.TaintPM;
            
            if (model.SearchForVulnerableComponentsEnabled)
                result |= ScanAppType.FingerprintDetector;
            
            if (model.SearchForConfigurationFlawsEnabled)
                result |= ScanAppType.Inspector;

            if (model.SearchWithScaEnabled)
                result |= ScanAppType.SCAClient;

            return result;
        }
    }
}
