/*
 * Registers AutoMapper maps that convert scan settings both ways between the message data
 * contracts and the enterprise view and wizard models. The constructor covers common,
 * static-analysis, black-box (web scan), source-control and per-language settings, then calls
 * MapSpecificProjectScanSettingsModels to add the language-specific and platform-specific pairs.
 * Many maps only name a child member and depend on another map in this profile for that child's
 * type, such as ScanSettingsModel to Settings. Unset numbers are null in the models and -1 or
 * another negative value in the messages. One map exists only when the region culture is English
 * at construction time.
 */
#nullable disable
using AI.Enterprise.Contracts.Mappings;
using AI.Enterprise.Models.ProjectWizard.ProjectSettingsModelItems.Source;
using AI.Enterprise.Models.Scan.Settings;
using AI.Enterprise.Models.Scan.Settings.BlackBox;
using AI.Enterprise.Models.Scan.Settings.BlackBox.Authentication;
using AI.Enterprise.PmRulesImport.Database.ClassWeaknesses;
using AI.Enterprise.PmRulesImport.Database.Mappings;
using AI.Domain.ScanSettings.Java.Abstractions;
using AI.Domain.ScanSettings.JsaDotNet;
using AI.Domain.ScanSettings.Thunder;
using AI.Domain.ScanSettings.Thunder.Enums;
using AutoMapper;
using System;
using System.Linq;
using System.Net.Security;
using AI.Common.Enums;
using AI.Domain.Helpers;
using Utilities.Common.Extensions;
using BlackBoxAddress = AI.Domain.ScanSettings.BlackBox.BlackBoxAddress;
using BlackBoxAddressFormat = AI.Domain.ScanSettings.BlackBox.Enums.BlackBoxAddressFormat;
using AI.Enterprise.Models.ProjectWizard;
using Messages.DataContracts.Enums;
using Messages.DataContracts.ScanSettings;
using Messages.DataContracts.ScanSettings.Settings;
using Language = AI.Domain.Common.Language;
using BlackBoxScanLevel = AI.Domain.ScanSettings.BlackBox.Enums.BlackBoxScanLevel;
using DotNetSettings = Messages.DataContracts.ScanSettings.Settings.DotNetSettings;
using DotNetSettingsModel = AI.Enterprise.Models.Scan.Settings.DotNetSettingsModel;
using GoSettings = Messages.DataContracts.ScanSettings.Settings.GoSettings;
using GoSettingsModel = AI.Enterprise.Models.Scan.Settings.GoSettingsModel;
using CommonSettings = Messages.DataContracts.ScanSettings.Settings.CommonSettings;
using BlackBoxSettings = Messages.DataContracts.ScanSettings.Settings.BlackBoxSettings;
using BlackBoxSettingsModel = AI.Enterprise.Models.Scan.Settings.BlackBox.BlackBoxSettingsModel;
using AI.Common.Extensions;
using AI.Domain.ScanSettings.BlackBox;
using JsaDotNetSettings = Messages.DataContracts.ScanSettings.Settings.JsaDotNetSettings;
using JsaDotNetSettingsModel = AI.Enterprise.Models.Scan.Settings.JsaDotNetSettingsModel;
using JabxReading = Messages.DataContracts.ScanSettings.Settings.JabxReading;
using JabxReadingModel = AI.Enterprise.Models.Scan.Settings.JabxReadingModel;
using PlsqlSettings = Messages.DataContracts.ScanSettings.Settings.PlsqlSettings;
using PlsqlSettingsModel = AI.Enterprise.Models.Scan.Settings.PlsqlSettingsModel;

