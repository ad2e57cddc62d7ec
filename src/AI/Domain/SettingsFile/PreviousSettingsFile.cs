/*
 * Json.NET shape of a version 1.2 project settings file. It holds a schema reference, project name
 * and version, language group, rule and analysis switches, scan modules, and optional Java, .NET,
 * black-box and mailing sections. Enums are written by name, ScanModules starts empty, and the
 * optional sections are left out of the output when null.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using AI.Domain.ScanSettings.Enums;
using System;
using System.Collections.Generic;
using File = System.IO.File;

namespace AI.Domain.SettingsFile;

public sealed class PreviousSettingFile
{
    /// <summary>
    /// Written under the JSON key "$schema" and preset to the 1.2 schema, which matches the default
    /// Version.
    /// </summary>
    [JsonProperty(PropertyName = "$schema")]
    public string Schema { get; set; } = "https://json.schemastore.org/aiproj-1.2.json";
    public string ProjectName { get; set; }
    public Version Version { get; set; } = new Version("1.2");

    /// <summary>
    /// Written by enum name with the plain StringEnumConverter.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public LegacyProgrammingLanguageGroup ProgrammingLanguage { get; set; }
    public string CustomParameters { get; set; }
    public bool UseSastRules { get; set; }
    public bool UseCustomPmRules { get; set; }
    public bool UseSecurityPolicies { get; set; }
    public bool SkipGitIgnoreFiles { get; set; }
    /// <summary>
    /// Nullable, so a file that leaves the flag out reads back as null rather than false.
    /// </summary>
    public bool? UsePublicAnalysisMethod { get; set; }
    public bool? DownloadDependencies { get; set; }

    /// <summary>
    /// Each module is written by name. The empty default keeps the collection non-null unless the
    /// JSON sets it to null.
    /// </summary>
    [JsonProperty("ScanModules", ItemConverterType = typeof(StringEnumConverter))]
    public IReadOnlyCollection<ScanModuleType> ScanModules { get; set; } = Array.Empty<ScanModuleType>();


    [JsonProperty("JavaSettings", NullValueHandling = NullValueHandling.Ignore)]
    public JavaPreviousSettingsFile JavaSettings { get; set; }

    [JsonProperty("DotNetSettings", NullValueHandling = NullValueHandling.Ignore)]
    public DotNetPreviousSettingsFile DotNetSettings { get; set; }

    [JsonProperty("BlackBoxSettings", NullValueHandling = NullValueHandling.Ignore)]
    public BlackBoxSettingsFile BlackBoxSettings { get; set; }

    [JsonProperty("MailingProjectSettings", NullValueHandling = NullValueHandling.Ignore)]
    public MailingProjectSettingsFile MailingProjectSettings { get; set; }
}

public sealed class DotNetPreviousSettingsFile
{
    [JsonConverter(typeof(StringEnumConverter))]
    public DotNetProjectType ProjectType { get; set; }

    public string SolutionFile { get; set; }
}

public sealed class JavaPreviousSettingsFile
{
    /// <summary>
    /// Written as a bare number such as "11" and read from either a number or an enum name.
    /// </summary>
    [JsonConverter(typeof(Serialization.JavaVersionsConverter))]
    public JavaVersions Version { get; set; }
    public string Parameters { get; set; }
    public bool? UnpackUserPackages { get; set; }
    public string UserPackagePrefixes { get; set; }
}
