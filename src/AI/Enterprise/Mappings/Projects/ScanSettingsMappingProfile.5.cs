/*
 * Registers AutoMapper maps in both directions between the enterprise scan settings models and the
 * message contract scan settings. The top-level ScanSettingsModel map passes the whole model to
 * BlackBoxSettings, so it depends on the ScanSettingsModel to BlackBoxSettings map that flattens
 * the nested black-box model; the opposite direction rebuilds that nested model by hand. The
 * version control maps copy only the credential that matches the selected credential type when
 * turning contracts back into models. The per-language maps use ReverseMap and list their members
 * explicitly for the contract-to-model direction.
 */
using System;
using System.Linq;
using AI.Domain.ScanSettings.BlackBox;
using AI.Domain.ScanSettings.Enums;
using AI.Enterprise.Models;
using AI.Enterprise.Models.ProjectWizard.ProjectSettingsModelItems.Source;
using AI.Enterprise.Models.Scan.Settings;
using AI.Enterprise.Models.Scan.Settings.BlackBox;
using AI.Enterprise.Models.Scan.Settings.BlackBox.Authentication;
using AutoMapper;
using Messages.DataContracts.Enums;
using Messages.DataContracts.ScanSettings;
using Messages.DataContracts.ScanSettings.Settings;
using Utilities.Common.Extensions;

namespace AI.Enterprise.Mappings.Projects
{
    /// <summary>
    /// Mapping Profile between Messages.DataContracts.ScanSettings and AI.Enterprise.Models.Scan.Settings
    /// </summary>
    public class ScanSettingsMappingProfile : Profile
    {
        #region (Public) Constructors

