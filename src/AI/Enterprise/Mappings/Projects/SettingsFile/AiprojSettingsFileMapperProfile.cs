/*
 * Registers the AutoMapper maps that move project scan settings between four shapes: the
 * AiprojSettingsFile object and its nested per-language, SCA, pm-taint and black-box file objects;
 * the project wizard and scan-settings models; the message data-contract ScanSettings; and the
 * legacy single-language PreviousSettingFile. Most per-language pairs rename CustomParameters to
 * LaunchParameters and UsePublicAnalysisMethod to UseAvailablePublicAndProtectedMethods, and use
 * ReverseMap so the model-to-file direction works too. Several top-level maps take the whole file
 * as the source of a nested member. The nested member is then built by the matching map further
 * down, so the maps depend on one another even though they are declared independently.
 * Whole-object conversions for black-box settings, authentication and the full contract
 * ScanSettings are delegated to converter types. The legacy map fills only the language block that
 * matches the old single language.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AI.Domain.ScanSettings;
using AI.Domain.ScanSettings.BlackBox;
using AI.Domain.ScanSettings.Enums;
using AI.Domain.SettingsFile;
using AI.Enterprise.Models.ProjectWizard;
using AI.Enterprise.Models.ProjectWizard.ProjectSettingsModelItems;
using AI.Enterprise.Models.ProjectWizard.ProjectSettingsModelItems.Source;
using AI.Enterprise.Models.Scan.Settings;
using AI.Enterprise.Models.Scan.Settings.BlackBox;
using AI.Enterprise.Models.Scan.Settings.BlackBox.Authentication;
using AutoMapper;
using Messages.DataContracts.Enums.Extensions;
using Messages.Enterprise;

namespace AI.Enterprise.Mappings.Projects.SettingsFile
{
    public partial class AiprojSettingsFileMapperProfile : Profile
    {
        /// <summary>
        /// Every map is registered when AutoMapper builds its configuration from this profile, so
        /// the order of the calls below does not matter. A parent member such as WhiteBoxSettings,
        /// PmTaintSettings or DotNetSettings is converted by whichever map here matches its source
        /// and destination types. Removing one of those child maps therefore also breaks the parent
        /// map that relies on it.
        /// </summary>
        public AiprojSettingsFileMapperProfile()
        {
            // Members that describe where sources come from, or whether path and user are hidden,
            // are not part of the settings file. They are ignored and left for the caller to fill, as
            // are the pm-taint switches of the project page. White-box and pm-taint settings are
            // built from the whole file object.
            CreateMap<AiprojSettingsFile, ProjectSettingsUpdatedModel>()
                .ForMember(dest => dest.Languages, opt => opt.MapFrom(s => s.ProgrammingLanguages))
                .ForMember(dest => dest.WhiteBoxSettings, opt => opt.MapFrom(s => s))
                .ForMember(dest => dest.DotNetSettings, opt => opt.MapFrom(s => s.WindowsDotNetSettings))
                .ForMember(dest => dest.SourceType, opt => opt.Ignore())
                .ForMember(dest => dest.VersionControlSource, opt => opt.Ignore())
                .ForMember(dest => dest.LocalFilesSource, opt => opt.Ignore())
                .ForMember(dest => dest.HidePathAndUser, opt => opt.Ignore())
                .ForMember(dest => dest.CustomPmRules, opt => opt.Ignore())
                .ForMember(dest => dest.PmAnalysisSettings, opt => opt.Ignore())
                .ForMember(dest => dest.RulesFilterSettings, opt => opt.Ignore())
                .ForMember(dest => dest.PmTaintSettings, opt => opt.MapFrom(s => s))
                .ForMember(dest => dest.PygrepSettings, opt => opt.MapFrom(s => s.PygrepSettings))
                .ForMember(dest => dest.ReportAfterScan, opt => opt.MapFrom(l => new MailingProjectSettingsModel()))
                .ForMember(dest => dest.ScaSettings, opt => opt.MapFrom(s => s.ScaSettings))
                .IncludeAllDerived();

            // IncludeAllDerived on the map above lets a destination type derived from
            // ProjectSettingsUpdatedModel reuse those member rules. If ProjectSettingsModel is
            // such a type, this map only adds two more ignored members, source-update info and
            // language percentages, which are left for the caller.
            CreateMap<AiprojSettingsFile, ProjectSettingsModel>()
                .ForMember(dest => dest.SourceUpdateInfo, opt => opt.Ignore())
                .ForMember(dest => dest.LangPercentDistribution, opt => opt.Ignore());

            // ReverseMap also reverses the two plain member renames, so a GoSettingsModel written
            // back to a file sets CustomParameters and UsePublicAnalysisMethod.
            CreateMap<GoSettingsFile, GoSettingsModel>()
              .ForMember(x => x.LaunchParameters, opt => opt.MapFrom(s => s.CustomParameters))
              .ForMember(x => x.UseAvailablePublicAndProtectedMethods, opt => opt.MapFrom(s => s.UsePublicAnalysisMethod))
              .ReverseMap();
            CreateMap<JavaSettingsFile, JavaSettingsModel>()
              .ForMember(x => x.UseAvailablePublicAndProtectedMethods, opt => opt.MapFrom(src => src.UsePublicAnalysisMethod))
              .ForMember(x => x.LaunchParameters, opt => opt.MapFrom(src => src.CustomParameters))
              .ReverseMap();
            // The file keeps both analysis switches as nullable, and a null value becomes true in
            // the model. For example, a file with UseTaintAnalysis unset and UseJsaAnalysis false
            // yields true and false. The reverse direction matches these two members by name,
            // because the coalescing expressions are not simple member paths.
            CreateMap<JavaScriptSettingsFile, JavaScriptSettingsModel>()
               .ForMember(x => x.LaunchParameters, opt => opt.MapFrom(s => s.CustomParameters))
               .ForMember(x => x.UseAvailablePublicAndProtectedMethods, opt => opt.MapFrom(s => s.UsePublicAnalysisMethod))
               .ForMember(d => d.UseTaintAnalysis, opt => opt.MapFrom(src => src.UseTaintAnalysis ?? true))
               .ForMember(d => d.UseJsaAnalysis, opt => opt.MapFrom(src => src.UseJsaAnalysis ?? true))
               .ReverseMap();
            CreateMap<PhpSettingsFile, PhpSettingsModel>()
               .ForMember(x => x.LaunchParameters, opt => opt.MapFrom(s => s.CustomParameters))
               .ForMember(x => x.UseAvailablePublicAndProtectedMethods, opt => opt.MapFrom(s => s.UsePublicAnalysisMethod))
               .ReverseMap();
            CreateMap<PythonSettingsFile, PythonSettingsModel>()
                .ForMember(x => x.LaunchParameters, opt => opt.MapFrom(s => s.CustomParameters))
                .ForMember(x => x.UseAvailablePublicAndProtectedMethods, opt => opt.MapFrom(s => s.UsePublicAnalysisMethod))
                .ReverseMap();
            CreateMap<RubySettingsFile, RubySettingsModel>()
                .ForMember(x => x.LaunchParameters, opt => opt.MapFrom(s => s.CustomParameters))
                .ForMember(x => x.UseAvailablePublicAndProtectedMethods, opt => opt.MapFrom(s => s.UsePublicAnalysisMethod))
                .ReverseMap();
            // Pygrep has no public-method switch, so only the parameters member is renamed.
            CreateMap<PygrepSettingsFile, PygrepSettingsModel>()
               .ForMember(x => x.LaunchParameters, opt => opt.MapFrom(s => s.CustomParameters))
               .ReverseMap();

            // Unlike the language pairs, this map is declared model-to-file; the first map's
            // ScaSettings member uses the reversed file-to-model direction.
            CreateMap<ScaSettingsModel, ScaSettingsFile>()
                .ForMember(dest => dest.CustomParameters, opt => opt.MapFrom(src => src.LaunchParameters))
                .ForMember(dest => dest.BuildDependenciesGraph, opt => opt.MapFrom(src => src.BuildDependenciesGraph))
                .ReverseMap();

            // Reads the pm-taint values from the nested PmTaintSettings object rather than from
            // the top level. The first map's PmTaintSettings member passes the whole file, which
            // is why this map's source is AiprojSettingsFile.
            CreateMap<AiprojSettingsFile, PmTaintBaseSettingsModel>()
                .ForMember(dest => dest.LaunchParameters, opt => opt.MapFrom(s => s.PmTaintSettings.CustomParameters))
                .ForMember(dest => dest.UseAvailablePublicAndProtectedMethods,
                    opt => opt.MapFrom(s => s.PmTaintSettings.UsePublicAnalysisMethod));
            // IncludeBase inherits the two pm-taint members above. UseCustomPmRules comes from the
            // file's top level, because the file keeps that flag outside the PmTaintSettings
            // object.
            CreateMap<AiprojSettingsFile, PmTaintSettingsModel>()
                .IncludeBase<AiprojSettingsFile, PmTaintBaseSettingsModel>()
                .ForMember(dest => dest.UseCustomPmRules, opt => opt.MapFrom(src => src.UseCustomPmRules));
            // WebSiteFolder is left unset on the model when reading a file. DotNetSettingsFile
            // also feeds the JSA model in the next map, because the file uses one .NET type for
            // both blocks.
            CreateMap<DotNetSettingsFile, DotNetSettingsModel>()
                .ForMember(x => x.WebSiteFolder, opt => opt.Ignore())
                .ForMember(x => x.LaunchParameters, opt => opt.MapFrom(s => s.CustomParameters))
                .ForMember(x => x.UseAvailablePublicAndProtectedMethods, opt => opt.MapFrom(s => s.UsePublicAnalysisMethod))
                .ReverseMap();
            CreateMap<DotNetSettingsFile, JsaDotNetSettingsModel>()
                .ForMember(x => x.WebSiteFolder, opt => opt.Ignore())
                .ForMember(x => x.LaunchParameters, opt => opt.MapFrom(s => s.CustomParameters))
                .ForMember(x => x.UseAvailablePublicAndProtectedMethods, opt => opt.MapFrom(s => s.UsePublicAnalysisMethod))
                .ReverseMap();

            // Each white-box flag is true only when ScanModules contains its module. For example,
            // [CodePatternsAnalysis, SCA] sets PatternMatchingEnabled and
            // SearchForVulnerableComponentsEnabled and leaves the other three false. SCA and
            // ScaNew are separate modules that drive different flags.
            CreateMap<AiprojSettingsFile, WhiteBoxSettingsModel>()
                .ForMember(x => x.PatternMatchingEnabled, opt => opt.MapFrom(s => s.ScanModules.Contains(ScanModuleType.CodePatternsAnalysis)))
                .ForMember(x => x.SearchForConfigurationFlawsEnabled, opt => opt.MapFrom(s => s.ScanModules.Contains(ScanModuleType.ConfigurationFlawsAnalysis)))
                .ForMember(x => x.SearchForVulnerableComponentsEnabled, opt => opt.MapFrom(s => s.ScanModules.Contains(ScanModuleType.SCA)))
                .ForMember(x => x.StaticCodeAnalysisEnabled, opt => opt.MapFrom(s => s.ScanModules.Contains(ScanModuleType.MachineLearning)))
                .ForMember(x => x.SearchWithScaEnabled, opt => opt.MapFrom(s => s.ScanModules.Contains(ScanModuleType.ScaNew)));

            // The header model is written with its full namespace to pick the type from the
            // authentication namespace.
            CreateMap<AI.Enterprise.Models.Scan.Settings.BlackBox.Authentication.HttpHeaderModel, HttpHeader>().ReverseMap();
            // Only the base black-box model is mapped to the file, and only in this direction.
            CreateMap<BlackBoxSettingsBaseModel, BlackBoxSettingsFile>();
            // Building a black-box model from the whole settings file is done by
            // FileToBlackBoxConverter, not by member rules.
            CreateMap<AiprojSettingsFile, BlackBoxSettingsModel>().ConvertUsing<FileToBlackBoxConverter>();
            CreateMap<BlackBoxAuthenticationFullModel, BlackBoxAuthenticationSettingsFile>().ReverseMap();
            CreateMap<BlackBoxFormAuthenticationModel, BlackBoxFormAuthenticationSettingsFile>().ReverseMap();
            CreateMap<BlackBoxHttpAuthenticationModel, BlackBoxHttpAuthenticationSettingsFile>().ReverseMap();
            CreateMap<BlackBoxRawCookieAuthenticationModel, BlackBoxRawCookieAuthenticationSettingsFile>().ReverseMap();
            // The model's IsActive and the file's Enabled carry the same switch; ReverseMap
            // reverses the rename.
            CreateMap<BlackBoxProxySettingsModel, BlackBoxProxySettingsFile>()
                .ForMember(p => p.Enabled, opt => opt.MapFrom(p => p.IsActive))
                .ReverseMap();

            // Java is mapped to the contract and back with two separate maps, which keeps the
            // renames explicit in each direction. UseEntryPointAnalysisMethod exists only on the
            // contract side and stays unset here.
            CreateMap<JavaSettingsFile, Messages.DataContracts.ScanSettings.Settings.JavaSettings>()
                .ForMember(dest => dest.JavaParameters, opt => opt.MapFrom(p => p.Parameters))
                .ForMember(dest => dest.JavaVersion, opt => opt.MapFrom(p => p.Version))
                .ForMember(dest => dest.UseEntryPointAnalysisMethod, opt => opt.Ignore());
            // The reverse renames JavaParameters and JavaVersion back to Parameters and Version;
            // the other members match by name.
            CreateMap<Messages.DataContracts.ScanSettings.Settings.JavaSettings, JavaSettingsFile>()
                .ForMember(dest => dest.Parameters, opt => opt.MapFrom(p => p.JavaParameters))
                .ForMember(dest => dest.Version, opt => opt.MapFrom(p => p.JavaVersion));

            // Apart from the two ignored contract members, .NET members share names on both sides.
            // The same file type also maps to the JSA contract below.
            CreateMap<DotNetSettingsFile, Messages.DataContracts.ScanSettings.Settings.DotNetSettings>()
                .ForMember(dest => dest.UseEntryPointAnalysisMethod,
                    opt => opt.Ignore())
                .ForMember(dest => dest.WebSiteFolder,
                    opt => opt.Ignore())
                .ReverseMap();

            CreateMap<DotNetSettingsFile, Messages.DataContracts.ScanSettings.Settings.JsaDotNetSettings>()
                .ForMember(src => src.UseEntryPointAnalysisMethod, opt => opt.Ignore())
                .ForMember(src => src.WebSiteFolder, opt => opt.Ignore())
                .ReverseMap();

            // Pygrep and SCA members share names with their contracts, so these maps need no
            // member rules.
            CreateMap<PygrepSettingsFile, Messages.DataContracts.ScanSettings.Settings.PygrepSettings>().ReverseMap();

            CreateMap<ScaSettingsFile, Messages.DataContracts.ScanSettings.Settings.ScaSettings>()
                .ReverseMap();

            CreateMap<GoSettingsFile, Messages.DataContracts.ScanSettings.Settings.GoSettings>()
                .ForMember(dest => dest.UseEntryPointAnalysisMethod, opt => opt.Ignore())
                .ReverseMap();
            // Applies the same null-to-true default as the wizard model. Example: UseJsaAnalysis
            // null in the file becomes true in the contract.
            CreateMap<JavaScriptSettingsFile, Messages.DataContracts.ScanSettings.Settings.JavaScriptSettings>()
               .ForMember(dest => dest.UseEntryPointAnalysisMethod, opt => opt.Ignore())
               .ForMember(dest => dest.UseTaintAnalysis, opt => opt.MapFrom(src => src.UseTaintAnalysis ?? true))
               .ForMember(dest => dest.UseJsaAnalysis, opt => opt.MapFrom(src => src.UseJsaAnalysis ?? true));
            // The reverse matches by name, so contract values are written to the file as they are,
            // and false stays false.
            CreateMap<Messages.DataContracts.ScanSettings.Settings.JavaScriptSettings, JavaScriptSettingsFile>();
            // Python, Ruby and PHP follow one pattern: file to contract with
            // UseEntryPointAnalysisMethod unset, plus a plain by-name map back.
            CreateMap<PythonSettingsFile, Messages.DataContracts.ScanSettings.Settings.PythonSettings>()
                .ForMember(dest => dest.UseEntryPointAnalysisMethod, opt => opt.Ignore());
            CreateMap<Messages.DataContracts.ScanSettings.Settings.PythonSettings, PythonSettingsFile>();
            CreateMap<RubySettingsFile, Messages.DataContracts.ScanSettings.Settings.RubySettings>()
                .ForMember(dest => dest.UseEntryPointAnalysisMethod, opt => opt.Ignore());
            CreateMap<Messages.DataContracts.ScanSettings.Settings.RubySettings, RubySettingsFile>();
            CreateMap<PhpSettingsFile, Messages.DataContracts.ScanSettings.Settings.PhpSettings>()
                .ForMember(dest => dest.UseEntryPointAnalysisMethod, opt =>
                {
                    opt.Ignore();
                });
            CreateMap<Messages.DataContracts.ScanSettings.Settings.PhpSettings, PhpSettingsFile>();

            // Pm-taint contract settings are only ever copied into the file object, not out of it.
            CreateMap<Messages.DataContracts.ScanSettings.Settings.PmTaintSettings, PmTaintSettingsFile>();

            // Flattens the contract's nested BlackBoxSettings and CommonSettings into one
            // black-box file object. Lists are rebuilt element by element into file-side models
            // rather than assigned across.
            CreateMap<Messages.DataContracts.ScanSettings.ScanSettings, BlackBoxSettingsFile>()
                .ForMember(dest => dest.Level, opt => opt.MapFrom(src => src.BlackBoxSettings.Level))
                .ForMember(dest => dest.SslCheck, opt => opt.MapFrom(src => src.BlackBoxSettings.SslCheck))
                .ForMember(dest => dest.WhiteListedAddresses, opt => opt.MapFrom(new Func<Messages.DataContracts.ScanSettings.ScanSettings, BlackBoxSettingsFile, List<BlackBoxAddressModel>>((src, _) =>
                {
                    // A null address list becomes an empty list, so the file never holds null for
                    // white-listed addresses.
                    if (src.BlackBoxSettings.WhiteListedAddresses != null)
                    {
                        // Each address keeps only its Address and Format values.
                        return src.BlackBoxSettings.WhiteListedAddresses.Select(address => new BlackBoxAddressModel { Address = address.Address, Format = address.Format }).ToList();
                    }
                    return [];
                })))
                .ForMember(dest => dest.BlackListedAddresses, opt => opt.MapFrom(new Func<Messages.DataContracts.ScanSettings.ScanSettings, BlackBoxSettingsFile, List<BlackBoxAddressModel>>((src, _) =>
                {
                    // Same null-to-empty rule as the white list.
                    if (src.BlackBoxSettings.BlackListedAddresses != null)
                    {
                        return src.BlackBoxSettings.BlackListedAddresses.Select(address => new BlackBoxAddressModel { Address = address.Address, Format = address.Format }).ToList();
                    }
                    return [];
                })))
                .ForMember(dest => dest.AdditionalHttpHeaders, opt => opt.MapFrom(new Func<Messages.DataContracts.ScanSettings.ScanSettings, BlackBoxSettingsFile, List<AI.Enterprise.Models.Scan.Settings.BlackBox.Authentication.HttpHeaderModel>>((src, _) =>
                {
                    // A null header collection also becomes an empty list.
                    if (src.BlackBoxSettings.CustomHeaders != null)
                    {
                        // Each header entry must hold at least a key and a value, in that order.
                        // For example, the entry ["Accept", "text/html"] becomes Key "Accept" and
                        // Value "text/html".
                        return src.BlackBoxSettings.CustomHeaders.Select(x => new AI.Enterprise.Models.Scan.Settings.BlackBox.Authentication.HttpHeaderModel { Key = x[0], Value = x[1] }).ToList();
                    }
                    return [];
                })))
                .ForMember(dest => dest.ScanScope, opt => opt.MapFrom(src => src.BlackBoxSettings.ScanScope))
                .ForMember(dest => dest.Authentication, opt => opt.MapFrom(src => src.BlackBoxSettings.Authentication))
                .ForMember(dest => dest.ProxySettings, opt => opt.MapFrom(src => src.BlackBoxSettings.ProxySettings))
                .ForMember(dest => dest.Site, opt => opt.MapFrom(src => src.CommonSettings.Site))
                .ForMember(dest => dest.RunAutocheckAfterScan, opt => opt.MapFrom(src => src.CommonSettings.RunAutocheckAfterScan));

            // Authentication in contract form is turned into its file form by
            // BlackBoxAuthToSettingsFileConverter.
            CreateMap<BlackBoxAuthentication, BlackBoxAuthenticationSettingsFile>()
                .ConvertUsing<BlackBoxAuthToSettingsFileConverter>();

            // Renames IsEnabled to Enabled and Username to Login. The map at 245 is the reverse,
            // declared separately so that it can leave CredentialsId unset.
            CreateMap<BlackBoxProxySettings, BlackBoxProxySettingsFile>()
                .ForMember(dest => dest.Enabled, opt => opt.MapFrom(p => p.IsEnabled))
                .ForMember(dest => dest.Login, opt => opt.MapFrom(p => p.Username));

            // IsActive is not derived from the black-box file itself. The
            // ExtendedProjectSettingsModel map below sets it from ScanModules.
            CreateMap<BlackBoxSettingsFile, BlackBoxSettingsModel>()
                .ForMember(dest => dest.IsActive, opt => opt.Ignore());

            // Model-to-file direction. UseCustomPmRules moves up from the pm-taint model to the
            // file's top level. ForPath writes into the nested PmTaintSettings object and creates
            // it if it is missing, which ForMember cannot do for nested members. Version and
            // MailingProjectSettings take their options from the AfterScanActionsSetting and
            // ReportAfterScanSetting helpers. Schema and Tags are left unset.
            CreateMap<ScanSettingsModel, AiprojSettingsFile>()
                .ForMember(dest => dest.UseCustomPmRules, opt => opt.MapFrom(src => src.PmTaintSettings.UseCustomPmRules))
                .ForMember(dest => dest.BlackBoxSettings, opt => opt.MapFrom(p => p.BlackBoxSettings))
                .ForMember(dest => dest.GoSettings, opt => opt.MapFrom(p => p.GoSettings))
                .ForMember(dest => dest.PygrepSettings, opt => opt.MapFrom(p => p.PygrepSettings))
                .ForMember(dest => dest.WindowsDotNetSettings, opt => opt.MapFrom(p => p.DotNetSettings))
                .ForMember(dest => dest.JsaDotNetSettings, opt => opt.MapFrom(p => p.JsaDotNetSettings))
                .ForMember(dest => dest.JavaScriptSettings, opt => opt.MapFrom(p => p.JavaScriptSettings))
                .ForMember(dest => dest.JavaSettings, opt => opt.MapFrom(p => p.JavaSettings))
                .ForMember(dest => dest.PhpSettings, opt => opt.MapFrom(p => p.PhpSettings))
                .ForPath(dest => dest.PmTaintSettings.CustomParameters, opt => opt.MapFrom(p => p.PmTaintSettings.LaunchParameters))
                .ForPath(dest => dest.PmTaintSettings.UsePublicAnalysisMethod, opt => opt.MapFrom(p => p.PmTaintSettings.UseAvailablePublicAndProtectedMethods))
                .ForMember(dest => dest.PythonSettings, opt => opt.MapFrom(p => p.PythonSettings))
                .ForMember(dest => dest.RubySettings, opt => opt.MapFrom(p => p.RubySettings))
                .ForMember(dest => dest.ScaSettings, opt => opt.MapFrom(p => p.ScaSettings))
                .ForMember(dest => dest.ScanModules, opt => opt.MapFrom(p => p.ScanModules))
                .ForMember(dest => dest.JsaScriptingFolder, opt => opt.MapFrom(p => p.JsaScriptingFolder))
                .ForMember(dest => dest.ProgrammingLanguages, opt => opt.MapFrom(p => p.ProgrammingLanguages))
                .ForMember(dest => dest.Schema, opt => opt.Ignore())
                .ForMember(dest => dest.Version, AfterScanActionsSetting())
                .ForMember(dest => dest.MailingProjectSettings, ReportAfterScanSetting())
                .ForMember(dest => dest.Tags, opt => opt.Ignore());

            // Whole-object conversion between the contract ScanSettings and the file, in both
            // directions, is delegated to the two converter types.
            CreateMap<Messages.DataContracts.ScanSettings.ScanSettings, AiprojSettingsFile>()
                .ConvertUsing<ScanSettingsToFileConverter>();

            CreateMap<AiprojSettingsFile, Messages.DataContracts.ScanSettings.ScanSettings>()
                .ConvertUsing<FileToScanSettingsConverter>();

            CreateMap<BlackBoxAddress, BlackBoxAddressSettingsFile>().ReverseMap();
            // The file-to-contract direction for authentication is likewise a converter, not
            // member rules.
            CreateMap<BlackBoxAuthenticationSettingsFile, BlackBoxAuthentication>()
                .ConvertUsing<BlackBoxFileAuthToSettingsConverter>();

            CreateMap<BlackBoxProxySettingsFile, BlackBoxProxySettings>()
                .ForMember(dest => dest.IsEnabled, opt => opt.MapFrom(p => p.Enabled))
                .ForMember(dest => dest.Username, opt => opt.MapFrom(p => p.Login))
                .ForMember(dest => dest.CredentialsId,
                    opt => opt.Ignore());

            // CommonSettings is built from the whole file, and BlackBoxSettings from the file's
            // black-box block through the map at 209.
            CreateMap<AiprojSettingsFile, ExtendedProjectSettingsModel>()
                .ForMember(dest => dest.IsTemp, opt => opt.Ignore())
                .ForMember(dest => dest.HasSources, opt => opt.Ignore())
                .ForMember(dest => dest.CommonSettings, opt => opt.MapFrom(source => source))
                .ForMember(dest => dest.BlackBoxSettings, opt => opt.MapFrom(source => source.BlackBoxSettings))
                .AfterMap((src, dest) =>
                {
                    // IsActive is set only when ScanModules contains BlackBox and black-box
                    // settings were mapped. For example, [BlackBox] with no black-box block leaves
                    // the destination null and nothing is set. The src null check and the dest
                    // check guard against null input.
                    if (src?.ScanModules != null && src.ScanModules.Contains(ScanModuleType.BlackBox) && dest.BlackBoxSettings != null)
                    {
                        dest.BlackBoxSettings.IsActive = true;
                    }
                });

            // Converts a legacy file that names a single language. ProgrammingLanguages becomes a
            // one-element array, and ScanModules comes from MapPreviousScanModuleTypes. Each
            // language block below is filled from the whole legacy object, through the
            // PreviousSettingFile maps further down, only when its condition holds. Otherwise the
            // member keeps the destination's default. For example, a PHP legacy file gets
            // PhpSettings, while the Java, Go and other language blocks stay unset.
            CreateMap<PreviousSettingFile, AiprojSettingsFile>()
                .ForMember(dest => dest.ProgrammingLanguages, opt => opt.MapFrom(src => new[] { src.ProgrammingLanguage }))
                .ForMember(dest => dest.JsaScriptingFolder, opt => opt.Ignore())
                .ForMember(dest => dest.Tags, opt => opt.Ignore())
                .ForMember(dest => dest.ScanModules, opt => opt.MapFrom<IReadOnlyCollection<ScanModuleType>>(src => MapPreviousScanModuleTypes(src)))
                .ForMember(dest => dest.JavaScriptSettings, opt =>
                {
                    opt.Condition(settings => settings.ProgrammingLanguage == LegacyProgrammingLanguageGroup.JavaScriptTypeScript);
                    opt.MapFrom(src => src);
                })
                .ForMember(dest => dest.PhpSettings, opt =>
                {
                    opt.Condition(settings => settings.ProgrammingLanguage == LegacyProgrammingLanguageGroup.Php);
                    opt.MapFrom(src => src);
                })
                .ForMember(dest => dest.PythonSettings, opt =>
                {
                    opt.Condition(settings => settings.ProgrammingLanguage == LegacyProgrammingLanguageGroup.Python);
                    opt.MapFrom(src => src);
                })
                .ForMember(dest => dest.RubySettings, opt =>
                {
                    opt.Condition(settings => settings.ProgrammingLanguage == LegacyProgrammingLanguageGroup.Ruby);
                    opt.MapFrom(src => src);
                })
                .ForMember(dest => dest.PygrepSettings, opt =>
                {
                    // The LongTail language group is carried by the Pygrep settings block.
                    opt.Condition(settings => settings.ProgrammingLanguage == LegacyProgrammingLanguageGroup.LongTail);
                    opt.MapFrom(src => src);
                })
                .ForMember(dest => dest.JavaSettings, opt =>
                {
                    opt.Condition(settings => settings.ProgrammingLanguage == LegacyProgrammingLanguageGroup.Java);
                    opt.MapFrom(src => src);
                })
                .ForMember(dest => dest.ScaSettings, opt =>
                {
                    // Unlike the language blocks, SCA settings depend on the enabled modules. This
                    // treats a null ScanModules list as not containing the module, like the pm-taint
                    // condition below.
                    opt.Condition(settings => settings.ScanModules?.Contains(ScanModuleType.ScaNew) == true);
                    opt.MapFrom(src => src);
                })
                .ForMember(dest => dest.GoSettings, opt =>
                {
                    opt.Condition(settings => settings.ProgrammingLanguage == LegacyProgrammingLanguageGroup.Go);
                    opt.MapFrom(src => src);
                })
                .ForMember(dest => dest.WindowsDotNetSettings, opt =>
                {
                    // Both NetCsharpVB and VisualBasic fill the Windows .NET block, while Jsa
                    // fills the separate JSA block. Both are built by the same
                    // PreviousSettingFile-to-DotNetSettingsFile map.
                    opt.Condition(settings => settings.ProgrammingLanguage is LegacyProgrammingLanguageGroup.NetCsharpVB or LegacyProgrammingLanguageGroup.VisualBasic);
                    opt.MapFrom(src => src);
                })
                .ForMember(dest => dest.JsaDotNetSettings, opt =>
                {
                    opt.Condition(settings => settings.ProgrammingLanguage == LegacyProgrammingLanguageGroup.Jsa);
                    opt.MapFrom(src => src);
                })
                .ForMember(dest => dest.PmTaintSettings, opt =>
                {
                    // Pm-taint settings are created when pattern analysis is on, regardless of
                    // language, or when MachineLearning is on and the language is not a non-taint
                    // language. For example, [MachineLearning] with a language for which
                    // IsNonTaintLanguage is true yields no pm-taint block. The == true comparisons
                    // make a null ScanModules count as false.
                    opt.Condition(settings => (settings.ScanModules?.Contains(ScanModuleType.CodePatternsAnalysis) == true
                            || (settings.ScanModules?.Contains(ScanModuleType.MachineLearning) == true
                                && !LanguageExtensions.IsNonTaintLanguage(settings.ProgrammingLanguage))));
                    opt.MapFrom(src => src);
                })
                .ForMember(dest => dest.MailingProjectSettings, opt =>
                {
                    // Mailing and black-box blocks are copied only when the legacy file has them,
                    // so a missing block stays unset rather than becoming an empty object.
                    opt.Condition(settings => settings.MailingProjectSettings != null);
                    opt.MapFrom<MailingProjectSettingsFile>(src => src.MailingProjectSettings);
                })
                .ForMember(dest => dest.BlackBoxSettings, opt =>
                {
                    opt.Condition(settings => settings.BlackBoxSettings != null);
                    opt.MapFrom<BlackBoxSettingsFile>(src => src.BlackBoxSettings);
                });

            // Project type and solution file come from the legacy nested DotNetSettings object.
            // The two nullable switches default to true, so null gives true and an explicit false
            // stays false.
            CreateMap<PreviousSettingFile, DotNetSettingsFile>()
                .ForMember(src => src.ProjectType, opt => opt.MapFrom(src => src.DotNetSettings.ProjectType))
                .ForMember(src => src.SolutionFile, opt => opt.MapFrom(src => src.DotNetSettings.SolutionFile))
                .ForMember(src => src.UsePublicAnalysisMethod, opt => opt.MapFrom(src => src.UsePublicAnalysisMethod ?? true))
                .ForMember(src => src.DownloadDependencies, opt => opt.MapFrom(src => src.DownloadDependencies ?? true));

            // Java values are read from the legacy nested JavaSettings object, and
            // DependenciesPath is left unset.
            CreateMap<PreviousSettingFile, JavaSettingsFile>()
                .ForMember(src => src.Parameters, opt => opt.MapFrom(src => src.JavaSettings.Parameters))
                .ForMember(src => src.Version, opt => opt.MapFrom(src => src.JavaSettings.Version))
                .ForMember(src => src.UnpackUserPackages, opt => opt.MapFrom(src => src.JavaSettings.UnpackUserPackages))
                .ForMember(src => src.UserPackagePrefixes, opt => opt.MapFrom(src => src.JavaSettings.UserPackagePrefixes))
                .ForMember(src => src.DependenciesPath, opt => opt.Ignore());

            // Unlike the other switches, taint and JSA analysis are forced to true whatever the
            // legacy file holds.
            CreateMap<PreviousSettingFile, JavaScriptSettingsFile>()
                .ForMember(src => src.UsePublicAnalysisMethod, opt => opt.MapFrom(src => src.UsePublicAnalysisMethod ?? true))
                .ForMember(src => src.DownloadDependencies, opt => opt.MapFrom(src => src.DownloadDependencies ?? true))
                .ForMember(src => src.UseTaintAnalysis, opt => opt.MapFrom(src => true))
                .ForMember(src => src.UseJsaAnalysis, opt => opt.MapFrom(src => true));

            // Go, PHP, pm-taint, Python and Ruby all use the same null-to-true default for the
            // public-method switch; PHP and Python apply it to DownloadDependencies as well.
            CreateMap<PreviousSettingFile, GoSettingsFile>()
                .ForMember(src => src.UsePublicAnalysisMethod, opt => opt.MapFrom(src => src.UsePublicAnalysisMethod ?? true));

            // RulesDirPath is left unset for Pygrep.
            CreateMap<PreviousSettingFile, PygrepSettingsFile>()
                .ForMember(src => src.RulesDirPath, opt => opt.Ignore());

            CreateMap<PreviousSettingFile, PhpSettingsFile>()
                .ForMember(src => src.UsePublicAnalysisMethod, opt => opt.MapFrom(src => src.UsePublicAnalysisMethod ?? true))
                .ForMember(src => src.DownloadDependencies, opt => opt.MapFrom(src => src.DownloadDependencies ?? true));

            CreateMap<PreviousSettingFile, PmTaintSettingsFile>()
                .ForMember(src => src.UsePublicAnalysisMethod, opt => opt.MapFrom(src => src.UsePublicAnalysisMethod ?? true));

            CreateMap<PreviousSettingFile, PythonSettingsFile>()
                .ForMember(src => src.UsePublicAnalysisMethod, opt => opt.MapFrom(src => src.UsePublicAnalysisMethod ?? true))
                .ForMember(src => src.DownloadDependencies, opt => opt.MapFrom(src => src.DownloadDependencies ?? true))
                .ForMember(src => src.DependenciesPath, opt => opt.Ignore());

            CreateMap<PreviousSettingFile, RubySettingsFile>()
                .ForMember(src => src.UsePublicAnalysisMethod, opt => opt.MapFrom(src => src.UsePublicAnalysisMethod ?? true));

            // The two SCA parameter members stay unset; any other member with a matching name is
            // copied.
            CreateMap<PreviousSettingFile, ScaSettingsFile>()
                .ForMember(src => src.CustomParameters, opt => opt.Ignore())
                .ForMember(src => src.BuildDependenciesGraph, opt => opt.Ignore());


            // Uses the same module tests as the white-box map, but here MachineLearning sets
            // SearchForStaticCodeAnalysisEnabled. SearchWithScaEnabled, Id, Name and ProjectUrl
            // are not filled from the file. MapScaIfAllowedByThisAssemblyAction runs after the
            // member rules, once the descriptor is built.
            CreateMap<AiprojSettingsFile, CreatedProjectDescriptor>()
                .ForMember(dest => dest.PatternMatchingEnabled, opt => opt.MapFrom(src => src.ScanModules.Contains(ScanModuleType.CodePatternsAnalysis)))
                .ForMember(dest => dest.SearchForConfigurationFlawsEnabled, opt => opt.MapFrom(src => src.ScanModules.Contains(ScanModuleType.ConfigurationFlawsAnalysis)))
                .ForMember(dest => dest.SearchForVulnerableComponentsEnabled, opt => opt.MapFrom(src => src.ScanModules.Contains(ScanModuleType.SCA)))
                .ForMember(dest => dest.SearchForStaticCodeAnalysisEnabled, opt => opt.MapFrom(src => src.ScanModules.Contains(ScanModuleType.MachineLearning)))
                .ForMember(dest => dest.SearchWithScaEnabled, opt => opt.Ignore())
                .ForMember(dest => dest.Id, opt => opt.Ignore())
                .ForMember(dest => dest.Name, opt => opt.Ignore())
                .ForMember(dest => dest.ProgrammingLanguages, opt => opt.MapFrom(src => src.ProgrammingLanguages))
                .ForMember(dest => dest.ProjectUrl, opt => opt.Ignore())
                .AfterMap<MapScaIfAllowedByThisAssemblyAction>();
        }
    }
}
