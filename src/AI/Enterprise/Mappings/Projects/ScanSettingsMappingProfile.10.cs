/*
 * Converts a scan settings model into the scan settings message contract, and converts such a
 * contract back into a project settings model. AutoMapper maps most members path by path. Scan
 * type, module mask and the PmTaint flag are computed from the selected languages and modules.
 * Email recipients are applied after mapping, and the reverse extension fixes the name and id
 * after mapping.
 */
using System;
using System.Linq;
using AI.Domain.ScanSettings.Enums;
using AI.Enterprise.Models.Projects.ScanSettings;
using AI.Enterprise.Models.ProjectWizard;
using AutoMapper;
using Messages.DataContracts.Enums;
using Messages.DataContracts.Enums.Extensions;
using Messages.Extensions;
using GitModel = AI.Enterprise.Models.Projects.ScanSettings.Git;
using SourceControl = AI.Enterprise.Models.Repositories.SourceControl;

namespace AI.Enterprise.Mappings.Projects
{
	public partial class ScanSettingsMappingProfile : Profile
	{
		public ScanSettingsMappingProfile()
		{
			// UsePmTaint is true only when three checks pass: the modules' app type for the chosen
			// languages has the PmTaint flag, the languages' own app type has it, and PmTaint is
			// explicitly among the selected modules.
			CreateMap<global::AI.Enterprise.Models.Scan.Settings.ScanSettingsModel, global::Messages.DataContracts.ScanSettings.ScanSettings>()
				.ForPath(dest => dest.CommonSettings.ScanType, opt =>
					opt.MapFrom(src => src.ProgrammingLanguages.ToScanAppType()))
				.ForPath(dest => dest.CommonSettings.SourceSettings.SourceType, opt =>
					opt.MapFrom(src => src.SourceSettings.SourceType))
				.ForPath(dest => dest.CommonSettings.ScanModules,
					opt => opt.MapFrom(src => GetScanModulesMask(src)))
				.ForPath(dest => dest.SuppressionSettings.ImportSuppressions, opt =>
					opt.MapFrom(src => src.SuppressionSettings.ImportExistingSuppressions))
				.ForPath(dest => dest.CommonSettings.UsePmTaint, opt =>
					opt.MapFrom(src =>
						src.ScanModules.ToScanAppType(src.ProgrammingLanguages.ToProgrammingLanguages()).HasFlag(ScanAppType.PmTaint)
						&& src.ProgrammingLanguages.ToScanAppType().HasFlag(ScanAppType.PmTaint)
						&& src.ScanModules.Contains(ScanModuleType.PmTaint)))
				.ForPath(dest => dest.PmTaintSettings.LaunchParameters, opt =>
					opt.MapFrom(src => src.PmTaintSettings.LaunchParameters))
				.ForPath(dest => dest.PmTaintSettings.UseAvailablePublicAndProtectedMethods, opt =>
					opt.MapFrom(src => src.PmTaintSettings.UseAvailablePublicAndProtectedMethods))
				.ForPath(dest => dest.PmTaintSettings.UseCustomPmRules, opt =>
					opt.MapFrom(src => src.PmTaintSettings.UseCustomPmRules))
				.AfterMap((src, dest) => ApplyEmailRecipients(src, dest));
		}

		/// <summary>
		/// Runs after all member mappings, so it can fill CommonSettings, which the ForPath calls
		/// have already created.
		/// </summary>
		private void ApplyEmailRecipients(global::AI.Enterprise.Models.Scan.Settings.ScanSettingsModel src, global::Messages.DataContracts.ScanSettings.ScanSettings dest)
		{
			// A null or empty recipient string leaves the destination's mail parameters untouched.
			if (string.IsNullOrEmpty(src.ReportEmailRecipients))
			{
				return;
			}

			// Reuses existing sender parameters and creates them only when absent.
			dest.CommonSettings.ReportMailSenderParameters ??= new();
			dest.CommonSettings.ReportMailSenderParameters.EmailRecipients = src.ReportEmailRecipients;
		}
	}

	public static class ScanSettingsMappingProfileExtension
	{
		/// <summary>
		/// The optional name overrides the contract's name; projectId always replaces the mapped
		/// id.
		/// </summary>
		public static TDestination Map<TDestination>(this IMapper mapper, global::Messages.DataContracts.ScanSettings.ScanSettings scanSettings, Guid projectId, string? name = null)
			where TDestination : DefaultProjectSettingsModel =>
			mapper.Map<global::Messages.DataContracts.ScanSettings.ScanSettings, TDestination>(scanSettings, opt =>
				opt.AfterMap((src, dest) =>
				{
					if (dest is null)
					{
						return;
					}

					// With name null, the contract's Name is used.
					dest.Name = name ?? src.Name;
					dest.Id = projectId;
				}));
	}
}
