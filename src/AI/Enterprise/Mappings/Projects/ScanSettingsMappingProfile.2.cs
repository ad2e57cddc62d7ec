/*
 * AutoMapper profile that converts the scan settings data contract into the project wizard and
 * settings models, and converts the create-project model back into scan settings. The constructor
 * registers every map once, when the profile is built. Nested members are filled through other
 * maps registered here: mapping the whole ScanSettings into WhiteBoxSettings relies on the
 * ScanSettings to WhiteBoxSettingsModel map at the end. Scan-type flags are read from
 * CommonSettings.ScanAppType going out and rebuilt in an AfterMap coming back.
 */
using System;
using System.Linq;
using AutoMapper;
using AI.Domain.ScanSettings.Enums;
using AI.Enterprise.Contracts.Common;
using AI.Enterprise.Contracts.Common.Enums;
using AI.Enterprise.Contracts.ScanSettings.Enums;
using AI.Enterprise.Mappings.Common.ValueResolvers;
using AI.Enterprise.Models.ProjectWizard;
using AI.Enterprise.Models.ProjectWizard.ProjectSettingsModelItems;
using AI.Enterprise.Models.ProjectWizard.ProjectSettingsModelItems.Source;
using AI.Enterprise.Models.Scan.Settings;
using AI.Enterprise.Models.Scan.Settings.BlackBox;
using Messages.DataContracts.Enums.Extensions;
using Messages.DataContracts.ScanSettings.Settings;
using Messages.DataContracts.Source.Enums;
using Messages.DataContracts.VFS.Enums;
using Messages.DataContracts.VFS.VCS.Enums;
using AI.Enterprise.Models.Extensions;
using ScanSettings = Messages.DataContracts.ScanSettings.ScanSettings;
using ScanAppType = Messages.DataContracts.Enums.ScanAppType;

namespace AI.Enterprise.Mappings.Projects;

