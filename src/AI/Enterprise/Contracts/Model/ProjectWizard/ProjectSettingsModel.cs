/*
 * Builds the project-wizard view of a project's scan settings from IScanSettings. The constructor
 * fills the model in a fixed order: the source description, the language group, launch parameters,
 * white-box analysis switches, language-specific extras and the post-scan mail report. Source
 * details come from the common source settings. Version-control credentials are split into login
 * and password, or into a token, depending on the credential type. The Java and .NET groups get
 * their own additional parameters and all other groups get none. The parameterless constructor
 * leaves everything at defaults.
 */
using AI.Enterprise.Contracts.Serialization;
using AI.Enterprise.Contracts.Serialization.JsonConverters;
using Messages.AI2;
using Messages.DataContracts;
using Messages.DataContracts.Enums;
using Messages.DataContracts.VFS;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

using System;

namespace AI.Enterprise.Contracts.Model.ProjectWizard
{
    /// <summary>
    /// Newtonsoft.Json hands this whole type to ProjectSettingsModelConverter.
    /// </summary>
    [JsonConverter(typeof(ProjectSettingsModelConverter))]
    public class ProjectSettingsModel
    {
        /// <summary>
        /// Leaves every member at its default, so ProjectSource, ProjectName, WhiteBoxSettings and
        /// LaunchParameters stay null until they are assigned.
        /// </summary>
        public ProjectSettingsModel() { }

        public ProjectSettingsModel(IScanSettings scanSettings)
        {
            // Null settings give the same empty model as the parameterless constructor.
            if (scanSettings == null)
            {
                return;
            }

            // Runs first; when SourceSettings is null, ProjectSource stays null.
            InitializeProjectSourceSettings(scanSettings);

            // InitializeLanguageDependentProjectSettings works out the language group again on its
            // own rather than reading this property.
            ProgrammingLanguageGroup = scanSettings.Common.ProgrammingLanguage.ToProgrammingLanguageGroup();

            LaunchParameters = scanSettings.Common.CustomParameters;

            // WhiteBoxSettingsModel reads the same scan settings to compute its five analysis
            // switches.
            WhiteBoxSettings = new WhiteBoxSettingsModel(scanSettings);

            InitializeLanguageDependentProjectSettings(scanSettings);

            // Runs last and always assigns ReportAfterScan, even when no mail parameters exist.
            InitializeProjectMailingSettings(scanSettings);
        }

        /// <summary>
        /// Holds either a plain ProjectSourceModel or a File, Folder or VersionControl subclass, as
        /// chosen by InitializeProjectSourceSettings; its JSON goes through
        /// ProjectSourceModelConverter.
        /// </summary>
        [JsonProperty("projectSource"), JsonConverter(typeof(ProjectSourceModelConverter))]
        public ProjectSourceModel ProjectSource { get; set; } = null!;

        [JsonProperty("projectName"), JsonConverter(typeof(WritingHtmlEscapeConverter))]
        public string ProjectName { get; set; } = null!;

        [JsonProperty("programmingLanguageGroup"), JsonConverter(typeof(StringEnumConverter))]
        public ProgrammingLanguageGroup ProgrammingLanguageGroup { get; set; }

        [JsonProperty("whiteBoxSettings")]
        public WhiteBoxSettingsModel WhiteBoxSettings { get; set; } = null!;

        [JsonProperty("launchParameters")]
        public string LaunchParameters { get; set; } = null!;

        [JsonProperty("useAvailablePublicAndProtectedMethods")]
        public bool UseAvailablePublicAndProtectedMethods { get; set; }

        [JsonProperty("isLoadDependencies")]
        public bool IsLoadDependencies { get; set; }

        /// <summary>
        /// Holds JavaAdditionalParams for Java, DotNetAdditionalParams for the two .NET groups, and
        /// null for every other group.
        /// </summary>
        [JsonProperty("additionalParams")]
        public AdditionalParams? AdditionalParams { get; set; }

