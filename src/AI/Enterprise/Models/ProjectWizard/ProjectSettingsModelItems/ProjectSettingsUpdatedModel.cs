/*
 * Project settings payload bound to camelCase JSON names. It holds the project name, the selected
 * language groups, one optional settings block per analysis kind, the source choice with
 * local-files or version-control details, and report mailing. The optional blocks are nullable,
 * while Languages and ReportAfterScan start non-null, so code reading a new instance need not
 * null-check them. Unlike SourceType, Languages has no string enum converter.
 */
using AI.Enterprise.Contracts.Serialization.JsonConverters;
using AI.Enterprise.Models.ProjectWizard.ProjectSettingsModelItems.Source;
using AI.Enterprise.Models.Scan.Settings;
using AI.Enterprise.Models.Serialization.JsonConverters;
using AI.Domain.ScanSettings.Enums;
using Messages.DataContracts.VFS.Enums;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;

namespace AI.Enterprise.Models.ProjectWizard.ProjectSettingsModelItems;

public class ProjectSettingsUpdatedModel
{
  /// <summary>
  ///   Project name
  /// </summary>
  [JsonConverter(typeof(WritingHtmlEscapeConverter))]
  [JsonProperty("projectName")]
  public string? ProjectName { get; set; }

  /// <summary>
  ///   Array of programming language groups
  /// </summary>
  [JsonProperty("languages")]
  public LegacyProgrammingLanguageGroup[] Languages { get; set; } = Array.Empty<LegacyProgrammingLanguageGroup>();

  /// <summary>
  /// Every analysis block from here through ScaSettings is nullable, so readers must handle a
  /// missing block.
  /// </summary>
  [JsonProperty("whiteBoxSettings")]
  public WhiteBoxSettingsModel? WhiteBoxSettings { get; set; }

  [JsonProperty("dotNetSettings")]
  public DotNetSettingsModel? DotNetSettings { get; set; }

  [JsonProperty("goSettings")]
  public GoSettingsModel? GoSettings { get; set; }

  [JsonProperty("javaScriptSettings")]
  public JavaScriptSettingsModel? JavaScriptSettings { get; set; }

  [JsonProperty("javaSettings")]
  public JavaSettingsModel? JavaSettings { get; set; }

  [JsonProperty("jsaDotNetSettings")]
  public JsaDotNetSettingsModel? JsaDotNetSettings { get; set; }

  [JsonProperty("phpSettings")]
  public PhpSettingsModel? PhpSettings { get; set; }

  /// <summary>
  /// The declared type is PmTaintBaseSettingsModel, so by default Newtonsoft creates that type when
  /// deserializing.
  /// </summary>
  [JsonProperty("pmTaintSettings")]
  public PmTaintBaseSettingsModel? PmTaintSettings { get; set; }

  [JsonProperty("customPmRules")]
  public CustomPmRulesModel? CustomPmRules { get; set; }

  [JsonProperty("pmAnalysisSettings")]
  public PmAnalysisSettingsModel? PmAnalysisSettings { get; set; }

  [JsonProperty("rulesFilterSettings")]
  public RulesFilterSettingsModel? RulesFilterSettings { get; set; }

  [JsonProperty("pythonSettings")]
  public PythonSettingsModel? PythonSettings { get; set; }

  [JsonProperty("rubySettings")]
  public RubySettingsModel? RubySettings { get; set; }

  [JsonProperty("pygrepSettings")]
  public PygrepSettingsModel? PygrepSettings { get; set; }
  
  [JsonProperty("scaSettings")]
  public ScaSettingsModel? ScaSettings { get; set; }

  /// <summary>
  /// A plain bool, so a JSON document without this field reads as false.
  /// </summary>
  [JsonProperty("skipGitIgnoreFiles")]
  public bool SkipGitIgnoreFiles { get; set; }

  /// <summary>
  /// Written as the enum name rather than its number. Both source objects below are nullable and
  /// are stored independently of this value.
  /// </summary>
  [JsonConverter(typeof(StringEnumConverter))]
  [JsonProperty("sourceType")]
  public SourceType SourceType { get; set; }

  [JsonProperty("localFilesSource")]
  public ProjectLocalFilesSourceModel? LocalFilesSource { get; set; }

  [JsonProperty("versionControlSource")]
  public ProjectVersionControlSourceModel? VersionControlSource { get; set; }

  /// <summary>
  /// The JSON name hideSourcesPathAndUserName differs from the C# name, so renaming the property
  /// does not change the wire field, but editing the attribute does.
  /// </summary>
  [JsonProperty("hideSourcesPathAndUserName")]
  public bool HidePathAndUser { get; set; }

  /// <summary>
  ///   Auto report after scan done
  /// </summary>
  [JsonProperty("reportAfterScan")]
  public MailingProjectSettingsModel ReportAfterScan { get; set; } = new();
}
