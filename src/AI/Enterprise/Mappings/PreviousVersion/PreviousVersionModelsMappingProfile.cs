/*
 * Converts between the current Enterprise project, scan-settings, issue and report models and
 * their previous-version counterparts by registering AutoMapper maps in one profile. Several
 * current models carry a list of languages and one settings block per language, while the older
 * models hold one language plus flat launch options; the maps pick a single language and read or
 * fill the matching block. For scan settings that language is the highest-rated selected entry of
 * the language distribution, computed by GetLanguageWithHighestRating. Issue maps collapse issue
 * types into two scan-module groups, and report filters expand two flags into a module list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AutoMapper;
using AI.Domain.ScanSettings.Enums;
using AI.Enterprise.Models.PreviousVersion.Issue;
using AI.Enterprise.Models.PreviousVersion.ProjectWizard;
using AI.Enterprise.Models.PreviousVersion.Report;
using AI.Enterprise.Models.ProjectWizard;
using AI.Enterprise.Models.ProjectWizard.ProjectSettingsModelItems;
using Messages.DataContracts.Enums.Extensions;
using DomainLanguageEnum = Messages.DataContracts.PmTaint.ProgrammingLanguage;
using AI.Enterprise.Models.Issue;
using AI.Enterprise.Models.Project;
using AI.Enterprise.Models.Scan.Settings;

namespace AI.Enterprise.Mappings.PreviousVersion
{
    /// <summary>
    /// AutoMapper profile whose maps only take effect once it is added to a mapper configuration;
    /// the map definitions run from the constructor.
    /// </summary>
    [Obsolete]
	public class PreviousVersionModelsMappingProfile : Profile
	{
		public PreviousVersionModelsMappingProfile()
        {
            // All maps are registered here so every one exists when the profile is read.
            MapPreviousVersionModels();
        }

        private void MapPreviousVersionModels()
        {
            // IncludeBase makes this map reuse the member rules of the CreateProjectSettingsModel
            // map below, so default settings get the same language handling.
            CreateMap<DefaultProjectSettingsModel, BaseProjectSettingsModel>().IncludeBase<CreateProjectSettingsModel, BaseProjectSettingsModel>();
            // Forward takes the first entry of Languages, or the enum's default when the list is
            // empty; the reverse wraps the single group in a one-element array, so a round trip of
            // Languages [A, B] comes back as [A].
            CreateMap<CreateProjectSettingsModel, BaseProjectSettingsModel>()
                .ForMember(dest => dest.ProgrammingLanguageGroup,
                    opt => opt.MapFrom(src => src.Languages.FirstOrDefault()))
                .ReverseMap()
                .ForMember(dest => dest.Languages,
                    opt => opt.MapFrom(src => new[] { src.ProgrammingLanguageGroup }));
            // Inherits every member rule of the ProjectSettingsUpdatedModel map defined further
            // down through IncludeBase.
            CreateMap<ProjectSettingsModel, Enterprise.Models.PreviousVersion.ProjectWizard.ProjectSettingsModelItems.ProjectSettingsModel>()
                .IncludeBase<ProjectSettingsUpdatedModel, Enterprise.Models.PreviousVersion.ProjectWizard.ProjectSettingsModelItems.ProjectSettingsUpdatedModel>();
            // The current model has one static-analysis flag and the old one has two, so forward
            // copies it into both and the reverse ORs them: old flags true and false map back to
            // true, and only both false give false.
            CreateMap<Enterprise.Models.ProjectWizard.WhiteBoxSettingsModel, Enterprise.Models.PreviousVersion.ProjectWizard.WhiteBoxSettingsModel>()
                .ForMember(dest => dest.DataFlowAnalysisEnabled,
                    opt => opt.MapFrom(src => src.StaticCodeAnalysisEnabled))
                .ForMember(
                    dest => dest.SearchForVulnerableSourceCodeEnabled,
                    opt => opt.MapFrom(src => src.StaticCodeAnalysisEnabled))
                .ReverseMap()
                .ForMember(
                    dest => dest.StaticCodeAnalysisEnabled,
                    opt => opt.MapFrom(src => src.DataFlowAnalysisEnabled || src.SearchForVulnerableSourceCodeEnabled));
            // Forward reads LaunchParameters, UseAvailablePublicAndProtectedMethods and
            // DownloadDependencies from the settings block of the first language; DotNet and
            // DotNetCoreForWeb share DotNetSettings, and any other value, including the default
            // when Languages is empty, falls to PmTaintSettings, except DownloadDependencies,
            // which becomes false there. A null block yields null or false. The ForPath lines copy
            // nested Java and .NET fields as they are. The reverse writes the flat values into
            // every language block rather than only the chosen one, and leaves
            // PmTaintSettings.DownloadDependencies unset.
            CreateMap<ProjectSettingsUpdatedModel, Enterprise.Models.PreviousVersion.ProjectWizard.ProjectSettingsModelItems.ProjectSettingsUpdatedModel>()
                .ForMember(dest => dest.ProgrammingLanguageGroup,
                    opt => opt.MapFrom(src => src.Languages.FirstOrDefault()))
                .ForMember(dest => dest.LaunchParameters,
                    opt => opt.MapFrom((src, _) => src.Languages.FirstOrDefault() switch
                    {
                        LegacyProgrammingLanguageGroup.DotNet => src.DotNetSettings?.LaunchParameters,
                        LegacyProgrammingLanguageGroup.DotNetCoreForWeb => src.DotNetSettings?.LaunchParameters,
                        LegacyProgrammingLanguageGroup.JavaScript => src.JavaScriptSettings?.LaunchParameters,
                        LegacyProgrammingLanguageGroup.Java => src.JavaSettings?.LaunchParameters,
                        LegacyProgrammingLanguageGroup.Php => src.PhpSettings?.LaunchParameters,
                        LegacyProgrammingLanguageGroup.Python => src.PythonSettings?.LaunchParameters,
                        _ => src.PmTaintSettings?.LaunchParameters
                    }))
                .ForMember(dest => dest.UseAvailablePublicAndProtectedMethods,
                    opt => opt.MapFrom((src, _) => src.Languages.FirstOrDefault() switch
                    {
                        LegacyProgrammingLanguageGroup.DotNet =>
                            src.DotNetSettings?.UseAvailablePublicAndProtectedMethods ?? false,
                        LegacyProgrammingLanguageGroup.DotNetCoreForWeb =>
                            src.DotNetSettings?.UseAvailablePublicAndProtectedMethods ?? false,
                        LegacyProgrammingLanguageGroup.JavaScript =>
                            src.JavaScriptSettings?.UseAvailablePublicAndProtectedMethods ?? false,
                        LegacyProgrammingLanguageGroup.Java => src.JavaSettings?.UseAvailablePublicAndProtectedMethods ??
                                                          false,
                        LegacyProgrammingLanguageGroup.Php => src.PhpSettings?.UseAvailablePublicAndProtectedMethods ??
                                                         false,
                        LegacyProgrammingLanguageGroup.Python =>
                            src.PythonSettings?.UseAvailablePublicAndProtectedMethods ?? false,
                        _ => src.PmTaintSettings?.UseAvailablePublicAndProtectedMethods ?? false
                    }))
                .ForMember(dest => dest.DownloadDependencies,
                    opt => opt.MapFrom((src, _) => src.Languages.FirstOrDefault() switch
                    {
                        LegacyProgrammingLanguageGroup.DotNet =>
                            src.DotNetSettings?.DownloadDependencies ?? false,
                        LegacyProgrammingLanguageGroup.DotNetCoreForWeb =>
                            src.DotNetSettings?.DownloadDependencies ?? false,
                        LegacyProgrammingLanguageGroup.JavaScript =>
                            src.JavaScriptSettings?.DownloadDependencies ?? false,
                        LegacyProgrammingLanguageGroup.Java => src.JavaSettings?.DownloadDependencies ??
                                                          false,
                        LegacyProgrammingLanguageGroup.Php => src.PhpSettings?.DownloadDependencies ??
                                                         false,
                        LegacyProgrammingLanguageGroup.Python =>
                            src.PythonSettings?.DownloadDependencies ?? false,
                        _ => false
                    }))
                .ForPath(dest => dest.JavaSettings.Parameters, opt => opt.MapFrom(src => src.JavaSettings.Parameters))
                .ForPath(dest => dest.JavaSettings.Version,
                    opt => opt.MapFrom(src => src.JavaSettings.Version))
                .ForPath(dest => dest.JavaSettings.UnpackUserPackages, opt => opt.MapFrom(src => src.JavaSettings.UnpackUserPackages))
                .ForPath(dest => dest.JavaSettings.UserPackagePrefixes, opt => opt.MapFrom(src => src.JavaSettings.UserPackagePrefixes))
                .ForPath(dest => dest.DotNetSettings.ProjectType, opt => opt.MapFrom(src => src.DotNetSettings.ProjectType))
                .ForPath(dest => dest.DotNetSettings.SolutionFile, opt => opt.MapFrom(src => src.DotNetSettings.SolutionFile))
                .ForPath(dest => dest.DotNetSettings.WebSiteFolder, opt => opt.MapFrom(src => src.DotNetSettings.WebSiteFolder))
                .ReverseMap()
                .ForPath(dest => dest.DotNetSettings.LaunchParameters, opt => opt.MapFrom(src => src.LaunchParameters))
                .ForPath(dest => dest.JavaScriptSettings.LaunchParameters, opt => opt.MapFrom(src => src.LaunchParameters))
                .ForPath(dest => dest.JavaSettings.LaunchParameters, opt => opt.MapFrom(src => src.LaunchParameters))
                .ForPath(dest => dest.PhpSettings.LaunchParameters, opt => opt.MapFrom(src => src.LaunchParameters))
                .ForPath(dest => dest.PythonSettings.LaunchParameters, opt => opt.MapFrom(src => src.LaunchParameters))
                .ForPath(dest => dest.PmTaintSettings.LaunchParameters, opt => opt.MapFrom(src => src.LaunchParameters))
                .ForPath(dest => dest.DotNetSettings.UseAvailablePublicAndProtectedMethods, opt => opt.MapFrom(src => src.UseAvailablePublicAndProtectedMethods))
                .ForPath(dest => dest.JavaScriptSettings.UseAvailablePublicAndProtectedMethods, opt => opt.MapFrom(src => src.UseAvailablePublicAndProtectedMethods))
                .ForPath(dest => dest.JavaSettings.UseAvailablePublicAndProtectedMethods, opt => opt.MapFrom(src => src.UseAvailablePublicAndProtectedMethods))
                .ForPath(dest => dest.PhpSettings.UseAvailablePublicAndProtectedMethods, opt => opt.MapFrom(src => src.UseAvailablePublicAndProtectedMethods))
                .ForPath(dest => dest.PythonSettings.UseAvailablePublicAndProtectedMethods, opt => opt.MapFrom(src => src.UseAvailablePublicAndProtectedMethods))
                .ForPath(dest => dest.PmTaintSettings.UseAvailablePublicAndProtectedMethods, opt => opt.MapFrom(src => src.UseAvailablePublicAndProtectedMethods))
                .ForPath(dest => dest.DotNetSettings.DownloadDependencies, opt => opt.MapFrom(src => src.DownloadDependencies))
                .ForPath(dest => dest.JavaScriptSettings.DownloadDependencies, opt => opt.MapFrom(src => src.DownloadDependencies))
                .ForPath(dest => dest.JavaSettings.DownloadDependencies, opt => opt.MapFrom(src => src.DownloadDependencies))
                .ForPath(dest => dest.PhpSettings.DownloadDependencies, opt => opt.MapFrom(src => src.DownloadDependencies))
                .ForPath(dest => dest.PythonSettings.DownloadDependencies, opt => opt.MapFrom(src => src.DownloadDependencies));
            // Convention-only map: members are matched by name with no custom rules.
            CreateMap<Enterprise.Models.PreviousVersion.ProjectWizard.ExtendedProjectSettingsModel, Enterprise.Models.ProjectWizard.ExtendedProjectSettingsModel>();
            
            // Convention maps for per-language settings; both .NET settings types map onto the
            // same previous-version DotNetSettingsModel.
            CreateMap<JavaSettingsModel, Enterprise.Models.PreviousVersion.Scan.Settings.JavaSettingsModel>();
            CreateMap<DotNetSettingsModel, Enterprise.Models.PreviousVersion.Scan.Settings.DotNetSettingsModel>();
            CreateMap<JsaDotNetSettingsModel, Enterprise.Models.PreviousVersion.Scan.Settings.DotNetSettingsModel>();
            // Each language-dependent member below calls GetLanguageWithHighestRating on its own,
            // so the language is recomputed per member but always comes out the same for one
            // source.
            CreateMap<ScanSettingsModel, Enterprise.Models.PreviousVersion.Scan.Settings.ScanSettingsModel>()
                .ForMember(dest => dest.ScanModules, opt => opt.MapFrom(
                    (src, _) =>
                    {
                        // The list is built without removing duplicates: source modules [WhiteBox,
                        // StaticCodeAnalysis] give [StaticCodeAnalysis, StaticCodeAnalysis].
                        var result = new List<ScanModuleType>();
                        
                        foreach (var moduleType in src.ScanModules)
                        {
                            // Most values pass through unchanged; WhiteBox is folded into
                            // StaticCodeAnalysis and Lps is dropped.
                            switch (moduleType)
                            {
                                case Domain.ScanSettings.Enums.ScanModuleType.StaticCodeAnalysis:
                                    result.Add(Domain.ScanSettings.Enums.ScanModuleType.StaticCodeAnalysis);
                                    break;
                                case Domain.ScanSettings.Enums.ScanModuleType.Vcs:
                                    result.Add(Domain.ScanSettings.Enums.ScanModuleType.Vcs);
                                    break;
                                case Domain.ScanSettings.Enums.ScanModuleType.Bai:
                                    result.Add(Domain.ScanSettings.Enums.ScanModuleType.Bai);
                                    break;
                                case Domain.ScanSettings.Enums.ScanModuleType.WhiteBox:
                                    result.Add(Domain.ScanSettings.Enums.ScanModuleType.StaticCodeAnalysis);
                                    break;
                                case Domain.ScanSettings.Enums.ScanModuleType.Pm:
                                    result.Add(Domain.ScanSettings.Enums.ScanModuleType.Pm);
                                    break;
                                case Domain.ScanSettings.Enums.ScanModuleType.Iac:
                                    result.Add(Domain.ScanSettings.Enums.ScanModuleType.Iac);
                                    break;
                                case Domain.ScanSettings.Enums.ScanModuleType.Lps:
                                    break;
                                // Any enum value not listed above makes mapping throw, so a new
                                // module type must get its own case here.
                                default:
                                    throw new ArgumentOutOfRangeException();
                            }
                        }

                        return result;
                    }))
                .ForMember(dest => dest.ProgrammingLanguage, opt => opt.MapFrom((src,_) => GetLanguageWithHighestRating(src)))
                .ForMember(dest => dest.CustomParameters, opt => opt.MapFrom((src, _) =>
                {
                    // JavaScript, Java, the two Php values and the two .NET values read their own
                    // settings block; every other language, including the default, reads
                    // PmTaintSettings.
                    var programmingLanguage = GetLanguageWithHighestRating(src);

                    return programmingLanguage switch
                    {
                        DomainLanguageEnum.JavaScript => src.JavaScriptSettings?.LaunchParameters,
                        DomainLanguageEnum.Java => src.JavaSettings?.LaunchParameters,
                        DomainLanguageEnum.Php or DomainLanguageEnum.PhpLaravel => src.PhpSettings?.LaunchParameters,
                        DomainLanguageEnum.DotNetWeb or DomainLanguageEnum.DotNet => src.DotNetSettings
                            ?.LaunchParameters,
                        _ => src.PmTaintSettings?.LaunchParameters
                    };
                }))
                .ForMember(dest => dest.UsePublicAnalysisMethod,
                    opt => opt.MapFrom((src, _) =>
                    {
                        // Same language dispatch as CustomParameters; a missing settings block
                        // gives false instead of null.
                        var programmingLanguage = GetLanguageWithHighestRating(src);

                        return programmingLanguage switch
                        {
                            DomainLanguageEnum.JavaScript =>
                                src.JavaScriptSettings?.UseAvailablePublicAndProtectedMethods ?? false,
                            DomainLanguageEnum.Java => src.JavaSettings?.UseAvailablePublicAndProtectedMethods ?? false,
                            DomainLanguageEnum.Php or DomainLanguageEnum.PhpLaravel => src.PhpSettings
                                ?.UseAvailablePublicAndProtectedMethods ?? false,
                            DomainLanguageEnum.DotNetWeb or DomainLanguageEnum.DotNet => src.DotNetSettings
                                ?.UseAvailablePublicAndProtectedMethods ?? false,
                            _ => src.PmTaintSettings?.UseAvailablePublicAndProtectedMethods ?? false
                        };
                    }))
                .ForMember(dest => dest.DownloadDependencies, opt => opt.MapFrom((src, _) =>
                {
                    // Unlike the two members above, languages without their own block get false
                    // here instead of a PmTaintSettings value.
                    var programmingLanguage = GetLanguageWithHighestRating(src);

                    return programmingLanguage switch
                    {
                        DomainLanguageEnum.JavaScript => src.JavaScriptSettings?.DownloadDependencies ?? false,
                        DomainLanguageEnum.Java => src.JavaSettings?.DownloadDependencies ?? false,
                        DomainLanguageEnum.Php or DomainLanguageEnum.PhpLaravel => src.PhpSettings
                            ?.DownloadDependencies ?? false,
                        DomainLanguageEnum.DotNetWeb or DomainLanguageEnum.DotNet => src.DotNetSettings
                            ?.DownloadDependencies ?? false,
                        _ => false
                    };
                }))
                .ForMember(dest => dest.UseCustomPmRules, opt => opt.MapFrom((src, _) => src.PmTaintSettings?.UseCustomPmRules ?? false));

            // Languages are converted with the ToProgrammingLanguages extension; the other members
            // map by name.
            CreateMap<ProjectWithScanInfoModel, Enterprise.Models.PreviousVersion.Project.ProjectWithScanInfoModel>()
                .ForMember(
                    dest => dest.Languages,
                    opt => opt.MapFrom(src => src.Languages.ToProgrammingLanguages()));
            #region Issues

            // VulnerableValue comes from Source for Taint issues, from Function for Credentials
            // issues and from VulnerableValue otherwise. Type uses RuleName only for CustomPmRule
            // issues. ScanModule is DataFlowAnalysis only for Taint; every other issue type, Vcs
            // included, becomes StaticCodeAnalysis. VulnerableComponent is filled from the
            // component name and version only for Vcs issues and left at its default otherwise.
            // HasAdditionalConditions is true when AdditionalConditions holds any non-whitespace
            // character.
            CreateMap<Messages.DataContracts.Issue.IssueBaseInfo, VulnerabilityModel>()
                .ForMember(x => x.Language, opt => opt.MapFrom(src => src.Language))
                .ForMember(x => x.VulnerableValue, opt => opt.MapFrom((src, _) => src.IssueType switch
                {
                    Messages.DataContracts.Enums.IssueType.Taint => src.Source,
                    Messages.DataContracts.Enums.IssueType.Credentials => src.Function,
                    _ => src.VulnerableValue
                }))
                .ForMember(x => x.Type, opt => opt.MapFrom((src, _) => 
                    src.IssueType == Messages.DataContracts.Enums.IssueType.CustomPmRule ? src.RuleName : src.Type))
                .ForMember(x => x.ScanModule, opt => opt.MapFrom(p => p.IssueType == Messages.DataContracts.Enums.IssueType.Taint
                    ? ScanModuleGroupType.DataFlowAnalysis
                    : ScanModuleGroupType.StaticCodeAnalysis))
                .ForMember(x => x.VulnerableComponent,
                    opt => opt.MapFrom(p => p.IssueType == Messages.DataContracts.Enums.IssueType.Vcs
                        ? new VulnerableComponentModel
                        {
                            Component = p.ComponentName,
                            Version = p.ComponentVersion,
                        }
                        : default))
                .ForMember(x => x.HasAdditionalConditions, opt => opt.MapFrom(p => !string.IsNullOrWhiteSpace(p.AdditionalConditions)));

            // Uses the same two-way split as the VulnerabilityModel map: Taint issues go to
            // DataFlowAnalysis, all others to StaticCodeAnalysis.
            CreateMap<Enterprise.Models.Issue.VulnerabilityFullModel, Enterprise.Models.PreviousVersion.Issue.VulnerabilityFullModel>()
                .ForMember(dest => dest.ScanModule,
                    opt => opt.MapFrom(src =>
                        src.IssueType == Messages.DataContracts.Enums.IssueType.Taint 
                            ? ScanModuleGroupType.DataFlowAnalysis
                            : ScanModuleGroupType.StaticCodeAnalysis));
            #endregion
            
            
            // Report maps run from the previous-version models to the current ones, the reverse
            // direction of most maps above.
            CreateMap<ReportGenerateModel, Enterprise.Models.Report.ReportGenerateModel>();
            
            CreateMap<UserReportParametersModel, Enterprise.Models.Report.UserReportParametersModel>();
            
            // The old filter has two nullable flags where the current one has a module list;
            // Languages is ignored and stays at the destination's default.
            CreateMap<UserReportFiltersModel, Enterprise.Models.Report.UserReportFiltersModel>()
                .ForMember(dest => dest.ScanModules, opt => opt.MapFrom<IEnumerable<ScanModuleType>>((src, dest) =>
                {
                    // With both flags null or false the list stays empty; with both true it holds
                    // Pm, Iac, StaticCodeAnalysis, Vcs and Bai, in that order.
                    var result = new List<ScanModuleType>();
                    // Null and false are treated alike: neither adds a module.
                    if (src.WithFoundByWhiteBoxModules != null)
                    {
                        if (src.WithFoundByWhiteBoxModules.Value)
                        {
                            result.Add(ScanModuleType.Pm);
                            result.Add(ScanModuleType.Iac);
                            result.Add(ScanModuleType.StaticCodeAnalysis);
                            result.Add(ScanModuleType.Vcs);
                        }
                    }
                    
                    // Bai is the only module added for the second flag.
                    if (src.WithFoundByBlackBoxModules != null)
                    {
                        if (src.WithFoundByBlackBoxModules.Value)
                        {
                            result.Add(ScanModuleType.Bai);
                        }
                    }

                    return result;
                }))
                .ForMember(dest => dest.Languages, opt => opt.Ignore());
        }

        /// <summary>
        /// Obtain programming language with the highest rating
        /// </summary>
        /// <param name="src">source</param>
        /// <returns>programming language</returns>
        private DomainLanguageEnum GetLanguageWithHighestRating(ScanSettingsModel src)
        {
            // Sorts the distribution by rating, highest first, and keeps only keys that are among
            // the selected languages; if the distribution rates A at 70 and B at 30 but only B is
            // selected, B is chosen. When no key matches, FirstOrDefault yields the key type's
            // default, which is still passed to ToProgrammingLanguagesCollection, and the first
            // element of that collection is returned. The selected-language set is rebuilt for
            // each distribution entry tested.
            return src.LangPercentDistribution
                .OrderByDescending(x => x.Value)
                .Select(x => x.Key)
                .Where(x=> src.ProgrammingLanguages.ToHashSet().Contains(x))
                .FirstOrDefault()
                .ToProgrammingLanguagesCollection()
                .FirstOrDefault();
        }
	}
}
