/*
 * Settings shared by every language of a project: the language, the engines to run, exclusions,
 * what happens after a scan, which analyses are switched on and where the sources come from. When
 * this section or its SourceSettings is null, SetDefaults creates it with every switch off.
 */
using System.Collections.Generic;
using AI.Domain.ScanSettings.Enums;
using Messages.AI2;
using Messages.DataContracts.Enums;
using Messages.DataContracts.PmTaint;

namespace Messages.DataContracts.ScanSettings.Settings
{
    /// <summary>
    /// Settings that every language shares.
    /// </summary>
    public class CommonSettings
    {
        public ProgrammingLanguage ProgrammingLanguage { get; set; }

        public string Site { get; set; }

        /// <summary>
        /// A flag set of engines combined with |; ScanModuleTypeExtensions.ToScanAppType builds it
        /// from the listed modules for one language, e.g. MachineLearning and BlackBox on Java give
        /// Taint | Web.
        /// </summary>
        public ScanAppType ScanAppType { get; set; }

        public ProgrammingLanguages ProgrammingLanguages { get; set; }

        public string JsaScriptingFolder { get; set; }

        public bool UseSastRules { get; set; }

        public bool UseSecurityPolicies { get; set; }

        public bool SkipGitIgnoreFiles { get; set; }

        public bool RunAutocheckAfterScan { get; set; }

        public bool SendEmailWithReportsAfterScan { get; set; }

        public ReportMailSenderParameters ReportMailSenderParameters { get; set; }

        public string ReportEmailRecipients { get; set; }

        public bool UseIssueTrackerIntegration { get; set; }

        public string FileFolderExclusions { get; set; }

        /// <summary>
        /// FromScanAppType derives this list back from ScanAppType plus the taint and Pm switches,
        /// so MachineLearning may come back for either Taint or AIOne.
        /// </summary>
        public IReadOnlyCollection<ScanModuleType> ScanModules { get; set; }

        public bool IsBlackBoxScanEnabled { get; set; }

        public bool StaticCodeAnalysisEnabled { get; set; }

        public bool PatternMatchingEnabled { get; set; }

        public bool SearchForVulnerableComponentsEnabled { get; set; }

        public bool SearchForConfigurationFlawsEnabled { get; set; }

        public bool SearchWithScaEnabled { get; set; }

        /// <summary>
        /// Whose sources the project scans: the login of its version control connection.
        /// </summary>
        public string Scope { get; set; }

        public SourceSettings SourceSettings { get; set; }
    }
}
