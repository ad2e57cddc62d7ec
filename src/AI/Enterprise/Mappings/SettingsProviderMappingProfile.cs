/*
 * Registers AutoMapper maps between service settings contracts and their settings-provider models:
 * two-way for SSO, file storage and scan scheduler settings, and one-way for the settings scope.
 */
using AI.Enterprise.Contracts.ServicesSettings;
using AI.Enterprise.Contracts.ServicesSettings.ExternalAuth;
using AI.Enterprise.Models.ExternalAuth;
using AI.Enterprise.Models.FileStorage;
using AI.Enterprise.Models.ScanScheduler;
using AI.Enterprise.Models.SettingsProvider;
using AI.Enterprise.Contracts.SettingsProvider;
using AutoMapper;

namespace AI.Enterprise.Mappings
{
    public class SettingsProviderMappingProfile : Profile
    {
        public SettingsProviderMappingProfile()
        {
            MapSettings();
        }

        private void MapSettings()
        {
            // The ignores come after ReverseMap, so they apply only when mapping a model back to
            // SSOSettings, and those two interval members are left unset in that direction.
            CreateMap<SSOSettings, SSOSettingsModel>().ReverseMap()
                .ForMember(x => x.UserInactivateCheckInterval, opt => opt.Ignore())
                .ForMember(x => x.RecordsLoggingInterval, opt => opt.Ignore());
            CreateMap<FileStorageSettingsModel, FileStorageSettings>().ReverseMap();
            CreateMap<ScanSchedulerSettingsModel, ScanSchedulerSettings>().ReverseMap();
            CreateMap<SettingsScope, SettingsScopeModel>();
        }
    }
}
