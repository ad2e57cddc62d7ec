/*
 * Applies a parsed settings file on top of existing scan settings and records whether anything
 * changed. It snapshots the incoming settings and starts from defaults when none are given. It
 * then overwrites common settings, derives the ScanAppType flags from languages and modules, and
 * sets the PM and taint flags. Per-language and SCA sections are replaced only when the file has
 * them, after which flags are adjusted for mobile and JavaScript and black-box and mailing
 * settings are copied. Nested sections go through context.Mapper, so the other converters in this
 * folder take part. The final comparison with the snapshot sets WasOverriddenByAiproj.
 */
using System.Linq;
using AI.Domain.ScanSettings.Enums;
using AI.Domain.SettingsFile;
using AutoMapper;
using Messages.AI2;
using Messages.DataContracts.Enums;
using Messages.DataContracts.Enums.Extensions;
using Messages.DataContracts.ScanSettings;
using Messages.DataContracts.ScanSettings.Settings;
using Messages.Extensions;

namespace AI.Enterprise.Mappings.Projects.SettingsFile
{
    public class FileToScanSettingsConverter : ITypeConverter<AiprojSettingsFile, ScanSettings>
    {
        public ScanSettings Convert(AiprojSettingsFile source, ScanSettings dest, ResolutionContext context)
        {
            // The copy is taken before any change, so the comparison at the end sees the state the
            // caller passed in rather than values already overwritten by the file.
            var previousSettings = dest?.Clone(true);

            if (dest == default)
            {
                // With no settings given, work starts from defaults, and the snapshot above stays
                // null.
                dest = new ScanSettings().SetDefaults();
            }

            // A null source returns dest, possibly the fresh defaults, without setting
            // WasOverriddenByAiproj.
            if (source is null)
            {
                return dest;
            }

            // A missing ProjectName keeps the current name.
            dest.Name = source.ProjectName ?? dest.Name;

            dest.CommonSettings.ProgrammingLanguages = source.ProgrammingLanguages.ToProgrammingLanguages();

            dest.CommonSettings.JsaScriptingFolder = source.JsaScriptingFolder;

            // ORs together the ScanAppType that the file's modules give for each language flag
            // set, starting from None. For example, with Java and JavaScript set, the result is
            // ToScanAppType(Java) | ToScanAppType(JavaScript).
            ScanAppType scanAppType = dest.CommonSettings.ProgrammingLanguages.GetValues().Aggregate(
                ScanAppType.None,
                (current, programmingLanguage) => current | source.ScanModules.ToScanAppType(programmingLanguage));
            dest.CommonSettings.ScanAppType = scanAppType;

            dest.CommonSettings.UseSecurityPolicies = source.UseSecurityPolicies;

            dest.CommonSettings.SkipGitIgnoreFiles = source.SkipGitIgnoreFiles;

            // These values are computed before the Mobile and JavaScript steps below add PmTaint,
            // so those later additions do not turn on taint or PM analysis here.
            var usePmTaint = dest.CommonSettings.ProgrammingLanguages.HasPmTaintLanguage();
            var usePmTaintJs = source.ProgrammingLanguages.Contains(LegacyProgrammingLanguageGroup.JavaScript) && source.JavaScriptSettings?.UseTaintAnalysis == true;
            var supportsTaint = dest.CommonSettings.ScanAppType.HasFlag(ScanAppType.PmTaint);

            dest.PmTaintSettings ??= new();
            dest.PmTaintSettings.UseCustomPmRules = source.UseCustomPmRules;
            // Taint requires all three of: PmTaint in ScanAppType, either a PM/taint language or
            // JavaScript with taint enabled in the file, and the Taint module.
            dest.PmTaintSettings.UseTaintAnalysis = supportsTaint && (usePmTaint || usePmTaintJs) && source.ScanModules.Contains(ScanModuleType.Taint);
            dest.PmTaintSettings.UsePmAnalysis = source.ScanModules.Contains(ScanModuleType.PmAnalysis) && supportsTaint;
            dest.PmTaintSettings.UseEntryPointAnalysisMethod = source.PmTaintSettings?.UsePublicAnalysisMethod ?? false;
            dest.PmTaintSettings.UsePublicAnalysisMethod = source.PmTaintSettings?.UsePublicAnalysisMethod ?? false;
            // When the file has no PmTaintSettings, both analysis-method flags become false and
            // CustomParameters is set to null.
            dest.PmTaintSettings.CustomParameters = source.PmTaintSettings?.CustomParameters;

            // Each per-language section replaces the existing one only when the file contains it;
            // otherwise dest keeps its prior value.
            if (source.JavaSettings != null)
            {
                dest.JavaSettings = context.Mapper.Map<JavaSettings>(source.JavaSettings);
            }

            if (source.DotNetSettings != null)
            {
                dest.DotNetSettings = context.Mapper.Map<DotNetSettings>(source.DotNetSettings);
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

            // Mobile projects get PmTaint added to ScanAppType here, after the taint flags above
            // have already been decided.
            if (dest.CommonSettings.ProgrammingLanguages.HasFlag(ProgrammingLanguages.Mobile))
            {
                dest.CommonSettings.ScanAppType |= ScanAppType.PmTaint;
            }

            if (source.ScaSettings is not null)
            {
                dest.ScaSettings = context.Mapper.Map<ScaSettings>(source.ScaSettings);
            }

            if (source.PhpSettings is not null)
            {
                dest.PhpSettings = context.Mapper.Map<PhpSettings>(source.PhpSettings);
            }

            if (source.JavaScriptSettings is not null)
            {
                dest.JavaScriptSettings =
                    context.Mapper.Map<JavaScriptSettings>(source.JavaScriptSettings);
            }

            // For JavaScript, PmTaint is added when its settings enable taint analysis. The
            // JsAnalysis flag is removed when JSA analysis is off, even if the aggregation above
            // set it.
            if (dest.CommonSettings.ProgrammingLanguages.HasFlag(Messages.DataContracts.ScanSettings.ProgrammingLanguages.JavaScript))
            {
                if (dest.JavaScriptSettings.UseTaintAnalysis)
                {
                    dest.CommonSettings.ScanAppType |= ScanAppType.PmTaint;
                }

                if (!dest.JavaScriptSettings.UseJsaAnalysis)
                {
                    dest.CommonSettings.ScanAppType &= ~ScanAppType.JsAnalysis;
                }
            }

            if (source.BlackBoxSettings is not null)
            {
                // Site and RunAutocheckAfterScan go into CommonSettings; the remaining black-box
                // fields go into BlackBoxSettings, which is created if missing.
                dest.CommonSettings.Site = source.BlackBoxSettings.Site;
                dest.CommonSettings.RunAutocheckAfterScan = source.BlackBoxSettings.RunAutocheckAfterScan;
                dest.BlackBoxSettings ??= new();
                dest.BlackBoxSettings.SslCheck = source.BlackBoxSettings.SslCheck;
                dest.BlackBoxSettings.Level = source.BlackBoxSettings.Level;
                dest.BlackBoxSettings.ScanScope = source.BlackBoxSettings.ScanScope;
                // Each header becomes a two-element string array of key then value; with no
                // headers, CustomHeaders ends up null.
                dest.BlackBoxSettings.CustomHeaders = source.BlackBoxSettings?.AdditionalHttpHeaders?.Select(x => new string[]{x.Key, x.Value}).ToList();
                dest.BlackBoxSettings.Authentication = context.Mapper.Map<AI.Domain.ScanSettings.BlackBox.BlackBoxAuthentication>(source.BlackBoxSettings.Authentication);
                dest.BlackBoxSettings.ProxySettings = context.Mapper.Map<AI.Domain.ScanSettings.BlackBox.BlackBoxProxySettings>(source.BlackBoxSettings.ProxySettings);
                // Address lists fall back to an empty collection when the mapping yields null.
                dest.BlackBoxSettings.BlackListedAddresses = context.Mapper.Map<System.Collections.Generic.IReadOnlyCollection<AI.Domain.ScanSettings.BlackBox.BlackBoxAddress>>(source.BlackBoxSettings?.BlackListedAddresses) ?? [];
                dest.BlackBoxSettings.WhiteListedAddresses = context.Mapper.Map<System.Collections.Generic.IReadOnlyCollection<AI.Domain.ScanSettings.BlackBox.BlackBoxAddress>>(source.BlackBoxSettings?.WhiteListedAddresses) ?? [];
            }

            if (source.MailingProjectSettings is not null)
            {
                // Recipients are joined with commas, so a list of r1 and r2 becomes the string
                // r1,r2.
                dest.CommonSettings.ReportMailSenderParameters = new ReportMailSenderParameters { EmailRecipients = string.Join(',', source.MailingProjectSettings.EmailRecipients) };
                dest.CommonSettings.SendEmailWithReportsAfterScan = source.MailingProjectSettings.Enabled;
            }

            // Compares the result with the snapshot taken on entry; when dest was null on entry,
            // the comparison is against a null snapshot.
            dest.WasOverriddenByAiproj = !dest.Equals(previousSettings);

            return dest;
        }
    }
}
