/*
 * Registers AutoMapper maps that move a language percentage distribution between scan settings and
 * the project and scan setting models, converting the dictionary keys between the legacy language
 * group enum and the programming language enum. Both private overloads drop Invalid keys and zero
 * values, then merge entries whose keys convert to the same target by adding their percentages.
 * The constructor wires these overloads into the maps, and AutoMapper calls them each time a
 * mapping runs.
 */
using Messages.DataContracts.PmTaint;
using Messages.DataContracts.ScanSettings;
using Messages.DataContracts.Enums.Extensions;
using AI.Enterprise.Models.Scan.Settings;
using AI.Common.Utils.Extensions;
using AI.Domain.ScanSettings.Enums;
using AI.Enterprise.Models.ProjectWizard;
using AutoMapper;
using AI.Enterprise.Models.ProjectWizard.ProjectSettingsModelItems;

namespace AI.Enterprise.Mappings.Projects;

public partial class ScanSettingsMappingProfile : Profile
{
    /// <summary>
    /// Builds a language-keyed distribution from a legacy-group-keyed one; a null input gives an
    /// empty dictionary, so mapped models get no null distribution.
    /// </summary>
    private Dictionary<ProgrammingLanguages, decimal> MapLangPercentDistribution(
        IReadOnlyDictionary<LegacyProgrammingLanguageGroup, decimal> langPercentDistribution)
    {
        if (langPercentDistribution == null) return new Dictionary<ProgrammingLanguages, decimal>();
        var res = langPercentDistribution
            .Where(x => x.Key != LegacyProgrammingLanguageGroup.Invalid)
            .Where(x => x.Value != 0m)
            .Select(x => new { LangGroup = x.Key.ToProgrammingLanguages(), Value = x.Value });
        var dictLangPercentDistribution = new Dictionary<ProgrammingLanguages, decimal>();
        foreach (var dis in res)
        {
            // Several legacy groups can convert to one language, so their values add up: groups at
            // 30 and 20 that share a language give 50.
            var val = dictLangPercentDistribution.GetValueOrDefault(dis.LangGroup, 0m);
            dictLangPercentDistribution[dis.LangGroup] = val + dis.Value;
        }

        return dictLangPercentDistribution;
    }

    private Dictionary<LegacyProgrammingLanguageGroup, decimal> MapLangPercentDistribution(
        IReadOnlyDictionary<ProgrammingLanguages, decimal> langPercentDistribution)
    {
        if (langPercentDistribution == null) return new Dictionary<LegacyProgrammingLanguageGroup, decimal>();
        var res = langPercentDistribution
            .Where(x => x.Key != ProgrammingLanguages.Invalid)
            .Where(x => x.Value != 0m)
            .Select(x => new { LangGroup = x.Key.ToLegacyProgrammingLanguageGroups().First(), Value = x.Value });
        var dictLangPercentDistribution = new Dictionary<LegacyProgrammingLanguageGroup, decimal>();
        foreach (var dis in res)
        {
            var val = dictLangPercentDistribution.GetValueOrDefault(dis.LangGroup, 0m);
            dictLangPercentDistribution[dis.LangGroup] = val + dis.Value;
        }

        return dictLangPercentDistribution;
    }

    public ScanSettingsMappingProfile()
    {
        // The resolver form of MapFrom lets the private converter run on the nested source
        // dictionary during each map.
        CreateMap<ScanSettings, ProjectSettingsModel>()
            .ForMember(m => m.LangPercentDistribution,
                opt =>
                    opt.MapFrom((src, _) => MapLangPercentDistribution(src.CommonSettings.SourceSettings?.LangPercentDistribution)));

        CreateMap<ScanSettings, DefaultProjectSettingsModel>()
            .ForMember(m => m.LangPercentDistribution,
                opt =>
                    opt.MapFrom((src, _) => MapLangPercentDistribution(src.CommonSettings.SourceSettings?.LangPercentDistribution)));

        // Here CommonSettings is also null-checked, so a missing CommonSettings gives an empty
        // distribution.
        CreateMap<ScanSettings, ScanSettingsModel>()
            .ForMember(m => m.LangPercentDistribution,
                opt =>
                    opt.MapFrom((src, _) => MapLangPercentDistribution(src.CommonSettings?.SourceSettings?.LangPercentDistribution)));
        
        // ForPath is used because the target is a nested member that ForMember cannot address.
        CreateMap<ScanSettingsModel, ScanSettings>()
            .ForPath(m => m.CommonSettings.SourceSettings.LangPercentDistribution,
                opt => 
                    opt.MapFrom(src => MapLangPercentDistribution(src.LangPercentDistribution)));
    }
}
