/*
 * Registers a two-way AutoMapper map between the global proxy settings contract and its enterprise
 * model, matched by member names.
 */
using AI.Enterprise.Models.GlobalSettings;
using AutoMapper;
using Messages.DataContracts.GlobalSettings;

namespace AI.Enterprise.Mappings
{
    public class ProxySettingsMappingProfile : Profile
    {
        public ProxySettingsMappingProfile()
        {
            MapProxySettings();
        }

        private void MapProxySettings()
        {
            CreateMap<ProxySettings, ProxySettingsModel>().ReverseMap();
        }
    }
}
