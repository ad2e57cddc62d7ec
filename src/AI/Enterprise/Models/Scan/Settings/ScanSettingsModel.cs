/*
 * Forms the root scan settings document: project identity, language selection and distribution,
 * exclusions, rule flags, one nested settings object per analyzer or language, source settings,
 * email and issue tracker options, and the scan modules. Each nested settings property is a
 * separate reference with no initializer, so any of them may be null after deserialization. Only
 * ScanModules has a default, and enum values are written by name through item converters.
 */
using AI.Domain.ScanSettings.Enums;
using AI.Enterprise.Models.Scan.Settings.BlackBox;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;
using System.Collections.Generic;

namespace AI.Enterprise.Models.Scan.Settings
{
    public class ScanSettingsModel
    {
        [JsonProperty("id")]
        public Guid Id { get; set; }

        [JsonProperty("projectName")]
        public string ProjectName { get; set; }

        [JsonProperty("programmingLanguages", ItemConverterType = typeof(StringEnumConverter))]
        public LegacyProgrammingLanguageGroup[] ProgrammingLanguages { get; set; }

        /// <summary>
        /// Newtonsoft writes enum dictionary keys as the enum names, so each group appears as a
        /// JSON property name mapped to its decimal value.
        /// </summary>
        [JsonProperty("langPercentDistribution")]
        public Dictionary<LegacyProgrammingLanguageGroup, decimal> LangPercentDistribution { get; set; }

        [JsonProperty("jsaScriptingFolder")]
        public string JsaScriptingFolder { get; set; }

        /// <summary>
        /// A single string rather than a collection of exclusions.
        /// </summary>
        [JsonProperty("fileFolderExclusions")]
        public string FileFolderExclusions { get; set; }

        [JsonProperty("useSastRules")]
        public bool UseSastRules { get; set; }

        [JsonProperty("useSecurityPolicies")]
        public bool UseSecurityPolicies { get; set; }

        [JsonProperty("skipGitIgnoreFiles")]
        public bool SkipGitIgnoreFiles { get; set; }

        /// <summary>
        /// Declared as the base type, so deserializing creates a BlackBoxSettingsBaseModel, and an
        /// "isActive" field, which only BlackBoxSettingsModel has, is not read into it.
        /// </summary>
        [JsonProperty("blackBoxSettings")]
        public BlackBoxSettingsBaseModel BlackBoxSettings { get; set; }

        [JsonProperty("dotNetSettings")]
        public DotNetSettingsModel DotNetSettings { get; set; }

        [JsonProperty("goSettings")]
        public GoSettingsModel GoSettings { get; set; }

        [JsonProperty("jsaDotNetSettings")]
        public JsaDotNetSettingsModel JsaDotNetSettings { get; set; }

        [JsonProperty("javaScriptSettings")]
        public JavaScriptSettingsModel JavaScriptSettings { get; set; }

        [JsonProperty("javaSettings")]
        public JavaSettingsModel JavaSettings { get; set; }

        [JsonProperty("phpSettings")]
        public PhpSettingsModel PhpSettings { get; set; }

        [JsonProperty("pmTaintSettings")]
        public PmTaintSettingsModel PmTaintSettings { get; set; }

        [JsonProperty("pythonSettings")]
        public PythonSettingsModel PythonSettings { get; set; }

        [JsonProperty("rubySettings")]
        public RubySettingsModel RubySettings { get; set; }

        [JsonProperty("pygrepSettings")]
        public PygrepSettingsModel PygrepSettings { get; set; }

        [JsonProperty("scaSettings")]
        public ScaSettingsModel ScaSettings { get; set; }

        [JsonProperty("sourceSettings")]
        public SourceScanSettingsModel SourceSettings { get; set; }

        /// <summary>
        /// The C# name differs from its JSON key "emailRecipients"; the recipients are held as one
        /// string.
        /// </summary>
        [JsonProperty("emailRecipients")]
        public string ReportEmailRecipients { get; set; }

        [JsonProperty("sendEmailWithReportsAfterScan")]
        public bool SendEmailWithReportsAfterScan { get; set; }

        [JsonProperty("useIssueTrackerIntegration")]
        public bool UseIssueTrackerIntegration { get; set; }

        /// <summary>
        /// Defaults to an empty array, so it is non-null when the JSON omits it; each module is
        /// written by enum name.
        /// </summary>
        [JsonProperty(PropertyName = "scanModules", ItemConverterType = typeof(StringEnumConverter))]
        public IReadOnlyCollection<ScanModuleType> ScanModules { get; set; } = Array.Empty<ScanModuleType>();
    }
}
