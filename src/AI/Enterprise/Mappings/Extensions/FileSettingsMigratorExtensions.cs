/*
 * Converts an old-format settings file into the new AiprojSettingsFile shape, copying shared
 * fields directly and deriving the language group and scan modules through extension helpers. Each
 * module block (components, Java, .NET, black box) is built only when the old ScanAppType carries
 * the matching flag, and is left null otherwise. Black-box settings draw on two parallel sets of
 * old fields, plain and autocheck, preferring one set and falling back to the other.
 */
using System;
using System.Linq;
using AutoMapper;
using Messages.DataContracts;
using Messages.Extensions;

namespace AI.Enterprise.Mappings.Extensions
{
    public static class FileSettingsMigratorExtensions
    {
        /// <summary>
        /// The mapper is used only to turn the old black-box authentication and proxy objects into
        /// their new types.
        /// </summary>
        public static AiprojSettingsFile ConvertToNewFormat(this OldSettingsFile settingsFile, IMapper mapper)
        {
            // A missing UsePmAnalysis value is passed to the scan-module derivation as false.
            var settings = new AiprojSettingsFile
            {
                ProjectName = settingsFile.ProjectName,
                ProgrammingLanguage = settingsFile.ProgrammingLanguage.ToProgrammingLanguageGroup(),
                ScanModules = settingsFile.ScanAppType.FromScanAppType(
                settingsFile.ProgrammingLanguage,
                settingsFile.UseTaintAnalysis,
                settingsFile.UsePmAnalysis ?? false),
                CustomParameters = settingsFile.CustomParameters,
                UseSastRules = settingsFile.UseSastRules,
                UseSecurityPolicies = settingsFile.UseSecurityPolicies,
                SkipGitIgnoreFiles = settingsFile.SkipGitIgnoreFiles,
                UsePublicAnalysisMethod = settingsFile.IsUsePublicAnalysisMethod,
                DownloadDependencies = settingsFile.IsDownloadDependencies,
            };

            // ScanAppType is a flag set, so several module blocks can be filled at once. For
            // example, Java plus BlackBox fills JavaSettings and BlackBoxSettings and leaves
            // ComponentsSettings and DotNetSettings null.
            settings.ComponentsSettings = settingsFile.ScanAppType.HasFlag(Messages.DataContracts.Enums.ScanAppType.Components)
                ? new ComponentsSettingsFile
                {
                    UseCustomYaraRules = settingsFile.UseCustomYaraRules
                }
                : null;
            
            settings.JavaSettings = settingsFile.ScanAppType.HasFlag(Messages.DataContracts.Enums.ScanAppType.Java)
                ? new JavaSettingsFile
                {
                    Parameters = settingsFile.JavaParameters,
                    UnpackUserPackages = settingsFile.IsUnpackUserPackages,
                    UserPackagePrefixes = settingsFile.UserPackagePrefixes,
                    Version = settingsFile.JavaVersion   
                }
                : null;
            
            settings.DotNetSettings = settingsFile.ScanAppType.HasFlag(Messages.DataContracts.Enums.ScanAppType.DotNet)
                ? new DotNetSettingsFile
                {
                    ProjectType = settingsFile.ProjectType,
                    SolutionFile = settingsFile.SolutionFile
                }
                : null;
            
            // Here the plain values win over the autocheck ones. Each CustomHeaders entry is read
            // as a pair, with index 0 as the header name and index 1 as its value, so a repeated
            // name makes ToDictionary throw.
            settings.BlackBoxSettings = settingsFile.ScanAppType.HasFlag(Messages.DataContracts.Enums.ScanAppType.BlackBox)
                ? new BlackBoxSettingsFile
                {
                    Site = settingsFile.Site ?? settingsFile.AutocheckSite,
                    Level = settingsFile.Level,
                    ScanScope =  settingsFile.ScanScope,
                    AdditionalHttpHeaders = settingsFile.CustomHeaders?.ToDictionary(x => x[0], x => x[1]),
                    Authentication = mapper.Map<BlackBoxAuthenticationSettingsFile>(settingsFile.Authentication ?? settingsFile.AutocheckAuthentication),
                    RunAutocheckAfterScan = settingsFile.RunAutocheckAfterScan,
                    ProxySettings = mapper.Map<BlackBoxProxySettingsFile>(settingsFile.ProxySettings ?? settingsFile.AutocheckProxySettings)
                }
                : null;

            // because of the backwards compatibility, in BB only scans it is possible for binary blackbox settings to be null, and have autocheck blackbox settings filled in
            if (settings.BlackBoxSettings is null && settingsFile.RunAutocheckAfterScan)
            {
                // This branch runs only when the BlackBox flag is absent, so autocheck values take
                // precedence and Level and ScanScope stay unset. For example, with AutocheckSite
                // null and Site set, Site is used.
                settings.BlackBoxSettings = new BlackBoxSettingsFile
                {
                    Site = settingsFile.AutocheckSite ?? settingsFile.Site,
                    AdditionalHttpHeaders = settingsFile.AutocheckCustomHeaders?.ToDictionary(x => x[0], x => x[1]),
                    Authentication = mapper.Map<BlackBoxAuthenticationSettingsFile>(settingsFile.AutocheckAuthentication ?? settingsFile.Authentication),
                    RunAutocheckAfterScan = settingsFile.RunAutocheckAfterScan,
                    ProxySettings = mapper.Map<BlackBoxProxySettingsFile>(settingsFile.AutocheckProxySettings ?? settingsFile.ProxySettings)
                };
            }

            return settings;
        }
    }
}
