/*
 * Registers two-way AutoMapper maps between the global scan and project sync settings contracts
 * and their configuration models, matching members by name.
 */
using AI.Enterprise.Models.Configs;
using Messages.DataContracts.GlobalSettings;
using AutoMapper;

namespace AI.Enterprise.Mappings
{
    public class GlobalSettingsMappingProfile : Profile
    {
        public GlobalSettingsMappingProfile()
        {
            CreateMap<GlobalScanSettings, GlobalScanSettingsModel>().ReverseMap();
            CreateMap<ProjectsSyncSettings, ProjectsSyncSettingsModel>().ReverseMap();
        }
    }
}
