/*
 * Gathers a project's settings for JSON under camelCase names: name, language groups, the
 * white-box switches, one optional settings block per analyzer, git-ignore handling, VCS
 * connection and the after-scan mail report. Each block is nullable, so a payload can omit any of
 * them.
 */
using AI.Enterprise.Contracts.Serialization.JsonConverters;
using System;
using AI.Domain.ScanSettings.Enums;
using AI.Enterprise.Models.ProjectWizard.ProjectSettingsModelItems.Source;
using AI.Enterprise.Models.Scan.Settings;
using AI.Enterprise.Models.Serialization.JsonConverters;
using Newtonsoft.Json;

namespace AI.Enterprise.Models.ProjectWizard.ProjectSettingsModelItems;

public class ProjectSettingsUpdateModel
{
    /// <summary>
    /// As with ProjectModel.Name, only the project name goes through WritingHtmlEscapeConverter.
    /// </summary>
    [JsonConverter(typeof(WritingHtmlEscapeConverter))]
    [JsonProperty("projectName")]
    public string? ProjectName { get; set; }

    /// <summary>
    /// Starts as an empty array; unlike ProjectWithScanInfoModel.Languages it has no
    /// StringEnumConverter, so the group values use default enum serialization.
    /// </summary>
    [JsonProperty("languages")]
    public LegacyProgrammingLanguageGroup[]? Languages { get; set; } = Array.Empty<LegacyProgrammingLanguageGroup>();

    /// <summary>
    /// Holds the five analysis switches that WhiteBoxSettingsModel can also derive from a scan's
    /// ScanAppType flags.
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
    
    [JsonProperty("phpSettings")]
    public PhpSettingsModel? PhpSettings { get; set; }

    [JsonProperty("pmTaintSettings")]
    public PmTaintBaseSettingsModel? PmTaintSettings { get; set; }

    [JsonProperty("pythonSettings")]
    public PythonSettingsModel? PythonSettings { get; set; }

    [JsonProperty("rubySettings")]
    public RubySettingsModel? RubySettings { get; set; }

    [JsonProperty("pygrepSettings")]
    public PygrepSettingsModel? PygrepSettings { get; set; }

    [JsonProperty("scaSettings")]
    public ScaSettingsModel? ScaSettings { get; set; }

    [JsonProperty("skipGitIgnoreFiles")]
    public bool SkipGitIgnoreFiles { get; set; }

    /// <summary>
    /// Repository address, credentials and repository type, described in
    /// VcsConnectionSettingsModel.
    /// </summary>
    [JsonProperty("vcsConnectionSettings")]
    public VcsConnectionSettingsModel? VcsConnectionSettings { get; set; }

    /// <summary>
    /// Starts as a new MailingProjectSettingsModel with Enabled false, no profile and no
    /// recipients, so a fresh instance needs no null check; an explicit JSON null still replaces
    /// it.
    /// </summary>
    [JsonProperty("reportAfterScan")]
    public MailingProjectSettingsModel? ReportAfterScan { get; set; } = new MailingProjectSettingsModel();
}
