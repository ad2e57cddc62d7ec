/*
 * Holds what inspecting a project's sources produced: a language value, each language's percentage
 * share, the scan target, and whether sources came from an uploaded folder or version control. It
 * also carries a flag saying whether language settings should be updated from these results.
 */
using Messages.DataContracts.PmTaint;
using Messages.DataContracts.VFS.Enums;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using AI.Enterprise.Models.ProjectWizard.ProjectSettingsModelItems.Source;
using System.Collections.Generic;

namespace AI.Enterprise.Models.ProjectWizard;

public class ActualizeProjectSettingsBySourceModel
{
    /// <summary>
    /// StringEnumConverter writes this enum as its member name, not its number.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public ProgrammingLanguages Languages { get; set; }

    public IReadOnlyDictionary<ProgrammingLanguages, decimal> LangPercentDistribution { get; set; }

    public string ScanTarget { get; set; }

    public string UploadedFolderName { get; set; }

    [JsonConverter(typeof(StringEnumConverter))]
    public SourceType SourceType { get; set; }

    public ProjectVersionControlSourceModel VersionControlSource { get; set; }

    public bool ActualizeLanguageSettings { get; set; }
}
