/*
 * Maps the project settings file for Newtonsoft.Json: each property becomes a top-level key of the
 * same name. General switches sit beside nested per-language and per-scanner sections, which are
 * the sibling SettingsFile classes. Enum values pass through converters, so they appear by name
 * rather than by number. ProgrammingLanguages and ScanModules start out empty rather than null.
 */
using System;
using System.Collections.Generic;
using AI.Domain.ScanSettings.Enums;
using AI.Domain.SettingsFile.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace AI.Domain.SettingsFile;

/// <summary>
/// Current (.aiproj) format of the project settings file. Property names are the JSON keys; the
/// embedded schema DataSchemas/aiproj-current.json describes the same shape.
/// </summary>
public sealed class AiprojSettingsFile
{
    /// <summary>
    /// Written under the key $schema, which a C# name cannot hold; the default points at the 1.7
    /// schema, matching Version.
    /// </summary>
    [JsonProperty(PropertyName = "$schema")]
    public string Schema { get; set; } = "https://json.schemastore.org/aiproj-1.7.json";

    public Version Version { get; set; } = new Version("1.7");

    public string ProjectName { get; set; }

    /// <summary>
    /// Each group is read and written through LegacyProgrammingLanguagesGroupConverter. A file
    /// without this key keeps the empty array, while an explicit null sets null.
    /// </summary>
    [JsonProperty(ItemConverterType = typeof(LegacyProgrammingLanguagesGroupConverter))]
    public LegacyProgrammingLanguageGroup[] ProgrammingLanguages { get; set; } = Array.Empty<LegacyProgrammingLanguageGroup>();

    /// <summary>
    /// Modules are written by name, for example "BlackBox" rather than 6.
    /// </summary>
    [JsonProperty(ItemConverterType = typeof(StringEnumConverter))]
    public IReadOnlyCollection<ScanModuleType> ScanModules { get; set; } = Array.Empty<ScanModuleType>();

    /// <summary>
    /// Switches that the file leaves out read as false.
    /// </summary>
    public bool UseSastRules { get; set; }
    public bool UseCustomPmRules { get; set; }
    public bool UseSecurityPolicies { get; set; }
    public bool SkipGitIgnoreFiles { get; set; }
    public string JsaScriptingFolder { get; set; }
    /// <summary>
    /// Tags has no default, so a missing key leaves it null, unlike the two lists above.
    /// </summary>
    public IReadOnlyCollection<string> Tags { get; set; }

    /// <summary>
    /// Null sections are left out when writing, and a null in the file leaves the section unset
    /// when reading.
    /// </summary>
    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
    public DotNetSettingsFile WindowsDotNetSettings { get; set; }

    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
    public DotNetSettingsFile JsaDotNetSettings { get; set; }

    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
    public JavaSettingsFile JavaSettings { get; set; }

    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
    public JavaScriptSettingsFile JavaScriptSettings { get; set; }

    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
    public GoSettingsFile GoSettings { get; set; }

    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
    public PhpSettingsFile PhpSettings { get; set; }

    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
    public PythonSettingsFile PythonSettings { get; set; }

    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
    public RubySettingsFile RubySettings { get; set; }

    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
    public PygrepSettingsFile PygrepSettings { get; set; }

    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
    public ScaSettingsFile ScaSettings { get; set; }

    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
    public PmTaintSettingsFile PmTaintSettings { get; set; }

    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
    public BlackBoxSettingsFile BlackBoxSettings { get; set; }

    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
    public MailingProjectSettingsFile MailingProjectSettings { get; set; }
}
