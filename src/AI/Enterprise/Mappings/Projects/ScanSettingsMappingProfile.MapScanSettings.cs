/*
 * Defines AutoMapper maps between the stored scan settings (ScanSettings with its CommonSettings,
 * BlackBoxSettings and per-language sections) and the web models for the project wizard and the
 * scan settings screens. Many maps also define the way back. Nested source members are flattened
 * with MapFrom, and the reverse maps write back into the nested objects with ForPath. Maps build
 * on one another: IncludeBase inherits another map's member rules, and MapFrom(x => x) sends the
 * whole ScanSettings through another registered map, such as the white-box or black-box one.
 * Language lists are resolved through ILegacyProgLanguageProvider, which is taken from the mapping
 * context, so any Map call that reaches those maps must be made with a context that can supply
 * that service.
 */
using System;
using System.Linq;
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
using Messages.DataContracts.Enums.Extensions;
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
    /// Only registers map configuration through CreateMap; nothing is mapped until the built mapper
    /// is used. Maps that use IncludeBase or MapFrom(x =&gt; x) rely on the other maps registered
    /// here, so changing one map can change several results.
    /// </summary>
    private void MapScanSettings()
    {
        // Builds the settings-page model from ScanSettings. It has no ReverseMap: the only way
        // back for these members is the PmTaint map below. The PmTaint flags are spread over three
        // destination groups (CustomPmRules, PmAnalysisSettings, RulesFilterSettings). ForPath
        // creates each nested destination object, such as ReportAfterScan, when it is null.
        // WhiteBoxSettings reuses the ScanSettings to WhiteBoxSettingsModel map. HidePathAndUser
        // is read through LocalFilesSettings, and AutoMapper's expression MapFrom yields the
        // default value instead of throwing when that object is null.
        CreateMap<ScanSettings, ProjectSettingsUpdatedModel>()
            .ForMember(
                dest => dest.SkipGitIgnoreFiles,
                opt => opt.MapFrom(x => x.CommonSettings.SkipGitIgnoreFiles))
            .ForMember(
                dest => dest.VersionControlSource,
                opt => opt.MapFrom(x => x.CommonSettings.SourceSettings.VcsSettings))
            .ForPath(
                dest => dest.ReportAfterScan.Enabled,
                opt => opt.MapFrom(x => x.CommonSettings.SendEmailWithReportsAfterScan))
            .ForMember(
                dest => dest.SourceType,
                opt =>
                {
                    // The condition guards SourceType alone: when LocalFilesSettings is null,
                    // SourceType is not written and keeps the model's own default. For example, a
                    // source with only VCS settings and a null LocalFilesSettings leaves
                    // SourceType untouched.
                    opt.Condition(_ => _.CommonSettings.SourceSettings.LocalFilesSettings != null);
                    // Runs only when the condition above passes, so SourceType always comes with a
                    // non-null LocalFilesSource on the same model.
                    opt.MapFrom(x => x.CommonSettings.SourceSettings.SourceType);
                })
            .ForMember(
                dest => dest.LocalFilesSource,
                opt => opt.MapFrom(x => x.CommonSettings.SourceSettings.LocalFilesSettings))
            .ForMember(
                dest => dest.HidePathAndUser,
                opt => opt.MapFrom(x => x.CommonSettings.SourceSettings.LocalFilesSettings.HidePathAndUser))
            .ForMember(
                dest => dest.ProjectName,
                opt => opt.MapFrom(x => x.Name))
            .ForMember(
                dest => dest.WhiteBoxSettings,
                opt => opt.MapFrom(x => x))
            .ForMember(
                dest => dest.PygrepSettings,
                opt => opt.MapFrom(x => x.PygrepSettings))
            .ForPath(dest => dest.CustomPmRules.IsEnabled, opt => opt.MapFrom(x => x.PmTaintSettings.UseCustomPmRules))
            .ForPath(dest => dest.PmAnalysisSettings.IsPublicAnalysisOnly, opt => opt.MapFrom(x => x.PmTaintSettings.UsePublicAnalysisMethod))
            .ForPath(dest => dest.PmAnalysisSettings.CustomParameters, opt => opt.MapFrom(x => x.PmTaintSettings.CustomParameters))
            .ForPath(dest => dest.RulesFilterSettings.IsTaintAnalysisEnabled, opt => opt.MapFrom(x => x.PmTaintSettings.UseTaintAnalysis))
            .ForPath(dest => dest.RulesFilterSettings.IsPathManipulationAnalysisEnabled, opt => opt.MapFrom(x => x.PmTaintSettings.UsePmAnalysis))
            .ForMember(
                dest => dest.Languages,
                opt => opt.MapFrom((x, _, _, context) =>
                    x.CommonSettings.ProgrammingLanguages.MapEnumCollectionToLegacy(_ =>
                        context.GetService<ILegacyProgLanguageProvider>()
                            .GetLegacyProgrammingLanguageGroup(_))));

        // Maps the PmTaint part of the page model back into PmTaintSettings, undoing the ForPath
        // entries of the map above. IsPublicAnalysisOnly feeds both UseEntryPointAnalysisMethod
        // and UsePublicAnalysisMethod, so the two always come out equal. For example,
        // IsPublicAnalysisOnly = true gives true for both. The forward map reads only
        // UsePublicAnalysisMethod.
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

        // A convention map: members are matched by name, so renaming a property on either side
        // changes what is copied. The settings-model maps below fill SourceUpdateInfo through this
        // map.
        CreateMap<SourceSettings, ProjectSourceUpdateInfoModel>();

        // Convention map used by the LocalFilesSource member of the page-model map; members are
        // matched by name.
        CreateMap<LocalFilesSettings, ProjectLocalFilesSourceModel>();

        // Inherits every member rule of the ScanSettings to ProjectSettingsUpdatedModel map
        // through IncludeBase, so a change there changes this model too. It adds SourceUpdateInfo
        // through the SourceSettings map above and LangPercentDistribution through the shared
        // scaling helper in SourcesSettingsMappingProfile.
        CreateMap<ScanSettings, ProjectSettingsModel>()
            .IncludeBase<ScanSettings, ProjectSettingsUpdatedModel>()
            .ForMember(
                dest => dest.SourceUpdateInfo,
                opt => opt.MapFrom(x => x.CommonSettings.SourceSettings))
            .ForMember(
                dest => dest.LangPercentDistribution,
                opt => opt.MapFrom(
                    (x, _) => SourcesSettingsMappingProfile.ScaleLegacyProgrammingLanguagesInPercentagePortions(
                        x.CommonSettings.SourceSettings.LangPercentDistribution)));

        // The forward map clears Id, Name and ProjectUrl, and it builds BlackBox as new defaults
        // rather than from the source; the repository and the report recipients are the new
        // project's own. Languages are resolved through ILegacyProgLanguageProvider, so that
        // service must be available from the context.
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
                opt => opt.MapFrom(_ => new BlackBoxSettingsBaseModel()))
            .ForMember(dest => dest.SourceControlSettings, opt => opt.Ignore())
            .ForMember(dest => dest.ReportEmailRecipients, opt => opt.Ignore())
            .ReverseMap()
            .ForPath(
                dest => dest.CommonSettings.Scope,
                opt => opt.MapFrom(x => x.SourceControlSettings.GetScope()))
            .AfterMap((currentProject, projectSettings, context) =>
            {
                // Runs after all member and ForPath mappings of the reverse map, including Scope,
                // which has already been set from SourceControlSettings.GetScope(). The language
                // list is replaced with the provider's full supported set, so the model's
                // Languages value never reaches the resulting ScanSettings.
                projectSettings.CommonSettings.ProgrammingLanguages =
                    context.GetService<ILegacyProgLanguageProvider>().GetSupportedCodebaseLanguages();
                // The email flag is derived, not copied. IsNotNullAndNotEmpty is checked on
                // ReportEmailRecipients, so a null or empty list gives false and a list with one
                // address gives true.
                projectSettings.CommonSettings.SendEmailWithReportsAfterScan = currentProject.ReportEmailRecipients.IsNotNullAndNotEmpty();
            });

        // Inherits the forward rules of the CreateProjectSettingsModel map: an empty Id, null Name
        // and ProjectUrl, and a fresh default BlackBox. It adds Pygrep settings and the scaled
        // language distribution. IncludeBase applies to this forward direction only, so the
        // reverse AfterMap of the base map does not run here.
        CreateMap<ScanSettings, DefaultProjectSettingsModel>()
            .IncludeBase<ScanSettings, CreateProjectSettingsModel>()
            .ForMember(
                dest => dest.PygrepSettings,
                opt => opt.MapFrom(x => x.PygrepSettings))
            .ForMember(
                dest => dest.LangPercentDistribution,
                opt => opt.MapFrom((x, _) =>
                    SourcesSettingsMappingProfile.ScaleLegacyProgrammingLanguagesInPercentagePortions(
                        x.CommonSettings.SourceSettings.LangPercentDistribution)));

        // Both WhiteBoxSettings in the page model and WhiteBox in the create model use this map
        // through MapFrom(x => x). Each MapFrom is a plain member chain into CommonSettings, so
        // ReverseMap writes the flags back into CommonSettings.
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

        // IsActive and IsEnabled carry the same flag in both directions; a proxy needs no login
        // to be active.
        CreateMap<BlackBoxProxySettings, BlackBoxProxySettingsModel>()
            .ForMember(x => x.IsActive, opt => opt.MapFrom(x => x.IsEnabled))
            .ForMember(x => x.Login, opt => opt.MapFrom(x => x.Username))
            .ForMember(x => x.Password, opt => opt.MapFrom(x => x.Password))
            .ForMember(x => x.Port, opt => opt.MapFrom(x => x.Port))
            .ReverseMap();

        // The model has one section a credential type (form, HTTP, cookie), like the settings
        // file, so both directions go through the settings-file form and its converters, which
        // fill only the section of the credential type.
        CreateMap<BlackBoxAuthentication, BlackBoxAuthenticationFullModel>()
            .ConvertUsing((source, _, context) =>
                context.Mapper.Map<BlackBoxAuthenticationFullModel>(context.Mapper.Map<BlackBoxAuthenticationSettingsFile>(source)));

        // Takes the same route through BlackBoxAuthenticationSettingsFile in the other direction.
        // Both conversions call context.Mapper, so the maps to and from the settings-file type
        // must be in the same configuration. With ConvertUsing, no member rules apply to these
        // pairs.
        CreateMap<BlackBoxAuthenticationFullModel, BlackBoxAuthentication>()
            .ConvertUsing((source, _, context) =>
                context.Mapper.Map<BlackBoxAuthentication>(context.Mapper.Map<BlackBoxAuthenticationSettingsFile>(source)));

        // Maps addresses by name both ways; the black-list and white-list members of the black-box
        // map below map their address lists through this map.
        CreateMap<BlackBoxAddress, BlackBoxAddressModel>()
            .ReverseMap();

        // Lets the same address model be filled from the settings-file form as well as from the
        // domain form, and written back to either.
        CreateMap<BlackBoxAddressSettingsFile, BlackBoxAddressModel>()
            .ReverseMap();

        // CustomHeaders holds each header as an indexable pair: index 0 is the key and index 1 the
        // value. For example, ["X-Token", "abc"] becomes Key "X-Token" and Value "abc", and a pair
        // with fewer than two items makes the index throw. The reverse map writes each header back
        // by hand as a two-element array. It starts from a new ScanSettings when no destination is
        // given, and its ForPath entries create CommonSettings and BlackBoxSettings as needed.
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
                opts => opts.MapFrom(_ => _.BlackBoxSettings.CustomHeaders.Select(x => new HttpHeaderModel { Key = x[0], Value = x[1] })))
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
                opts => opts.MapFrom(_ => _.AdditionalHttpHeaders.Select(x => new[] { x.Key, x.Value }).ToList()))
            .ForPath(
                dest => dest.BlackBoxSettings.BlackListedAddresses,
                opts => opts.MapFrom(_ => _.BlackListedAddresses))
            .ForPath(
                dest => dest.BlackBoxSettings.WhiteListedAddresses,
                opts => opts.MapFrom(_ => _.WhiteListedAddresses));

        // Adds IsActive, bound to CommonSettings.IsBlackBoxScanEnabled in both directions. The
        // reverse direction includes the reverse of the base map, so all of its ForPath writes
        // apply. The AfterMap runs after those writes have created BlackBoxSettings, and then
        // passes the model's Authentication to ChangeAuthenticationType.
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

        // The members come from the model's nested BlackBoxSettings, and the reverse map writes
        // each one back into that nested object.
        CreateMap<ScanSettingsModel, BlackBoxSettings>()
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
                dest => dest.CustomHeaders,
                opts => opts.MapFrom(_ => _.BlackBoxSettings.AdditionalHttpHeaders.Select(x => new[] { x.Key, x.Value }).ToList()))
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
            .ReverseMap();

        // Name-based map in both directions between the domain VCS settings and the scan-settings
        // VCS model.
        CreateMap<SourceControlSettings, SourceControlScanSettingsModel>()
            .ReverseMap();

        // Feeds the VersionControlSource member of the page model; it is one-way. Password is
        // always copied. AuthenticationToken takes that same password only when the credential
        // type is PersonalAccessToken, and is null otherwise. For example, a PersonalAccessToken
        // with Password "p" yields Password "p" and AuthenticationToken "p", while any other type
        // yields the token as null.
        CreateMap<SourceControlSettings, ProjectVersionControlSourceModel>()
            .ForMember(
                dest => dest.ScanTargetPath,
                opt => opt.MapFrom(x => x.RepositoryUrl))
            .ForMember(
                dest => dest.User,
                opt => opt.MapFrom(x => x.User))
            .ForMember(
                dest => dest.Password,
                opt => opt.MapFrom(x => x.Password))
            .ForMember(
                dest => dest.AuthenticationToken,
                opt => opt.MapFrom(x => x.SourceControlCredentialsType == SourceControlCredentialsType.PersonalAccessToken ? x.Password : null))
            .ForMember(
                dest => dest.SshKey,
                opt => opt.MapFrom(x => x.SshKey))
            .ForMember(
                dest => dest.BranchName,
                opt => opt.MapFrom(x => x.Branch))
            .ForMember(
                dest => dest.ProjectCollection,
                opt => opt.MapFrom(x => x.ProjectCollection));

        // With no SourceControlType, VcsSettings becomes an empty model; otherwise it takes the
        // address and branch of the repository. Credentials are not copied.
        CreateMap<SourceSettings, SourceScanSettingsModel>()
            .ForMember(
                p => p.VcsSettings,
                opt =>
                    opt.MapFrom(x => x.SourceControlType == null
                        ? new SourceControlScanSettingsModel()
                        : new SourceControlScanSettingsModel
                        {
                            RepositoryUrl = x.VcsSettings.RepositoryUrl,
                            Branch = x.VcsSettings.Branch,
                        }))
            .ReverseMap();

        // UseEntryPointAnalysisMethod is exposed as UseAvailablePublicAndProtectedMethods. The same
        // renaming is repeated for every language map below.
        CreateMap<DotNetSettings, DotNetSettingsModel>()
            .ForMember(dest => dest.LaunchParameters, opt => opt.MapFrom(x => x.CustomParameters))
            .ForMember(dest => dest.UseAvailablePublicAndProtectedMethods, opt => opt.MapFrom(x => x.UseEntryPointAnalysisMethod))
            .ReverseMap();

        // The same two renamings as the .NET map; other members are matched by name.
        CreateMap<GoSettings, GoSettingsModel>()
            .ForMember(dest => dest.LaunchParameters, opt => opt.MapFrom(x => x.CustomParameters))
            .ForMember(dest => dest.UseAvailablePublicAndProtectedMethods, opt => opt.MapFrom(x => x.UseEntryPointAnalysisMethod))
            .ReverseMap();

        // The same two renamings as the .NET map, for the JSA .NET settings.
        CreateMap<JsaDotNetSettings, JsaDotNetSettingsModel>()
            .ForMember(dest => dest.LaunchParameters, opt => opt.MapFrom(x => x.CustomParameters))
            .ForMember(dest => dest.UseAvailablePublicAndProtectedMethods, opt => opt.MapFrom(x => x.UseEntryPointAnalysisMethod))
            .ReverseMap();

        // The same two renamings as the .NET map, for JavaScript.
        CreateMap<JavaScriptSettings, JavaScriptSettingsModel>()
            .ForMember(dest => dest.LaunchParameters, opt => opt.MapFrom(x => x.CustomParameters))
            .ForMember(dest => dest.UseAvailablePublicAndProtectedMethods, opt => opt.MapFrom(x => x.UseEntryPointAnalysisMethod))
            .ReverseMap();

        // Besides the two shared renamings, JavaParameters is exposed as Parameters and
        // JavaVersion as Version. ReverseMap restores these names on the way back.
        CreateMap<JavaSettings, JavaSettingsModel>()
            .ForMember(dest => dest.LaunchParameters, opt => opt.MapFrom(x => x.CustomParameters))
            .ForMember(dest => dest.UseAvailablePublicAndProtectedMethods, opt => opt.MapFrom(x => x.UseEntryPointAnalysisMethod))
            .ForMember(dest => dest.Parameters, opt => opt.MapFrom(x => x.JavaParameters))
            .ForMember(dest => dest.Version, opt => opt.MapFrom(x => x.JavaVersion))
            .ReverseMap();

        // The same two renamings as the .NET map, for PHP.
        CreateMap<PhpSettings, PhpSettingsModel>()
            .ForMember(dest => dest.LaunchParameters, opt => opt.MapFrom(x => x.CustomParameters))
            .ForMember(dest => dest.UseAvailablePublicAndProtectedMethods, opt => opt.MapFrom(x => x.UseEntryPointAnalysisMethod))
            .ReverseMap();

        // One-way only. The scan settings reverse map below rebuilds PmTaintSettings member by
        // member with ForPath instead of using a reverse of this map.
        CreateMap<PmTaintSettings, PmTaintBaseSettingsModel>()
            .ForMember(dest => dest.LaunchParameters, opt => opt.MapFrom(x => x.CustomParameters))
            .ForMember(dest => dest.UseAvailablePublicAndProtectedMethods, opt => opt.MapFrom(x => x.UseEntryPointAnalysisMethod));

        // Inherits the base renamings through IncludeBase. This is the map used when
        // ScanSettingsModel.PmTaintSettings is filled; it is also one-way.
        CreateMap<PmTaintSettings, PmTaintSettingsModel>()
            .IncludeBase<PmTaintSettings, PmTaintBaseSettingsModel>();

        // The same two renamings as the .NET map, for Python.
        CreateMap<PythonSettings, PythonSettingsModel>()
            .ForMember(dest => dest.LaunchParameters, opt => opt.MapFrom(x => x.CustomParameters))
            .ForMember(dest => dest.UseAvailablePublicAndProtectedMethods, opt => opt.MapFrom(x => x.UseEntryPointAnalysisMethod))
            .ReverseMap();

        // The same two renamings as the .NET map, for Ruby.
        CreateMap<RubySettings, RubySettingsModel>()
            .ForMember(dest => dest.LaunchParameters, opt => opt.MapFrom(x => x.CustomParameters))
            .ForMember(dest => dest.UseAvailablePublicAndProtectedMethods, opt => opt.MapFrom(x => x.UseEntryPointAnalysisMethod))
            .ReverseMap();

        // Only the launch parameters are renamed; Pygrep has no entry-point flag to expose.
        CreateMap<PygrepSettings, PygrepSettingsModel>()
            .ForMember(dest => dest.LaunchParameters, opt => opt.MapFrom(x => x.CustomParameters))
            .ReverseMap();

        // Renames the launch parameters. BuildDependenciesGraph has the same name on both sides,
        // and ReverseMap covers both members.
        CreateMap<ScaSettings, ScaSettingsModel>()
            .ForMember(dest => dest.LaunchParameters, opt => opt.MapFrom(x => x.CustomParameters))
            .ForMember(dest => dest.BuildDependenciesGraph, opt => opt.MapFrom(x => x.BuildDependenciesGraph))
            .ReverseMap();

        // The forward map flattens CommonSettings, converts languages with
        // ToLegacyProgrammingLanguageGroups instead of the provider, and passes the model to
        // HideJSASpecificOptions together with the source's ScanAppType. The reverse map always
        // sets ScanAppType to Cxaudit. PmTaintSettings is ignored as a whole and rebuilt through
        // ForPath: each flag is true when ScanModules holds the matching module. For example,
        // ScanModules [TaintAnalysis] gives UseTaintAnalysis = true and UsePmAnalysis = false.
        CreateMap<ScanSettings, ScanSettingsModel>()
            .ForMember(dest => dest.UseSastRules, opt => opt.MapFrom(x => x.CommonSettings.UseSastRules))
            .ForMember(dest => dest.UseSecurityPolicies, opt => opt.MapFrom(x => x.CommonSettings.UseSecurityPolicies))
            .ForMember(dest => dest.SkipGitIgnoreFiles, opt => opt.MapFrom(x => x.CommonSettings.SkipGitIgnoreFiles))
            .ForMember(dest => dest.FileFolderExclusions, opt => opt.MapFrom(x => x.CommonSettings.FileFolderExclusions))
            .ForMember(dest => dest.SendEmailWithReportsAfterScan, opt => opt.MapFrom(x => x.CommonSettings.SendEmailWithReportsAfterScan))
            .ForMember(dest => dest.UseIssueTrackerIntegration, opt => opt.MapFrom(x => x.CommonSettings.UseIssueTrackerIntegration))
            .ForMember(dest => dest.ProgrammingLanguages, opt => opt.MapFrom(x => x.CommonSettings.ProgrammingLanguages.ToLegacyProgrammingLanguageGroups()))
            .ForMember(dest => dest.ProjectName, opt => opt.MapFrom(x => x.Name))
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
                    SourcesSettingsMappingProfile.ScaleLegacyProgrammingLanguagesInPercentagePortions(
                        x.CommonSettings.SourceSettings.LangPercentDistribution)))
            .AfterMap((scanSettings, scanSettingsModel, _) => { HideJSASpecificOptions(scanSettingsModel, scanSettings.CommonSettings.ScanAppType); })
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
                opt => opt.MapFrom(x => x.ProgrammingLanguages.ToProgrammingLanguages()))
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
            .ForMember(dest => dest.PmTaintSettings, opts => opts.Ignore())
            .ForPath(
                dest => dest.PmTaintSettings.UsePmAnalysis,
                opts => opts.MapFrom(_ => _.ScanModules.Contains(ScanModuleType.PublicMethod)))
            .ForPath(
                dest => dest.PmTaintSettings.UseTaintAnalysis,
                opts => opts.MapFrom(_ => _.ScanModules.Contains(ScanModuleType.TaintAnalysis)))
            .ForPath(
                dest => dest.PmTaintSettings.CustomParameters,
                opts => opts.MapFrom(_ => _.PmTaintSettings.LaunchParameters))
            .ForPath(
                dest => dest.PmTaintSettings.UsePublicAnalysisMethod,
                opts => opts.MapFrom(_ => _.PmTaintSettings.UseAvailablePublicAndProtectedMethods))
            .ForPath(
                dest => dest.PmTaintSettings.UseCustomPmRules,
                opts => opts.MapFrom(_ => _.PmTaintSettings.UseCustomPmRules))
            .AfterMap((_, destination) =>
            {
                // setting-up the custom default location
                if (destination.CommonSettings.JsaScriptingFolder.IsNullOrEmptyOrWhiteSpace())
                {
                    // Runs after every ForPath, so CommonSettings already exists. A null, empty or
                    // whitespace-only folder, such as "  ", is replaced with this relative
                    // default; any other value is kept as given.
                    destination.CommonSettings.JsaScriptingFolder = @".\Scripting\JSAScripts";
                }
            });
    }
}
