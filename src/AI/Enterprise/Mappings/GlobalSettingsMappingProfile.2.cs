/*
 * Registers two-way AutoMapper maps between the global scan and project-sync settings messages and
 * their local model classes, so either side converts by matching member names.
 */
using AI.Enterprise.Models.Configs;
using AutoMapper;
using GlobalScanSettings = Messages.DataContracts.GlobalSettings.GlobalScanSettings;
using ProjectsSyncSettings = Messages.DataContracts.GlobalSettings.ProjectsSyncSettings;

namespace AI.Enterprise.Mappings;

public class GlobalSettingsMappingProfile : Profile
{
    public GlobalSettingsMappingProfile()
    {
        CreateMap<GlobalScanSettings, GlobalScanSettingsModel>()
            .ReverseMap();

        CreateMap<ProjectsSyncSettings, ProjectsSyncSettingsModel>()
            .ReverseMap();
    }
}
