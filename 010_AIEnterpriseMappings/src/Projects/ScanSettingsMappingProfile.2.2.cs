using System;
using AI.Common.Utils;
using AI.Common.Utils.Mapping.AutoMapper.AutomapperExtensions;
using AI.Domain.ScanSettings;
using AI.Domain.ScanSettings.BlackBox;
using AI.Domain.ScanSettings.Enums;
using AI.Domain.SettingsFile;
using AI.Enterprise.Models.ProjectWizard;
using AI.Enterprise.Models.ProjectWizard.ProjectSettingsModelItems;
using AI.Enterprise.Models.ProjectWizard.ProjectSettingsModelItems.Source;
using AI.Enterprise.Models.Scan.Settings;
using AI.Enterprise.Models.Scan.Settings.BlackBox;
using AI.Enterprise.Models.Scan.Settings.BlackBox.Authentication;
using AutoMapper;
using Messages.DataContracts.Enums;
using Messages.DataContracts.PmTaint;
using Messages.DataContracts.ScanSettings;
using Messages.DataContracts.ScanSettings.Settings;
using Messages.DataContracts.VFS.Enums;

namespace AI.Enterprise.Mappings.Projects;
#pragma warning disable SA1402 // File may only contain a single type

#pragma warning restore SA1402 // File may only contain a single type
#pragma warning disable SA1649 // File name should match first type name
public partial class ScanSettingsMappingProfile : Profile
#pragma warning restore SA1649 // File name should match first type name
{
    /// <summary>
    /// Registers the maps between the stored scan settings, the transport contracts and the wizard
    /// and scan-settings view models. Derived maps reuse base maps through IncludeBase, so the base
    /// map for each pair has to stay registered alongside its derived map.
    /// </summary>
    private void MapScanSettings()
    {
        CreateMap<ScanSettings, ProjectSettingsUpdatedModel>()
            .ForMember(
                dest => dest.SkipGitIgnoreFiles,
                opt => opt.MapFrom(x => x.CommonSettings.SkipGitIgnoreFiles))
            .ForMember(
                dest => dest.VersionControlSource,
                opt => opt.MapFrom(x => x.CommonSettings.SourceSettings.VcsSettings))
            .ForMember(
                dest => dest.ReportAfterScan,
                opt => opt.MapFrom(x => x.CommonSettings.SendEmailWithReportsAfterScan))
            .ForMember(
                dest => dest.SourceType,
                opt => opt.Condition(_ => _.CommonSettings.SourceSettings.LocalFilesSettings != null))
            .ForMember(
                dest => dest.LocalFilesSource,
                opt => opt.MapFrom(x => x.CommonSettings.SourceSettings.LocalFilesSettings))
            .ForMember(
                dest => dest.HidePathAndUser,
                opt => opt.MapFrom(x => x.CommonSettings.SourceSettings.LocalFilesSettings.HidePathAndUser))
            .ForMember(
                dest => dest.ProjectName,
                opt => opt.MapFrom(x => x.CommonSettings.ProjectName))
            .ForMember(
                dest => dest.WhiteBoxSettings,
                opt => opt.MapFrom(x => x))
            .ForMember(
                dest => dest.PygrepSettings,
                opt => opt.MapFrom(x => x.PygrepSettings))
            .ForMember(
                dest => dest.Languages,
                opt => opt.MapFrom((x, _, _, context) =>
                    x.CommonSettings.ProgrammingLanguages.MapEnumCollectionToLegacy(_ =>
                        context.GetService<ILegacyProgLanguageProvider>()
                            .GetLegacyProgrammingLanguageGroup(_))));

        // UseEntryPointAnalysisMethod and UsePublicAnalysisMethod are both read from
        // IsPublicAnalysisOnly, so the two flags always end up equal.
        CreateMap<ProjectSettingsUpdatedModel, PmTaintSettings>()
            .ForMember(
                dest => dest.UseCustomPmRules,
                opt => opt.MapFrom(x => x.CustomPmRules.IsEnabled))
            .ForMember(
                dest => dest.UseEntryPointAnalysisMethod,
                opt => opt.MapFrom(x => x.PmAnalysisSettings.IsPublicAnalysisOnly))
            .ForMember(
                dest => dest.CustomParameters,
                opt => opt.MapFrom(x => x.PmAnalysisSettings.CustomParameters))
            .ForMember(
                dest => dest.UsePublicAnalysisMethod,
                opt => opt.MapFrom(x => x.PmAnalysisSettings.IsPublicAnalysisOnly))
            .ForMember(
                dest => dest.UseTaintAnalysis,
                opt => opt.MapFrom(x => x.RulesFilterSettings.IsTaintAnalysisEnabled))
            .ForMember(
                dest => dest.UsePmAnalysis,
                opt => opt.MapFrom(x => x.RulesFilterSettings.IsPathManipulationAnalysisEnabled));

        // Reuses the ProjectSettingsUpdatedModel members and adds the source update info. Language
        // shares are rescaled by ScaleLegacyProgrammingLanguagesInPercentagePortions rather than
        // copied.
        CreateMap<ScanSettings, ProjectSettingsModel>()
            .IncludeBase<ScanSettings, ProjectSettingsUpdatedModel>()
            .ForMember(
                dest => dest.SourceUpdateInfo,
                opt => opt.MapFrom(x => x.CommonSettings.SourceSettings))
            .ForMember(
                dest => dest.LangPercentDistribution,
                opt => opt.MapFrom(
                    (x, _) => SourceSettingsMappingProfile.ScaleLegacyProgrammingLanguagesInPercentagePortions(
                        x.CommonSettings.SourceSettings.LangPercentDistribution)));

        // The forward map clears Id, Name and ProjectUrl, and it builds BlackBox from the
        // timestamp provider in the resolution context rather than from the source. Languages are
        // resolved through ILegacyProgLanguageProvider, so that service must be available from the
        // context.
        CreateMap<ScanSettings, CreateProjectSettingsModel>()
            .ForMember(dest => dest.Id, opt => opt.MapFrom(_ => Guid.Empty))
            .ForMember(dest => dest.Name, opt => opt.MapFrom(_ => null as string))
            .ForMember(dest => dest.WhiteBox, opt => opt.MapFrom(src => src))
            .ForMember(dest => dest.ProjectUrl, opt => opt.MapFrom(_ => null as string))
            .ForMember(dest => dest.BlackBoxEnabled, opt => opt.MapFrom(src => src.CommonSettings.IsBlackBoxScanEnabled))
            .ForMember(
                dest => dest.Languages,
                opt => opt.MapFrom((x, _, _, context) =>
                    x.CommonSettings.ProgrammingLanguages.MapEnumCollectionToLegacy(
                        t => context.GetService<ILegacyProgLanguageProvider>().GetLegacyProgrammingLanguageGroup(t))))
            .ForMember(
                dest => dest.BlackBox,
                opt => opt.MapFrom((_, _, _, context) => new BlackBoxSettingsBaseModel(context.GetTimestampProvider())))
            .ReverseMap()
            .ForPath(
                dest => dest.CommonSettings.Scope,
                opt => opt.MapFrom((x, _) => x.SourceControlSettings.GetScope()))
            .ForPath(
                dest => dest.CommonSettings.ProgrammingLanguages,
                opt => opt.MapFrom((_, _, _, context) =>
                    context.GetService<ILegacyProgLanguageProvider>().GetSupportedCodebaseLanguages()))
            .AfterMap((currentProject, projectSettings) =>
                projectSettings.SendEmailWithReportsAfterScan = currentProject.ReportEmailRecipients.IsNotNullAndNotEmpty());

        // Inherits the CreateProjectSettingsModel members, so Id, Name and ProjectUrl are cleared
        // here too.
        CreateMap<ScanSettings, DefaultProjectSettingsModel>()
            .IncludeBase<ScanSettings, CreateProjectSettingsModel>()
            .ForMember(
                dest => dest.PygrepSettings,
                opt => opt.MapFrom(x => x.PygrepSettings))
            .ForMember(
                dest => dest.LangPercentDistribution,
                opt => opt.MapFrom((x, _) =>
                    SourceSettingsMappingProfile.ScaleLegacyProgrammingLanguagesInPercentagePortions(
                        x.CommonSettings.SourceSettings.LangPercentDistribution)));

        CreateMap<ScanSettings, WhiteBoxSettingsModel>()
            .ForMember(
                dest => dest.StaticCodeAnalysisEnabled,
                opt => opt.MapFrom(x => x.CommonSettings.StaticCodeAnalysisEnabled))
            .ForMember(
                dest => dest.PatternMatchingEnabled,
                opt => opt.MapFrom(x => x.CommonSettings.PatternMatchingEnabled))
            .ForMember(
                dest => dest.SearchForVulnerableComponentsEnabled,
                opt => opt.MapFrom(x => x.CommonSettings.SearchForVulnerableComponentsEnabled))
            .ForMember(
                dest => dest.SearchForConfigurationFlawsEnabled,
                opt => opt.MapFrom(x => x.CommonSettings.SearchForConfigurationFlawsEnabled))
            .ForMember(
                dest => dest.SearchWithScaEnabled,
                opt => opt.MapFrom(x => x.CommonSettings.SearchWithScaEnabled))
            .ReverseMap();

        // IsActive is derived from Login: a proxy counts as active only when Login is not null or
        // empty, so a password without a login maps to an inactive proxy.
        CreateMap<BlackBoxProxySettings, BlackBoxProxySettingsModel>()
            .ForMember(x => x.IsActive, opt => opt.MapFrom(x => !string.IsNullOrEmpty(x.Login)))
            .ForMember(x => x.Login, opt => opt.MapFrom(x => x.Login))
            .ForMember(x => x.Password, opt => opt.MapFrom(x => x.Password))
            .ForMember(x => x.Port, opt => opt.MapFrom(x => x.Port))
            .ReverseMap();

        // The concrete model type is chosen from AuthItem, and Basic and Ntlm both build
        // BlackBoxBasicAuthenticationModel. Any other value throws, so a new AuthenticationItem
        // member needs a case here before it can be mapped. ExplicitExpansion on every member
        // stops ProjectTo from expanding these members unless they are requested.
        CreateMap<BlackBoxAuthentication, BlackBoxAuthenticationFullModel>()
            .ConstructUsing((source, context) => source.AuthItem switch
            {
                AuthenticationItem.Form => context.Mapper.Map<BlackBoxFormAuthenticationModel>(source),
                AuthenticationItem.Fba => context.Mapper.Map<BlackBoxFbaAuthenticationModel>(source),
                AuthenticationItem.Basic => context.Mapper.Map<BlackBoxBasicAuthenticationModel>(source),
                AuthenticationItem.Ntlm => context.Mapper.Map<BlackBoxBasicAuthenticationModel>(source),
                AuthenticationItem.Tfs => context.Mapper.Map<BlackBoxTfsAuthenticationModel>(source),
                _ => throw new Exception($"Unable to initialize BlackBoxAuthenticationModel by {source.AuthItem} authentication type"),
            })
            .ForAllMembers(opts => opts.ExplicitExpansion());

        // AuthItem is derived from the concrete model through GetAuthenticationType, so a value
        // mapped from Ntlm comes back as whatever that method returns for
        // BlackBoxBasicAuthenticationModel.
        CreateMap<BlackBoxAuthenticationFullModel, BlackBoxAuthentication>()
            .ForMember(
                dest => dest.AuthItem,
                opt => opt.MapFrom(x => x.GetAuthenticationType()));

        CreateMap<BlackBoxAddress, BlackBoxAddressModel>()
            .ReverseMap();

        CreateMap<BlackBoxAddressSettingsFile, BlackBoxAddressModel>()
            .ReverseMap();

        // The reverse map constructs a new ScanSettings, so a reverse mapping done this way starts
        // from that object's defaults. Authentication, ProxySettings and the active flag are not
        // mapped back here.
        CreateMap<ScanSettings, BlackBoxSettingsBaseModel>()
            .ForMember(
                dest => dest.Site,
                opts => opts.MapFrom(_ => _.CommonSettings.Site))
            .ForMember(
                dest => dest.Level,
                opts => opts.MapFrom(_ => _.BlackBoxSettings.Level))
            .ForMember(
                dest => dest.SslCheck,
                opts => opts.MapFrom(_ => _.BlackBoxSettings.SslCheck))
            .ForMember(
                dest => dest.ScanScope,
                opts => opts.MapFrom(_ => _.BlackBoxSettings.ScanScope))
            .ForMember(
                dest => dest.AdditionalHttpHeaders,
                opts => opts.MapFrom(_ => _.BlackBoxSettings.CustomHeaders))
            .ForMember(
                dest => dest.BlackListedAddresses,
                opts => opts.MapFrom(_ => _.BlackBoxSettings.BlackListedAddresses))
            .ForMember(
                dest => dest.WhiteListedAddresses,
                opts => opts.MapFrom(_ => _.BlackBoxSettings.WhiteListedAddresses))
            .ForMember(
                dest => dest.Authentication,
                opts => opts.MapFrom(_ => _.BlackBoxSettings.Authentication))
            .ForMember(
                dest => dest.ProxySettings,
                opts => opts.MapFrom(_ => _.BlackBoxSettings.ProxySettings))
            .ForMember(
                dest => dest.RunAutocheckAfterScan,
                opts => opts.MapFrom(_ => _.CommonSettings.RunAutocheckAfterScan))
            .ReverseMap()
            .ConstructUsing((_, _) => new ScanSettings())
            .ForPath(
                dest => dest.CommonSettings.Site,
                opts => opts.MapFrom(_ => _.Site))
            .ForPath(
                dest => dest.CommonSettings.RunAutocheckAfterScan,
                opts => opts.MapFrom(_ => _.RunAutocheckAfterScan))
            .ForPath(
                dest => dest.BlackBoxSettings.Level,
                opts => opts.MapFrom(_ => _.Level))
            .ForPath(
                dest => dest.BlackBoxSettings.SslCheck,
                opts => opts.MapFrom(_ => _.SslCheck))
            .ForPath(
                dest => dest.BlackBoxSettings.ScanScope,
                opts => opts.MapFrom(_ => _.ScanScope))
            .ForPath(
                dest => dest.BlackBoxSettings.CustomHeaders,
                opts => opts.MapFrom(_ => _.AdditionalHttpHeaders))
            .ForPath(
                dest => dest.BlackBoxSettings.BlackListedAddresses,
                opts => opts.MapFrom(_ => _.BlackListedAddresses))
            .ForPath(
                dest => dest.BlackBoxSettings.WhiteListedAddresses,
                opts => opts.MapFrom(_ => _.WhiteListedAddresses));

        // The reverse map includes the base reverse map, so Site, Level, headers and address lists
        // come from BlackBoxSettingsBaseModel. After mapping, the authentication type is switched
        // through ChangeAuthenticationType with the source Authentication, and that call runs
        // after every member has been assigned.
        CreateMap<ScanSettings, BlackBoxSettingsModel>()
            .IncludeBase<ScanSettings, BlackBoxSettingsBaseModel>()
            .ForMember(
                dest => dest.IsActive,
                opts => opts.MapFrom(_ => _.CommonSettings.IsBlackBoxScanEnabled))
            .ReverseMap()
            .IncludeBase<BlackBoxSettingsBaseModel, ScanSettings>()
            .ForPath(
                dest => dest.CommonSettings.IsBlackBoxScanEnabled,
                opts => opts.MapFrom(_ => _.IsActive))
            .AfterMap((source, destination) =>
                destination.BlackBoxSettings.ChangeAuthenticationType(source.Authentication));

        // The reverse map points BlackBoxSettings at the whole BlackBoxSettings source, which maps
        // each member back into the nested object.
        CreateMap<ScanSettingsModel, BlackBoxSettings>()
            .ForMember(
                dest => dest.ConfigurationPath,
                opts => opts.MapFrom(_ => _.ConfigurationPath))
            .ForMember(
                dest => dest.BindAddress,
                opts => opts.MapFrom(_ => _.BindAddress))
            .ForMember(
                dest => dest.Level,
                opts => opts.MapFrom(_ => _.Level))
            .ForMember(
                dest => dest.SslCheck,
                opts => opts.MapFrom(_ => _.SslCheck))
            .ForMember(
                dest => dest.ScanScope,
                opts => opts.MapFrom(_ => _.ScanScope))
            .ForMember(
                dest => dest.CustomHeaders,
                opts => opts.MapFrom(_ => _.CustomHeaders))
            .ForMember(
                dest => dest.BlackListedAddresses,
                opts => opts.MapFrom(_ => _.BlackListedAddresses))
            .ForMember(
                dest => dest.WhiteListedAddresses,
                opts => opts.MapFrom(_ => _.WhiteListedAddresses))
            .ForMember(
                dest => dest.Authentication,
                opts => opts.MapFrom(_ => _.Authentication))
            .ForMember(
                dest => dest.ProxySettings,
                opts => opts.MapFrom(_ => _.ProxySettings))
            .ReverseMap()
            .ForMember(
                dest => dest.BlackBoxSettings,
                opts => opts.MapFrom(p => p));

        CreateMap<SourceControlSettings, SourceControlScanSettingsModel>();

        CreateMap<SourceControlSettings, ProjectVersionControlSourceModel>()
            .ForMember(
                dest => dest.ScanTargetPath,
                opt => opt.MapFrom(x => x.ScanTargetPath))
            .ForMember(
                dest => dest.User,
                opt => opt.MapFrom(x => x.SourceControlUserLogin))
            .ForMember(
                dest => dest.Password,
                opt => opt.MapFrom(x => x.SourceControlUserPassword))
            .ForMember(
                dest => dest.AuthenticationToken,
                opt => opt.MapFrom(x => x.SourceControlAuthenticationToken))
            .ForMember(
                dest => dest.SshKey,
                opt => opt.MapFrom(x => x.SourceControlSshKey))
            .ForMember(
                dest => dest.BranchName,
                opt => opt.MapFrom(x => x.BranchName))
            .ForMember(
                dest => dest.ProjectCollection,
                opt => opt.MapFrom(x => x.ProjectCollection));

        // With no SourceControlType, VcsSettings becomes an empty model, and credentials are not
        // copied, even if they are present.
        CreateMap<SourceSettings, SourceScanSettingsModel>()
            .ForMember(
                p => p.VcsSettings,
                opt =>
                    opt.MapFrom(x => x.SourceControlType == null
                        ? new SourceControlScanSettingsModel()
                        : new SourceControlScanSettingsModel
                        {
                            ScanTargetPath = x.ScanTargetPath,
                            SourceControlUserLogin = x.SourceControlUserLogin,
                            SourceControlUserPassword = x.SourceControlUserPassword,
                            BranchName = x.BranchName,
                            ProjectCollection = x.ProjectCollection,
                            SourceControlAuthenticationToken = x.SourceControlAuthenticationToken,
                            SourceControlSshKey = x.SourceControlSshKey,
                        }))
            .ReverseMap();

        // EntryPointAnalysisMethod is exposed as UseAvailablePublicAndProtectedMethods. The same
        // renaming is repeated for every language map below.
        CreateMap<DotNetSettings, DotNetSettingsModel>()
            .ForMember(dest => dest.LaunchParameters, opt => opt.MapFrom(x => x.NetLaunchParameters))
            .ForMember(dest => dest.UseAvailablePublicAndProtectedMethods, opt => opt.MapFrom(x => x.EntryPointAnalysisMethod))
            .ReverseMap();

        CreateMap<GoSettings, GoSettingsModel>()
            .ForMember(dest => dest.LaunchParameters, opt => opt.MapFrom(x => x.GoLaunchParameters))
            .ForMember(dest => dest.UseAvailablePublicAndProtectedMethods, opt => opt.MapFrom(x => x.EntryPointAnalysisMethod))
            .ReverseMap();

        CreateMap<JsaDotNetSettings, JsaDotNetSettingsModel>()
            .ForMember(dest => dest.LaunchParameters, opt => opt.MapFrom(x => x.JsaDotNetLaunchParameters))
            .ForMember(dest => dest.UseAvailablePublicAndProtectedMethods, opt => opt.MapFrom(x => x.EntryPointAnalysisMethod))
            .ReverseMap();

        CreateMap<JavaScriptSettings, JavaScriptSettingsModel>()
            .ForMember(dest => dest.LaunchParameters, opt => opt.MapFrom(x => x.JavaScriptLaunchParameters))
            .ForMember(dest => dest.UseAvailablePublicAndProtectedMethods, opt => opt.MapFrom(x => x.EntryPointAnalysisMethod))
            .ReverseMap();

        CreateMap<JavaSettings, JavaSettingsModel>()
            .ForMember(dest => dest.LaunchParameters, opt => opt.MapFrom(x => x.JLaunchParameters))
            .ForMember(dest => dest.UseAvailablePublicAndProtectedMethods, opt => opt.MapFrom(x => x.EntryPointAnalysisMethod))
            .ForMember(dest => dest.Parameters, opt => opt.MapFrom(x => x.JParameters))
            .ForMember(dest => dest.Version, opt => opt.MapFrom(x => x.JVersion))
            .ReverseMap();

        CreateMap<PhpSettings, PhpSettingsModel>()
            .ForMember(dest => dest.LaunchParameters, opt => opt.MapFrom(x => x.PhpLaunchParameters))
            .ForMember(dest => dest.UseAvailablePublicAndProtectedMethods, opt => opt.MapFrom(x => x.EntryPointAnalysisMethod))
            .ReverseMap();

        // This map has no ReverseMap, so PmTaintSettings is filled back through the explicit
        // ForPath entries in the ScanSettingsModel reverse map.
        CreateMap<PmTaintSettings, PmTaintBaseSettingsModel>()
            .ForMember(dest => dest.LaunchParameters, opt => opt.MapFrom(x => x.PmLaunchParameters))
            .ForMember(dest => dest.UseAvailablePublicAndProtectedMethods, opt => opt.MapFrom(x => x.EntryPointAnalysisMethod));

        CreateMap<PythonSettings, PythonSettingsModel>()
            .ForMember(dest => dest.LaunchParameters, opt => opt.MapFrom(x => x.PythonLaunchParameters))
            .ForMember(dest => dest.UseAvailablePublicAndProtectedMethods, opt => opt.MapFrom(x => x.EntryPointAnalysisMethod))
            .ReverseMap();

        CreateMap<RubySettings, RubySettingsModel>()
            .ForMember(dest => dest.LaunchParameters, opt => opt.MapFrom(x => x.RubyLaunchParameters))
            .ForMember(dest => dest.UseAvailablePublicAndProtectedMethods, opt => opt.MapFrom(x => x.EntryPointAnalysisMethod))
            .ReverseMap();

        CreateMap<PygrepSettings, PygrepSettingsModel>()
            .ForMember(dest => dest.LaunchParameters, opt => opt.MapFrom(x => x.PygrepLaunchParameters))
            .ReverseMap();

        CreateMap<ScaSettings, ScaSettingsModel>()
            .ForMember(dest => dest.LaunchParameters, opt => opt.MapFrom(x => x.ScaLaunchParameters))
            .ForMember(dest => dest.BuildDependenciesGraph, opt => opt.MapFrom(x => x.ScaBuildDependenciesGraph))
            .ReverseMap();

        CreateMap<ScanSettings, ScanSettingsModel>()
            .ForMember(dest => dest.UseSastRules, opt => opt.MapFrom(x => x.CommonSettings.UseSastRules))
            .ForMember(dest => dest.UseSecurityPolicies, opt => opt.MapFrom(x => x.CommonSettings.UseSecurityPolicies))
            .ForMember(dest => dest.SkipGitIgnoreFiles, opt => opt.MapFrom(x => x.CommonSettings.SkipGitIgnoreFiles))
            .ForMember(dest => dest.FileFolderExclusions, opt => opt.MapFrom(x => x.CommonSettings.FileFolderExclusions))
            .ForMember(dest => dest.SendEmailWithReportsAfterScan, opt => opt.MapFrom(x => x.CommonSettings.SendEmailWithReportsAfterScan))
            .ForMember(dest => dest.UseIssueTrackerIntegration, opt => opt.MapFrom(x => x.CommonSettings.UseIssueTrackerIntegration))
            .ForMember(dest => dest.ProgrammingLanguages, opt => opt.MapFrom(x => x.CommonSettings.ProgrammingLanguages))
            .ForMember(dest => dest.ProjectName, opt => opt.MapFrom(x => x.CommonSettings.ProjectName))
            .ForMember(dest => dest.ReportEmailRecipients, opt => opt.MapFrom(x => x.CommonSettings.ReportEmailRecipients))
            .ForMember(dest => dest.ScanModules, opt => opt.MapFrom(x => x.CommonSettings.ScanModules))
            .ForMember(dest => dest.JsaScriptingFolder, opt => opt.MapFrom(x => x.CommonSettings.JsaScriptingFolder))
            .ForMember(dest => dest.BlackBoxSettings, opt => opt.MapFrom(x => x))
            .ForMember(dest => dest.DotNetSettings, opt => opt.MapFrom(x => x.DotNetSettings))
            .ForMember(dest => dest.GoSettings, opt => opt.MapFrom(x => x.GoSettings))
            .ForMember(dest => dest.JavaScriptSettings, opt => opt.MapFrom(x => x.JavaScriptSettings))
            .ForMember(dest => dest.PygrepSettings, opt => opt.MapFrom(x => x.PygrepSettings))
            .ForMember(dest => dest.PmTaintSettings, opt => opt.MapFrom(x => x.PmTaintSettings))
            .ForMember(dest => dest.ScaSettings, opt => opt.MapFrom(x => x.ScaSettings))
            .ForMember(dest => dest.JsaDotNetSettings, opt => opt.MapFrom(x => x.JsaDotNetSettings))
            .ForMember(dest => dest.PhpSettings, opt => opt.MapFrom(x => x.PhpSettings))
            .ForMember(dest => dest.RubySettings, opt => opt.MapFrom(x => x.RubySettings))
            .ForMember(dest => dest.PythonSettings, opt => opt.MapFrom(x => x.PythonSettings))
            .ForMember(dest => dest.JavaSettings, opt => opt.MapFrom(x => x.JavaSettings))
            .ForMember(dest => dest.SourceSettings, opt => opt.MapFrom(x => x.CommonSettings.SourceSettings))
            .ForMember(
                dest => dest.LangPercentDistribution,
                opt => opt.MapFrom((x, _) =>
                    SourceSettingsMappingProfile.ScaleLegacyProgrammingLanguagesInPercentagePortions(
                        x.CommonSettings.SourceSettings.LangPercentDistribution)))
            .AfterMap((scanSettings, scanSettingsModel, _) => { HideJSASpecificOptions(scanSettingsModel, scanSettings.ScanAppType); })
            .ReverseMap()
            .ForPath(
                dest => dest.CommonSettings.UseSastRules,
                opt => opt.MapFrom(x => x.UseSastRules))
            .ForPath(
                dest => dest.CommonSettings.UseSecurityPolicies,
                opt => opt.MapFrom(x => x.UseSecurityPolicies))
            .ForPath(
                dest => dest.CommonSettings.SkipGitIgnoreFiles,
                opt => opt.MapFrom(x => x.SkipGitIgnoreFiles))
            .ForPath(
                dest => dest.CommonSettings.FileFolderExclusions,
                opt => opt.MapFrom(x => x.FileFolderExclusions))
            .ForPath(
                dest => dest.CommonSettings.SendEmailWithReportsAfterScan,
                opt => opt.MapFrom(x => x.SendEmailWithReportsAfterScan))
            .ForPath(
                dest => dest.CommonSettings.UseIssueTrackerIntegration,
                opt => opt.MapFrom(x => x.UseIssueTrackerIntegration))
            .ForPath(
                dest => dest.CommonSettings.ProgrammingLanguages,
                opt => opt.MapFrom(x => x.ProgrammingLanguages))
            .ForPath(
                dest => dest.CommonSettings.SourceSettings.LangPercentDistribution,
                opt => opt.MapFrom(x => x.LangPercentDistribution))
            .ForPath(
                dest => dest.CommonSettings.ScanAppType,
                opt => opt.MapFrom(_ => ScanAppType.Cxaudit))
            .ForMember(
                dest => dest.BlackBoxSettings,
                opts => opts.MapFrom(_ => _))
            .ForMember(
                dest => dest.DotNetSettings,
                opts => opts.MapFrom(_ => _.DotNetSettings))
            .ForMember(
                dest => dest.JavaScriptSettings,
                opts => opts.MapFrom(_ => _.JavaScriptSettings))
            .ForMember(
                dest => dest.JavaSettings,
                opts => opts.MapFrom(_ => _.JavaSettings))
            .ForMember(
                dest => dest.PhpSettings,
                opts => opts.MapFrom(_ => _.PhpSettings))
            .ForMember(
                dest => dest.PythonSettings,
                opts => opts.MapFrom(_ => _.PythonSettings))
            .ForMember(
                dest => dest.RubySettings,
                opts => opts.MapFrom(_ => _.RubySettings))
            .ForMember(
                dest => dest.JsaDotNetSettings,
                opts => opts.MapFrom(_ => _.JsaDotNetSettings))
            .ForMember(
                dest => dest.GoSettings,
                opts => opts.MapFrom(_ => _.GoSettings))
            .ForMember(
                dest => dest.PygrepSettings,
                opts => opts.MapFrom(_ => _.PygrepSettings))
            .ForMember(
                dest => dest.ScaSettings,
                opts => opts.MapFrom(_ => _.ScaSettings))
            .ForPath(
                dest => dest.PmTaintSettings.UsePmAnalysis,
                opts => opts.MapFrom(_ => _.UsePmAnalysis))
            .ForPath(
                dest => dest.PmTaintSettings.UseTaintAnalysis,
                opts => opts.MapFrom(_ => _.UseTaintAnalysis))
            .ForPath(
                dest => dest.PmTaintSettings.CustomParameters,
                opts => opts.MapFrom(_ => _.PmTaintLaunchParameters))
            .ForPath(
                dest => dest.PmTaintSettings.UsePublicAnalysisMethod,
                opts => opts.MapFrom(_ => _.UsePmTaintPublicAnalysisMethod))
            .ForPath(
                dest => dest.PmTaintSettings.UseCustomPmRules,
                opts => opts.MapFrom(_ => _.UsePmTaintCustomPmRules))
            .AfterMap((_, destination) =>
            {
                // setting-up the custom default location
                if (destination.CommonSettings.JsaScriptingFolder.IsNullOrEmptyOrWhiteSpace())
                {
                    // The folder is filled only when the mapped value is null, empty or
                    // whitespace, so a folder given by the model is always kept. The default is a
                    // relative path with backslashes, so it resolves against the working directory
                    // and uses Windows separators.
                    destination.CommonSettings.JsaScriptingFolder = @".\Scripting\JSAScripts";
                }
            });
    }
}