public partial class ScanSettingsMappingProfile : Profile
{
    public ScanSettingsMappingProfile()
    {
        // SourceType is flattened from CommonSettings, and ProgrammingLanguageWeights is ignored,
        // so this map leaves it at its default.
        CreateMap<ScanSettings, ProjectSettingsModel>()
            .ForMember(dest => dest.SourceType, opts => opts.MapFrom(src => src.CommonSettings.SourceType))
            .ForMember(dest => dest.ProgrammingLanguageWeights, opts => opts.Ignore());

        // WhiteBoxSettings receives the whole source object, so its values come from the
        // WhiteBoxSettingsModel map below. Mailing recipients are split on commas, so "a,b" gives
        // two entries. When ReportMailSenderParameters is null, MailProfileId is null and the
        // recipients are an empty array.
        CreateMap<ScanSettings, ProjectSettingsUpdateModel>()
            .ForMember(dest => dest.WhiteBoxSettings, opts => opts.MapFrom(src => src))
            .ForMember(dest => dest.PygrepSettings, opts => opts.MapFrom(src => src.PygrepSettings))
            .ForMember(dest => dest.Languages, opts => opts.MapFrom(src => src.CommonSettings.ProgrammingLanguages.ToLegacyProgrammingLanguageGroups().ToArray()))
            .ForMember(dest => dest.Name, opts => opts.MapFrom(src => src.Name))
            .ForMember(dest => dest.VcsSettings, opts => opts.MapFrom(src => src.CommonSettings.VcsConnectionSettings))
            .ForMember(dest => dest.SkipGitIgnoredFiles, opts => opts.MapFrom(src => src.CommonSettings.SkipGitIgnoreFiles))
            .ForMember(dest => dest.MailingSettings, opts => opts.MapFrom(
                (src, _) => new MailingProjectSettingsModel
                {
                    Enabled = src.CommonSettings.SendEmailWithReportsAfterScan,
                    MailProfileId = src.CommonSettings.ReportMailSenderParameters?.MailProfileId,
                    EmailRecipients = src.CommonSettings.ReportMailSenderParameters?.EmailRecipients != null
                        ? src.CommonSettings.ReportMailSenderParameters.EmailRecipients.Split(",")
                        : Array.Empty<string>()
                }));

        // Enabled needs StaticCodeAnalysisEnabled in every case. Because && binds tighter than ||,
        // the JavaScript test is one alternative to HasPmTaintLanguage. For example, JavaScript
        // with UseTaintAnalysis true but static analysis off gives false.
        CreateMap<ProjectSettingsUpdateModel, PmTaintSettings>()
            .ForMember(
                dest => dest.LaunchParameters,
                opt => opt.MapFrom(src => src.PmTaintSettings.LaunchParameters))
            .ForMember(
                dest => dest.UseAvailablePublicAndProtectedMethods,
                opt => opt.MapFrom(src => src.PmTaintSettings.UseAvailablePublicAndProtectedMethods))
            .ForMember(
                dest => dest.ScanUsingProofOfExploit,
                opt => opt.Ignore())
            .ForMember(
                dest => dest.Enabled,
                opt => opt.MapFrom(src => (Messages.DataContracts.Enums.Extensions.LanguageExtensions
                                               .HasPmTaintLanguage(src.Languages.ToProgrammingLanguages()) ||
                                           src.Languages.Contains(LegacyProgrammingLanguageGroup.JavaScript) &&
                                           src.JavaScriptSettings != null && src.JavaScriptSettings.UseTaintAnalysis)
                                          && src.WhiteBoxSettings.StaticCodeAnalysisEnabled))
            .ForMember(
                dest => dest.ScanWithVectors,
                opt => opt.Ignore())
            .ForMember(
                dest => dest.UsePatternMatching,
                opt => opt.MapFrom(src => src.WhiteBoxSettings.PatternMatchingEnabled));

        // The resolver receives another CreateMap expression for the same pair as the update-model
        // map above, plus a selector that reads CommonSettings.ScanAppType.
        var scanTypeValueResolver = new ScanTypeResolver<ProjectSettingsUpdateModel>();
        scanTypeValueResolver.CreateMap(CreateMap<ScanSettings, ProjectSettingsUpdateModel>(), x => x.CommonSettings.ScanAppType);

        // BlackBox is never read from the source; it is always a new default
        // BlackBoxSettingsModel. Only BlackBoxEnabled reflects the BlackBox flag.
        CreateMap<Messages.DataContracts.ScanSettings.ScanSettings, BaseCreateProjectModel>()
            .ForMember(dest => dest.Id, opts => opts.Ignore())
            .ForMember(dest => dest.Name, opts => opts.MapFrom(src => src.Name))
            .ForMember(dest => dest.WhiteBox, opts => opts.MapFrom(src => src))
            .ForMember(dest => dest.BlackBox, opts => opts.MapFrom((_, _) => new BlackBoxSettingsModel()))
            .ForMember(dest => dest.VcsSettings, opts => opts.MapFrom(src => src.CommonSettings.VcsConnectionSettings))
            .ForMember(dest => dest.Languages, opts => opts.MapFrom(src => src.CommonSettings.ProgrammingLanguages.ToLegacyProgrammingLanguageGroups().ToArray()))
            .ForMember(dest => dest.BlackBoxEnabled, opts => opts.MapFrom(src => src.CommonSettings.ScanAppType.HasFlag(ScanAppType.BlackBox)));

        // ForPath writes into the nested CommonSettings object. The AfterMap runs after member
        // mapping, so its ScanAppType replaces any value set by convention.
        CreateMap<BaseCreateProjectModel, Messages.DataContracts.ScanSettings.ScanSettings>()
            .ForPath(dest => dest.CommonSettings.Id, opts => opts.MapFrom(src => src.Id.ToString("N")))
            .ForPath(dest => dest.CommonSettings.ProgrammingLanguages, opts => opts.MapFrom(src => src.Languages.ToProgrammingLanguages()))
            .AfterMap((src, dest) =>
            {
                // The base flags come from the white-box settings and the selected languages.
                // BlackBox is then set or cleared to follow BlackBoxEnabled.
                var scanAppType = WhiteBoxSettingsModelExtensions.ToScanAppType(src.WhiteBox, src.Languages);

                if (src.BlackBoxEnabled)
                {
                    scanAppType |= ScanAppType.BlackBox;
                }
                else
                {
                    // Clearing makes the result follow the checkbox even if the base value carried
                    // BlackBox. For example, Taint|BlackBox with BlackBoxEnabled false becomes
                    // Taint.
                    scanAppType &= ~ScanAppType.BlackBox;
                }

                dest.CommonSettings.ScanAppType = scanAppType;
            });

        CreateMap<ScanSettings, DefaultProjectSettingsModel>()
            .ForMember(dest => dest.ProgrammingLanguageWeights, opts => opts.Ignore())
            .ForMember(dest => dest.PygrepSettings, opts => opts.MapFrom(src => src.PygrepSettings));

        // Static analysis counts as enabled when the Taint flag and UseTaintAnalysis are both set,
        // or when HasNonTaintMainLanguage accepts the flags. With Taint set but UseTaintAnalysis
        // false, the result depends only on the second test.
        CreateMap<ScanSettings, WhiteBoxSettingsModel>()
            .ForMember(dest => dest.StaticCodeAnalysisEnabled,
                opts => opts.MapFrom(src => src.CommonSettings.ScanAppType.HasFlag(ScanAppType.Taint)
                                            && src.PmTaintSettings.UseTaintAnalysis
                                            || LanguageExtensions.HasNonTaintMainLanguage(src.CommonSettings.ScanAppType))
            );
    }
}
