/*
 * AutoMapper profile that converts scan settings in both directions between the enterprise scan
 * settings model and the messaging ScanSettings document. The model-to-document map moves the
 * model's top-level flags into the document's nested CommonSettings, derives ScanAppType from the
 * modules and languages, and copies each language or analysis section only when the model has it.
 * The reverse map lifts CommonSettings back to top-level model fields and copies the document Id
 * into ScanSettingsDocumentId. It gates some sections on flags in CommonSettings instead of on
 * presence, and builds the PmTaint model by hand. After all members are mapped, it fills the VCS
 * settings inside the mapped source settings.
 */
using AI.Domain.Admin.Enums;
using AI.Domain.ScanSettings.Enums;
using AI.Enterprise.Models.Scan.Settings;
using AI.Enterprise.Models.Scan.Settings.ApplicationInspector;
using AI.Enterprise.Models.Scan.Settings.BlackBox;
using AutoMapper;
using Messages.DataContracts.Enums;
using Messages.DataContracts.Enums.Extensions;
using Messages.DataContracts.PmTaint;
using Messages.DataContracts.ScanSettings;
using Messages.DataContracts.ScanSettings.Settings;
using Messages.Extensions;
using BlackBoxSettingsDocumentModel = Messages.DataContracts.ScanSettings.Settings.BlackBoxSettings;

namespace AI.Enterprise.Mappings.Projects;

