/*
 * Registers AutoMapper maps between ScanSettings, with its nested CommonSettings, SourceSettings,
 * BlackBoxSettings and per-language settings, and the flatter Enterprise models used by the
 * project wizard, project settings and scan settings screens. Most outgoing maps lift nested
 * values to top-level members. ReverseMap combined with ForPath then writes those values back into
 * the nested paths. Derived maps pull in their base configuration through IncludeBase, so editing
 * a base map also changes every map that includes it. A few values are computed rather than
 * copied: analysis flags gated by UsePmAnalysis, language groups parsed from ';'-separated text,
 * header pairs, and recipient lists split on ';'.
 */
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
using Messages.DataContracts.ScanSettings;
using Messages.DataContracts.ScanSettings.Settings;
using System.Linq;

namespace AI.Enterprise.Mappings.Projects;
#nullable enable
public partial class ScanSettingsMappingProfile : Profile
{
    /// <summary>
    /// Only configures maps on this Profile and maps no data itself. The maps for nested types such
    /// as proxy, authentication, addresses and language settings are registered here so the parent
    /// maps can resolve those members.
    /// </summary>
    private void MapScanSettings()
    {
        // Flattens CommonSettings onto the update model. ReportAfterScan falls back to a new empty
        // MailingProjectSettingsModel when the source value is null, so this map never leaves it
        // null. VcsConnectionSettings is the only member with an explicit CommonSettings null
        // check.
        CreateMap<ScanSettings, ProjectSettingsUpdateModel>()
            .ForMember(dest => dest.SkipGitIgnoreFiles, opt => opt.MapFrom(src => src.CommonSettings.SkipGitIgnoreFiles))
            .ForMember(dest => dest.VcsConnectionSettings,
                opt => opt.MapFrom(src => src.CommonSettings != null ? src.CommonSettings.VcsConnectionSettings : null))
            .ForMember(dest => dest.ReportAfterScan,
                opt => opt.MapFrom(src => src.CommonSettings.ReportAfterScan ?? new MailingProjectSettingsModel()))
            .ForMember(dest => dest.ProjectName, opt => opt.MapFrom(src => src.CommonSettings.ProjectName))
            .ForMember(dest => dest.WhiteBoxSettings, opt => opt.MapFrom(src => src.CommonSettings.WhiteBoxSettings))
            .ForMember(dest => dest.PygrepSettings, opt => opt.MapFrom(src => src.PygrepSettings))
            .ForMember(dest => dest.Languages, opt => opt.MapFrom(src => src.CommonSettings.ProgrammingLanguages.Languages));
        // Inherits every member rule from the ScanSettings to ProjectSettingsUpdateModel map
        // through IncludeBase, and adds the source type and the language percentage distribution.
        // The map is one-way, with no reverse.
        CreateMap<ScanSettings, ProjectSettingsModel>()
            .IncludeBase<ScanSettings, ProjectSettingsUpdateModel>()
            .ForMember(dest => dest.SourceType, opt => opt.MapFrom(src => src.SourceSettings.Type))
            .ForMember(dest => dest.LangPercentDistribution,
                opt => opt.MapFrom(scr => scr.CommonSettings.ProgrammingLanguages.LangPercentDistribution));
        // Each sub-flag is ANDed with UsePmAnalysis, so turning PM analysis off clears them. For
        // example, UsePmAnalysis=false and UseTaintAnalysis=true gives UseTaintAnalysis=false.
        // UseEntryPointAnalysisMethod is instead gated by the source's own UseTaintAnalysis, not
        // by UsePmAnalysis.
        CreateMap<ProjectSettingsUpdateModel, PmTaintSettings>()
            .ForMember(dest => dest.UseCustomPmRules, opt => opt.MapFrom(src => src.UsePmAnalysis && src.UseCustomPmRules))
            .ForMember(dest => dest.UseEntryPointAnalysisMethod,
                opt => opt.MapFrom(src => src.UseTaintAnalysis && src.UseEntryPointAnalysisMethod))
            .ForMember(dest => dest.CustomParameters, opt => opt.MapFrom(src => src.CustomParameters))
            .ForMember(dest => dest.UsePublicAnalysisMethod,
                opt => opt.MapFrom(src => src.UsePmAnalysis && src.UsePublicAnalysisMethod))
            .ForMember(dest => dest.UseTaintAnalysis, opt => opt.MapFrom(src => src.UsePmAnalysis && src.UseTaintAnalysis))
            .ForMember(dest => dest.UsePmAnalysis, opt => opt.MapFrom(src => src.UsePmAnalysis));
        // The forward direction flattens CommonSettings onto the create model. After ReverseMap,
        // the model is written back into ScanSettings: Scope is taken from the VCS user, or null
        // when there are no VCS settings. ProgrammingLanguages is rebuilt from the language list
        // plus the public-and-protected-methods flag.
        CreateMap<ScanSettings, BaseCreateProjectModel>()
            .ForMember(dest => dest.Id, opt => opt.MapFrom(src => src.CommonSettings.Id))
            .ForMember(dest => dest.Name, opt => opt.MapFrom(src => src.CommonSettings.ProjectName))
            .ForMember(dest => dest.WhiteBox, opt => opt.MapFrom(src => src.CommonSettings.WhiteBoxSettings))
            .ForMember(dest => dest.ProjectUrl, opt => opt.MapFrom(src => src.CommonSettings.Url))
            .ForMember(dest => dest.BlackBoxEnabled, opt => opt.MapFrom(src => src.CommonSettings.IsBlackBoxScanEnabled))
            .ForMember(dest => dest.Languages, opt => opt.MapFrom(src => src.CommonSettings.ProgrammingLanguages.Languages))
            .ForMember(dest => dest.BlackBox, opt => opt.MapFrom(src => src.BlackBoxSettings))
            .ReverseMap()
            .ForPath(dest => dest.CommonSettings.Scope,
                opt => opt.MapFrom(src => src.VcsConnectionSettings != null ? src.VcsConnectionSettings.User : null))
            .ForPath(dest => dest.CommonSettings.ProgrammingLanguages,
                opt => opt.MapFrom(src => new ProgrammingLanguages(src.Languages, src.UseAvailablePublicAndProtectedMethods)))
            .AfterMap((dest, src) =>
            {
                // AutoMapper passes the mapping source first, so here "dest" is the
                // BaseCreateProjectModel being read and "src" is the ScanSettings just built. The
                // step therefore reads LanguageGroup from the new ScanSettings and overwrites
                // Languages on the model.
                var patternArray = src.CommonSettings.ProgrammingLanguages.LanguageGroup;

                // A null LanguageGroup leaves the model's Languages as they were.
                if (src.CommonSettings.ProgrammingLanguages.LanguageGroup == null)
                {
                    return;
                }

                // Splits on ';' and casts each parsed integer to LegacyProgrammingLanguageGroup.
                // For example, "1;3" becomes a two-element array holding the values 1 and 3. An
                // empty or non-numeric segment, such as the one left by a trailing ';' or by an
                // empty string, makes int.Parse throw.
                dest.Languages = patternArray.Split(';').Select(x => (LegacyProgrammingLanguageGroup)int.Parse(x)).ToArray();
            });
        // Reuses the whole forward configuration of the BaseCreateProjectModel map and adds pygrep
        // settings and the language percentage distribution. Only the forward direction is
        // included, so no reverse map exists for this model.
        CreateMap<ScanSettings, DefaultProjectSettingsModel>()
            .IncludeBase<ScanSettings, BaseCreateProjectModel>()
            .ForMember(dest => dest.PygrepSettings, opt => opt.MapFrom(src => src.PygrepSettings))
            .ForMember(dest => dest.LangPercentDistribution,
                opt => opt.MapFrom(src => src.CommonSettings.ProgrammingLanguages.LangPercentDistribution));
        // Copies the five white-box switches out of CommonSettings.WhiteBoxSettings. ReverseMap
        // adds the model to ScanSettings direction.
        CreateMap<ScanSettings, WhiteBoxSettingsModel>()
            .ForMember(dest => dest.StaticCodeAnalysisEnabled,
                opt => opt.MapFrom(src => src.CommonSettings.WhiteBoxSettings.StaticCodeAnalysisEnabled))
            .ForMember(dest => dest.PatternMatchingEnabled,
                opt => opt.MapFrom(src => src.CommonSettings.WhiteBoxSettings.PatternMatchingEnabled))
            .ForMember(dest => dest.SearchForVulnerableComponentsEnabled,
                opt => opt.MapFrom(src => src.CommonSettings.WhiteBoxSettings.SearchForVulnerableComponentsEnabled))
            .ForMember(dest => dest.SearchForConfigurationFlawsEnabled,
                opt => opt.MapFrom(src => src.CommonSettings.WhiteBoxSettings.SearchForConfigurationFlawsEnabled))
            .ForMember(dest => dest.SearchWithScaEnabled,
                opt => opt.MapFrom(src => src.CommonSettings.WhiteBoxSettings.SearchWithScaEnabled))
            .ReverseMap();
        // The model's IsActive corresponds to the domain's UseProxy. The other members keep their
        // names, and ReverseMap provides the opposite direction.
        CreateMap<BlackBoxProxySettings, BlackBoxProxySettingsModel>()
            .ForMember(x => x.IsActive, src => src.MapFrom(z => z.UseProxy))
            .ForMember(x => x.Login, src => src.MapFrom(z => z.Login))
            .ForMember(x => x.Password, src => src.MapFrom(z => z.Password))
            .ForMember(x => x.Port, src => src.MapFrom(z => z.Port))
            .ReverseMap();
        // BlackBoxAuthenticationModelInitialization builds the entire result.
        // ForAllMembers(Ignore) then stops AutoMapper from assigning any member afterwards, so
        // that method alone decides what the model contains.
        CreateMap<BlackBoxAuthentication, BlackBoxAuthenticationFullModel>()
            .ConstructUsing((item, context) => BlackBoxAuthenticationModelInitialization(item))
            .ForAllMembers(x => x.Ignore());
        // The opposite direction is a separate map rather than a ReverseMap. AuthItem is produced
        // by SetAllFields from the full model, and the remaining members map by matching names.
        CreateMap<BlackBoxAuthenticationFullModel, BlackBoxAuthentication>()
            .ForMember(dest => dest.AuthItem, src => src.MapFrom(item => SetAllFields(item)));
        // Maps only by matching member names, in both directions.
        CreateMap<BlackBoxAddress, BlackBoxAddressModel>()
            .ReverseMap();
        // The settings-file address type maps to the same BlackBoxAddressModel, so both address
        // sources share one model shape. Members are matched by name only.
        CreateMap<BlackBoxAddressSettingsFile, BlackBoxAddressModel>()
            .ReverseMap();
        // Each CustomHeaders entry is read as an indexable pair, with element 0 as the header name
        // and element 1 as its value, so an entry with fewer than two elements throws. The reverse
        // direction starts from a fresh ScanSettings and fills CommonSettings and BlackBoxSettings
        // through ForPath. Headers go back through ParseAdditionalHttpHeaders.
        CreateMap<ScanSettings, BlackBoxSettingsBaseModel>()
            .ForMember(dest => dest.Site, src => src.MapFrom(item => item.CommonSettings.Site))
            .ForMember(dest => dest.Level, src => src.MapFrom(item => item.BlackBoxSettings.Level))
            .ForMember(dest => dest.SslCheck, src => src.MapFrom(item => item.BlackBoxSettings.SslCheck))
            .ForMember(dest => dest.ScanScope, src => src.MapFrom(item => item.BlackBoxSettings.ScanScope))
            .ForMember(dest => dest.AdditionalHttpHeaders, src => src.MapFrom(item =>
                item.BlackBoxSettings.CustomHeaders.Select(x => new HttpHeaderModel { Name = x[0], Value = x[1] }).ToList()))
            .ForMember(dest => dest.BlackListedAddresses, src => src.MapFrom(item => item.BlackBoxSettings.BlackListedAddresses))
            .ForMember(dest => dest.WhiteListedAddresses, src => src.MapFrom(item => item.BlackBoxSettings.WhiteListedAddresses))
            .ForMember(dest => dest.Authentication, src => src.MapFrom(item => item.BlackBoxSettings.Authentication))
            .ForMember(dest => dest.ProxySettings, src => src.MapFrom(item => item.BlackBoxSettings.ProxySettings))
            .ForMember(dest => dest.RunAutocheckAfterScan, src => src.MapFrom(item => item.CommonSettings.RunAutocheckAfterScan))
            .ReverseMap()
            .ConstructUsing((item, context) => new ScanSettings())
            .ForPath(dest => dest.CommonSettings.Site, src => src.MapFrom(item => item.Site))
            .ForPath(dest => dest.CommonSettings.RunAutocheckAfterScan, src => src.MapFrom(item => item.RunAutocheckAfterScan))
            .ForPath(dest => dest.BlackBoxSettings.Level, src => src.MapFrom(item => item.Level))
            .ForPath(dest => dest.BlackBoxSettings.SslCheck, src => src.MapFrom(item => item.SslCheck))
            .ForPath(dest => dest.BlackBoxSettings.ScanScope, src => src.MapFrom(item => item.ScanScope))
            .ForPath(dest => dest.BlackBoxSettings.CustomHeaders, src =>
                src.MapFrom(item => ParseAdditionalHttpHeaders(item.AdditionalHttpHeaders)))
            .ForPath(dest => dest.BlackBoxSettings.BlackListedAddresses, src => src.MapFrom(item => item.BlackListedAddresses))
            .ForPath(dest => dest.BlackBoxSettings.WhiteListedAddresses, src => src.MapFrom(item => item.WhiteListedAddresses));
        // The forward direction always reports IsActive=true. The reverse direction reuses the
        // base model's ForPath rules through IncludeBase, then forces both IsBlackBoxScanEnabled
        // and BlackBoxSettings.UseBlackBox to true, so saving through this model always enables
        // black-box scanning.
        CreateMap<ScanSettings, BlackBoxSettingsModel>()
            .IncludeBase<ScanSettings, BlackBoxSettingsBaseModel>()
            .ForMember(dest => dest.IsActive, src => src.MapFrom(item => true))
            .ReverseMap().IncludeBase<BlackBoxSettingsBaseModel, ScanSettings>()
            .ForPath(dest => dest.CommonSettings.IsBlackBoxScanEnabled, src => src.MapFrom(item => true))
            .AfterMap((src, dest) => { dest.BlackBoxSettings.UseBlackBox = true; });
        // ConfigurationPath and BindAddress are always set to empty strings, whatever the source
        // holds. In the reverse direction, the whole BlackBoxSettings object is mapped into the
        // model's nested BlackBoxSettings member instead of being spread over top-level members.
        CreateMap<ScanSettingsModel, BlackBoxSettings>()
            .ForMember(dest => dest.ConfigurationPath, src => src.MapFrom(item => ""))
            .ForMember(dest => dest.BindAddress, src => src.MapFrom(item => ""))
            .ForMember(dest => dest.Level, src => src.MapFrom(item => item.BlackBoxSettings.Level))
            .ForMember(dest => dest.SslCheck, src => src.MapFrom(item => item.BlackBoxSettings.SslCheck))
            .ForMember(dest => dest.ScanScope, src => src.MapFrom(item => item.BlackBoxSettings.ScanScope))
            .ForMember(dest => dest.CustomHeaders, src =>
                src.MapFrom(item => ParseAdditionalHttpHeaders(item.BlackBoxSettings.AdditionalHttpHeaders)))
            .ForMember(dest => dest.BlackListedAddresses, src => src.MapFrom(item => item.BlackBoxSettings.BlackListedAddresses))
            .ForMember(dest => dest.WhiteListedAddresses, src => src.MapFrom(item => item.BlackBoxSettings.WhiteListedAddresses))
            .ForMember(dest => dest.Authentication, src => src.MapFrom(item => item.BlackBoxSettings.Authentication))
            .ForMember(dest => dest.ProxySettings, src => src.MapFrom(item => item.BlackBoxSettings.ProxySettings))
            .ReverseMap()
            .ForMember(dest => dest.BlackBoxSettings, src => src.MapFrom(item => item));
        // One-way only, with no ReverseMap, so no map back to VcsConnectionSettings is registered
        // here.
        CreateMap<VcsConnectionSettings, VcsConnectionSettingsModel>()
            .ForMember(dest => dest.User, src => src.MapFrom(item => item.User))
            .ForMember(dest => dest.Password, src => src.MapFrom(item => item.Password))
            .ForMember(dest => dest.SshKey, src => src.MapFrom(item => item.SshKey))
            .ForMember(dest => dest.AzurePersonalAccessToken, src => src.MapFrom(item => item.AzurePersonalAccessToken));

        // Each language settings type below follows the same pattern: launch parameters and the
        // public-and-protected-methods flag are copied, and ReverseMap adds the opposite
        // direction.
        CreateMap<DotNetSettings, DotNetSettingsModel>()
            .ForMember(dest => dest.LaunchParameters, src => src.MapFrom(item => item.LaunchParameters))
            .ForMember(dest => dest.UseAvailablePublicAndProtectedMethods,
                src => src.MapFrom(item => item.UseAvailablePublicAndProtectedMethods))
            .ReverseMap();
        CreateMap<GoSettings, GoSettingsModel>()
            .ForMember(dest => dest.LaunchParameters, src => src.MapFrom(item => item.LaunchParameters))
            .ForMember(dest => dest.UseAvailablePublicAndProtectedMethods,
                src => src.MapFrom(item => item.UseAvailablePublicAndProtectedMethods))
            .ReverseMap();
        CreateMap<JavaScriptSettings, JavaScriptSettingsModel>()
            .ForMember(dest => dest.LaunchParameters, src => src.MapFrom(item => item.LaunchParameters))
            .ForMember(dest => dest.UseAvailablePublicAndProtectedMethods,
                src => src.MapFrom(item => item.UseAvailablePublicAndProtectedMethods))
            .ReverseMap();
        // Java also carries Parameters and Version, which both directions copy.
        CreateMap<JavaSettings, JavaSettingsModel>()
            .ForMember(dest => dest.LaunchParameters, src => src.MapFrom(item => item.LaunchParameters))
            .ForMember(dest => dest.UseAvailablePublicAndProtectedMethods,
                src => src.MapFrom(item => item.UseAvailablePublicAndProtectedMethods))
            .ForMember(dest => dest.Parameters, src => src.MapFrom(item => item.Parameters))
            .ForMember(dest => dest.Version, src => src.MapFrom(item => item.Version))
            .ReverseMap();
        CreateMap<PhpSettings, PhpSettingsModel>()
            .ForMember(dest => dest.LaunchParameters, src => src.MapFrom(item => item.LaunchParameters))
            .ForMember(dest => dest.UseAvailablePublicAndProtectedMethods,
                src => src.MapFrom(item => item.UseAvailablePublicAndProtectedMethods))
            .ReverseMap();
        // Unlike the language maps around it, this one has no ReverseMap.
        CreateMap<PmTaintSettings, PmTaintBaseSettingsModel>()
            .ForMember(dest => dest.LaunchParameters, src => src.MapFrom(item => item.LaunchParameters))
            .ForMember(dest => dest.UseAvailablePublicAndProtectedMethods,
                src => src.MapFrom(item => item.UseAvailablePublicAndProtectedMethods));

        CreateMap<PythonSettings, PythonSettingsModel>()
            .ForMember(dest => dest.LaunchParameters, src => src.MapFrom(item => item.LaunchParameters))
            .ForMember(dest => dest.UseAvailablePublicAndProtectedMethods,
                src => src.MapFrom(item => item.UseAvailablePublicAndProtectedMethods))
            .ReverseMap();
        CreateMap<RubySettings, RubySettingsModel>()
            .ForMember(dest => dest.LaunchParameters, src => src.MapFrom(item => item.LaunchParameters))
            .ForMember(dest => dest.UseAvailablePublicAndProtectedMethods,
                src => src.MapFrom(item => item.UseAvailablePublicAndProtectedMethods))
            .ReverseMap();
        // Only LaunchParameters is mapped explicitly. Any other members rely on matching names.
        CreateMap<PygrepSettings, PygrepSettingsModel>()
            .ForMember(dest => dest.LaunchParameters, src => src.MapFrom(item => item.LaunchParameters))
            .ReverseMap();
        // The SCA map also carries BuildDependenciesGraph, in both directions.
        CreateMap<ScaSettings, ScaSettingsModel>()
            .ForMember(dest => dest.LaunchParameters, src => src.MapFrom(item => item.LaunchParameters))
            .ForMember(dest => dest.BuildDependenciesGraph, src => src.MapFrom(item => item.BuildDependenciesGraph))
            .ReverseMap();
        // The forward direction flattens CommonSettings and SourceSettings onto the scan settings
        // model and maps every nested settings object through the maps above. The reverse
        // direction writes the common flags back through ForPath. It also sets ScanAppType, which
        // the forward direction does not map. PmTaintSettings flags are copied from flat model
        // members as they are, without the UsePmAnalysis gating used by the
        // ProjectSettingsUpdateModel map.
        CreateMap<ScanSettings, ScanSettingsModel>()
            .ForMember(dest => dest.UseSecurityPolicies, src => src.MapFrom(item => item.CommonSettings.UseSecurityPolicies))
            .ForMember(dest => dest.BranchName, src => src.MapFrom(item => item.SourceSettings.Branch))
            .ForMember(dest => dest.SourceName, src => src.MapFrom(item => item.SourceSettings.SourceName))
            .ForMember(dest => dest.LocalSourceType, src => src.MapFrom(item => item.SourceSettings.LocalSourceType))
            .ForMember(dest => dest.SkipGitIgnoreFiles, src => src.MapFrom(item => item.CommonSettings.SkipGitIgnoreFiles))
            .ForMember(dest => dest.FileFolderExclusions, src => src.MapFrom(item => item.CommonSettings.FileFolderExclusions))
            .ForMember(dest => dest.SendEmailWithReportsAfterScan,
                src => src.MapFrom(item => item.CommonSettings.SendEmailWithReportsAfterScan))
            .ForMember(dest => dest.UseIssueTrackerIntegration,
                src => src.MapFrom(item => item.CommonSettings.UseIssueTrackerIntegration))
            .ForMember(dest => dest.ProgrammingLanguages,
                src => src.MapFrom(item => item.CommonSettings.ProgrammingLanguages.Languages))
            .ForMember(dest => dest.LangPercentDistribution,
                src => src.MapFrom(item => item.CommonSettings.ProgrammingLanguages.LangPercentDistribution))
            .ForMember(dest => dest.ProjectName, src => src.MapFrom(item => item.CommonSettings.ProjectName))
            .ForMember(dest => dest.ReportEmailRecipients, src => src.MapFrom(item => item.CommonSettings.ReportEmailRecipients))
            .ForMember(dest => dest.ScanModules, src => src.MapFrom(item => item.CommonSettings.ScanModules))
            .ForMember(dest => dest.JsaScriptingFolder, src => src.MapFrom(item => item.SourceSettings.JsaScriptingFolder))
            .ForMember(dest => dest.BlackBoxSettings, src => src.MapFrom(item => item.BlackBoxSettings))
            .ForMember(dest => dest.DotNetSettings, src => src.MapFrom(item => item.DotNetSettings))
            .ForMember(dest => dest.GoSettings, src => src.MapFrom(item => item.GoSettings))
            .ForMember(dest => dest.PygrepSettings, src => src.MapFrom(item => item.PygrepSettings))
            .ForMember(dest => dest.JavaScriptSettings, src => src.MapFrom(item => item.JavaScriptSettings))
            .ForMember(dest => dest.JavaSettings, src => src.MapFrom(item => item.JavaSettings))
            .ForMember(dest => dest.PhpSettings, src => src.MapFrom(item => item.PhpSettings))
            .ForMember(dest => dest.PmTaintSettings, src => src.MapFrom(item => item.PmTaintSettings))
            .ForMember(dest => dest.PythonSettings, src => src.MapFrom(item => item.PythonSettings))
            .ForMember(dest => dest.RubySettings, src => src.MapFrom(item => item.RubySettings))
            .ForMember(dest => dest.ScaSettings, src => src.MapFrom(item => item.ScaSettings))
            .ForMember(dest => dest.SourceType, src => src.MapFrom(item => item.SourceSettings.Type))
            .ForMember(dest => dest.RepositoryUrl, src => src.MapFrom(item => item.SourceSettings.Url))
            .ReverseMap()
            .ForPath(dest => dest.CommonSettings.UseSecurityPolicies, src => src.MapFrom(item => item.UseSecurityPolicies))
            .ForPath(dest => dest.CommonSettings.SkipGitIgnoreFiles, src => src.MapFrom(item => item.SkipGitIgnoreFiles))
            .ForPath(dest => dest.CommonSettings.FileFolderExclusions, src => src.MapFrom(item => item.FileFolderExclusions))
            .ForPath(dest => dest.CommonSettings.SendEmailWithReportsAfterScan, src => src.MapFrom(item => item.SendEmailWithReportsAfterScan))
            .ForPath(dest => dest.CommonSettings.UseIssueTrackerIntegration, src => src.MapFrom(item => item.UseIssueTrackerIntegration))
            .ForPath(dest => dest.CommonSettings.ProgrammingLanguages,
                src => src.MapFrom(item => new ProgrammingLanguages(item.ProgrammingLanguages, item.UseAvailablePublicAndProtectedMethods)))
            .ForPath(dest => dest.CommonSettings.ScanAppType, src => src.MapFrom(item => item.ScanAppType))
            .ForMember(dest => dest.BlackBoxSettings, src => src.MapFrom(item => item.BlackBoxSettings))
            .ForMember(dest => dest.DotNetSettings, src => src.MapFrom(item => item.DotNetSettings))
            .ForMember(dest => dest.JavaScriptSettings, src => src.MapFrom(item => item.JavaScriptSettings))
            .ForMember(dest => dest.JavaSettings, src => src.MapFrom(item => item.JavaSettings))
            .ForMember(dest => dest.PhpSettings, src => src.MapFrom(item => item.PhpSettings))
            .ForMember(dest => dest.PythonSettings, src => src.MapFrom(item => item.PythonSettings))
            .ForMember(dest => dest.RubySettings, src => src.MapFrom(item => item.RubySettings))
            .ForMember(dest => dest.GoSettings, src => src.MapFrom(item => item.GoSettings))
            .ForMember(dest => dest.PygrepSettings, src => src.MapFrom(item => item.PygrepSettings))
            .ForMember(dest => dest.ScaSettings, src => src.MapFrom(item => item.ScaSettings))
            .ForPath(dest => dest.PmTaintSettings.UsePmAnalysis, src => src.MapFrom(item => item.UsePmAnalysis))
            .ForPath(dest => dest.PmTaintSettings.UseTaintAnalysis, src => src.MapFrom(item => item.UseTaintAnalysis))
            .ForPath(dest => dest.PmTaintSettings.CustomParameters, src => src.MapFrom(item => item.CustomParameters))
            .ForPath(dest => dest.PmTaintSettings.UsePublicAnalysisMethod, src => src.MapFrom(item => item.UsePublicAnalysisMethod))
            .ForPath(dest => dest.PmTaintSettings.UseCustomPmRules, src => src.MapFrom(item => item.UseCustomPmRules))
            .AfterMap((src, dest) =>
            {
                // Splits the recipient text on ';', so "x;y" becomes two entries. A null value
                // stays null because of the null-conditional call.
                dest.CommonSettings.ReportEmailRecipients = src.ReportEmailRecipients?.Split(';');
                // There is no null-conditional here, so ScanModules must be non-null on the source
                // model or ToList throws.
                dest.CommonSettings.ScanModules = src.ScanModules.ToList();
            });
        // BlackBoxSettings always starts as a new, empty BlackBoxSettingsModel. The other members
        // are matched by name from the update model.
        CreateMap<ProjectSettingsUpdateModel, ExtendedProjectSettingsModel>()
            .ForMember(x => x.BlackBoxSettings, src => src.MapFrom(item => new BlackBoxSettingsModel()));
    }
}
