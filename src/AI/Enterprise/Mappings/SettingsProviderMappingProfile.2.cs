/*
 * Registers AutoMapper maps between settings-provider domain objects and their models. The
 * file-storage, scan-scheduler and SSO maps run both ways, while SettingsScope maps only to its
 * model.
 */
using AI.Domain.SettingsProvider;
using AI.Enterprise.Contracts.ServicesSettings;
using AI.Enterprise.Contracts.ServicesSettings.ExternalAuth;
using AI.Enterprise.Models.ExternalAuth;
using AI.Enterprise.Models.FileStorage;
using AI.Enterprise.Models.ScanScheduler;
using AI.Enterprise.Models.SettingsProvider;
using AutoMapper;

namespace AI.Enterprise.Mappings;

public class SettingsProviderMappingProfile : Profile
{
    public SettingsProviderMappingProfile()
    {
        MapSettings();
    }

    private void MapSettings()
    {
        // The two ignores apply to the reverse direction, model to SSOSettings, so mapping a model
        // back leaves those interval members at their existing or default values.
        CreateMap<SSOSettings, SSOSettingsModel>()
            .ReverseMap()
            .ForMember(x => x.UserInactivateCheckInterval, opt => opt.Ignore())
            .ForMember(x => x.RecordsLoggingInterval, opt => opt.Ignore());

        CreateMap<FileStorageSettingsModel, FileStorageSettings>().ReverseMap();

        CreateMap<ScanSchedulerSettingsModel, ScanSchedulerSettings>().ReverseMap();

        CreateMap<SettingsScope, SettingsScopeModel>();
    }
}