        /// <summary>
        /// Set to a non-null object whenever the IScanSettings constructor receives non-null
        /// settings.
        /// </summary>
        [JsonProperty("reportAfterScan")]
        public MailingProjectSettings ReportAfterScan { get; set; }

        /// <summary>
        /// Picks the source model subclass from SourceSettings.SourceType, then copies the fields
        /// that every source type shares. Returns early, leaving ProjectSource as it was, when
        /// SourceSettings is null.
        /// </summary>
        private void InitializeProjectSourceSettings(IScanSettings scanSettings)
        {
            if (scanSettings.Common.SourceSettings == null)
            {
                return;
            }

            // The File, Folder and VersionControl subclasses set their own SourceType in their
            // constructors; the None case uses the base model, whose SourceType keeps its default
            // value.
            switch (scanSettings.Common.SourceSettings.SourceType)
            {
                case SourceType.None:
                    {
                        ProjectSource = new ProjectSourceModel();

                        break;
                    }
                case SourceType.File:
                    {
                        ProjectSource = new ProjectFileSourceModel
                        {
                            ScanTargetName = scanSettings.Common.SourceSettings.ScanTargetName
                        };

                        break;
                    }
                case SourceType.Folder:
                    {
                        ProjectSource = new ProjectFolderSourceModel
                        {
                            ScanTargetName = scanSettings.Common.SourceSettings.ScanTargetName
                        };

                        break;
                    }
                // The ! operator only silences the compiler's null check, so SourceControlSettings
                // must be present for version-control sources. Catalog is copied into
                // ProjectCollection.
                case SourceType.VersionControl:
                    {
                        // Credentials are routed by type. UserNamePassword fills User and
                        // Password, while Token moves the stored Password into
                        // AuthenticationToken; any other type leaves all three null, so at most
                        // one credential form is set.
                        ProjectSource = new ProjectVersionControlSourceModel
                        {
                            ScanTargetPath = scanSettings.Common.SourceControlSettings!.RepositoryUrl,
                            BranchName = scanSettings.Common.SourceControlSettings.Branch,
                            User = GetUser(scanSettings),
                            Password = GetPassword(scanSettings),
                            IncludeSubmodules = scanSettings.Common.SourceControlSettings.IncludeSubmodules,
                            SourceControlCredentalsType = scanSettings.Common.SourceControlSettings.SourceControlCredentalsType,
                            RepositoryType = scanSettings.Common.SourceControlSettings.RepositoryType,
                            ProjectCollection = scanSettings.Common.SourceControlSettings.Catalog,
                            AuthenticationToken = GetAuthenticationToken(scanSettings),
                            Project = scanSettings.Common.SourceControlSettings.Project
                        };

                        break;
                    }
            }

            // These fields are copied after the subclass is chosen so that every source variant
            // receives them.
            ProjectSource.LastDateTimeUpdate = scanSettings.Common.SourceSettings.LastDateTimeUpdate;
            ProjectSource.UpdaterInfo = scanSettings.Common.SourceSettings.UpdaterInfo;
            ProjectSource.IsHidePathAndUser = scanSettings.Common.SourceSettings.IsHidePathAndUser;
        }

        /// <summary>
        /// The token is kept in the same Password field of the source-control settings and is
        /// returned only for Token credentials. Example: type Token with Password "t1" gives
        /// AuthenticationToken "t1", and null for both Password and User.
        /// </summary>
        private static string? GetAuthenticationToken(IScanSettings scanSettings) => scanSettings
            .Common
            .SourceControlSettings!
            .SourceControlCredentalsType is SourceControlCredentalsType.Token
            ? scanSettings.Common.SourceControlSettings.Password
            : null;

        /// <summary>
        /// Returns the stored password only for UserNamePassword credentials, and null for any
        /// other type.
        /// </summary>
        private static string? GetPassword(IScanSettings scanSettings) => scanSettings
            .Common
            .SourceControlSettings!
            .SourceControlCredentalsType is SourceControlCredentalsType.UserNamePassword
            ? scanSettings.Common.SourceControlSettings.Password
            : null;

