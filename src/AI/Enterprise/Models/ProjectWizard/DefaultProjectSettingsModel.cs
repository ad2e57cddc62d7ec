using Newtonsoft.Json;
using System.Collections.Generic;
using AI.Domain.ScanSettings.Enums;
using AI.Enterprise.Models.Scan.Settings;

namespace AI.Enterprise.Models.ProjectWizard;

/// <summary>
/// Adds language distribution and per-language settings to the creation fields. Each settings block
/// is a separate JSON key and may be null when absent. LangPercentDistribution uses the legacy
/// language enum as its key, which differs from the ProgrammingLanguages enum used in
/// ActualizeProjectSettingsBySourceModel, so mapping between them needs care. Values are decimals,
/// and no range check is made here.
/// </summary>
public class DefaultProjectSettingsModel : CreateProjectSettingsModel
{
    /// <summary>
    /// Карта процентного вхождения каждого из параметрированных языков проекта.
    /// </summary>
    [JsonProperty("langPercentDistribution")]
    public Dictionary<LegacyProgrammingLanguageGroup, decimal> LangPercentDistribution { get; set; }

    /// <summary>
    /// Настройки CS.
    /// </summary>
    [JsonProperty("dotNetSettings")]
    public DotNetSettingsModel DotNetSettings { get; set; }

    /// <summary>
    /// Настройки JavaScript.
    /// </summary>
    [JsonProperty("javaScriptSettings")]
    public JavaScriptSettingsModel JavaScriptSettings { get; set; }

    /// <summary>
    /// Настройки Java.
    /// </summary>
    [JsonProperty("javaSettings")]
    public JavaSettingsModel JavaSettings { get; set; }

    /// <summary>
    /// Настройки PHP.
    /// </summary>
    [JsonProperty("phpSettings")]
    public PhpSettingsModel PhpSettings { get; set; }

    /// <summary>
    /// Настройки PmTaint.
    /// </summary>
    [JsonProperty("pmTaintSettings")]
    public PmTaintBaseSettingsModel PmTaintSettings { get; set; }

    /// <summary>
    /// Настройки Python.
    /// </summary>
    [JsonProperty("pythonSettings")]
    public PythonSettingsModel PythonSettings { get; set; }

    /// <summary>
    /// Настройки Ruby.
    /// </summary>
    [JsonProperty("rubySettings")]
    public RubySettingsModel RubySettings { get; set; }

    /// <summary>
    /// Настройки Net(JSA).
    /// </summary>
    [JsonProperty("jsaDotNetSettings")]
    public JsaDotNetSettingsModel JsaDotNetSettings { get; set; }

    /// <summary>
    /// Настройки Golang.
    /// </summary>
    [JsonProperty("goSettings")]
    public GoSettingsModel GoSettings { get; set; }

    /// <summary>
    /// Настройки грепа для языков.
    /// </summary>
    [JsonProperty("pygrepSettings")]
    public PygrepSettingsModel PygrepSettings { get; set; }

    /// <summary>
    /// Настройки SCA.
    /// </summary>
    [JsonProperty("scaSettings")]
    public ScaSettingsModel ScaSettings { get; set; }
}
