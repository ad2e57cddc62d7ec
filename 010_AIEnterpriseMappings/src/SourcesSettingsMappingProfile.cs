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
            // IncludeBase reuses the member setup of the base-model map below, so only the extra
            // fields are listed here.
            CreateMap<SourcesSettings, SourcesSettingsModel>()
                .IncludeBase<SourcesSettings, SourcesSettingsBaseModel>()
                .ForMember(dst => dst.ChangingDate, opt => opt.MapFrom(src => src.ChangingDate))
                .ForMember(dst => dst.Updater, opt => opt.MapFrom(src => src.Updater))
                .ReverseMap();

            CreateMap<SourcesSettings, SourcesSettingsUpdateModel>()
                .IncludeBase<SourcesSettings, SourcesSettingsBaseModel>()
                .ForMember(dst => dst.ScanTarget, opt => opt.MapFrom(src => src.ScanTarget))
                .ReverseMap();
            
            // Both maps above build on this one through IncludeBase; removing it breaks them.
            CreateMap<SourcesSettings, SourcesSettingsBaseModel>()
                .ReverseMap();
        }
    }
}
