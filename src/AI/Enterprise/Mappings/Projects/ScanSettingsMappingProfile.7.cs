/*
 * Maps the Enterprise scan-settings models onto the ScanSettings contract and back, and adds an
 * extension that stamps project identity onto a mapped result. The ScanSettingsModel map is the
 * root of a chain: BaseScanSettingsModel includes it, and the DotNet, JavaScript, Java, Ruby, Go,
 * Pygrep, PHP and Python maps include the base, so a rule added to the root reaches all of them.
 * Language blocks, report fields and mail recipients are written only when supplied, which lets a
 * map onto an existing ScanSettings keep values the model leaves out. Smaller maps rename fields
 * for black-box, SCA, HPT, Ada and report settings.
 */
using System;
using System.Linq;
using AI.Domain.ScanSettings.Enums;
using AI.Enterprise.Models;
using AI.Enterprise.Models.ProjectWizard;
using AI.Enterprise.Models.ProjectWizard.ProjectSettingsModelItems;
using AI.Enterprise.Models.Scan.Settings;
using AI.Enterprise.Models.Scan.Settings.ASCA;
using AI.Enterprise.Models.Scan.Settings.BlackBox;
using AI.Enterprise.Models.Scan.Settings.DiAST;
using AI.Enterprise.Models.Scan.Settings.GoSAST;
using AI.Enterprise.Models.Scan.Settings.GoSettings;
using AI.Enterprise.Models.Scan.Settings.JavaScriptSAST;
using AI.Enterprise.Models.Scan.Settings.JavaScriptSettings;
using AI.Enterprise.Models.Scan.Settings.JavaSAST;
using AI.Enterprise.Models.Scan.Settings.JavaSettings;
using AI.Enterprise.Models.Scan.Settings.PhpSAST;
using AI.Enterprise.Models.Scan.Settings.PhpSettings;
using AI.Enterprise.Models.Scan.Settings.PmRules;
using AI.Enterprise.Models.Scan.Settings.PmTaint;
using AI.Enterprise.Models.Scan.Settings.PygrepSAST;
using AI.Enterprise.Models.Scan.Settings.PygrepSettings;
using AI.Enterprise.Models.Scan.Settings.PythonSAST;
using AI.Enterprise.Models.Scan.Settings.PythonSettings;
using AI.Enterprise.Models.Scan.Settings.RubySAST;
using AI.Enterprise.Models.Scan.Settings.RubySettings;
using AI.Enterprise.Models.Scan.Settings.Sca;
using AI.Enterprise.Models.Scan.Settings.SecurityValidation;
using AI.Enterprise.Notifications.Messages.Mapping;
using AI.Enterprise.PmRulesImport.Extensions;
using AutoMapper;
using Messages.AI2;
using Messages.DataContracts;
using Messages.DataContracts.Enums;
using Messages.DataContracts.Enums.Extensions;
using Messages.DataContracts.ScanSettings;
using Messages.DataContracts.ScanSettings.Settings;
using Messages.Exceptions;
using Messages.Extensions;
using ProgrammingLanguages = Messages.DataContracts.ScanSettings.ProgrammingLanguages;

namespace AI.Enterprise.Mappings.Projects;

