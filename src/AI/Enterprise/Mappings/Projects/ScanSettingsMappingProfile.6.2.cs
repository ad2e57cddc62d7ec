/*
 * Registers AutoMapper maps that convert the enterprise black-box scan models to and from the
 * ScanSettings data contract, in two pairs: one for BlackBoxSettingsBaseModel and one for
 * BlackBoxSettingsModel. Maps toward ScanSettings start from a defaulted instance and write single
 * nested values through ForPath, so any value not listed keeps its default. Maps back read from
 * the nested BlackBoxSettings and CommonSettings sections. Headers switch between key/value models
 * and two-element string arrays, and null header or address lists become empty arrays in both
 * directions.
 */
using System;
using System.Linq;
using AI.Domain.ScanSettings.BlackBox;
using AI.Enterprise.Models.Scan.Settings.BlackBox;
using AI.Enterprise.Models.Scan.Settings.BlackBox.Authentication;
using AutoMapper;
using Messages.DataContracts.Enums;
using Messages.DataContracts.ScanSettings;

namespace AI.Enterprise.Mappings.Projects
{
    /// <summary>
    /// The constructor runs when the profile is added to a mapper configuration, and the maps it
    /// declares then serve every Map call made through that configuration.
    /// </summary>
    public class ScanSettingsMappingProfile : Profile
    {
        /// <summary>
        /// Each CreateMap covers one direction only, with no ReverseMap, so a field added to one
        /// direction must be added to its partner map by hand.
        /// </summary>
        public ScanSettingsMappingProfile()
        {
            // ConstructUsing starts from a ScanSettings prepared by
            // ScanSettingsDefaults.SetDefaults, and only the listed paths are overwritten. Headers
            // become string pairs: a header with Key "Accept" and Value "text/html" becomes
            // ["Accept", "text/html"]. A null header list becomes an empty array, and null address
            // lists are swapped for empty arrays before their elements are mapped to the contract
            // type.
            CreateMap<BlackBoxSettingsBaseModel, ScanSettings>()
                .ConstructUsing(
                    (source, context) => ScanSettingsDefaults.SetDefaults(new ScanSettings()))
                .ForPath(dest => dest.CommonSettings.StartURLPath,
                    opt
                        => opt.MapFrom(src => src.Site))
                .ForPath(dest => dest.CommonSettings.RunAutocheckAfterScan,
                    opt
                        => opt.MapFrom(src => src.RunAutocheckAfterScan))
                .ForPath(dest => dest.BlackBoxSettings.ScanLevel,
                    opt
                        => opt.MapFrom(src => src.Level))
                .ForPath(dest => dest.BlackBoxSettings.Network.SslCheck,
                    opt
                        => opt.MapFrom(src => src.SslCheck))
                .ForPath(dest => dest.BlackBoxSettings.Network.ScanScope,
                    opt
                        => opt.MapFrom(src => src.ScanScope))
                .ForPath(dest => dest.BlackBoxSettings.CustomHeaders,
                    opt
                        => opt.MapFrom(src => src.AdditionalHttpHeaders == null ? Array.Empty<string[]>() : src.AdditionalHttpHeaders.Select(x => new[] { x.Key, x.Value })))
                .ForPath(dest => dest.BlackBoxSettings.BlackListedAddresses,
                    opt
                        => opt.MapFrom(src => src.BlackListedAddresses ?? Array.Empty<BlackBoxAddressModel>()))
                .ForPath(dest => dest.BlackBoxSettings.WhiteListedAddresses,
                    opt
                        => opt.MapFrom(src => src.WhiteListedAddresses ?? Array.Empty<BlackBoxAddressModel>()));

            // Header conversion reads index 0 as Key and index 1 as Value, so each CustomHeaders
            // entry needs at least two elements, and any further elements are dropped.
            // Authentication and proxy settings come from the nested BlackBoxSettings, and
            // RunAutocheckAfterScan comes from CommonSettings.
            CreateMap<ScanSettings, BlackBoxSettingsBaseModel>()
                .ForMember(p => p.AdditionalHttpHeaders, opt
                    => opt.MapFrom(src => src.BlackBoxSettings.CustomHeaders == null
                        ? Array.Empty<HttpHeaderModel>()
                        : src.BlackBoxSettings.CustomHeaders.Select(
                            x => new HttpHeaderModel
                            {
                                Key = x[0],
                                Value = x[1]
                            }).ToArray()))
                .ForMember(p => p.BlackListedAddresses, opt
                    => opt.MapFrom(src => src.BlackBoxSettings.BlackListedAddresses ?? Array.Empty<BlackBoxAddress>()))
                .ForMember(p => p.WhiteListedAddresses, opt
                    => opt.MapFrom(src => src.BlackBoxSettings.WhiteListedAddresses ?? Array.Empty<BlackBoxAddress>()))
                .ForMember(p => p.Authentication, opt
                    => opt.MapFrom(src => src.BlackBoxSettings.Authentication))
                .ForMember(p => p.ProxySettings, opt
                    => opt.MapFrom(src => src.BlackBoxSettings.ProxySettings))
                .ForMember(p => p.RunAutocheckAfterScan, opt
                    => opt.MapFrom(src => src.CommonSettings.RunAutocheckAfterScan));

            // Same as the base-model map except that it writes neither the start URL nor the
            // autocheck flag, so those CommonSettings values keep whatever SetDefaults gave them.
            CreateMap<BlackBoxSettingsModel, ScanSettings>()
                .ConstructUsing(
                    (source, context) => ScanSettingsDefaults.SetDefaults(new ScanSettings()))
                .ForPath(dest => dest.BlackBoxSettings.ScanLevel,
                    opt
                        => opt.MapFrom(src => src.Level))
                .ForPath(dest => dest.BlackBoxSettings.Network.SslCheck,
                    opt
                        => opt.MapFrom(src => src.SslCheck))
                .ForPath(dest => dest.BlackBoxSettings.Network.ScanScope,
                    opt
                        => opt.MapFrom(src => src.ScanScope))
                .ForPath(dest => dest.BlackBoxSettings.CustomHeaders,
                    opt
                        => opt.MapFrom(src => src.AdditionalHttpHeaders == null ? Array.Empty<string[]>() : src.AdditionalHttpHeaders.Select(x => new[] { x.Key, x.Value })))
                .ForPath(dest => dest.BlackBoxSettings.BlackListedAddresses,
                    opt
                        => opt.MapFrom(src => src.BlackListedAddresses ?? Array.Empty<BlackBoxAddressModel>()))
                .ForPath(dest => dest.BlackBoxSettings.WhiteListedAddresses,
                    opt
                        => opt.MapFrom(src => src.WhiteListedAddresses ?? Array.Empty<BlackBoxAddressModel>()));

            // Enabled is true when ScanAppType includes the BlackBox bit, for example BlackBox
            // combined with another type, and false otherwise. The map toward ScanSettings above
            // never writes Enabled back, so clearing it in the model leaves ScanAppType unchanged
            // through these maps.
            CreateMap<ScanSettings, BlackBoxSettingsModel>()
                .ForMember(p => p.Enabled, opt
                    => opt.MapFrom(src => src.CommonSettings.ScanAppType.HasFlag(ScanAppType.BlackBox)))
                .ForMember(p => p.AdditionalHttpHeaders, opt
                    => opt.MapFrom(src => src.BlackBoxSettings.CustomHeaders == null
                        ? Array.Empty<HttpHeaderModel>()
                        : src.BlackBoxSettings.CustomHeaders.Select(
                            x => new HttpHeaderModel
                            {
                                Key = x[0],
                                Value = x[1]
                            }).ToArray()))
                .ForMember(p => p.BlackListedAddresses, opt
                    => opt.MapFrom(src => src.BlackBoxSettings.BlackListedAddresses ?? Array.Empty<BlackBoxAddress>()))
                .ForMember(p => p.WhiteListedAddresses, opt
                    => opt.MapFrom(src => src.BlackBoxSettings.WhiteListedAddresses ?? Array.Empty<BlackBoxAddress>()))
                .ForMember(p => p.Authentication, opt
                    => opt.MapFrom(src => src.BlackBoxSettings.Authentication))
                .ForMember(p => p.ProxySettings, opt
                    => opt.MapFrom(src => src.BlackBoxSettings.ProxySettings));
        }
    }
}