namespace AI.Enterprise.Mappings.Projects
{
    /// <summary>
    /// A Profile holds no state of its own. Every map is declared when the profile is constructed,
    /// and it takes effect once a MapperConfiguration adds this profile.
    /// </summary>
    public class ScanSettingsMappingProfile : Profile
    {
        /// <summary>
        /// The base constructor receives the class name as the profile name. All maps, including
        /// those from the private helper, are registered from here.
        /// </summary>
        public ScanSettingsMappingProfile()
            : base(nameof(ScanSettingsMappingProfile))
        {
            // MemberList.Destination makes configuration validation require that every model
            // member is mapped, so ScanExcludedModules has to be ignored explicitly.
            // OptimizeForMemory becomes a plain bool: true stays true, while false and null both
            // become false.
            CreateMap<CommonSettings, CommonScanSettingsModel>(MemberList.Destination)
            .ForMember(dest => dest.OptimizeForMemory, m => m.MapFrom(src => src.OptimizeForMemory == true ? true : false))
            .ForMember(dest => dest.Verbosity, m => m.MapFrom(src => src.Verbosity.ToString()))
            .ForMember(dest => dest.ScanExcludedModules, m => m.Ignore());

            // This goes the other way, from minutes to seconds. A stored -1 minutes stays the
            // -1 sentinel used on the way out.
            CreateMap<ScanSettings, ScanSettingsModel>(MemberList.Destination)
            .ForMember(o => o.SlowFilesTimeoutInSeconds, m => m.MapFrom(src => src.SlowLoadingFilesTimeoutInMinutes != -1 ? src.SlowLoadingFilesTimeoutInMinutes * 60 : -1));

            // Only a true OptimizeForMemory is written, and false becomes null. A model holding
            // false therefore comes back as false through the opposite map. Verbosity is ignored,
            // so the destination keeps whatever value it already had.
            CreateMap<CommonScanSettingsModel, CommonSettings>()
            .ForMember(dest => dest.OptimizeForMemory, m => m.MapFrom(src => src.OptimizeForMemory != true ? (bool?)null : true))
            .ForMember(dest => dest.Verbosity, m => m.Ignore());

            // Each Is* flag tests one ScanAppType value with HasFlag, which is true only when
            // every bit of that value is set. The slow-file timeout uses integer division, so 150
            // seconds becomes 2 minutes and reads back as 120 seconds, and 59 seconds becomes 0.
            // The value -1 passes through unchanged. ASTScanning prefers an explicit ScanSubType.
            // Without one, PHP settings decide: AST scanning off gives RegEx, legacy AST on gives
            // AST, and otherwise the result is SemanticASTPhp.
            CreateMap<ScanSettingsModel, ScanSettings>()
            .ForMember(o => o.CommonSettings, m => m.MapFrom(src => src))
            .ForMember(o => o.IsStaticAnalysisRequired, m => m.MapFrom(src => src.ScanAppType.HasFlag(ScanAppType.Sast)))
            .ForMember(o => o.IsWebAnalysisRequired, m => m.MapFrom(src => src.ScanAppType.HasFlag(ScanAppType.Dast)))
            .ForMember(o => o.IsTaintFlow, m => m.MapFrom(src => src.ScanAppType.HasFlag(ScanAppType.TaintFlow)))
            .ForMember(o => o.IsPatternMatching, m => m.MapFrom(src => src.ScanAppType.HasFlag(ScanAppType.PatternMatching)))
            .ForMember(o => o.IsRemotePltChecking, m => m.MapFrom(src => src.ScanAppType.HasFlag(ScanAppType.RemotePltChecker)))
            .ForMember(o => o.IsEmbeddedPltChecking, m => m.MapFrom(src => src.ScanAppType.HasFlag(ScanAppType.EmbeddedPltChecker)))
            .ForMember(o => o.IsASTScanning, m => m.MapFrom(src => src.ScanAppType.HasFlag(ScanAppType.PatternMatchingAndTaintFlow)))
            .ForMember(o => o.IsRuleStudioCaching, m => m.MapFrom(src => src.ScanAppType.HasFlag(ScanAppType.RuleStudioCaching)))
            .ForMember(o => o.SlowLoadingFilesTimeoutInMinutes, m => m.MapFrom(src => src.SlowFilesTimeoutInSeconds != -1 ? src.SlowFilesTimeoutInSeconds / 60 : -1))
            .ForMember(o => o.MonoDevelopEnabled, m => m.MapFrom(src => src.MonoDevelopEnabled == true ? true : false))
            .ForMember(o => o.RubyExpertMode, m => m.MapFrom(src => src.RubyExpertMode == true ? true : false))
            .ForMember(o => o.ASTScanning, m => m.MapFrom(src => src.TaintFlowAndPatternMatchingSettings.ScanSubType != null ? src.TaintFlowAndPatternMatchingSettings.ScanSubType : !src.PhpSettings.IsAbstractSyntaxTreeScanningEnabled ?
                ScanMode.RegEx : src.PhpSettings.UseLegacyAstScan == true ? ScanMode.AST : ScanMode.SemanticASTPhp))
            .ForMember(o => o.OptimizeForMemory, m => m.MapFrom(src => src.OptimizeForMemory));

            // With MemberList.None, no member is checked by validation, and only IsActive is
            // copied. The AfterMap step then keeps the Dast bit in line with IsActive. For
            // example, Sast|Dast with IsActive false becomes Sast, and Sast with IsActive true
            // becomes Sast|Dast. It writes through dest.CommonSettings, so the destination must
            // already hold a CommonSettings.
            CreateMap<BlackBoxSettingsModel, ScanSettings>(MemberList.None)
            .ForPath(o => o.BlackBoxSettings.IsActive, opt => opt.MapFrom(src => src.IsActive))
            .AfterMap((src, dest) => dest.CommonSettings.ScanAppType = src.IsActive ? dest.CommonSettings.ScanAppType | ScanAppType.Dast : dest.CommonSettings.ScanAppType & ~ScanAppType.Dast);

            // Everything is read from the nested BlackBoxSettings model, and Site becomes
            // BindAddress. UserAgent is ignored, so it keeps its existing value. Each header
            // becomes a two-element array of key then value. Missing header or address lists
            // become empty arrays rather than null.
            CreateMap<ScanSettingsModel, BlackBoxSettings>()
            .ForMember(o => o.UserAgent, m => m.Ignore())
            .ForMember(o => o.BindAddress, m => m.MapFrom(src => src.BlackBoxSettings.Site))
            .ForMember(o => o.Level, m => m.MapFrom(src => src.BlackBoxSettings.Level))
            .ForMember(o => o.SslCheck, m => m.MapFrom(src => src.BlackBoxSettings.SslCheck))
            .ForMember(o => o.ScanScope, m => m.MapFrom(src => src.BlackBoxSettings.ScanScope))
            .ForMember(o => o.CustomHeaders, m => m.MapFrom(src => src.BlackBoxSettings.AdditionalHttpHeaders == null ? Array.Empty<string[]>() : src.BlackBoxSettings.AdditionalHttpHeaders.Select(x => new[] { x.Key, x.Value })))
            .ForMember(o => o.BlackListedAddresses, m => m.MapFrom(src => src.BlackBoxSettings.BlackListedAddresses ?? Array.Empty<BlackBoxAddressModel>()))
            .ForMember(o => o.WhiteListedAddresses, m => m.MapFrom(src => src.BlackBoxSettings.WhiteListedAddresses ?? Array.Empty<BlackBoxAddressModel>()))
            .ForMember(o => o.Authentication, m => m.MapFrom(src => src.BlackBoxSettings.Authentication))
            .ForMember(o => o.ProxySettings, m => m.MapFrom(src => src.BlackBoxSettings.ProxySettings));

            // A new BlackBoxSettingsBaseModel is built by hand instead of by convention. Only the
            // site, level, SSL check, scope, headers and address lists are carried over. Each
            // header array is read as [0] for the key and [1] for the value, so every inner array
            // needs at least two entries. Null lists from the message become empty arrays.
            CreateMap<BlackBoxSettings, ScanSettingsModel>(MemberList.Destination)
            .ForMember(o => o.BlackBoxSettings, m => m.MapFrom((src, _) => new BlackBoxSettingsBaseModel
            {
                Site = src.BindAddress,
                Level = src.Level,
                SslCheck = src.SslCheck,
                ScanScope = src.ScanScope,
                AdditionalHttpHeaders = src.CustomHeaders?.Select(x => new HttpHeaderModel { Key = x[0], Value = x[1] }).ToReadOnlyCollection() ?? Array.Empty<HttpHeaderModel>(),
                BlackListedAddresses = src.BlackListedAddresses?.Select(x => new BlackBoxAddressModel { Address = x.Address, Format = x.Format }).ToReadOnlyCollection() ?? Array.Empty<BlackBoxAddressModel>(),
                WhiteListedAddresses = src.WhiteListedAddresses?.Select(x => new BlackBoxAddressModel { Address = x.Address, Format = x.Format }).ToReadOnlyCollection() ?? Array.Empty<BlackBoxAddressModel>()
            }));

            // The credential type decides which field receives the stored secret.
            // UsernameAndPassword and MicrosoftAzureAndPassword fill User and Password, and
            // AccessToken moves src.Password into AccessToken. For example, with type AccessToken
            // and Password "t", AccessToken is "t" while User, Password and Key are null. SshKey
            // fills only Key. Any other type leaves all four null.
            CreateMap<SourceControlSettings, ProjectVersionControlSourceModel>()
            .ForMember(dest => dest.Url, m => m.MapFrom(src => src.RepositoryUrl))
            .ForMember(dest => dest.User, m => m.MapFrom((src, _) => src.SourceControlCredentialsType is SourceControlCredentialsType.UsernameAndPassword or SourceControlCredentialsType.MicrosoftAzureAndPassword ? src.User : null))
            .ForMember(dest => dest.Password, m => m.MapFrom((src, _) => src.SourceControlCredentialsType is SourceControlCredentialsType.UsernameAndPassword or SourceControlCredentialsType.MicrosoftAzureAndPassword ? src.Password : null))
            .ForMember(dest => dest.AccessToken, m => m.MapFrom((src, _) => src.SourceControlCredentialsType != SourceControlCredentialsType.AccessToken ? null : src.Password))
            .ForMember(dest => dest.Key, m => m.MapFrom((src, _) => src.SourceControlCredentialsType != SourceControlCredentialsType.SshKey ? null : src.SshKey))
            .ForMember(dest => dest.Branch, m => m.MapFrom(src => src.Branch))
            .ForMember(dest => dest.CatalogName, m => m.MapFrom(src => src.Catalog));

            // SourceControlSettings is ignored here, so it keeps its destination value. Only the
            // map from SourceScanSettingsModel to SourceSettings writes that member.
            CreateMap<SourceSettings, SourceScanSettingsModel>(MemberList.Destination).ForMember(dest => dest.SourceControlSettings, m => m.Ignore());

            // The verbosity string is parsed without regard to case, and null gives
            // StaticAnalyzerVerbosity.None. Enum.Parse throws ArgumentException on an empty string
            // or an unknown name. It also accepts a numeric string even when that number is not a
            // defined member.
            CreateMap<Settings, CommonScanSettingsModel>()
                .ForMember(o => o.Verbosity,
                    m => m.MapFrom(src => src.Verbosity == null ? StaticAnalyzerVerbosity.None : (StaticAnalyzerVerbosity)Enum.Parse(typeof(StaticAnalyzerVerbosity), src.Verbosity, true)));

            // OptimizeForMemory is stored as a byte: 1 when true, and null for both false and
            // null.
            CreateMap<Settings, CommonSettings>()
                .ForMember(o => o.OptimizeForMemory, m => m.MapFrom(src => src.OptimizeForMemory != true ? (Byte?)null : (Byte)1))
                .ForMember(o => o.Verbosity,
                    m => m.MapFrom(src => src.Verbosity.ToString()));
            // Builds the whole Settings message from the model, one section at a time. Each
            // section is converted by the map registered for its own pair of types. Several pairs
            // have different names on each side, such as DotNetSettingsModel and DotNetSettings,
            // which is why they are listed explicitly. RubyExpertMode is written only when true
            // and otherwise becomes null.
            CreateMap<ScanSettingsModel, Settings>()
                .ForMember(dest => dest.SourceSettings, m => m.MapFrom(src => src.SourceSettings))
                .ForMember(dest => dest.CommonSettings, m => m.MapFrom(src => src.CommonScanSettingsModel))
                .ForMember(dest => dest.BlackBoxSettings, m => m.MapFrom(src => src.BlackBoxSettings))
                .ForMember(dest => dest.AndroidSettings, m => m.MapFrom(src => src.AndroidSettings))
                .ForMember(dest => dest.DotNetSettings, m => m.MapFrom(src => src.DotNetSettingsModel))
                .ForMember(dest => dest.IosMetadataEnumerationSettings, m => m.MapFrom(src => src.IosMetadataEnumerationSettings))
                .ForMember(dest => dest.GoSettings, m => m.MapFrom(src => src.GoSettingsModel))
                .ForMember(dest => dest.JavaSettings, m => m.MapFrom(src => src.JavaSettings))
                .ForMember(dest => dest.MsBuildSettings, m => m.MapFrom(src => src.MsBuildSettings))
                .ForMember(dest => dest.PhpSettings, m => m.MapFrom(src => src.PhpSettings))
                .ForMember(dest => dest.PythonSettings, m => m.MapFrom(src => src.PythonSettings))
                .ForMember(dest => dest.RubySettings, m => m.MapFrom(src => src.RubySettings))
                .ForMember(dest => dest.RubyExpertMode, m => m.MapFrom(src => src.RubyExpertMode != true ? null : src.RubyExpertMode))
                .ForMember(dest => dest.JavaScriptSettings, m => m.MapFrom(src => src.JavaScriptSettings))
                .ForMember(dest => dest.ExtendedExecutionSettings, m => m.MapFrom(src => src.ExtendedExecutionSettings))
                .ForMember(dest => dest.JsaDotNetSettings, m => m.MapFrom(src => src.JsaDotNetSettingsModel))
                .ForMember(dest => dest.JabxReading, m => m.MapFrom(src => src.JabxReading))
                .ForMember(dest => dest.AIRecommendation, m => m.MapFrom(src => src.AIRecommendation))
                .ForMember(dest => dest.CustomRules, m => m.MapFrom(src => src.CustomRules))
                .ForMember(dest => dest.CustomScopeRules, m => m.MapFrom(src => src.CustomScopeRules))
                .ForMember(dest => dest.CustomGraphRules, m => m.MapFrom(src => src.CustomGraphRules))
                .ForMember(dest => dest.SqlitePath, m => m.MapFrom(src => src.SqlitePath))
                .ForMember(dest => dest.AssemblyName, m => m.MapFrom(src => src.AssemblyName))
                .ForMember(dest => dest.AssemblyVersion, m => m.MapFrom(src => src.AssemblyVersion))
                .ForMember(dest => dest.TaintFlowAndPatternMatching, m => m.MapFrom(src => src.TaintFlowAndPatternMatchingSettings));
            // Unlike the opposite map, this direction copies SourceControlSettings.
            CreateMap<SourceScanSettingsModel, SourceSettings>()
                .ForMember(dest => dest.SourceControlSettings, m => m.MapFrom(src => src.SourceControlSettings));
            // CustomParameters is ignored toward the message, so when mapping onto an existing
            // object its custom parameters are left as they were. The opposite map below still
            // reads them back into the model.
            CreateMap<DotNetSettingsModel, DotNetSettings>()
                .ForMember(o => o.CustomParameters, m => m.Ignore())
                .ForMember(o => o.UsePublicAnalysisMethod, m => m.MapFrom(src => src.UsePublicAnalysisMethod));
            // This direction does copy CustomParameters from the message into the model.
            CreateMap<DotNetSettings, DotNetSettingsModel>()
                .ForMember(o => o.CustomParameters, m => m.MapFrom(src => src.CustomParameters))
                .ForMember(o => o.UsePublicAnalysisMethod, m => m.MapFrom(src => src.UsePublicAnalysisMethod));
            // Follows the same rule as the .NET pair: CustomParameters is left out toward the
            // message and copied back toward the model.
            CreateMap<GoSettingsModel, GoSettings>()
                .ForMember(o => o.CustomParameters, m => m.Ignore())
                .ForMember(o => o.UsePublicAnalysisMethod, m => m.MapFrom(src => src.UsePublicAnalysisMethod));
            // Reads CustomParameters back from the message into the model.
            CreateMap<GoSettings, GoSettingsModel>()
                .ForMember(o => o.CustomParameters, m => m.MapFrom(src => src.CustomParameters))
                .ForMember(o => o.UsePublicAnalysisMethod, m => m.MapFrom(src => src.UsePublicAnalysisMethod));
            // Follows the same rule as the .NET and Go pairs: custom parameters are not written
            // into the message.
            CreateMap<JsaDotNetSettingsModel, JsaDotNetSettings>()
                .ForMember(o => o.CustomParameters, m => m.Ignore())
                .ForMember(o => o.UsePublicAnalysisMethod, m => m.MapFrom(src => src.UsePublicAnalysisMethod));
            // Reads CustomParameters back into the model.
            CreateMap<JsaDotNetSettings, JsaDotNetSettingsModel>()
                .ForMember(o => o.CustomParameters, m => m.MapFrom(src => src.CustomParameters))
                .ForMember(o => o.UsePublicAnalysisMethod, m => m.MapFrom(src => src.UsePublicAnalysisMethod));
            // Maps every member by matching names in both directions, with no extra rules.
            CreateMap<JabxReadingModel, JabxReading>();
            CreateMap<JabxReading, JabxReadingModel>();
            // Maps every member by matching names in both directions.
            CreateMap<PlsqlSettingsModel, PlsqlSettings>();
            CreateMap<PlsqlSettings, PlsqlSettingsModel>();
            // ReverseMap registers both directions with matching-name rules.
            CreateMap<BlackBoxSettingsModel, BlackBoxSettingsBaseModel>().ReverseMap();

            // Negative MaxRedirects and Timeout become null. SlowFileTimeoutInMinutes becomes null
            // only when it is exactly -1. For example, Timeout -1 gives null and Timeout 30 gives
            // 30. BlackBoxContactDetailsProvided is always false. Headers and addresses are
            // converted by the ToHttpHeaderModels and ToBlackBoxAddressModels extensions.
            CreateMap<BlackBoxSettings, BlackBoxScanSettingsModel>()
                .ForMember(o => o.BlackBoxContactDetailsProvided, m => m.MapFrom(_ => false))
                .ForMember(o => o.AdditionalHttpHeaders, m => m.MapFrom(src => src.CustomHeaders.ToHttpHeaderModels()))
                .ForMember(o => o.Level, m => m.MapFrom(src => src.Level))
                .ForMember(o => o.SslCheck, m => m.MapFrom(src => src.SslCheck))
                .ForMember(o => o.ScanScope, m => m.MapFrom(src => src.ScanScope))
                .ForMember(o => o.Site, m => m.MapFrom(src => src.BindAddress))
                .ForMember(o => o.Agent, m => m.MapFrom(src => src.UserAgent))
                .ForMember(o => o.MaxRedirects, m => m.MapFrom(src => src.MaxRedirects < 0 ? (Byte?)null : (Byte)src.MaxRedirects))
                .ForMember(o => o.Timeout, m => m.MapFrom(src => src.Timeout < 0 ? (UInt32?)null : (UInt32)src.Timeout))
                .ForMember(o => o.SlowFilesTimeoutInMinutes, m => m.MapFrom(src => src.SlowFileTimeoutInMinutes == -1 ? (UInt32?)null : (UInt32)src.SlowFileTimeoutInMinutes))
                .ForMember(o => o.WhiteListedAddresses, m => m.MapFrom(src => src.WhiteListedAddresses.ToBlackBoxAddressModels()))
                .ForMember(o => o.BlackListedAddresses, m => m.MapFrom(src => src.BlackListedAddresses.ToBlackBoxAddressModels()))
                .ForMember(o => o.Authentication, m => m.MapFrom(src => src.Authentication))
                .ForMember(o => o.ProxySettings, m => m.MapFrom(src => src.ProxySettings));

            // Each unset nullable number becomes -1, for example a null Timeout becomes -1 and a
            // Timeout of 30 stays 30. This matches the negative checks in the map above. Null
            // header or address lists become empty.
            CreateMap<BlackBoxScanSettingsModel, BlackBoxSettings>()
                .ForMember(o => o.BindAddress, m => m.MapFrom(src => src.Site))
                .ForMember(o => o.Level, m => m.MapFrom(src => src.Level))
                .ForMember(o => o.SslCheck, m => m.MapFrom(src => src.SslCheck))
                .ForMember(o => o.CustomHeaders, m => m.MapFrom(src => src.AdditionalHttpHeaders == null ? Array.Empty<string[]>() : src.AdditionalHttpHeaders.Select(x => new[] { x.Key, x.Value })))
                .ForMember(o => o.UserAgent, m => m.MapFrom(src => src.Agent))
                .ForMember(o => o.MaxRedirects, m => m.MapFrom(src => src.MaxRedirects.HasValue ? (Int32)src.MaxRedirects.Value : -1))
                .ForMember(o => o.Timeout, m => m.MapFrom(src => src.Timeout.HasValue ? (Int32)src.Timeout.Value : -1))
                .ForMember(o => o.SlowFileTimeoutInMinutes, m => m.MapFrom(src => src.SlowFilesTimeoutInMinutes.HasValue ? (Int32)src.SlowFilesTimeoutInMinutes.Value : -1))
                .ForMember(o => o.ScanScope, m => m.MapFrom(src => src.ScanScope))
                .ForMember(o => o.WhiteListedAddresses, m => m.MapFrom(src => src.WhiteListedAddresses == null ? Array.Empty<BlackBoxAddressModel>() : src.WhiteListedAddresses))
                .ForMember(o => o.BlackListedAddresses, m => m.MapFrom(src => src.BlackListedAddresses == null ? Array.Empty<BlackBoxAddressModel>() : src.BlackListedAddresses))
                .ForMember(o => o.Authentication, m => m.MapFrom(src => src.Authentication))
                .ForMember(o => o.ProxySettings, m => m.MapFrom(src => src.ProxySettings));
            // MemberList.None turns off member validation in both directions of this pair.
            CreateMap<AuthenticationBaseModel, AuthenticationSettingsModel>(MemberList.None).ReverseMap();
            // Both directions are registered without member validation.
            CreateMap<AuthenticationModelBase, ProgrammableAuthenticationModel>(MemberList.None).ReverseMap();
            // Maps one way only; nothing maps the view model back to the full model.
            CreateMap<AuthenticationFullModel, AuthenticationSettingsViewModel>();
            // Uses the same sentinel rules as the BlackBoxScanSettingsModel map: negatives become
            // null for timeout and redirects, and only -1 becomes null for the slow-file timeout.
            // Authentication is placed in AuthenticationSettings.
            CreateMap<BlackBoxSettings, BlackBoxSettingsModel>()
              .ForMember(o => o.AdditionalHttpHeaders, m => m.MapFrom(src => src.CustomHeaders.ToHttpHeaderModels()))
              .ForMember(o => o.SslCheck, m => m.MapFrom(src => src.SslCheck))
              .ForMember(o => o.UserAgent, m => m.MapFrom(src => src.UserAgent))
              .ForMember(o => o.Timeout, m => m.MapFrom(src => src.Timeout < 0 ? (UInt32?)null : (UInt32)src.Timeout))
              .ForMember(o => o.MaxRedirects, m => m.MapFrom(src => src.MaxRedirects < 0 ? (Byte?)null : (Byte)src.MaxRedirects))
              .ForMember(o => o.SlowFilesTimeoutInMinutes, m => m.MapFrom(src => src.SlowFileTimeoutInMinutes == -1 ? (UInt32?)null : (UInt32)src.SlowFileTimeoutInMinutes))
              .ForMember(o => o.AuthenticationSettings, m => m.MapFrom(src => src.Authentication))
              .ForMember(o => o.WhiteListedAddresses, m => m.MapFrom(src => src.WhiteListedAddresses.ToBlackBoxAddressModels()))
              .ForMember(o => o.BlackListedAddresses, m => m.MapFrom(src => src.BlackListedAddresses.ToBlackBoxAddressModels()))
              .ForMember(o => o.ProxySettings, m => m.MapFrom(src => src.ProxySettings));
            // MemberList.None means unmapped message members are not reported. BindAddress is ignored on
            // purpose, so a bind address is never taken from this model. CustomHeaders has no null
            // guard here, unlike the other maps.
            CreateMap<BlackBoxSettingsModel, BlackBoxSettings>(MemberList.None)
                .ForMember(o => o.BindAddress, m => m.Ignore())
                .ForMember(o => o.Level, m => m.MapFrom(src => src.Level))
                .ForMember(o => o.SslCheck, m => m.MapFrom(src => src.SslCheck))
                .ForMember(o => o.ScanScope, m => m.MapFrom(src => src.ScanScope))
                .ForMember(o => o.CustomHeaders, m => m.MapFrom(src => src.AdditionalHttpHeaders.Select(x => new[] { x.Key, x.Value })))
                .ForMember(o => o.MaxRedirects, m => m.MapFrom(src => src.MaxRedirects != null ? (Int32)src.MaxRedirects : -1))
                .ForMember(o => o.Timeout, m => m.MapFrom(src => src.Timeout != null ? (Int32)src.Timeout : -1))
                .ForMember(o => o.SlowFileTimeoutInMinutes, m => m.MapFrom(src => src.SlowFilesTimeoutInMinutes != null ? (Int32)src.SlowFilesTimeoutInMinutes : -1))
                .ForMember(o => o.WhiteListedAddresses, m => m.MapFrom(src => src.WhiteListedAddresses ?? Array.Empty<BlackBoxAddressModel>()))
                .ForMember(o => o.BlackListedAddresses, m => m.MapFrom(src => src.BlackListedAddresses ?? Array.Empty<BlackBoxAddressModel>()))
                .ForMember(o => o.Authentication, m => m.MapFrom(src => src.AuthenticationSettings))
                .ForMember(o => o.ProxySettings, m => m.MapFrom(src => src.ProxySettings));

            // Both directions map by matching names.
            CreateMap<TaintFlowAndPatternMatchingSettings, TaintFlowAndPatternMatchingSettingsModel>().ReverseMap();
            // ScanSettingsType is read from the nested CommonSettings, because the view model
            // keeps it at the top level.
            CreateMap<ScanSettings, ProjectScanSettingsViewModel>(MemberList.Destination)
                .ForMember(o => o.ScanSettingsType, m => m.MapFrom(src => src.CommonSettings.ScanSettingsType));
            // CommonSettings is first mapped from the whole view model. AfterMap then writes
            // ScanSettingsType into it. AfterMap runs after all member mapping no matter where it
            // appears in the chain, so this value overrides whatever the CommonSettings map
            // produced.
            CreateMap<ProjectScanSettingsViewModel, ScanSettings>(MemberList.Destination)
                .AfterMap((src, dest) => dest.CommonSettings.ScanSettingsType = src.ScanSettingsType)
                .ForMember(o => o.CommonSettings, opt => opt.MapFrom(src => src));

            // This must run inside the constructor so that its maps belong to this same profile.
            MapSpecificProjectScanSettingsModels();
        }