public class ScanSettingsMappingProfile : Profile
{
    public ScanSettingsMappingProfile()
    {
        // Two switches are derived rather than copied. EnableIScan needs the DotNetCSharpAst
        // module and a DotNet bit in the app type built from modules and languages; EnablePmTaint
        // needs DotNet in that app type and in the app type of the languages alone, plus the
        // PmTaint module. For example, DotNet languages with PmTaint but without DotNetCSharpAst
        // give EnableIScan false, and EnablePmTaint true when both app types carry the DotNet
        // flag. The three PmTaint fields are set by ForPath one at a time, so other
        // PmTaintSettings members are not written by this map.
        CreateMap<ScanSettingsModel, ScanSettings>()
#pragma warning disable CS0618 // Type or member is obsolete
            .ForMember(dest => dest.BlackBoxSettings, opt =>
            {
                // A null language block leaves the destination member at its current value. Each
                // language's options are therefore only set when they were supplied.
                opt.PreCondition(src => src.BlackBoxSettings is not null);
                opt.MapFrom(src => src.BlackBoxSettings);
            })
            .ForMember(s => s.DotNetSettings, opt =>
            {
                opt.PreCondition(src => src.DotNetSettings is not null);
                opt.MapFrom(src => src.DotNetSettings);
            })
            .ForMember(dest => dest.JavaScriptSettings, opt =>
            {
                opt.PreCondition(src => src.JavaScriptSettings is not null);
                opt.MapFrom(src => src.JavaScriptSettings);
            })
            .ForMember(dest => dest.JavaSettings, opt =>
            {
                opt.PreCondition(src => src.JavaSettings is not null);
                opt.MapFrom(src => src.JavaSettings);
            })
            .ForMember(dest => dest.PhpSettings, opt =>
            {
                opt.PreCondition(src => src.PhpSettings is not null);
                opt.MapFrom(src => src.PhpSettings);
            })
            .ForMember(dest => dest.PythonSettings, opt =>
            {
                opt.PreCondition(src => src.PythonSettings is not null);
                opt.MapFrom(src => src.PythonSettings);
            })
            .ForMember(dest => dest.RubySettings, opt =>
            {
                opt.PreCondition(src => src.RubySettings is not null);
                opt.MapFrom(src => src.RubySettings);
            })
            .ForMember(dest => dest.GoSettings, opt =>
            {
                opt.PreCondition(src => src.GoSettings is not null);
                opt.MapFrom(src => src.GoSettings);
            })
            .ForMember(dest => dest.PygrepSettings, opt =>
            {
                opt.PreCondition(src => src.PygrepSettings is not null);
                opt.MapFrom(src => src.PygrepSettings);
            })
            .ForMember(dest => dest.ScaSettings, opt =>
            {
                opt.PreCondition(src => src.ScaSettings is not null);
                // SCA settings get the same null guard; the ScaSettingsModel map below then
                // decides how its flags are read.
                opt.MapFrom(src => src.ScaSettings);
            })
            .ForPath(dest => dest.CommonSettings.EnableIScan,
                opt => opt.MapFrom(src =>
                    src.ScanModules.Contains(ScanModuleType.DotNetCSharpAst) &&
                    src.ScanModules.ToScanAppType(src.ProgrammingLanguages.ToProgrammingLanguages())
                        .HasFlag(ScanAppType.DotNet)))
            .ForPath(dest => dest.CommonSettings.EnablePmTaint,
                opt => opt.MapFrom(src =>
                    src.ScanModules.ToScanAppType(src.ProgrammingLanguages.ToProgrammingLanguages())
                        .HasFlag(ScanAppType.DotNet) &&
                    src.ProgrammingLanguages.ToScanAppType().HasFlag(ScanAppType.DotNet) &&
                    src.ScanModules.Contains(ScanModuleType.PmTaint)))
            .ForPath(dest => dest.PmTaintSettings.LaunchParameters,
                opt => opt.MapFrom(src => src.PmTaintSettings.LaunchParameters))
            .ForPath(dest => dest.PmTaintSettings.UseAvailablePublicAndProtectedMethods,
                opt => opt.MapFrom(src => src.PmTaintSettings.UseAvailablePublicAndProtectedMethods))
            .ForPath(dest => dest.PmTaintSettings.UseCustomPmRules,
                opt => opt.MapFrom(src => src.PmTaintSettings.UseCustomPmRules))
            .AfterMap((src, dest) =>
            {
                // Empty or null recipients leave any existing mail parameters untouched.
                // Recipients are never cleared by this map.
                if (string.IsNullOrEmpty(src.ReportEmailRecipients))
                {
                    return;
                }

                // Reuses existing mail parameters so only the recipients are overwritten.
                // CommonSettings is expected to exist here because the ForPath mappings above
                // create it.
                dest.CommonSettings.ReportMailSenderParameters ??=
                    new ReportMailSenderParameters();
                // The recipients string is stored exactly as given; nothing here splits or checks
                // it.
                dest.CommonSettings.ReportMailSenderParameters.EmailRecipients =
                    src.ReportEmailRecipients;
            });
#pragma warning restore CS0618 // Type or member is obsolete

        // Black-box settings are never taken from an update model.
        CreateMap<ProjectSettingsUpdateModel, ExtendedProjectSettingsModel>()
            .ForMember(dest => dest.BlackBoxSettings, opt => opt.Ignore());

        // Each flat model value goes to the contract member with the Setting suffix, crawler and
        // HTTP-auth credentials included, copied as given with no trimming or defaults; other
        // members are matched by name.
        CreateMap<BlackBoxSettingsModel, BlackBoxSettings>()
            .ForMember(dest => dest.BlackBoxDevelopersSentSetting, opt =>
                opt.MapFrom(scanSettings => scanSettings.BlackBoxDevelopersSent))
            .ForMember(dest => dest.BlackBoxMutationSetting, opt =>
                opt.MapFrom(scanSettings => scanSettings.BlackBoxMutation))
            .ForMember(dest => dest.BlackBoxWorkflowSetting, opt =>
                opt.MapFrom(scanSettings => scanSettings.BlackBoxWorkflow))
            .ForMember(dest => dest.MaximumCrawledTimeSetting, opt =>
                opt.MapFrom(scanSettings => scanSettings.MaximumCrawledTime))
            .ForMember(dest => dest.CrawlerPasswordDataSetting, opt =>
                opt.MapFrom(scanSettings => scanSettings.CrawlerPassword))
            .ForMember(dest => dest.CrawlerUserNameDataSetting, opt =>
                opt.MapFrom(scanSettings => scanSettings.CrawlerUserName))
            .ForMember(dest => dest.HttpAuthUsernameSetting, opt =>
                opt.MapFrom(scanSettings => scanSettings.HttpAuthUsername))
            .ForMember(dest => dest.HttpAuthPasswordSetting, opt =>
                opt.MapFrom(scanSettings => scanSettings.HttpAuthPassword));

        // Inherits the member rules of the ScanSettingsModel map, so preconditions and derived
        // switches apply to the base model too.
        CreateMap<BaseScanSettingsModel, ScanSettings>()
            .IncludeBase<ScanSettingsModel, ScanSettings>()
            .ReverseMap();

        // The read direction is a separate map with no member rules, so the preconditions, derived
        // switches and recipient handling of the write map do not run here; members are matched by
        // name only.
        CreateMap<ScanSettings, ScanSettingsModel>();

        // Each language map reuses the base rules. ReverseMap also allows reading the contract
        // back into the web model.
        CreateMap<DotNetSettingsModel, DotNetSettings>()
            .IncludeBase<BaseScanSettingsModel, ScanSettings>()
            .ReverseMap();

        CreateMap<JavaScriptSettingsModel, JavaScriptSettings>()
            .IncludeBase<BaseScanSettingsModel, ScanSettings>()
            .ReverseMap();

        CreateMap<JavaSettingsModel, JavaSettings>()
            .IncludeBase<BaseScanSettingsModel, ScanSettings>()
            .ReverseMap();

        CreateMap<RubySettingsModel, RubySettings>()
            .IncludeBase<BaseScanSettingsModel, ScanSettings>()
            .ReverseMap();

        CreateMap<GoSettingsModel, GoSettings>()
            .IncludeBase<BaseScanSettingsModel, ScanSettings>()
            .ReverseMap();

        CreateMap<PygrepSettingsModel, PygrepSettings>()
            .IncludeBase<BaseScanSettingsModel, ScanSettings>()
            .ReverseMap();

        CreateMap<PhpSettingsModel, PhpSettings>()
            .IncludeBase<BaseScanSettingsModel, ScanSettings>()
            .ReverseMap();

        CreateMap<PythonSettingsModel, PythonSettings>()
            .IncludeBase<BaseScanSettingsModel, ScanSettings>()
            .ReverseMap();

        // SVR is read from its nested settings object, while SVDB comes from a flat flag.
        CreateMap<ScaSettingsModel, ScaSettings>()
            .ForMember(dest => dest.SvrEnabled, opt => opt.MapFrom(src => src.SvrSettings.IsEnabled))
            .ForMember(dest => dest.SvdbEnabled, opt => opt.MapFrom(src => src.SvdbIsEnabled));

        // Both HPT maps rename IsEnabled to the contract's analysis-specific flag; other members
        // are matched by name.
        CreateMap<HptWebAnalyzeSettingsModel, HptWebAnalyzeSettings>()
            .ForMember(dest => dest.WebAnalyzeEnabled, opt => opt.MapFrom(src => src.IsEnabled));
        
        CreateMap<HptNetworkAnalyzeSettingsModel, HptNetworkAnalyzeSettings>()
            .ForMember(dest => dest.NetworkAnalyzeEnabled, opt => opt.MapFrom(src => src.IsEnabled));

        // ScanModuleTypes of the update model become ScanModules, and ReverseMap pairs them back
        // for reading.
        CreateMap<ScanModuleUpdateModel, ScanSettingsModel>()
            .ForMember(dest => dest.ScanModules, opt => opt.MapFrom(src => src.ScanModuleTypes))
            .ReverseMap();
        
        // CommonSettings is ignored as a whole member so only the ForPath entries below reach it,
        // each writing one field and leaving the rest of an existing CommonSettings alone.
        // PublishReportEnabled is excluded outright. Deletion days and retention are written only
        // when non-null, so mapping a model whose ReportDeletionDays is null onto existing
        // settings that hold 30 leaves 30 in place.
        CreateMap<ReportSettingsModel, ScanSettings>()
            .ForMember(dest => dest.CommonSettings, opt => opt.Ignore())
            .ForPath(dest => dest.CommonSettings.ReportInPdfEnabled,
                opt => opt.MapFrom(src => src.ReportSettings.AxxonReportInPdfEnabled))
            .ForPath(dest => dest.CommonSettings.ReportInRtfEnabled,
                opt => opt.MapFrom(src => src.ReportSettings.AxxonReportInRtfEnabled))
            .ForPath(dest => dest.CommonSettings.PublishReportEnabled, opt => opt.Ignore())
            .ForPath(dest => dest.CommonSettings.PublishAnalysisResults,
                opt => opt.MapFrom(src => src.ReportSettings.PublishAnalysisResults))
            .ForPath(dest => dest.CommonSettings.ReportMailSenderEnabled,
                opt => opt.MapFrom(src => src.ReportSettings.ReportMailSenderEnable))
            .ForPath(dest => dest.CommonSettings.DeleteReportsDaysAfter,
                opt => opt.PreCondition(x => x.ReportSettings.ReportDeletionDays is not null)
                    .MapFrom(src => src.ReportSettings.ReportDeletionDays))
            .ForPath(dest => dest.CommonSettings.ReportRetention, opt =>
                opt.PreCondition(x => x.ReportSettings.ReportRetention is not null)
                    .MapFrom(src => src.ReportSettings.ReportRetention))
            .ForPath(dest => dest.CommonSettings.ReportTypes,
                opt => opt.MapFrom(src => src.ReportSettings.ReportTypes))
            .ForPath(dest => dest.CommonSettings.ReportTasks, opt =>
                opt.MapFrom(src => src.ReportSettings.ReportTasks))
            .AfterMap((src, dest, _) =>
            {
                // Same recipient rule as the ScanSettingsModel map. Empty recipients keep the
                // current mail parameters.
                if (string.IsNullOrEmpty(src.ReportEmailRecipients))
                {
                    // An empty string counts the same as null, so a report update cannot clear the
                    // recipients either.
                    return;
                }

                dest.CommonSettings.ReportMailSenderParameters ??=
                    new ReportMailSenderParameters();
                dest.CommonSettings.ReportMailSenderParameters.EmailRecipients =
                    src.ReportEmailRecipients;
            });
        
        // The whole update model is the source for the nested ReportSettings.
        CreateMap<DeleteReportsSettingsUpdateModel, ReportSettingsModel>()
            .ForMember(destination => destination.ReportSettings, opt => 
                opt.MapFrom(source => source))
            .ReverseMap();
        
        // Ada execution flags have different names on each side. ForPath pairs them and ReverseMap
        // maps them back.
        CreateMap<AdaSettingsModel, AdaSettings>()
            .ForPath(destination => destination.Execution.EnableParallelTasks,
                opt => opt.MapFrom(source => source.Execution.AdaParallelTask))
            .ForPath(destination => destination.Execution.DoNotRedistributeExecutables,
                opt => opt.MapFrom(source => source.Execution.AdaDoNotRedistributeExecutables))
            .ForPath(destination => destination.Execution.NotStopAfterNewIssuesFound,
                opt => opt.MapFrom(source => source.Execution.AdaIgnoreNewIssues))
            .ForPath(destination => destination.Execution.MultiExecutionServer, opt =>
                opt.MapFrom(source => source.Execution.AdaMultiExecutionGroup))
            .ReverseMap();

        // Members are filled by name before the AfterMap runs, so the AfterMap sees the copied
        // languages and may replace them. For example, languages equal to 0 with modules selected
        // end up as the languages of the app type those modules produce. The reverse direction
        // ignores every language block, SCA, Baseline and ReportSettings, so reading a
        // ScanSettingsModel into the extended model leaves those members at their default or
        // existing values.
        CreateMap<ExtendedProjectSettingsModel, ScanSettingsModel>()
            .AfterMap((source, destination, _) =>
            {
                // Runs after the destination is filled and rewrites the destination's languages,
                // not the source's. It only runs when the languages are present and equal 0 or
                // FileFlow and scan modules exist. Null languages fail the pattern and are left as
                // they are.
                if (source is not { ProgrammingLanguages.Value: 0 or ProgrammingLanguages.FileFlow } || 
                    source.ScanModules is null)
                {
                    // Any other language value, or a missing module list, keeps whatever the
                    // name-based mapping set.
                    return;
                }

                // Re-derives the languages from the selected modules, seeded with the current
                // value. This turns an unset or FileFlow-only value into concrete languages.
                destination.ProgrammingLanguages = source.ScanModules.ToScanAppType(source.ProgrammingLanguages)
                    .ToProgrammingLanguages();
            })
            .ReverseMap()
            .ForMember(source => source.BlackBoxSettings, opt => opt.Ignore())
            .ForMember(source => source.JavaSettings, opt => opt.Ignore())
            .ForMember(source => source.JavaScriptSettings, opt => opt.Ignore())
            .ForMember(source => source.GoSettings, opt => opt.Ignore())
            .ForMember(source => source.DotNetSettings, opt => opt.Ignore())
            .ForMember(source => source.PhpSettings, opt => opt.Ignore())
            .ForMember(source => source.PythonSettings, opt => opt.Ignore())
            .ForMember(source => source.PygrepSettings, opt => opt.Ignore())
            .ForMember(source => source.RubySettings, opt => opt.Ignore())
            .ForMember(source => source.ScaSettings, opt => opt.Ignore())
            .ForMember(source => source.Baseline, opt => opt.Ignore())
            .ForMember(source => source.ReportSettings, opt => opt.Ignore());
    }
}

/// <summary>
/// Wraps IMapper.Map so callers pass a project Id and an optional name along with the settings.
/// TDestination is limited to DefaultProjectSettingsModel so Name and Id are known to exist on the
/// result. The mapper must have a map from ScanSettings to the chosen TDestination, or Map throws.
/// </summary>
public static class ScanSettingsMappingProfileExtension
{
    /// <summary>
    /// Maps <see cref="ScanSettings"/> to a specified destination type and updates project name and Id.
    /// </summary>
    public static TDestination? Map<TDestination>(this IMapper mapper, ScanSettings scanSettings, Guid projectId, string? name = null)
        where TDestination : DefaultProjectSettingsModel
    {
        // The per-call AfterMap applies only to this call. It adds the project identity on top of
        // the profile's map for TDestination.
        return mapper.Map<ScanSettings, TDestination>(scanSettings, opt => opt.AfterMap((src, dest) =>
        {
            // A null ScanSettings maps to a null destination, so there is nothing to stamp.
            if (dest is null)
            {
                return;
            }

            // An explicit name wins over the one stored in the settings. Passing null keeps
            // src.Name.
            dest.Name = name ?? src.Name;
            // The Id always comes from the argument, whatever the settings contain.
            dest.Id = projectId;
        }));
    }
}
