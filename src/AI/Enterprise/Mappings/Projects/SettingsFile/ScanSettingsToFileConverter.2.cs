/*
 * Writes ScanSettings out as a project settings file. A language block is written only when its
 * language flag is set, and SCA and black-box blocks only when their ScanAppType flag is set.
 * Settings for unselected parts are therefore left out of the file. ScanModules is rebuilt from
 * ScanAppType together with the taint and PM flags. Every file is stamped with a fixed version.
 */
using System;
using System.Linq;
using AI.Domain.SettingsFile;
using AI.Enterprise.Mappings.Extensions;
using AutoMapper;
using Messages.DataContracts.Enums;
using Messages.DataContracts.Enums.Extensions;
using Messages.DataContracts.PmTaint;
using Messages.DataContracts.ScanSettings;
using Messages.DataContracts.ScanSettings.Settings;
using Messages.Extensions;

namespace AI.Enterprise.Mappings.Projects.SettingsFile;

internal class ScanSettingsToFileConverter : ITypeConverter<ScanSettings, AiprojSettingsFile> {
    public AiprojSettingsFile Convert(ScanSettings source, AiprojSettingsFile dest, ResolutionContext context)
    {
        // With a null source, an existing dest is returned unchanged. Otherwise a defaulted
        // ScanSettings is written into a new file.
        if (source == null) {
            if (dest != null) {
                return dest;
            }
            
            source = ScanSettingsDefaults.SetDefaults(new ScanSettings());
            dest = new AiprojSettingsFile();
        } else {
            dest ??= new AiprojSettingsFile();
        }

        dest.ProjectName = source.Name;
        // Language flags are written as legacy language groups, the form the forward converter
        // reads back.
        dest.ProgrammingLanguages = source.CommonSettings.ProgrammingLanguages.ToLegacyProgrammingLanguageGroups().ToArray();

        // Missing PmTaintSettings is treated as a freshly constructed instance. This only affects
        // the flags read here, and the PmTaintSettings block itself is still skipped further down.
        var pmTaintSettings = source.PmTaintSettings ?? new PmTaintSettings();
        
        // The taint and PM flags go into the module list because the forward converter derives
        // them from ScanModules.
        dest.ScanModules = source.CommonSettings.ScanAppType.FromScanAppType(pmTaintSettings.UseTaintAnalysis, pmTaintSettings.UsePmAnalysis);
        dest.UseSastRules = source.CommonSettings.UseSastRules;
        dest.UseCustomPmRules = pmTaintSettings.UseCustomPmRules;
        dest.UseSecurityPolicies = source.CommonSettings.UseSecurityPolicies;
        dest.SkipGitIgnoreFiles = source.CommonSettings.SkipGitIgnoreFiles;
        

        if (source.CommonSettings.ProgrammingLanguages.HasJsaDotNetLanguage())
        {
            dest.JsaDotNetSettings = context.Mapper.Map<DotNetSettingsFile>(source.JsaDotNetSettings);
        }

        if (source.CommonSettings.ProgrammingLanguages.HasWindowsDotNetLanguage())
        {
            dest.WindowsDotNetSettings = context.Mapper.Map<DotNetSettingsFile>(source.DotNetSettings);
        }

        if (source.CommonSettings.ProgrammingLanguages.HasFlag(ProgrammingLanguages.Go))
        {
            dest.GoSettings = context.Mapper.Map<GoSettingsFile>(source.GoSettings);
        }

        if (source.CommonSettings.ProgrammingLanguages.HasFlag(ProgrammingLanguages.Java))
        {
            dest.JavaSettings = context.Mapper.Map<JavaSettingsFile>(source.JavaSettings);
        }

        if (source.CommonSettings.ProgrammingLanguages.HasFlag(ProgrammingLanguages.JavaScript))
        {
            dest.JavaScriptSettings = context.Mapper.Map<JavaScriptSettingsFile>(source.JavaScriptSettings);
        }

        if (source.CommonSettings.ProgrammingLanguages.HasFlag(ProgrammingLanguages.Php))
        {
            dest.PhpSettings = context.Mapper.Map<PhpSettingsFile>(source.PhpSettings);
        }

        if (source.CommonSettings.ProgrammingLanguages.HasFlag(ProgrammingLanguages.Python))
        {
            dest.PythonSettings = context.Mapper.Map<PythonSettingsFile>(source.PythonSettings);
        }

        if (source.CommonSettings.ProgrammingLanguages.HasFlag(ProgrammingLanguages.Ruby))
        {
            dest.RubySettings = context.Mapper.Map<RubySettingsFile>(source.RubySettings);
        }

        if (source.CommonSettings.ProgrammingLanguages.HasFlag(ProgrammingLanguages.PYGREP))
        {
            dest.PygrepSettings = context.Mapper.Map<PygrepSettingsFile>(source.PygrepSettings);
        }

        if (source.CommonSettings.ScanAppType.HasFlag(ScanAppType.Sca))
        {
            dest.ScaSettings = context.Mapper.Map<ScaSettingsFile>(source.ScaSettings);
        }

        // The whole ScanSettings is passed because Site and RunAutocheckAfterScan live in
        // CommonSettings, as the forward converter shows. The block is written when the Web flag
        // or autocheck is set.
        if (source.CommonSettings.ScanAppType.HasFlag(ScanAppType.Web) || source.CommonSettings.RunAutocheckAfterScan)
        {
            dest.BlackBoxSettings = context.Mapper.Map<BlackBoxSettingsFile>(source);
        }

		// Unlike the language blocks, this is written whenever it is present, regardless of the
		// selected languages.
		if (source.PmTaintSettings != null)
		{
			dest.PmTaintSettings = context.Mapper.Map<PmTaintSettingsFile>(source.PmTaintSettings);
		}


        // Splitting drops blank and whitespace-only entries and trims the rest, so "a, ,b" becomes
        // two recipients. A null recipient string gives an empty array.
        if (source.CommonSettings.ReportMailSenderParameters != null)
        {
	        dest.MailingProjectSettings = new MailingProjectSettingsFile
	        {
		        Enabled = source.CommonSettings.SendEmailWithReportsAfterScan,
		        EmailRecipients = source.CommonSettings.ReportMailSenderParameters.EmailRecipients
			        ?.Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries)
		        ?? Array.Empty<string>(),
	        };
        }

        // The version is set on every call and overwrites any value already in dest.
        dest.Version = new Version("1.6");
        return dest;
    }
}