/// <summary>
/// Holds only map configuration in its constructor; the mapping work runs when a mapper built from
/// this profile maps one of the two type pairs.
/// </summary>
public class ScanSettingsMappingProfile : Profile
{
    /// <summary>
    /// Both maps are declared here, and each ForMember or ForPath entry replaces AutoMapper's
    /// default name matching for that member.
    /// </summary>
    public ScanSettingsMappingProfile()
    {
        // ForPath is used because the targets sit inside CommonSettings, and AutoMapper creates
        // that intermediate object when it assigns the nested path. ScanAppType and
        // ProgrammingLanguages both go through ToProgrammingLanguages, so the derived app type is
        // based on the same language flags that are stored.
        CreateMap<AI.Enterprise.Models.Scan.Settings.ScanSettingsModel, Messages.DataContracts.ScanSettings.ScanSettings>()
            .ForPath(
                dest => dest.CommonSettings.ScanAppType,
                opt => opt.MapFrom(src => src.ScanModules.ToScanAppType(src.ProgrammingLanguages.ToProgrammingLanguages())))
            .ForPath(
                dest => dest.CommonSettings.ProgrammingLanguages,
                opt => opt.MapFrom(src => src.ProgrammingLanguages.ToProgrammingLanguages()))
            .ForPath(
                dest => dest.CommonSettings.SkipGitIgnoreFiles,
                opt => opt.MapFrom(src => src.SkipGitIgnoreFiles))
            .ForPath(
                dest => dest.CommonSettings.FileFolderExclusions,
                opt => opt.MapFrom(src => src.FileFolderExclusions))
            .ForPath(
                dest => dest.CommonSettings.SendEmailWithReportsAfterScan,
                opt => opt.MapFrom(src => src.SendEmailWithReportsAfterScan))
            .ForPath(
                dest => dest.CommonSettings.UseSastRules,
                opt => opt.MapFrom(src => src.UseSastRules))
            .ForPath(
                dest => dest.CommonSettings.UseSecurityPolicies,
                opt => opt.MapFrom(src => src.UseSecurityPolicies))
            .ForPath(
                dest => dest.CommonSettings.UseIssueTrackerIntegration,
                opt => opt.MapFrom(src => src.UseIssueTrackerIntegration))
            .ForPath(
                dest => dest.CommonSettings.SourceSettings,
                opt => opt.MapFrom(src => src))
            .ForPath(
                dest => dest.CommonSettings.SourceControlSettings,
                opt => opt.MapFrom(src => src.SourceSettings))
            .ForMember(
                dest => dest.BlackBoxSettings,
                opt =>
                {
                    // The precondition checks only the model's BlackBoxSettings, but the whole
                    // model is passed as the source. The configured map from the model type to the
                    // document's black-box settings type does the actual conversion. When the
                    // precondition is false, the member is skipped and keeps whatever the new
                    // document was constructed with.
                    opt.PreCondition(src => src.BlackBoxSettings != null);
                    opt.MapFrom(src => src);
                })
            .ForMember(
                dest => dest.DotNetSettings,
                opt =>
                {
                    // From here to the end of this map, each section follows the same rule: it is
                    // mapped from the matching model property only when that property is non-null,
                    // and otherwise left untouched.
                    opt.PreCondition(src => src.DotNetSettings != null);
                    opt.MapFrom(src => src.DotNetSettings);
                })
            .ForMember(
                dest => dest.JavaScriptSettings,
                opt =>
                {
                    opt.PreCondition(src => src.JavaScriptSettings != null);
                    opt.MapFrom(src => src.JavaScriptSettings);
                })
            .ForMember(
                dest => dest.JavaSettings,
                opt =>
                {
                    opt.PreCondition(src => src.JavaSettings != null);
                    opt.MapFrom(src => src.JavaSettings);
                })
            .ForMember(
                dest => dest.PhpSettings,
                opt =>
                {
                    opt.PreCondition(src => src.PhpSettings != null);
                    opt.MapFrom(src => src.PhpSettings);
                })
            .ForMember(
                dest => dest.PythonSettings,
                opt =>
                {
                    opt.PreCondition(src => src.PythonSettings != null);
                    opt.MapFrom(src => src.PythonSettings);
                })
            .ForMember(
                dest => dest.RubySettings,
                opt =>
                {
                    opt.PreCondition(src => src.RubySettings != null);
                    opt.MapFrom(src => src.RubySettings);
                })
            .ForMember(
                dest => dest.JsaDotNetSettings,
                opt =>
                {
                    opt.PreCondition(src => src.JsaDotNetSettings != null);
                    opt.MapFrom(src => src.JsaDotNetSettings);
                })
            .ForMember(
                dest => dest.GoSettings,
                opt =>
                {
                    opt.PreCondition(src => src.GoSettings != null);
                    opt.MapFrom(src => src.GoSettings);
                })
            .ForMember(
                dest => dest.PygrepSettings,
                opt =>
                {
                    opt.PreCondition(src => src.PygrepSettings != null);
                    opt.MapFrom(src => src.PygrepSettings);
                })
            .ForMember(
                dest => dest.ScaSettings,
                opt =>
                {
                    opt.PreCondition(src => src.ScaSettings != null);
                    opt.MapFrom(src => src.ScaSettings);
                });

        // In this reverse direction, CommonSettings is flattened back onto the model, and the
        // document's Id becomes ScanSettingsDocumentId.
        CreateMap<Messages.DataContracts.ScanSettings.ScanSettings, ScanSettingsModel>()
            .ForPath(
                dest => dest.SkipGitIgnoreFiles,
                opt => opt.MapFrom(src => src.CommonSettings.SkipGitIgnoreFiles))
            .ForPath(
                dest => dest.FileFolderExclusions,
                opt => opt.MapFrom(src => src.CommonSettings.FileFolderExclusions))
            .ForPath(
                dest => dest.SendEmailWithReportsAfterScan,
                opt => opt.MapFrom(src => src.CommonSettings.SendEmailWithReportsAfterScan))
            .ForPath(
                dest => dest.UseSastRules,
                opt => opt.MapFrom(src => src.CommonSettings.UseSastRules))
            .ForPath(
                dest => dest.UseSecurityPolicies,
                opt => opt.MapFrom(src => src.CommonSettings.UseSecurityPolicies))
            .ForPath(
                dest => dest.UseIssueTrackerIntegration,
                opt => opt.MapFrom(src => src.CommonSettings.UseIssueTrackerIntegration))
            .ForPath(
                dest => dest.ProgrammingLanguages,
                opt => opt.MapFrom(src => src.CommonSettings.ProgrammingLanguages.ToLanguages()))
            .ForMember(
                dest => dest.SourceSettings,
                opt => opt.MapFrom(src => src.CommonSettings.SourceSettings))
            .ForPath(
                dest => dest.ScanSettingsDocumentId,
                opt => opt.MapFrom(src => src.Id))
            .AfterMap(
                (src, dest, context) =>
                {
                    // AfterMap runs after every member above, so SourceSettings has already been
                    // mapped from CommonSettings.SourceSettings. If that mapping yielded null, the
                    // document's SourceControlSettings are dropped, because there is no object to
                    // hold VcsSettings.
                    if (dest.SourceSettings != null)
                    {
                        dest.SourceSettings.VcsSettings = context.Mapper.Map<SourceControlScanSettingsModel>(src.CommonSettings.SourceControlSettings);
                    }
                })
            .ForMember(
                dest => dest.DotNetSettings,
                opt =>
                {
                    // DotNet, JavaScript, Java and Php are gated only on whether the document
                    // carries the section, mirroring the forward map.
                    opt.PreCondition(src => src.DotNetSettings != null);
                    opt.MapFrom(src => src.DotNetSettings);
                })
            .ForMember(
                dest => dest.JavaScriptSettings,
                opt =>
                {
                    opt.PreCondition(src => src.JavaScriptSettings != null);
                    opt.MapFrom(src => src.JavaScriptSettings);
                })
            .ForMember(
                dest => dest.JavaSettings,
                opt =>
                {
                    opt.PreCondition(src => src.JavaSettings != null);
                    opt.MapFrom(src => src.JavaSettings);
                })
            .ForMember(
                dest => dest.PhpSettings,
                opt =>
                {
                    opt.PreCondition(src => src.PhpSettings != null);
                    opt.MapFrom(src => src.PhpSettings);
                })
            .ForMember(
                dest => dest.PmTaintSettings,
                opt =>
                {
                    // HasFlag is true only when every bit of SourceAnalysis is set in ScanAppType.
                    // When it is set, the model is built field by field to rename CustomParameters
                    // to LaunchParameters and UsePublicAnalysisMethod to
                    // UseAvailablePublicAndProtectedMethods. For example, a document whose
                    // ScanAppType includes SourceAnalysis but has no PmTaintSettings gets a null
                    // PmTaintSettings on the model, while a document without that flag leaves the
                    // member unmapped.
                    opt.PreCondition(src => src.CommonSettings != null && src.CommonSettings.ScanAppType.HasFlag(ScanAppType.SourceAnalysis));
                    opt.MapFrom((src, _) => src.PmTaintSettings != null ? new PmTaintSettingsModel
                    {
                        LaunchParameters = src.PmTaintSettings.CustomParameters,
                        UseAvailablePublicAndProtectedMethods = src.PmTaintSettings.UsePublicAnalysisMethod,
                        UseCustomPmRules = src.PmTaintSettings.UseCustomPmRules
                    } : null);
                })
            .ForMember(
                dest => dest.PythonSettings,
                opt =>
                {
                    // Python is gated on the language flag rather than on presence. A document
                    // that carries PythonSettings but whose ProgrammingLanguages lacks Python
                    // therefore yields a model without them, even though the forward map would
                    // have written the section.
                    opt.PreCondition(src => src.CommonSettings != null && src.CommonSettings.ProgrammingLanguages.HasFlag(ProgrammingLanguages.Python));
                    opt.MapFrom(src => src.PythonSettings);
                })
            .ForMember(
                dest => dest.RubySettings,
                opt =>
                {
                    // Same flag-based gate as Python: Ruby settings come back only when
                    // ProgrammingLanguages includes Ruby.
                    opt.PreCondition(src => src.CommonSettings != null && src.CommonSettings.ProgrammingLanguages.HasFlag(ProgrammingLanguages.Ruby));
                    opt.MapFrom(src => src.RubySettings);
                })
            .ForMember(
                dest => dest.JsaDotNetSettings,
                opt =>
                {
                    // JsaDotNet, Go and Pygrep return to presence-only gating, like the forward
                    // map.
                    opt.PreCondition(src => src.JsaDotNetSettings != null);
                    opt.MapFrom(src => src.JsaDotNetSettings);
                })
            .ForMember(
                dest => dest.GoSettings,
                opt =>
                {
                    opt.PreCondition(src => src.GoSettings != null);
                    opt.MapFrom(src => src.GoSettings);
                })
            .ForMember(
                dest => dest.PygrepSettings,
                opt =>
                {
                    opt.PreCondition(src => src.PygrepSettings != null);
                    opt.MapFrom(src => src.PygrepSettings);
                })
            .ForMember(
                dest => dest.ScaSettings,
                opt =>
                {
                    // SCA settings are copied only when ScanAppType includes every bit of
                    // OpenSourceAnalysis. On the way in, that flag depends on what ToScanAppType
                    // derives from the model's ScanModules, not on whether ScaSettings was
                    // present.
                    opt.PreCondition(src => src.CommonSettings != null && src.CommonSettings.ScanAppType.HasFlag(ScanAppType.OpenSourceAnalysis));
                    opt.MapFrom(src => src.ScaSettings);
                });
    }
}