        /// <summary>
        /// Every map here is added to the same profile as those in the constructor. The culture
        /// check runs only once, when the profile is built.
        /// </summary>
        private void MapSpecificProjectScanSettingsModels()
        {
            // ReverseMap returns the settings-to-model expression, so MapAgainstAreEnabledProperty
            // applies only to the direction from settings to model. The same holds on each of the
            // following lines.
            CreateMap<CSharpSettingsModel, CSharpSettings>().ReverseMap().MapAgainstAreEnabledProperty();
            CreateMap<JavaSettingsModel, JavaSettings>().ReverseMap().MapAgainstAreEnabledProperty();
            CreateMap<PhpSettingsModel, PhpSettings>().ReverseMap().MapAgainstAreEnabledProperty();
            CreateMap<PlSqlSettingsModel, PlSqlSettings>().ReverseMap().MapAgainstAreEnabledProperty();
            CreateMap<PythonSettingsModel, PythonSettings>().ReverseMap().MapAgainstAreEnabledProperty();
            CreateMap<RubySettingsModel, RubySettings>().ReverseMap().MapAgainstAreEnabledProperty();
            CreateMap<TypeScriptSettingsModel, TypeScriptSettings>().ReverseMap().MapAgainstAreEnabledProperty();
            // Maps the model to and from a nullable System.Net.Security.SslPolicyErrors flags
            // value in both directions.
            CreateMap<SslPolicyErrorsModel, SslPolicyErrors?>().ReverseMap();

            // The Net2 map is registered only when the region culture's three-letter Windows
            // language name is English at construction. Under any other culture, this profile has
            // no map for that pair.
            if (RegionHelper.Instance.Culture.ThreeLetterWindowsLanguageName == Language.English.ToThreeLetterWindowsLanguageName())
            {
                // Because RegexReplaceStringValues comes before ReverseMap, it applies only from
                // Net2SettingsModel to Net2Settings and not back.
                CreateMap<Net2SettingsModel, Net2Settings>().RegexReplaceStringValues("_", ".").ReverseMap();
            }
            // IsSourceCodeAnalysisDisabled is named explicitly, and every other member maps by
            // matching names.
            CreateMap<QsrDataContracts.DotNet.DotNetSettings, ProjectScanSettingsViewModel>()
               .ForMember(o => o.IsSourceCodeAnalysisDisabled, m => m.MapFrom(src => src.IsSourceCodeAnalysisDisabled));
            // This is the opposite direction of the map above, again naming only
            // IsSourceCodeAnalysisDisabled.
            CreateMap<ProjectScanSettingsViewModel, QsrDataContracts.DotNet.DotNetSettings>()
                .ForMember(o => o.IsSourceCodeAnalysisDisabled, m => m.MapFrom(src => src.IsSourceCodeAnalysisDisabled));
            // The destination is an interface. MemberList.None keeps validation from requiring
            // that all of its members be mapped.
            CreateMap<ProjectScanSettingsBaseModel, Messages.DataContracts.Shared.IScanSettings>(MemberList.None);
        }
    }
}
