/*
 * Builds ScanSettings from a project settings file by writing file values over a given or
 * defaulted target. It first copies the name, languages and common flags. It then builds
 * ScanAppType by OR-ing the module types for each language and works out the taint and PM flags.
 * Next it maps each per-language block that the file contains through context.Mapper, so those
 * maps must be registered. The later ScanAppType changes for PYGREP and JavaScript run after the
 * first assignment and override it. They also read the already-mapped JavaScriptSettings, so their
 * order matters. Black-box and mailing settings come last.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AI.Domain.ScanSettings.BlackBox;
using AI.Domain.ScanSettings.Enums;
using AI.Domain.SettingsFile;
using AI.Enterprise.Mappings.Extensions;
using AutoMapper;
using Messages.AI2;
using Messages.DataContracts.Enums;
using Messages.DataContracts.Enums.Extensions;
using Messages.DataContracts.PmTaint;
using Messages.DataContracts.ScanSettings;
using Messages.DataContracts.ScanSettings.Settings;
using Messages.Extensions;

namespace AI.Enterprise.Mappings.Projects.SettingsFile;

internal class FileToScanSettingsConverter : ITypeConverter<AiprojSettingsFile, ScanSettings>
{
	/// <summary>
	/// A null dest becomes a defaulted ScanSettings. With a null source, that target is returned as
	/// it is.
	/// </summary>
	public ScanSettings Convert(AiprojSettingsFile source, ScanSettings dest, ResolutionContext context)
	{
		dest ??= ScanSettingsDefaults.SetDefaults(new ScanSettings());
		if (source == null)
		{
			return dest;
		}
		
		// The existing name is kept when the file has no project name.
		dest.Name = source.ProjectName ?? dest.Name;

		dest.CommonSettings.ProgrammingLanguages = source.ProgrammingLanguages.ToProgrammingLanguages();
		
		dest.CommonSettings.JsaScriptingFolder = source.JsaScriptingFolder;

		// Each language flag set in ProgrammingLanguages is turned into a ScanAppType from the
		// file's modules, and the results are OR-ed together, starting from None. With no
		// languages selected, the result stays None.
		var scanType = dest.CommonSettings.ProgrammingLanguages
			.GetValues()
			.Aggregate(
				ScanAppType.None, 
				(current, programmingLanguage) => current | source.ScanModules.ToScanAppType(programmingLanguage)
			);		
		
		dest.CommonSettings.ScanAppType = scanType;
		dest.CommonSettings.UseSastRules = source.UseSastRules;
		dest.CommonSettings.UseSecurityPolicies = source.UseSecurityPolicies;
		dest.CommonSettings.SkipGitIgnoreFiles = source.SkipGitIgnoreFiles;

		var publicMethodAnalysis = dest.CommonSettings.ProgrammingLanguages.HasPmTaintLanguage();
			
		// This is true only when the legacy JavaScript group is listed and the file's JavaScript
		// settings enable taint explicitly. Missing settings count as false.
		var taintAnalysis = source.ProgrammingLanguages.Contains(LegacyProgrammingLanguageGroup.JavaScript) &&
		                    source.JavaScriptSettings?.UseTaintAnalysis == true;
		var taintUsePmScanningRules = dest.CommonSettings.ScanAppType.HasFlag(ScanAppType.D) ||
		                              source.ScanModules.Contains(ScanModuleType.AIR);

			
		// && binds tighter than ||, so this reads ((taintUsePm && publicMethod) || taintAnalysis)
		// && TaintAnalysis module. For example, JavaScript with UseTaintAnalysis and the
		// TaintAnalysis module, but neither D nor AIR, still gives true.
		var useTaintAnalysis = (taintUsePmScanningRules && publicMethodAnalysis || taintAnalysis) &&
		                       source.ScanModules.Contains(ScanModuleType.TaintAnalysis);
		// PM analysis needs both the PublicMethod module and the D flag or AIR module condition
		// above.
		var usePmAnalysis = source.ScanModules.Contains(ScanModuleType.PublicMethod) && taintUsePmScanningRules;

		// PmTaintSettings is created when missing so the assignments below have an object to write
		// to.
		dest.PmTaintSettings ??= new PmTaintSettings();
		dest.PmTaintSettings.UseCustomPmRules = source.UseCustomPmRules;
		dest.PmTaintSettings.UseTaintAnalysis = useTaintAnalysis;
		dest.PmTaintSettings.UsePmAnalysis = usePmAnalysis;
		dest.PmTaintSettings.UseEntryPointAnalysisMethod = source.PmTaintSettings?.UsePublicAnalysisMethod ?? false;
		dest.PmTaintSettings.UsePublicAnalysisMethod = source.PmTaintSettings?.UsePublicAnalysisMethod ?? false;
		dest.PmTaintSettings.CustomParameters = source.PmTaintSettings?.CustomParameters;

		// A language block replaces the target only when the file has it. Absent blocks keep
		// whatever dest already held, such as the defaults.
		if (source.JavaSettings != null)
		{
			dest.JavaSettings = context.Mapper.Map<JavaSettings>(source.JavaSettings);
		}

		if (source.JsaDotNetSettings != null)
		{
			dest.JsaDotNetSettings = context.Mapper.Map<JsaDotNetSettings>(source.JsaDotNetSettings);
		}

		if (source.WindowsDotNetSettings != null)
		{
			dest.DotNetSettings = context.Mapper.Map<DotNetSettings>(source.WindowsDotNetSettings);
		}

		if (source.GoSettings != null)
		{
			dest.GoSettings = context.Mapper.Map<GoSettings>(source.GoSettings);
		}

		if (source.PythonSettings != null)
		{
			dest.PythonSettings = context.Mapper.Map<PythonSettings>(source.PythonSettings);
		}

		if (source.RubySettings != null)
		{
			dest.RubySettings = context.Mapper.Map<RubySettings>(source.RubySettings);
		}

		if (source.PygrepSettings != null)
		{
			dest.PygrepSettings = context.Mapper.Map<PygrepSettings>(source.PygrepSettings);
		}

		// PYGREP adds the D flag whatever modules the file lists.
		if (dest.CommonSettings.ProgrammingLanguages.HasFlag(ProgrammingLanguages.PYGREP))
		{
			dest.CommonSettings.ScanAppType |= ScanAppType.D;	
		}

		if (source.ScaSettings != null)
		{
			dest.ScaSettings = context.Mapper.Map<ScaSettings>(source.ScaSettings);
		}

		if (source.PhpSettings != null)
		{
			dest.PhpSettings = context.Mapper.Map<PhpSettings>(source.PhpSettings);
		}

		if (source.JavaScriptSettings != null)
		{
			dest.JavaScriptSettings = context.Mapper.Map<JavaScriptSettings>(source.JavaScriptSettings);
		}

		// For JavaScript, taint in the mapped settings adds D, and turning off JSA analysis clears
		// the AIOne bit.
		if (dest.CommonSettings.ProgrammingLanguages.HasFlag(ProgrammingLanguages.JavaScript))
		{
			if (dest.JavaScriptSettings.UseTaintAnalysis)
			{
				dest.CommonSettings.ScanAppType |= ScanAppType.D;
			}
			
			if (!dest.JavaScriptSettings.UseJsaAnalysis)
			{
				dest.CommonSettings.ScanAppType &= ~ScanAppType.AIOne;
			}
		}

		// Site and autocheck go into CommonSettings, and everything else goes into
		// BlackBoxSettings. Each header becomes a two-element array of key then value.
		if (source.BlackBoxSettings != null)
		{
			dest.CommonSettings.Site = source.BlackBoxSettings.Site;
			dest.CommonSettings.RunAutocheckAfterScan = source.BlackBoxSettings.RunAutocheckAfterScan;

			dest.BlackBoxSettings ??= new BlackBoxSettings();

			dest.BlackBoxSettings.SslCheck = source.BlackBoxSettings.SslCheck;
			dest.BlackBoxSettings.Level = source.BlackBoxSettings.Level;
			dest.BlackBoxSettings.ScanScope = source.BlackBoxSettings.ScanScope;
			dest.BlackBoxSettings.CustomHeaders = source.BlackBoxSettings.AdditionalHttpHeaders?.Select(x => new[] { x.Key, x.Value }).ToList();
			dest.BlackBoxSettings.Authentication = context.Mapper.Map<BlackBoxAuthentication>(source.BlackBoxSettings.Authentication);
			dest.BlackBoxSettings.ProxySettings = context.Mapper.Map<BlackBoxProxySettings>(source.BlackBoxSettings.ProxySettings);
			// A null mapping result is replaced with an empty array, so both address lists are
			// non-null after this block.
			dest.BlackBoxSettings.BlackListedAddresses = context.Mapper.Map<IReadOnlyCollection<BlackBoxAddress>>(source.BlackBoxSettings.BlackListedAddresses) ?? Array.Empty<BlackBoxAddress>();
			dest.BlackBoxSettings.WhiteListedAddresses = context.Mapper.Map<IReadOnlyCollection<BlackBoxAddress>>(source.BlackBoxSettings.WhiteListedAddresses) ?? Array.Empty<BlackBoxAddress>();
		}

		// Recipients are stored as one comma-joined string, which the reverse converter splits on
		// commas.
		if (source.MailingProjectSettings != null)
		{
			dest.CommonSettings.ReportMailSenderParameters = new ReportMailSenderParameters
			{
				EmailRecipients = string.Join(',', source.MailingProjectSettings.EmailRecipients)
			};
			dest.CommonSettings.SendEmailWithReportsAfterScan = source.MailingProjectSettings.Enabled;
		}
		
		return dest;
	}
}
