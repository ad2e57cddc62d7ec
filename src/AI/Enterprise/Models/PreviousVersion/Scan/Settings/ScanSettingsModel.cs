/*
 * Previous-version scan settings flattened into one object: project identity and language,
 * exclusions, rule and policy switches, dependency handling, nested blocks and email reporting.
 * Nested blocks stay null when their keys are absent, and plain bools default to false.
 */
using Messages.DataContracts;
using AI.Domain.ScanSettings.Enums;
using AI.Enterprise.Models.Scan.Settings;
using AI.Enterprise.Models.Scan.Settings.BlackBox;

using Messages.DataContracts.PmTaint;

using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

using System;
using System.Collections.Generic;

namespace AI.Enterprise.Models.PreviousVersion.Scan.Settings
{
    [Obsolete]
    public class ScanSettingsModel
    {
        [JsonProperty("id")]
        public Guid Id { get; set; }

        [JsonProperty("projectName")]
        public string ProjectName { get; set; }

        /// <summary>
        /// Uses ProgrammingLanguage, not the LegacyProgrammingLanguageGroup used by the project
        /// wizard models, and writes it by enum name.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        [JsonProperty("programmingLanguage")]
        public ProgrammingLanguage ProgrammingLanguage { get; set; }

        [JsonProperty("customParameters")]
        public string CustomParameters { get; set; }

        /// <summary>
        /// Exclusions arrive as one string; this model does not split or check it.
        /// </summary>
        [JsonProperty("fileFolderExclusions")]
        public string FileFolderExclusions { get; set; }

        [JsonProperty("useSastRules")]
        public bool UseSastRules { get; set; }

        [JsonProperty("useCustomPmRules")]
        public bool UseCustomPmRules { get; set; }

        [JsonProperty("useSecurityPolicies")]
        public bool UseSecurityPolicies { get; set; }

        [JsonProperty("skipGitIgnoreFiles")]
        public bool SkipGitIgnoreFiles { get; set; }

        [JsonProperty("downloadDependencies")]
        public bool DownloadDependencies { get; set; }

        [JsonProperty("usePublicAnalysisMethod")]
        public bool UsePublicAnalysisMethod { get; set; }

        [JsonProperty("blackBoxSettings")]
        public BlackBoxSettingsBaseModel BlackBoxSettings { get; set; }

        [JsonProperty("javaSettings")]
        public JavaSettingsModel JavaSettings { get; set; }

        [JsonProperty("dotNetSettings")]
        public DotNetSettingsModel DotNetSettings { get; set; }

        [JsonProperty("sourceSettings")]
        public SourceScanSettingsModel SourceSettings { get; set; }

        /// <summary>
        /// The JSON key is emailRecipients although the property is named ReportEmailRecipients;
        /// all recipients share one string.
        /// </summary>
        [JsonProperty("emailRecipients")]
        public string ReportEmailRecipients { get; set; }

        [JsonProperty("sendEmailWithReportsAfterScan")]
        public bool SendEmailWithReportsAfterScan { get; set; }

        [JsonProperty("useIssueTrackerIntegration")]
        public bool UseIssueTrackerIntegration { get; set; }

        /// <summary>
        /// No explicit name is given, so the key comes from the property name under the
        /// serializer's naming rules. Each item is written by enum name, and the list starts empty
        /// rather than null when the key is absent.
        /// </summary>
        [JsonProperty(ItemConverterType = typeof(StringEnumConverter))]
        public IReadOnlyCollection<ScanModuleType> ScanModules { get; set; } = Array.Empty<ScanModuleType>();
    }
}
