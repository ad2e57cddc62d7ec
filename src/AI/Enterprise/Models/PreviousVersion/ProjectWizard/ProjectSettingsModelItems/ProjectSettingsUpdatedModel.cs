using AI.Enterprise.Contracts.Serialization.JsonConverters;
using AI.Domain.ScanSettings.Enums;
using AI.Enterprise.Models.PreviousVersion.Scan.Settings;
using AI.Enterprise.Models.PreviousVersion.ProjectWizard;
using AI.Enterprise.Models.ProjectWizard.ProjectSettingsModelItems;
using AI.Enterprise.Models.ProjectWizard.ProjectSettingsModelItems.Source;
using AI.Enterprise.Models.Serialization.JsonConverters;

using Messages.DataContracts.VFS.Enums;

using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

using System;

namespace AI.Enterprise.Models.PreviousVersion.ProjectWizard.ProjectSettingsModelItems
{
    /// <summary>
    /// Old-format project settings. The JSON keys come from the attributes, and
    /// "hideSourcesPathAndUserName" differs from HidePathAndUser, so renaming a property leaves the
    /// wire format unchanged. ProgrammingLanguageGroup and SourceType are written by enum name, so
    /// renaming a member breaks reading stored JSON. ProjectName passes through
    /// WritingHtmlEscapeConverter, matching Name in BaseProjectSettingsModel. ReportAfterScan
    /// starts as a new instance, so it is not null when the key is absent, though an explicit JSON
    /// null still replaces it. The bool flags default to false.
    /// </summary>
    [Obsolete]
    public class ProjectSettingsUpdatedModel
    {
        /// <summary>
        /// Project name.
        /// </summary>
        [JsonProperty("projectName")]
        [JsonConverter(typeof(WritingHtmlEscapeConverter))]
        public string ProjectName { get; set; }

        /// <summary>
        /// Programming language of project source code.
        /// </summary>
        [JsonProperty("programmingLanguageGroup")]
        [JsonConverter(typeof(StringEnumConverter))]
        public LegacyProgrammingLanguageGroup ProgrammingLanguageGroup { get; set; }

        /// <summary>
        /// White Box settings
        /// </summary>
        [JsonProperty("whiteBoxSettings")]
        public WhiteBoxSettingsModel WhiteBoxSettings { get; set; }

        /// <summary>
        /// Additional parameters for file(s) launch.
        /// </summary>
        [JsonProperty("launchParameters")]
        public string LaunchParameters { get; set; }

        /// <summary>
        /// Internal methods are not analyzed
        /// </summary>
        [JsonProperty("useAvailablePublicAndProtectedMethods")]
        public bool UseAvailablePublicAndProtectedMethods { get; set; } = false;

        /// <summary>
        /// Dependencies should be downloaded
        /// </summary>
        [JsonProperty("downloadDependencies")]
        public bool DownloadDependencies { get; set; } = false;

        /// <summary>
        /// Settings for Java specific parameters
        /// </summary>
        [JsonProperty("javaSettings")]
        public JavaSettingsModel JavaSettings { get; set; }

        /// <summary>
        /// Settings for .Net specific parameters
        /// </summary>
        [JsonProperty("dotNetSettings")]
        public DotNetSettingsModel DotNetSettings { get; set; }

        /// <summary>
        /// Ignore project .gitignore
        /// </summary>
        [JsonProperty("skipGitIgnoreFiles")]
        public bool SkipGitIgnoreFiles { get; set; } = false;

        /// <summary>
        /// Project sources type
        /// </summary>
        [JsonProperty("sourceType")]
        [JsonConverter(typeof(StringEnumConverter))]
        public SourceType SourceType { get; set; }

        /// <summary>
        /// Local files settings
        /// </summary>
        [JsonProperty("localFilesSource")]
        public ProjectLocalFilesSourceModel LocalFilesSource { get; set; }
        
        /// <summary>
        /// Version control settings
        /// </summary>
        [JsonProperty("versionControlSource")]
        public ProjectVersionControlSourceModel VersionControlSource { get; set; }

        /// <summary>
        /// Hide file paths and scan user in report
        /// </summary>
        [JsonProperty("hideSourcesPathAndUserName")]
        public bool HidePathAndUser { get; set; } = false;

        /// <summary>
        /// Settings for reports distribution after scan
        /// </summary>
        [JsonProperty("reportAfterScan")]
        public MailingProjectSettingsModel ReportAfterScan { get; set; } = new MailingProjectSettingsModel();
    }
}