        /// <inheritdoc />
        public ScanSettingsMappingProfile()
        {
            // MemberList.Source makes configuration validation check that every ScanSettingsModel
            // member is mapped, not every ScanSettings member. BlackBoxSettings is fed the whole
            // source object, so AutoMapper resolves it through the ScanSettingsModel to
            // BlackBoxSettings map declared next. PmIacSettings is filled from PygrepSettings,
            // which uses the Pygrep map at the end.
            CreateMap<ScanSettingsModel, ScanSettings>(MemberList.Source)
                .ForMember(x => x.BlackBoxSettings, options => options.MapFrom(src => src))
                .ForMember(x => x.SourceControlConnectionSettings, options => options.MapFrom(src => src.VcsConnectionSettings))
                .ForMember(x => x.RubySettings, options => options.MapFrom(src => src.RubySettings))
                .ForMember(x => x.PmIacSettings, options => options.MapFrom(src => src.PygrepSettings))
                .ForMember(x => x.ScaSettings, options => options.MapFrom(src => src.ScaSettings));

            // Reads everything from the nested src.BlackBoxSettings, and Site becomes BindAddress.
            // Each header pair becomes a two-element array, e.g. Key "X-A" and Value "1" give
            // ["X-A", "1"]. Null address lists become empty arrays, so the contract receives an
            // empty collection rather than null.
            CreateMap<ScanSettingsModel, BlackBoxSettings>()
                .ForMember(x => x.BindAddress, options => options.MapFrom(src => src.BlackBoxSettings.Site))
                .ForMember(x => x.Level, options => options.MapFrom(src => src.BlackBoxSettings.Level))
                .ForMember(x => x.CustomHeaders, options => options.MapFrom(src =>
                    src.BlackBoxSettings.AdditionalHttpHeaders
                        .Select(x => new[] { x.Key, x.Value })
                        .ToList()))
                .ForMember(x => x.SslCheck, options => options.MapFrom(src => src.BlackBoxSettings.SslCheck))
                .ForMember(x => x.ScanScope, options => options.MapFrom(src => src.BlackBoxSettings.ScanScope))
                .ForMember(x => x.BlackListedAddresses, options => options.MapFrom(src =>
                    src.BlackBoxSettings.BlackListedAddresses ?? Array.Empty<BlackBoxAddressModel>()))
                .ForMember(x => x.WhiteListedAddresses, options => options.MapFrom(src =>
                    src.BlackBoxSettings.WhiteListedAddresses ?? Array.Empty<BlackBoxAddressModel>()))
                .ForMember(x => x.Authentication, options => options.MapFrom(src => src.BlackBoxSettings.Authentication))
                .ForMember(x => x.ProxySettings, options => options.MapFrom(src => src.BlackBoxSettings.ProxySettings));

            // Builds the nested BlackBoxSettingsBaseModel in a resolver function instead of
            // through a type map. Each header array is read by position, index 0 as Key and index
            // 1 as Value, so ["X-A", "1"] becomes Key "X-A", Value "1", and an array with fewer
            // than two items throws. Null header or address collections become empty arrays.
            // Authentication and ProxySettings are not copied into this model, and any other
            // ScanSettingsModel members are left to matching by name.
            CreateMap<BlackBoxSettings, ScanSettingsModel>()
                .ForMember(
                    x => x.BlackBoxSettings,
                    options => options.MapFrom(
                        (src, _) => new BlackBoxSettingsBaseModel
                        {
                            Site = src.BindAddress,
                            Level = src.Level,
                            SslCheck = src.SslCheck,
                            ScanScope = src.ScanScope,
                            AdditionalHttpHeaders = src.CustomHeaders?
                                .Select(x => new HttpHeaderModel
                                {
                                    Key = x[0],
                                    Value = x[1]
                                })
                                .ToReadOnlyCollection() ?? Array.Empty<HttpHeaderModel>(),
                            BlackListedAddresses = src.BlackListedAddresses?
                                .Select(x => new BlackBoxAddressModel
                                {
                                    Address = x.Address,
                                    Format = x.Format
                                })
                                .ToReadOnlyCollection() ?? Array.Empty<BlackBoxAddressModel>(),
                            WhiteListedAddresses = src.WhiteListedAddresses?
                                .Select(x => new BlackBoxAddressModel
                                {
                                    Address = x.Address,
                                    Format = x.Format
                                })
                                .ToReadOnlyCollection() ?? Array.Empty<BlackBoxAddressModel>()
                        }));

            // Maps members by name, with validation on the source model's members.
            CreateMap<VcsConnectionSettingsModel, VcsConnectionSettings>(MemberList.Source);

            // Each credential field is filled only when SourceControlCredentialsType matches it,
            // and is null otherwise. For example, Pat copies only AzurePersonalAccessToken and
            // leaves Username, Password and SshKey null. ApiKey copies only SshKey. A value
            // matching none of the three leaves all four null. The contract's User member becomes
            // Username.
            CreateMap<VcsConnectionSettings, VcsConnectionSettingsModel>(MemberList.Source)
                .ForMember(x => x.Username, options =>
                    options.MapFrom((src, _) => src.SourceControlCredentialsType == SourceControlCredentialsType.Password
                        ? src.User
                        : null))
                .ForMember(x => x.Password, options =>
                    options.MapFrom((src, _) => src.SourceControlCredentialsType == SourceControlCredentialsType.Password
                        ? src.Password
                        : null))
                .ForMember(x => x.SshKey, options =>
                    options.MapFrom((src, _) => src.SourceControlCredentialsType == SourceControlCredentialsType.ApiKey
                        ? src.SshKey
                        : null))
                .ForMember(x => x.AzurePersonalAccessToken, options =>
                    options.MapFrom((src, _) => src.SourceControlCredentialsType == SourceControlCredentialsType.Pat
                        ? src.AzurePersonalAccessToken
                        : null));

            // Uses the default validation, which checks the contract's destination members.
            CreateMap<AdditionalVcsConnectionSettingsModel, AdditionalVcsConnectionSettings>();
            // Validates every model member and applies the same credential selection as the
            // primary connection map. Only the field that matches SourceControlCredentialsType is
            // filled, so stale credentials of another type never reach the model.
            CreateMap<AdditionalVcsConnectionSettings, AdditionalVcsConnectionSettingsModel>(MemberList.Destination)
                .ForMember(x => x.Username, options =>
                    options.MapFrom((src, _) => src.SourceControlCredentialsType == SourceControlCredentialsType.Password
                        ? src.User
                        : null))
                .ForMember(x => x.Password, options =>
                    options.MapFrom((src, _) => src.SourceControlCredentialsType == SourceControlCredentialsType.Password
                        ? src.Password
                        : null))
                .ForMember(x => x.SshKey, options =>
                    options.MapFrom((src, _) => src.SourceControlCredentialsType == SourceControlCredentialsType.ApiKey
                        ? src.SshKey
                        : null))
                .ForMember(x => x.AzurePersonalAccessToken, options =>
                    options.MapFrom((src, _) => src.SourceControlCredentialsType == SourceControlCredentialsType.Pat
                        ? src.AzurePersonalAccessToken
                        : null));

            // ReverseMap adds the JavaScriptSettings to JavaScriptSettingsModel map, and the
            // ForMember calls after it configure that reverse direction only. The forward
            // direction maps members by name.
            CreateMap<JavaScriptSettingsModel, JavaScriptSettings>()
                .ReverseMap()
                .ForMember(x => x.CustomParameters, options => options.MapFrom(src => src.CustomParameters))
                .ForMember(x => x.UsePublicAnalysisMethod, options => options.MapFrom(src => src.UsePublicAnalysisMethod));

            // Java also carries JavaParameters and JavaVersion back into the model, besides the
            // two shared members.
            CreateMap<JavaSettingsModel, JavaSettings>()
                .ReverseMap()
                .ForMember(x => x.CustomParameters, options => options.MapFrom(src => src.CustomParameters))
                .ForMember(x => x.UsePublicAnalysisMethod, options => options.MapFrom(src => src.UsePublicAnalysisMethod))
                .ForMember(x => x.JavaParameters, options => options.MapFrom(src => src.JavaParameters))
                .ForMember(x => x.JavaVersion, options => options.MapFrom(src => src.JavaVersion));

            // Same pattern as JavaScript: by name towards the contract, explicit CustomParameters
            // and UsePublicAnalysisMethod back to the model.
            CreateMap<DotNetSettingsModel, DotNetSettings>()
                .ReverseMap()
                .ForMember(x => x.CustomParameters, options => options.MapFrom(src => src.CustomParameters))
                .ForMember(x => x.UsePublicAnalysisMethod, options => options.MapFrom(src => src.UsePublicAnalysisMethod));

            // Go settings follow the JavaScript pattern, with the two shared members set
            // explicitly on the reverse map.
            CreateMap<GoSettingsModel, GoSettings>()
                .ReverseMap()
                .ForMember(x => x.CustomParameters, options => options.MapFrom(src => src.CustomParameters))
                .ForMember(x => x.UsePublicAnalysisMethod, options => options.MapFrom(src => src.UsePublicAnalysisMethod));

            // PHP settings follow the JavaScript pattern, with the two shared members set
            // explicitly on the reverse map.
            CreateMap<PhpSettingsModel, PhpSettings>()
                .ReverseMap()
                .ForMember(x => x.CustomParameters, options => options.MapFrom(src => src.CustomParameters))
                .ForMember(x => x.UsePublicAnalysisMethod, options => options.MapFrom(src => src.UsePublicAnalysisMethod));

            // The model side is PmTaintBaseSettingsModel, so the reverse map produces that type
            // from PmTaintSettings.
            CreateMap<PmTaintBaseSettingsModel, PmTaintSettings>()
                .ReverseMap()
                .ForMember(x => x.CustomParameters, options => options.MapFrom(src => src.CustomParameters))
                .ForMember(x => x.UsePublicAnalysisMethod, options => options.MapFrom(src => src.UsePublicAnalysisMethod));

            // Python settings follow the JavaScript pattern, with the two shared members set
            // explicitly on the reverse map.
            CreateMap<PythonSettingsModel, PythonSettings>()
                .ReverseMap()
                .ForMember(x => x.CustomParameters, options => options.MapFrom(src => src.CustomParameters))
                .ForMember(x => x.UsePublicAnalysisMethod, options => options.MapFrom(src => src.UsePublicAnalysisMethod));

            // Used by the top-level RubySettings member. Its reverse map sets the two shared
            // members explicitly.
            CreateMap<RubySettingsModel, RubySettings>()
                .ReverseMap()
                .ForMember(x => x.CustomParameters, options => options.MapFrom(src => src.CustomParameters))
                .ForMember(x => x.UsePublicAnalysisMethod, options => options.MapFrom(src => src.UsePublicAnalysisMethod));

            // Used by the top-level map for PmIacSettings. Only CustomParameters is named on the
            // reverse map, because no UsePublicAnalysisMethod is set here.
            CreateMap<PygrepSettingsModel, PygrepSettings>()
                .ReverseMap()
                .ForMember(x => x.CustomParameters, options =>
                    options.MapFrom(src => src.CustomParameters));

            // Used by the top-level ScaSettings member. As with Pygrep, only CustomParameters is
            // set explicitly on the reverse map.
            CreateMap<ScaSettingsModel, ScaSettings>()
                .ReverseMap()
                .ForMember(x => x.CustomParameters, options =>
                    options.MapFrom(src => src.CustomParameters));
        }

        #endregion
    }
}
