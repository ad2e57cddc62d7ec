/*
 * Sets up AutoMapper maps between scan-settings data contracts and the project wizard and settings
 * models, in both directions. Scan settings are flattened into view models: CommonSettings fields
 * are lifted to top-level members, and languages are converted to legacy language groups. Wizard
 * models are turned back into PmTaint settings or full scan settings. Several members take the
 * whole source object (MapFrom(src => src)), so the nested maps further down supply how those
 * nested models get filled. The only ordered step is the AfterMap on the reverse create-project
 * map, which runs after member mapping and rewrites the scan app type flags.
 */
using AI.Domain.ScanSettings.Enums;
using AI.Enterprise.Models.Extensions;
using AI.Enterprise.Models.ProjectWizard;
using AI.Enterprise.Models.ProjectWizard.ProjectSettingsModelItems;
using AI.Enterprise.Models.ProjectWizard.ProjectSettingsModelItems.Source;
using AI.Enterprise.Models.Scan.Settings;
using AI.Enterprise.Models.Scan.Settings.BlackBox;
using AI.Enterprise.Models.Settings.UserOptions;
using AutoMapper;
using Messages.DataContracts.Enums;
using Messages.DataContracts.Enums.Extensions;
using Messages.DataContracts.PmTaint;
using Messages.DataContracts.ScanSettings.Settings;
using Messages.DataContracts.VFS.Enums;
using System;
using System.Linq;

