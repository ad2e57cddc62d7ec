/*
 * Shared base for the source settings models: scan target name, local source type as an enum name,
 * VCS branch and a language share map keyed by ProgrammingLanguages rather than the legacy
 * language groups.
 */
using System.Collections.Generic;
using Messages.DataContracts.PmTaint;
using Messages.DataContracts.SourcesSettings.Enums;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace AI.Enterprise.Models.ProjectWizard.Source;

public class SourcesSettingsBaseModel
{
    public string? ScanTargetName { get; set; }

    [JsonConverter(typeof(StringEnumConverter))]
    public LocalSourceType LocalSourceType { get; set; }

    public string? VcsBranch { get; set; }
    
    public IReadOnlyDictionary<ProgrammingLanguages, decimal>? LangPercentDistribution { get; set; }
}
