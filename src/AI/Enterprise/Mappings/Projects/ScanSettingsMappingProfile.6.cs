/*
 * Defines the AutoMapper maps between the scan settings data contract (ScanSettings) and the
 * enterprise model (ScanSettingsModel), in both directions, plus a map for SCA settings. Going to
 * the model, the fields nested under CommonSettings become top-level model fields. Each
 * per-language or per-module settings block is copied only when its language flag or ScanAppType
 * flag is set. Going back, ForPath writes the flat fields back into CommonSettings and copies each
 * block only when the model has one. In that direction ScanAppType is rebuilt from ScanModules and
 * ProgrammingLanguages.
 */
using AI.Domain.ScanSettings.Enums;
using AI.Enterprise.Models.Scan.Settings;
using AI.Enterprise.Models.Scan.Settings.BlackBox;
using AutoMapper;
using Messages.DataContracts.Enums;
using Messages.DataContracts.Enums.Extensions;
using Messages.DataContracts.ScanSettings;
using Messages.DataContracts.ScanSettings.Settings;
using Messages.DataContracts.VFS.Enums;
using Messages.Extensions;

namespace AI.Enterprise.Mappings.Projects;

public class ScanSettingsMappingProfile : Profile
{
	/// <summary>
	/// The maps are only declared here; AutoMapper reads them when the configuration holding this
	/// profile is built.
	/// </summary>
	public ScanSettingsMappingProfile()
	{
		// The ScaSettings member of the main map below is mapped through this map. Members other
		// than BuildDependenciesGraph map by matching names.
		CreateMap<ScaSettings, ScaSettingsModel>()
			.ForMember(g => g.BuildDependenciesGraph, opt => opt.MapFrom(src => src.BuildDependenciesGraph));

		// Members that map by matching names need no entry here. LanguageWeightCoefficients,
		// PmScanMode, CustomSettings and LocalSourceType are ignored, so the mapper leaves them
		// unset.
		CreateMap<ScanSettings, ScanSettingsModel>()
			.ForMember(g => g.SourceType, opt => opt.MapFrom(src => src.CommonSettings.SourceType))
			.ForMember(g => g.UseSecurityPolicies, opt => opt.MapFrom(src => src.CommonSettings.UseSecurityPolicies))
			.ForMember(g => g.SkipGitIgnoreFiles, opt => opt.MapFrom(src => src.CommonSettings.SkipGitIgnoreFiles))
			.ForMember(g => g.FileFolderExclusions, opt => opt.MapFrom(src => src.CommonSettings.FileFolderExclusions))
			.ForMember(g => g.SendEmailWithReportsAfterScan, opt => opt.MapFrom(src => src.CommonSettings.SendEmailWithReportsAfterScan))
			.ForMember(g => g.UseIssueTrackerIntegration, opt => opt.MapFrom(src => src.CommonSettings.UseIssueTrackerIntegration))
			.ForMember(g => g.ProgrammingLanguages,
				opt => opt.MapFrom((src, g) => src.CommonSettings?.ProgrammingLanguages.ToLegacyProgrammingLanguageGroups() ?? Array.Empty<LegacyProgrammingLanguageGroup>()))
			.ForMember(g => g.LanguageWeightCoefficients, opt => opt.Ignore())
			.ForMember(g => g.EmailRecipients,
				opt => opt.MapFrom(s => s.CommonSettings.ReportMailSenderParameters == null ? string.Empty : s.CommonSettings.ReportMailSenderParameters.EmailRecipients))
			.ForMember(g => g.SastScanMode, opt => opt.MapFrom(src => src.Name))
			.ForMember(g => g.PmScanMode, opt => opt.Ignore())
			.ForMember(g => g.ScanModules, opt =>
			{
				// ScanModules is computed only when PmTaintSettings exists, because the taint and
				// PM flags are read from it; otherwise the destination keeps its current value.
				opt.PreCondition(src => src.PmTaintSettings is not null);
				opt.MapFrom(src => src.CommonSettings.ScanAppType.FromScanAppType(src.PmTaintSettings.UseTaintAnalysis, src.PmTaintSettings.UsePmAnalysis));
			})
			.ForMember(g => g.JsaScriptingRelativePath, opt => opt.MapFrom(src => src.CommonSettings.JsaScriptingFolder))
			.ForMember(g => g.BlackboxSettings, opt =>
			{
				// The blackbox block is filled in when the BlackBoxScan flag is set or an
				// autocheck runs after the scan. The whole ScanSettings is the source, so the
				// configuration must hold a map from ScanSettings to the BlackboxSettings type.
				opt.PreCondition(src =>
				{
					return src.CommonSettings != null && (src.CommonSettings!.ScanAppType.HasFlag(ScanAppType.BlackBoxScan) || src.CommonSettings.RunAutocheckAfterScan);
				});
				opt.MapFrom<ScanSettings>(src => src);
			})
			.ForMember(g => g.DotNetSettings,
				opt =>
				{
					// Each language block follows the same pattern. For example,
					// ProgrammingLanguages = Java | Php maps JavaSettings and PhpSettings and
					// skips Go, Python and the others. .NET goes through the HasDotNetLanguage
					// helper instead of a single HasFlag check.
					opt.PreCondition(src => src.CommonSettings != null && src.CommonSettings.ProgrammingLanguages.HasDotNetLanguage());
					opt.MapFrom(src => src.DotNetSettings);
				})
			.ForMember(g => g.GoSettings,
				opt =>
				{
					opt.PreCondition(src => src.CommonSettings != null && src.CommonSettings.ProgrammingLanguages.HasFlag(ProgrammingLanguages.Golang));
					opt.MapFrom(src => src.GoSettings);
				})
			.ForMember(g => g.PygrepSettings,
				opt =>
				{
					opt.PreCondition(src => src.CommonSettings != null && src.CommonSettings.ProgrammingLanguages.HasFlag(ProgrammingLanguages.Pygrep));
					opt.MapFrom(src => src.PygrepSettings);
				})
			.ForMember(g => g.JavaScriptSettings,
				opt =>
				{
					opt.PreCondition(src => src.CommonSettings != null && src.CommonSettings.ProgrammingLanguages.HasFlag(ProgrammingLanguages.JavaScript));
					opt.MapFrom(src => src.JavaScriptSettings);
				})
			.ForMember(g => g.JavaSettings,
				opt =>
				{
					opt.PreCondition(src => src.CommonSettings != null && src.CommonSettings.ProgrammingLanguages.HasFlag(ProgrammingLanguages.Java));
					opt.MapFrom(src => src.JavaSettings);
				})
			.ForMember(g => g.PhpSettings,
				opt =>
				{
					opt.PreCondition(src => src.CommonSettings != null && src.CommonSettings.ProgrammingLanguages.HasFlag(ProgrammingLanguages.Php));
					opt.MapFrom(src => src.PhpSettings);
				})
			.ForMember(g => g.PmTaintSettings, opt =>
			{
				// PM taint settings are built by hand because names differ between the two types:
				// CustomParameters becomes LaunchParameters, and UsePublicAnalysisMethod becomes
				// UseAvailablePublicAndProtectedMethods.
				opt.PreCondition(src => src.CommonSettings != null && src.CommonSettings.ScanAppType.HasFlag(ScanAppType.PmScan));
				opt.MapFrom<PmTaintSettingsModel>((src, _) =>
				{
					// The PmScan flag can be set while the contract has no taint block, so this
					// returns null instead of dereferencing it.
					if (src.PmTaintSettings is null) return null;
					var model = new PmTaintSettingsModel
					{
						UseCustomPmRules = src.PmTaintSettings.UseCustomPmRules,
						LaunchParameters = src.PmTaintSettings.CustomParameters,
						UseAvailablePublicAndProtectedMethods = src.PmTaintSettings.UsePublicAnalysisMethod
					};
					return model;
				});
			})
			.ForMember(g => g.PythonSettings,
				opt =>
				{
					opt.PreCondition(src => src.CommonSettings != null && src.CommonSettings.ProgrammingLanguages.HasFlag(ProgrammingLanguages.Python));
					opt.MapFrom(src => src.PythonSettings);
				})
			.ForMember(g => g.RubySettings,
				opt =>
				{
					opt.PreCondition(src => src.CommonSettings != null && src.CommonSettings.ProgrammingLanguages.HasFlag(ProgrammingLanguages.Ruby));
					opt.MapFrom(src => src.RubySettings);
				})
			.ForMember(g => g.ScaSettings,
				opt =>
				{
					// This is gated by the ScaScan module flag rather than a language flag, and it
					// uses the ScaSettings map declared at the top.
					opt.PreCondition(src => src.CommonSettings != null && src.CommonSettings.ScanAppType.HasFlag(ScanAppType.ScaScan));
					opt.MapFrom(src => src.ScaSettings);
				})
			.ForMember(g => g.CustomSettings, opt => opt.Ignore())
			.ForMember(g => g.LocalSourceType, opt => opt.Ignore())
			.ForMember(g => g.RepositoryUrl, opt =>
			{
				// The null-forgiving operators below rely on this precondition, so the URL is read
				// only when the VCS connection settings exist.
				opt.PreCondition(src => src.CommonSettings?.VcsConnectionSettings is not null);
				opt.MapFrom(src => src.CommonSettings!.VcsConnectionSettings!.RepositoryUrl);
			});

		// ForPath creates CommonSettings on the destination as needed before it assigns the nested
		// members. ScanAppType is derived from both ScanModules and the converted language flags,
		// so changing either source field changes it.
		CreateMap<ScanSettingsModel, ScanSettings>()
			.ForPath(d => d.CommonSettings.SourceType, opt => opt.MapFrom(src => src.SourceType))
			.ForPath(d => d.CommonSettings.UseSecurityPolicies, opt => opt.MapFrom(src => src.UseSecurityPolicies))
			.ForPath(d => d.CommonSettings.SkipGitIgnoreFiles, opt => opt.MapFrom(src => src.SkipGitIgnoreFiles))
			.ForPath(d => d.CommonSettings.FileFolderExclusions, opt => opt.MapFrom(src => src.FileFolderExclusions))
			.ForPath(d => d.CommonSettings.SendEmailWithReportsAfterScan, opt => opt.MapFrom(src => src.SendEmailWithReportsAfterScan))
			.ForPath(d => d.CommonSettings.UseIssueTrackerIntegration, opt => opt.MapFrom(src => src.UseIssueTrackerIntegration))
			.ForPath(d => d.CommonSettings.ProgrammingLanguages, opt => opt.MapFrom(src => src.ProgrammingLanguages.ToProgrammingLanguages()))
			.ForPath(d => d.CommonSettings.ScanAppType, opt => opt.MapFrom(src => src.ScanModules.ToScanAppType(src.ProgrammingLanguages.ToProgrammingLanguages())))
			.ForPath(d => d.CommonSettings.JsaScriptingFolder, opt => opt.MapFrom(src => src.JsaScriptingRelativePath))
			.ForPath(d => d.DotNetSettings, opt =>
			{
				// Condition is checked against the resolution context; a null model block leaves
				// the destination block as it was. The blocks that follow use the same check.
				opt.Condition(c => c.Source != null && c.Source.DotNetSettings is not null);
				opt.MapFrom(src => src!.DotNetSettings);
			})
			.ForPath(d => d.GoSettings, opt =>
			{
				opt.Condition(c => c.Source != null && c.Source.GoSettings is not null);
				opt.MapFrom(src => src!.GoSettings);
			})
			.ForPath(d => d.PygrepSettings, opt =>
			{
				opt.Condition(c => c.Source != null && c.Source.PygrepSettings is not null);
				opt.MapFrom(src => src!.PygrepSettings);
			})
			.ForPath(d => d.JavaScriptSettings, opt =>
			{
				opt.Condition(c => c.Source != null && c.Source.JavaScriptSettings is not null);
				opt.MapFrom(src => src!.JavaScriptSettings);
			})
			.ForPath(d => d.JavaSettings, opt =>
			{
				opt.Condition(c => c.Source != null && c.Source.JavaSettings is not null);
				opt.MapFrom(src => src!.JavaSettings);
			})
			.ForPath(d => d.PhpSettings, opt =>
			{
				opt.Condition(c => c.Source != null && c.Source.PhpSettings is not null);
				opt.MapFrom(src => src!.PhpSettings);
			})
			.ForPath(d => d.PmTaintSettings, opt =>
			{
				opt.Condition(c => c.Source != null && c.Source.PmTaintSettings is not null);
				opt.MapFrom(src => src!.PmTaintSettings);
			})
			.ForPath(d => d.PythonSettings, opt =>
			{
				opt.Condition(c => c.Source != null && c.Source.PythonSettings is not null);
				opt.MapFrom(src => src!.PythonSettings);
			})
			.ForPath(d => d.RubySettings, opt =>
			{
				opt.Condition(c => c.Source != null && c.Source.RubySettings is not null);
				opt.MapFrom(src => src!.RubySettings);
			})
			.ForPath(d => d.ScaSettings, opt =>
			{
				// Unlike the other blocks, SCA is copied when ScanModules contains Sca, not when
				// the block is non-null. This mirrors the ScaScan flag check used when mapping to
				// the model.
				opt.Condition(c => c.Source != null && c.Source.ScanModules.Contains(ScanModuleType.Sca));
				opt.MapFrom(src => src.ScaSettings);
			});
	}
}