namespace AI.Enterprise.Mappings.Projects
{
    /// <summary>
    /// AutoMapper profile holding no state of its own; all map rules are registered once, in the
    /// constructor, when the profile is loaded.
    /// </summary>
    public class ScanSettingsMappingProfile : Profile
    {
        /// <summary>
        /// Each CreateMap call adds one source/destination pair, and the chained ForMember, ForPath
        /// and ReverseMap calls refine only that pair.
        /// </summary>
        public ScanSettingsMappingProfile()
        {
            CreateMap<Messages.DataContracts.ScanSettings.ScanSettings, ProjectSettingsUpdatedModel>()
                .ForMember(dest => dest.SkipGitIgnoreFiles,
                    opt =>
                        opt.MapFrom(src => src.CommonSettings.SkipGitIgnoreFiles))
                .ForMember(dest => dest.SourceControlSettings,
                    opt =>
                        opt.MapFrom(src => src.CommonSettings.SourceControlSettings))
                .ForMember(dest => dest.SourceType,
                    opt =>
                        opt.MapFrom(src => src.CommonSettings.SourceSettings.SourceType))
                .ForMember(dest => dest.IsHidePathAndUser,
                    opt =>
                        opt.MapFrom(src => src.CommonSettings.SourceSettings.IsHidePathAndUser))
                .ForMember(dest => dest.ProjectSettingsName,
                    opt =>
                        opt.MapFrom(src => src.Name))
                .ForMember(dest => dest.WhiteBoxSettings,
                    opt =>
                        opt.MapFrom(src => src))
                .ForMember(dest => dest.PygrepSettings,
                    opt =>
                        opt.MapFrom(src => src.PygrepSettings))
                .ForMember(dest => dest.MailingSettings,
                    opt =>
                        opt.MapFrom((src, _) => new MailingProjectSettingsModel()
                        {
                            Enabled = src.CommonSettings.SendEmailWithReportsAfterScan,
                            MailProfileId = src.CommonSettings.ReportMailSenderParameters?.MailProfileId,
                            EmailRecipients = src.CommonSettings.ReportMailSenderParameters?.EmailRecipients != null
                                ? src.CommonSettings.ReportMailSenderParameters.EmailRecipients.Split(",")
                                : Array.Empty<string>()
                        }))
                .ForMember(dest => dest.Languages,
                    opt =>
                        opt.MapFrom(src => src.CommonSettings.ProgrammingLanguages.ToLegacyProgrammingLanguageGroups().ToArray()))
                .ForMember(dest => dest.SourceSettings, opt => opt.MapFrom((src, _) => src.CommonSettings.SourceSettings?.SourceType switch
                {
                    SourceType.FileSystem => new ProjectLocalFilesSourceModel { ScanTargetName = src.CommonSettings.SourceSettings.ScanTargetName },
                    SourceType.File => new ProjectLocalFilesSourceModel { ScanTargetName = src.CommonSettings.SourceSettings.ScanTargetName },
                    _ => null
                }))
                .ForMember(dest => dest.JavaScriptSettings,
                    opt =>
                        opt.MapFrom(src => src.JavaScriptSettings))
                .ForMember(dest => dest.PmTaintSettings,
                    opt =>
                        opt.MapFrom(src => new PmTaintSettings
                        {
                            UseAvailablePublicAndProtectedMethods = src.PmTaintSettings.UseAvailablePublicAndProtectedMethods,
                            Environment = src.PmTaintSettings.Environment,
                            LaunchParameters = src.PmTaintSettings.LaunchParameters,
                            UseOriginalSeverities = src.PmTaintSettings.UseOriginalSeverities,
                            SkipScan = src.PmTaintSettings.SkipScan,
#pragma warning disable CS0618
                            BypassUpdate = src.PmTaintSettings.BypassUpdate,
#pragma warning restore CS0618
                            UseSCAEngine = src.PmTaintSettings.UseSCAEngine
                        }));

            // Fills PmTaint settings from the wizard model. SkipScan and BypassUpdate are ignored,
            // so when mapping onto an existing instance they keep their current values.
            // UseSCAEngine needs static code analysis switched on and either a PmTaint language or
            // JavaScript with taint analysis (&& binds tighter than ||). For example, Languages
            // [JavaScript] with UseTaintAnalysis true gives true when StaticCodeAnalysisEnabled is
            // true and false when it is false. UsePmEngine follows PatternMatchingEnabled alone.
            CreateMap<ProjectSettingsUpdatedModel, PmTaintSettings>()
                .ForMember(dest => dest.UseAvailablePublicAndProtectedMethods,
                    opt =>
                        opt.MapFrom(src => src.PmTaintSettings.UseAvailablePublicAndProtectedMethods))
                .ForMember(dest => dest.LaunchParameters,
                    opt =>
                        opt.MapFrom(src => src.PmTaintSettings.LaunchParameters))
                .ForMember(dest => dest.SkipScan,
                    opt =>
                        opt.Ignore())

#pragma warning disable CS0618
                .ForMember(dest => dest.BypassUpdate,
                    opt =>
                        opt.Ignore())
#pragma warning restore CS0618

                .ForMember(dest => dest.UseSCAEngine,
                    opt =>
                        opt.MapFrom(src => (src.Languages.ToProgrammingLanguages().HasPmTaintLanguage() ||
                                            src.Languages.Contains(LegacyProgrammingLanguageGroup.JavaScript) && src.JavaScriptSettings != null && src.JavaScriptSettings.UseTaintAnalysis) &&
                                           src.WhiteBoxSettings.StaticCodeAnalysisEnabled))
                .ForMember(dest => dest.UsePmEngine,
                    opt =>
                        opt.MapFrom(src => src.WhiteBoxSettings.PatternMatchingEnabled));

            // SourceUpdateInfo is null when the scan settings have no SourceSettings. UpdaterInfo
            // is null when no updater is recorded; otherwise its Username is copied into UserName.
            CreateMap<Messages.DataContracts.ScanSettings.ScanSettings, ProjectSettingsModel>()
                .ForMember(dest => dest.SourceUpdateInfo,
                    opt =>
                        opt.MapFrom((src, _) =>
                            src.CommonSettings.SourceSettings == null
                                ? null
                                : new ProjectSourceUpdateInfoModel
                                {
                                    LastDateTimeUpdate = src.CommonSettings.SourceSettings.LastDateTimeUpdate,
                                    UpdaterInfo = src.CommonSettings.SourceSettings.UpdaterInfo != null
                                        ? new UpdaterInfoModel
                                        {
                                            Email = src.CommonSettings.SourceSettings.UpdaterInfo.Email,
                                            TokenName = src.CommonSettings.SourceSettings.UpdaterInfo.TokenName,
                                            UserName = src.CommonSettings.SourceSettings.UpdaterInfo.Username
                                        }
                                        : null
                                }));

            // Forward direction: Id is left unset, WhiteBox is built from the whole scan settings,
            // BlackBoxEnabled reads the ScanServer flag, and BlackBoxSettings is always a new
            // default model. Reverse direction: CommonSettings.Name is the Id in "N" format (32
            // hex digits, no hyphens), languages are converted back, and IsFileSystemScanSupported
            // reads the Filesystem flag of the white-box ScanAppType.
            CreateMap<Messages.DataContracts.ScanSettings.ScanSettings, CreateProjectSettingsModel>()
                .ForMember(dest => dest.Id,
                    opt =>
                        opt.Ignore())
                .ForMember(dest => dest.Name,
                    opt =>
                        opt.MapFrom(src => src.Name))
                .ForMember(dest => dest.WhiteBox,
                    opt =>
                        opt.MapFrom(src => src))
                .ForMember(dest => dest.Site,
                    opt =>
                        opt.MapFrom(src => src.CommonSettings.Site))
                .ForMember(dest => dest.BlackBoxEnabled,
                    opt =>
                        opt.MapFrom(src => src.CommonSettings.ScanAppType.HasFlag(ScanAppType.ScanServer)))
                .ForMember(dest => dest.Languages,
                    opt =>
                        opt.MapFrom(src => src.CommonSettings.ProgrammingLanguages.ToLegacyProgrammingLanguageGroups().ToArray()))
                .ForMember(dest => dest.BlackBoxSettings,
                    opt =>
                        opt.MapFrom((_, _) => new BlackBoxSettingsModel()))
                .ReverseMap()
                .ForPath(dest => dest.CommonSettings.Name,
                    opt =>
                        opt.MapFrom(src => src.Id.ToString("N")))
                .ForPath(dest => dest.CommonSettings.ProgrammingLanguages,
                    opt =>
                        opt.MapFrom(src => src.Languages.ToProgrammingLanguages()))
                .ForPath(dest => dest.CommonSettings.IsFileSystemScanSupported,
                    opt =>
                        opt.MapFrom(src => src.WhiteBox.ScanAppType.HasFlag(ScanAppType.Filesystem)))
                .AfterMap((src, dest) =>
                {
                    // Derives the flags from the white-box settings and chosen languages with meta
                    // and shared-files options on. Because this runs after member mapping, it
                    // overrides any ScanAppType that member mapping wrote.
                    var scanAppType = src.WhiteBox.ToScanAppType(src.Languages, metaEnabled: true, shareFilesEnabled: true);
                    // The wizard's BlackBoxEnabled switch alone decides the ScanServer bit,
                    // whatever the white-box settings produced.
                    if (src.BlackBoxEnabled)
                    {
                        // OR sets only the ScanServer bit and leaves the other flags as they are.
                        scanAppType |= ScanAppType.ScanServer;
                    }
                    else
                    {
                        // AND with the complement clears only ScanServer; for example,
                        // Filesystem|ScanServer becomes Filesystem.
                        scanAppType &= ~ScanAppType.ScanServer;
                    }

                    // Written last, so the final value always reflects both the white-box settings
                    // and the black-box switch.
                    dest.CommonSettings.ScanAppType = scanAppType;
                });

            // Each WhiteBoxSettingsModel member is configured to map from the whole create-project
            // model.
            CreateMap<CreateProjectSettingsModel, WhiteBoxSettingsModel>()
                .ForAllMembers(item => item.MapFrom(src => src));

            // Flattens PmTaint settings into Pm-prefixed view fields, with the obsolete
            // BypassUpdate read under a muted warning. The mail sender model carries only the
            // profile id, which is null when there are no mail sender parameters.
            CreateMap<Messages.DataContracts.ScanSettings.ScanSettings, GeneralSettingViewModel>()
                .ForMember(dest => dest.PmTaintLaunchParameters,
                    opt =>
                        opt.MapFrom(src => src.PmTaintSettings.LaunchParameters))
                .ForMember(dest => dest.PmTaintSkipScan,
                    opt =>
                        opt.MapFrom(src => src.PmTaintSettings.SkipScan))
                .ForMember(dest => dest.PmTaintUseOriginalSeverities,
                    opt =>
                        opt.MapFrom(src => src.PmTaintSettings.UseOriginalSeverities))
                .ForMember(dest => dest.PmTaintEnvironment,
                    opt =>
                        opt.MapFrom(src => src.PmTaintSettings.Environment))

#pragma warning disable CS0618
                .ForMember(dest => dest.BypassUpdate,
                    opt =>
                        opt.MapFrom(src => src.PmTaintSettings.BypassUpdate))
#pragma warning restore CS0618

                .ForMember(dest => dest.PmTaintAvailablePublicAndProtectedMethods,
                    opt =>
                        opt.MapFrom(src => src.PmTaintSettings.UseAvailablePublicAndProtectedMethods))
                .ForMember(dest => dest.UseSCAEngine,
                    opt =>
                        opt.MapFrom(src => src.PmTaintSettings.UseSCAEngine))
                .ForMember(dest => dest.GeneralSettingMailSender,
                    opt =>
                        opt.MapFrom(src => new GeneralSettingMailSenderModel()
                        {
                            MailProfileId = src.CommonSettings.ReportMailSenderParameters != null
                                ? src.CommonSettings.ReportMailSenderParameters.MailProfileId
                                : (Guid?)null
                        }));

            // Copies same-named members from the full settings model into the update model, with
            // PmTaint and nested settings passed on as whole objects.
            CreateMap<ProjectSettingsModel, ProjectSettingsUpdatedModel>()
                .ForMember(dest => dest.PygrepSettings,
                    opt =>
                        opt.MapFrom(src => src.PygrepSettings))
                .ForMember(dest => dest.MailingSettings,
                    opt =>
                        opt.MapFrom(src => src.MailingSettings))
                .ForMember(dest => dest.JavaScriptSettings,
                    opt =>
                        opt.MapFrom(src => src.JavaScriptSettings))
                .ForMember(dest => dest.ProjectSettingsName,
                    opt =>
                        opt.MapFrom(src => src.ProjectSettingsName))
                .ForMember(dest => dest.Languages,
                    opt =>
                        opt.MapFrom(src => src.Languages))
                .ForMember(dest => dest.SourceSettings,
                    opt =>
                        opt.MapFrom(src => src.SourceSettings))
                .ForMember(dest => dest.SourceType,
                    opt =>
                        opt.MapFrom(src => src.SourceType))
                .ForMember(dest => dest.IsHidePathAndUser,
                    opt =>
                        opt.MapFrom(src => src.IsHidePathAndUser))
                .ForMember(dest => dest.SourceControlSettings,
                    opt => opt.MapFrom(src => src.SourceControlSettings))
                .ForMember(dest => dest.PmTaintSettings,
                    opt =>
                        opt.MapFrom(src => src.PmTaintSettings));

            // Each WhiteBoxSettingsModel member is configured to map from the whole update model.
            CreateMap<ProjectSettingsUpdatedModel, WhiteBoxSettingsModel>()
                .ForAllMembers(item => item.MapFrom(src => src));

            // Two-way map: PygrepSettings is named explicitly, and ReverseMap infers the opposite
            // direction.
            CreateMap<Messages.DataContracts.ScanSettings.ScanSettings, DefaultProjectSettingsModel>()
                .ForMember(dest => dest.PygrepSettings,
                    opt =>
                        opt.MapFrom(src => src.PygrepSettings))
                .ReverseMap();

            // Each WhiteBoxSettingsModel member is configured to map from the whole default
            // settings model.
            CreateMap<DefaultProjectSettingsModel, WhiteBoxSettingsModel>()
                .ForAllMembers(item => item.MapFrom(src => src));

            // Each PygrepSettingsModel member is configured to map from the whole default settings
            // model.
            CreateMap<DefaultProjectSettingsModel, PygrepSettingsModel>()
                .ForAllMembers(item => item.MapFrom(src => src));
        }
    }
}
