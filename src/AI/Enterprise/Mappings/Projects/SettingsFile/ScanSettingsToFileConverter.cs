/*
 * Turns a scan settings message into a project settings file. It copies the common flags first and
 * then fills a per-language section only for each language flagged in ProgrammingLanguages,
 * handing each section to context.Mapper so the section's own registered mapping is used. SCA and
 * black-box sections follow the scan application type, and the mailing section follows the mail
 * parameters. A caller may pass an existing file to update, and the result is stamped with a fixed
 * format version.
 */
using AI.Domain.ProjectSettings;
using AI.Domain.ScanSettings.Enums;
using AI.Domain.SettingsFile;
using AutoMapper;
using Messages.DataContracts.Enums.Extensions;
using Messages.DataContracts.ScanSettings;
using Messages.DataContracts.ScanSettings.Settings;
using Messages.Extensions;
using System;
using System.Linq;

namespace AI.Enterprise.Mappings.Projects.SettingsFile;

public class ScanSettingsToFileConverter : ITypeConverter<Messages.DataContracts.ScanSettings.ScanSettings, AiprojSettingsFile>
{
    public AiprojSettingsFile Convert(Messages.DataContracts.ScanSettings.ScanSettings source, AiprojSettingsFile dest, ResolutionContext context)
    {
        // With a null source, an existing dest comes back unchanged; with both null, a
        // default-populated source is converted into a new file.
        if (source == null)
        {
            if (dest == null)
            {
                source = new Messages.DataContracts.ScanSettings.ScanSettings().SetDefaults();
                dest = new AiprojSettingsFile();
            }
            else
            {
                return dest;
            }
        }

        if (dest == null)
        {
            dest = new AiprojSettingsFile();
        }

        dest.ProjectName = source.Name;
        dest.ProgrammingLanguages = source.CommonSettings.ProgrammingLanguages.ToLegacyProgrammingLanguageGroups().ToArray();

        // A null PmTaintSettings is replaced by a default instance only for reading flags here;
        // the file's own PmTaintSettings section is written further down only when the source
        // really has one.
        var pmTaintSettings = source.PmTaintSettings ?? new PmTaintSettings();
        // The scan modules combine the application type with the taint and pattern-matching flags
        // from the substitute settings above.
        dest.ScanModules = source.CommonSettings.ScanAppType.FromScanAppType(pmTaintSettings.UseTaintAnalysis, pmTaintSettings.UsePmAnalysis);
        dest.UseCustomPmRules = pmTaintSettings.UseCustomPmRules;
        dest.UseSecurityPolicies = source.CommonSettings.UseSecurityPolicies;
        dest.SkipGitIgnoreFiles = source.CommonSettings.SkipGitIgnoreFiles;

        // Sections for languages that are not selected are not cleared, so an updated dest keeps
        // whatever it held before.
        if (source.CommonSettings.ProgrammingLanguages.HasDotNetLanguage())
        {
            dest.DotNetSettings = context.Mapper.Map<DotNetSettingsFile>(source.DotNetSettings);
        }

        if (source.CommonSettings.ProgrammingLanguages.HasFlag(ProgrammingLanguages.Go))
        {
            dest.GoSettings = context.Mapper.Map<GoSettingsFile>(source.GoSettings);
        }

        if (source.CommonSettings.ProgrammingLanguages.HasFlag(ProgrammingLanguages.Java))
        {
            dest.JavaSettings = context.Mapper.Map<JavaSettingsFile>(source.JavaSettings);
        }

        if (source.CommonSettings.ProgrammingLanguages.HasFlag(ProgrammingLanguages.JavaScript_TypeScript))
        {
            dest.JavaScriptSettings = context.Mapper.Map<JavaScriptSettingsFile>(source.JavaScriptSettings);
        }

        if (source.CommonSettings.ProgrammingLanguages.HasFlag(ProgrammingLanguages.PHP))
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

        if (source.CommonSettings.ProgrammingLanguages.HasFlag(ProgrammingLanguages.Pygrep))
        {
            dest.PygrepSettings = context.Mapper.Map<PygrepSettingsFile>(source.PygrepSettings);
        }

        // The SCA section depends on the scan application type, not on the language flags.
        if (source.CommonSettings.ScanAppType.HasFlag(Messages.DataContracts.Enums.ScanAppType.Sca))
        {
            dest.ScaSettings = context.Mapper.Map<ScaSettingsFile>(source.ScaSettings);
        }
        // The black-box section is mapped from the whole source rather than a sub-object, and it
        // is also written when autocheck only runs after the scan.
        if (source.CommonSettings.ScanAppType.HasFlag(Messages.DataContracts.Enums.ScanAppType.Autocheck) || source.CommonSettings.RunAutocheckAfterScan)
        {
            dest.BlackBoxSettings = context.Mapper.Map<BlackBoxSettingsFile>(source);
        }

        if (source.PmTaintSettings != null)
        {
            dest.PmTaintSettings = context.Mapper.Map<PmTaintSettingsFile>(source.PmTaintSettings);
        }

        // Enabled comes from a separate flag. Recipients are split on commas, with blanks trimmed
        // and empty entries dropped, so "a, ,b" gives ["a","b"]; a null recipient string gives an
        // empty array.
        if (source.CommonSettings.ReportMailSenderParameters != null)
        {
            dest.MailingProjectSettings = new MailingProjectSettingsFile
            {
                Enabled = source.CommonSettings.SendEmailWithReportsAfterScan,
                EmailRecipients = source.CommonSettings.ReportMailSenderParameters.EmailRecipients?.Split(",", StringSplitOptions.TrimEntries | StringSplitOptions.RemoveEmptyEntries) ?? []
            };
        }

        // The version is always set to 1.7, whatever the input.
        dest.Version = new Version("1.7");

        return dest;
    }

}
