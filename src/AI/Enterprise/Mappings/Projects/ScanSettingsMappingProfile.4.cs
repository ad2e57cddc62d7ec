/*
 * Maps between the message-contract ScanSettings and the black-box settings view models with
 * AutoMapper, in both directions. The constructor registers every map. Contract-to-model maps read
 * from the nested BlackBoxSettings and CommonSettings objects. Model-to-contract maps write back
 * into those nested objects through ForPath. Whether black-box scanning is active is kept as a bit
 * in CommonSettings.ScanAppType rather than as a plain field.
 */
using System;
using System.Collections.Generic;
using AI.Domain.ScanSettings.BlackBox;
using AI.Enterprise.Models.Scan.Settings.BlackBox;
using AI.Enterprise.Models.Scan.Settings.BlackBox.Authentication;
using AI.Enterprise.Models.Scan.Settings;
using AutoMapper;
using System.Linq;
using AI.Domain.ScanSettings.BlackBox.Enums;
using Messages.DataContracts.Enums;
using Messages.DataContracts.ScanSettings;
using Messages.DataContracts.ScanSettings.Settings;
using ScanSettings = Messages.DataContracts.ScanSettings.ScanSettings;

namespace AI.Enterprise.Mappings.Projects
{
    public partial class ScanSettingsMappingProfile : Profile
    {
        public ScanSettingsMappingProfile()
        {
            // Going forward, a null address list becomes an empty array, so the model never holds
            // null lists. Going in reverse, the target is built by
            // ScanSettingsDefaults.SetDefaults and not by AutoMapper. Contract fields that no
            // ForPath writes keep those defaults. Each header pair becomes a two-element array:
            // Key "X-A" with Value "1" gives ["X-A", "1"]. Null headers give an empty sequence.
            CreateMap<ScanSettings, BlackBoxSettingsBaseModel>()
                .ForMember(dest => dest.BlackListedAddresses,
                    opt => opt.MapFrom(src => src.BlackBoxSettings.BlackListedAddresses ?? Array.Empty<BlackBoxAddress>()))
                .ForMember(dest => dest.WhiteListedAddresses,
                    opt => opt.MapFrom(src => src.BlackBoxSettings.WhiteListedAddresses ?? Array.Empty<BlackBoxAddress>()))
                .ForMember(dest => dest.Authentication, opt => opt.MapFrom(src => src.BlackBoxSettings.Authentication))
                .ForMember(dest => dest.ProxySettings, opt => opt.MapFrom(src => src.BlackBoxSettings.ProxySettings))
                .ForMember(dest => dest.RunAutocheckAfterScan, opt => opt.MapFrom(src => src.CommonSettings.RunAutocheckAfterScan))
                .ReverseMap()
                .ConstructUsing((scanSettings, _) => ScanSettingsDefaults.SetDefaults(new ScanSettings()))
                .ForPath(dest => dest.BlackBoxSettings.Site, opt => opt.MapFrom(src => src.Site))
                .ForPath(dest => dest.CommonSettings.RunAutocheckAfterScan, opt => opt.MapFrom(src => src.RunAutocheckAfterScan))
                .ForPath(dest => dest.BlackBoxSettings.Level, opt => opt.MapFrom(src => src.Level))
                .ForPath(dest => dest.BlackBoxSettings.SslCheck, opt => opt.MapFrom(src => src.SslCheck))
                .ForPath(dest => dest.BlackBoxSettings.ScanScope, opt => opt.MapFrom(src => src.ScanScope))
                .ForPath(dest => dest.BlackBoxSettings.AdditionalHttpHeaders,
                    opt => opt.MapFrom(src => src.AdditionalHttpHeaders == null
                        ? (IEnumerable<string[]>)Array.Empty<string[]>()
                        : src.AdditionalHttpHeaders.Select(x => new[] { x.Key, x.Value })))
                .ForPath(dest => dest.BlackBoxSettings.BlackListedAddresses,
                    opt => opt.MapFrom(src => src.BlackListedAddresses ?? Array.Empty<BlackBoxAddressModel>()))
                .ForPath(dest => dest.BlackBoxSettings.WhiteListedAddresses,
                    opt => opt.MapFrom(src => src.WhiteListedAddresses ?? Array.Empty<BlackBoxAddressModel>()))
                ;

            // No members are configured, so AutoMapper matches the members by name.
            CreateMap<BlackBoxSettingsModel, BlackBoxSettingsBaseModel>();

            // IsActive is true exactly when ScanAppType has the BlackBox flag. The reverse map
            // writes the value to BlackBoxSettings.IsActive and also stores it in the flag.
            CreateMap<ScanSettings, BlackBoxSettingsModel>()
                .ForMember(dest => dest.IsActive,
                    opt => opt.MapFrom(src => src.CommonSettings.ScanAppType.HasFlag(ScanAppType.BlackBox)))
                .ReverseMap()
                .ForPath(dest => dest.BlackBoxSettings.IsActive, opt => opt.MapFrom(src => src.IsActive))
                .AfterMap((src, dest) =>
                {
                    // Only the BlackBox bit is set or cleared, and every other bit in ScanAppType
                    // is kept. For example, if the flags are BlackBox plus one other bit and
                    // IsActive is false, only that other bit remains. This runs in AfterMap, after
                    // the member mapping has finished.
                    dest.CommonSettings.ScanAppType = src.IsActive
                        ? dest.CommonSettings.ScanAppType | ScanAppType.BlackBox
                        : dest.CommonSettings.ScanAppType & ~ScanAppType.BlackBox;
                })
                ;

            // Flattens the nested BlackBoxSettings of ScanSettingsModel into the contract
            // BlackBoxSettings. Headers are converted the same way as in the reverse ScanSettings
            // map above.
            CreateMap<ScanSettingsModel, Messages.DataContracts.ScanSettings.Settings.BlackBoxSettings>()
                .ForMember(dest => dest.Site, opt => opt.Ignore())
                .ForMember(dest => dest.Site, opt => opt.MapFrom(src => src.BlackBoxSettings.Site))
                .ForMember(dest => dest.Level, opt => opt.MapFrom(src => src.BlackBoxSettings.Level))
                .ForMember(dest => dest.SslCheck, opt => opt.MapFrom(src => src.BlackBoxSettings.SslCheck))
                .ForMember(dest => dest.ScanScope, opt => opt.MapFrom(src => src.BlackBoxSettings.ScanScope))
                .ForMember(dest => dest.AdditionalHttpHeaders,
                    opt => opt.MapFrom(src => src.BlackBoxSettings.AdditionalHttpHeaders == null
                        ? (IEnumerable<string[]>)Array.Empty<string[]>()
                        : src.BlackBoxSettings.AdditionalHttpHeaders.Select(x => new[] { x.Key, x.Value })))
                ;
        }
    }
}
