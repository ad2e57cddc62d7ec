/*
 * Registers AutoMapper maps in both directions between the SourcesSettings contract and its base,
 * full and update models. Also offers a static helper that rescales per-language-group amounts
 * into percentages of their sum.
 */
using System.Collections.Generic;
using System.Linq;
using AI.Domain.ScanSettings.Enums;
using AI.Enterprise.Models.ProjectWizard;
using AI.Enterprise.Models.ProjectWizard.Source;
using Messages.DataContracts.SourcesSettings;
using AutoMapper;

namespace AI.Enterprise.Mappings
{
    public class SourcesSettingsMappingProfile : Profile
    {
        public SourcesSettingsMappingProfile()
        {
            MapSettings();
        }

        private void MapSettings()
        {
            // IncludeBase pulls in the member configuration of the base-model map declared below.
            // ChangingDate and Updater are then mapped explicitly, and ReverseMap adds the
            // model-to-contract direction.
            CreateMap<SourcesSettings, SourcesSettingsModel>()
                .IncludeBase<SourcesSettings, SourcesSettingsBaseModel>()
                .ForMember(dst => dst.ChangingDate, opt => opt.MapFrom(src => src.ChangingDate))
                .ForMember(dst => dst.Updater, opt => opt.MapFrom(src => src.Updater))
                .ReverseMap();

            // Same pattern for the update model, which additionally maps ScanTarget.
            CreateMap<SourcesSettings, SourcesSettingsUpdateModel>()
                .IncludeBase<SourcesSettings, SourcesSettingsBaseModel>()
                .ForMember(dst => dst.ScanTarget, opt => opt.MapFrom(src => src.ScanTarget))
                .ReverseMap();
            
            CreateMap<SourcesSettings, SourcesSettingsBaseModel>()
                .ReverseMap();
        }

        /// <summary>
        /// The shares of the language groups found in the sources, scaled to percentages of their
        /// total, rounded to hundredths: Java 3 and Go 1 give Java 75 and Go 25. Null stays null.
        /// </summary>
        public static Dictionary<LegacyProgrammingLanguageGroup, decimal> ScaleLegacyProgrammingLanguagesInPercentagePortions(
            IReadOnlyDictionary<LegacyProgrammingLanguageGroup, decimal> langPercentDistribution)
        {
            if (langPercentDistribution == null)
            {
                return null;
            }

            var total = langPercentDistribution.Values.Sum();
            // A zero total gives 0 for every key instead of dividing by zero. Rounding is per
            // entry, so Java 1, Go 1 and Php 1 give 33.33 each, summing to 99.99.
            return langPercentDistribution.ToDictionary(
                x => x.Key,
                x => total == 0 ? 0 : decimal.Round(x.Value * 100 / total, 2));
        }
    }
}