        /// <summary>
        /// Returns the stored user only for UserNamePassword credentials, so a token login never
        /// fills User.
        /// </summary>
        private static string? GetUser(IScanSettings scanSettings) => scanSettings
            .Common
            .SourceControlSettings!
            .SourceControlCredentalsType is SourceControlCredentalsType.UserNamePassword
            ? scanSettings.Common.SourceControlSettings.User
            : null;

        /// <summary>
        /// Sets AdditionalParams and UseAvailablePublicAndProtectedMethods from the settings
        /// section of the language group: Java, DotNet, or Source for any other group. Null Java
        /// and .NET strings are stored as empty strings.
        /// </summary>
        private void InitializeLanguageDependentProjectSettings(IScanSettings scanSettings)
        {
            var programmingLanguageGroup = scanSettings.Common.ProgrammingLanguage.ToProgrammingLanguageGroup();

            switch (programmingLanguageGroup)
            {
                case ProgrammingLanguageGroup.Java:
                    {
                        AdditionalParams = new JavaAdditionalParams
                        {
                            IsUnpackUserJarFiles = scanSettings.Java.IsUnpackUserPackages,
                            UserPackagePrefixes = scanSettings.Java.UserPackagePrefixes ?? string.Empty,
                            LaunchJvmParameters = scanSettings.Java.JavaParameters ?? string.Empty,
                            JdkVersion = scanSettings.Java.JavaVersion
                        };

                        UseAvailablePublicAndProtectedMethods = scanSettings.Java.IsUsePublicAnalysisMethod;

                        break;
                    }

                // Both .NET groups share a single parameter shape.
                case ProgrammingLanguageGroup.DotNetCore:
                case ProgrammingLanguageGroup.DotNetFramework:
                    {
                        AdditionalParams = new DotNetAdditionalParams
                        {
                            ProjectType = scanSettings.DotNet.ProjectType,
                            SolutionFile = scanSettings.DotNet.SolutionFile ?? string.Empty,
                            WebSiteFolder = scanSettings.DotNet.WebSiteFolder ?? string.Empty
                        };

                        UseAvailablePublicAndProtectedMethods = scanSettings.DotNet.IsUsePublicAnalysisMethod;

                        break;
                    }

                // Every other group gets no additional parameters and takes the public-methods
                // flag from the Source section.
                default:
                    {
                        AdditionalParams = null;

                        UseAvailablePublicAndProtectedMethods = scanSettings.Source.IsUsePublicAnalysisMethod;

                        break;
                    }
            }

            // Applies to every language group and always comes from the Source section.
            IsLoadDependencies = scanSettings.Source.IsDownloadDependencies;
        }

        /// <summary>
        /// ReportAfterScan is replaced by a new object before the null check, so missing mail
        /// parameters leave a default-valued MailingProjectSettings rather than null or an earlier
        /// value.
        /// </summary>
        private void InitializeProjectMailingSettings(IScanSettings scanSettings)
        {
            var reportMailSenderParameters = scanSettings.ReportMailSenderParameters;

            ReportAfterScan = new MailingProjectSettings();

            if (reportMailSenderParameters == null)
            {
                return;
            }

            // The on/off state comes from the common settings, not from the mail parameters.
            ReportAfterScan.State = scanSettings.Common.SendEmailWithReportsAfterScan;
            // Recipients are stored as one comma-separated string. Split(',') keeps spaces and
            // empty entries, so "a, b" gives "a" and " b". A null string gives an empty array.
            ReportAfterScan.EmailRecipients = reportMailSenderParameters.EmailRecipients != null
                ? reportMailSenderParameters.EmailRecipients.Split(',')
                : Array.Empty<string>();
            ReportAfterScan.MailProfileId = reportMailSenderParameters.MailProfileId;
        }
    }
}
