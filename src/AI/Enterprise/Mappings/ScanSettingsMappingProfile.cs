/*
 * Registers AutoMapper maps that convert the scan-settings contract types (black-box, proxy,
 * authentication, Java, C#, fingerprint and source settings) into their API models and, for most
 * of them, back again. The constructor registers every map through one private method when the
 * profile is built. The top-level ScanSettings map chains the nested maps: preconditions on the
 * scan-type flags and the programming language decide which nested sections are mapped. An
 * after-map step fills the version-control part of the source settings. On the way back, the
 * scan-type flags and the taint and pattern-matching switches are derived from the chosen scan
 * modules.
 */
using System.Collections.Generic;
using System.Linq;
using AI.Enterprise.BlackBox.Contracts;
using AI.Enterprise.Contracts.Model.ScanSettings;
using AutoMapper;
using Messages.AI2;
using Messages.DataContracts;
using Messages.DataContracts.Enums;
using Messages.Extensions;

namespace AI.Enterprise.Mappings
{
    /// <summary>
    /// Each map is declared once here, with its reverse where one exists, so that one map
    /// configuration serves both directions.
    /// </summary>
    public class ScanSettingsMappingProfile : Profile
    {
        public ScanSettingsMappingProfile()
        {
            MapScanSettings();
        }

        /// <summary>
        /// Map order does not matter, because AutoMapper resolves nested maps when the
        /// configuration is built, not as each CreateMap call is made.
        /// </summary>
        private void MapScanSettings()
        {
            // A null Password becomes an empty string and a null Port becomes 3128. So a source
            // with no port set yields a model with Port 3128, and the reverse map carries that
            // value back.
            CreateMap<BlackBoxProxySettings, BlackBoxProxySettingsModel>()
                .ForMember(x => x.IsActive, opt => opt.MapFrom(p => p.IsEnabled))
                .ForMember(x => x.Login, opt => opt.MapFrom(p => p.Username))
                .ForMember(x => x.Password, opt => opt.MapFrom(p => p.Password ?? string.Empty))
                .ForMember(x => x.Port, opt => opt.MapFrom(p => p.Port ?? 3128))
                .ReverseMap();


            // The whole model is built by hand in ConstructUsing, and every member is ignored
            // afterwards, so AutoMapper does not overwrite what the constructor filled in.
            CreateMap<BlackBoxAuthentication, BlackBoxAuthenticationFullModel>()
                .ConstructUsing((auth, context) =>
                {
                    // A null source yields a null model instead of an empty one.
                    if (auth == null)
                        return null;
                    var result = new BlackBoxAuthenticationFullModel();
                    // Exactly one of Form, Http or Cookie is filled, chosen by the credential
                    // type. Any other type leaves all three null and sets only Type.
                    switch (auth.AuthItem.Credentials.Type)
                    {
                        case AuthType.Form:
                            result.Form = new BlackBoxFormAuthenticationModel
                            {
                                LoginKey = auth.AuthItem.Credentials.Login.Name,
                                PasswordKey = auth.AuthItem.Credentials.Password.Name,
                                Login = auth.AuthItem.Credentials.Login.Value,
                                Password = auth.AuthItem.Credentials.Password.Value ?? string.Empty,
                                FormAddress = auth.AuthItem.FormUrl?.Trim(),
                                FormXPath = auth.AuthItem.FormXpath?.Trim(),
                                ValidationTemplate = auth.AuthItem.RegexpOfSuccess?.Trim()
                            };
                            break;
                        case AuthType.Http:
                            result.Http = new BlackBoxHttpAuthenticationModel
                            {
                                Login = auth.AuthItem.Credentials.Login.Value,
                                Password = auth.AuthItem.Credentials.Password.Value ?? string.Empty,
                                ValidationAddress = auth.AuthItem.TestUrl?.Trim()
                            };
                            break;
                        case AuthType.RawCookie:
                            result.Cookie = new BlackBoxRawCookieAuthenticationModel
                            {
                                ValidationAddress = auth.AuthItem.TestUrl,
                                ValidationTemplate = auth.AuthItem.RegexpOfSuccess,
                                Cookie = auth.AuthItem.Credentials.Cookie
                            };
                            break;
                    }

                    // Type is set after the switch for every credential type, including ones the
                    // switch does not handle.
                    result.Type = auth.AuthItem.Credentials.Type;
                    return result;
                })
                .ForAllMembers(x =>
                {
                    // Without this ignore, AutoMapper would try to map Form, Http and Cookie by
                    // name from the source and could replace the hand-built values.
                    x.Ignore();
                });

            // In this reverse direction only AuthItem is mapped explicitly. The sub-model for
            // src.Type must be non-null, because its members are read without null checks.
            CreateMap<BlackBoxAuthenticationFullModel, BlackBoxAuthentication>()
                .ForMember(dest => dest.AuthItem, opt =>
                {
                    opt.MapFrom((src, dest) =>
                    {
                        var authItem = new AuthenticationItem();
                        // A Form item keeps both the field names and the values of login and
                        // password. An Http item keeps only the values, and a RawCookie item keeps
                        // only the cookie text.
                        switch (src.Type)
                        {
                            case AuthType.Form:
                                authItem.Credentials.Login.Name = src.Form.LoginKey;
                                authItem.Credentials.Login.Value = src.Form.Login;
                                authItem.Credentials.Password.Name = src.Form.PasswordKey;
                                authItem.Credentials.Password.Value = src.Form.Password;
                                authItem.FormUrl = src.Form.FormAddress;
                                authItem.FormXpath = src.Form.FormXPath;
                                authItem.RegexpOfSuccess = src.Form.ValidationTemplate;
                                break;
                            case AuthType.Http:
                                authItem.Credentials.Login.Value = src.Http.Login;
                                authItem.Credentials.Password.Value = src.Http.Password;
                                authItem.TestUrl = src.Http.ValidationAddress;
                                break;
                            case AuthType.RawCookie:
                                // Unlike the other branches, this one trims the cookie, address
                                // and template when writing them back.
                                authItem.TestUrl = src.Cookie.ValidationAddress.Trim();
                                authItem.RegexpOfSuccess = src.Cookie.ValidationTemplate.Trim();
                                authItem.Credentials.Cookie = src.Cookie.Cookie.Trim();
                                break;
                        }

                        // The credential type is copied for every branch, so an unhandled type
                        // still produces an item that carries its Type.
                        authItem.Credentials.Type = src.Type;
                        return authItem;
                    });
                });

            // In the reverse direction, headers become two-element arrays and Site is written to
            // AutocheckSite. The after-map then sets or clears only the BlackBox bit, keeping any
            // other bits. For example, if ScanAppType holds another flag plus BlackBox and
            // IsActive is false, only the other flag remains.
            CreateMap<IBlackBoxSettings, BlackBoxSettingsModel>()
                .ForMember(dest => dest.AdditionalHttpHeaders, opt =>
                {
                    // Each header entry is read as an array whose first element is the name and
                    // whose second is the value; any further elements are dropped. For example,
                    // ["X-A","1"] becomes X-A → 1. Two entries with the same name make
                    // ToDictionary throw.
                    opt.MapFrom(src => src.CustomHeaders
                        .Select(p => new KeyValuePair<string, string>(p[0], p[1]))
                        .ToDictionary(p => p.Key, p => p.Value));
                })
                .ForMember(dest => dest.IsActive, opt => opt.MapFrom(src => (src.ScanAppType & ScanAppType.BlackBox) == ScanAppType.BlackBox))
                .ReverseMap()
                .ForMember(dest => dest.CustomHeaders, opt => opt.MapFrom(src => src.AdditionalHttpHeaders.Select(p => new[] { p.Key, p.Value })))
                .ForMember(dest => dest.AutocheckSite, opt => opt.MapFrom(src => src.Site))
                .AfterMap((src, dest) => { dest.ScanAppType = src.IsActive ? dest.ScanAppType | ScanAppType.BlackBox : dest.ScanAppType & ~ScanAppType.BlackBox; });

            // This is the same header conversion as the full model, without the active flag. Its
            // reverse also copies Authentication into AutocheckAuthentication.
            CreateMap<IBlackBoxSettings, BlackBoxSettingsBaseModel>()
                .ForMember(dest => dest.AdditionalHttpHeaders, opt =>
                {
                    opt.MapFrom(src => src.CustomHeaders
                        .Select(p => new KeyValuePair<string, string>(p[0], p[1]))
                        .ToDictionary(p => p.Key, p => p.Value));
                })
                .ReverseMap()
                .ForMember(dest => dest.CustomHeaders, opt => opt.MapFrom(src => src.AdditionalHttpHeaders.Select(p => new[] { p.Key, p.Value })))
                .ForMember(dest => dest.AutocheckSite, opt => opt.MapFrom(src => src.Site))
                .ForMember(dest => dest.AutocheckAuthentication, opt => opt.MapFrom(src => src.Authentication));


            // Java members with different names are paired explicitly; every other member is
            // matched by name in both directions.
            CreateMap<IJavaSettings, JavaSettingsModel>()
                .ForMember(dest => dest.Parameters, opt => opt.MapFrom(src => src.JavaParameters))
                .ForMember(dest => dest.UnpackUserPackages, opt => opt.MapFrom(src => src.IsUnpackUserPackages))
                .ForMember(dest => dest.Version, opt => opt.MapFrom(src => src.JavaVersion))
                .ReverseMap();

            CreateMap<ICSharpSettings, DotNetSettingsModel>()
                .ReverseMap();

            CreateMap<IFingerprintSettings, ComponentsSettingsModel>()
                .ReverseMap();

            // This map is one-way and is used only by the after-map step of the ScanSettings map.
            CreateMap<SourceControlSettings, SourceControlScanSettingsModel>();

            // VcsSettings is ignored here because it comes from a separate source property,
            // SourceControlSettings, and not from SourceSettings.
            CreateMap<SourceSettings, SourceScanSettingsModel>()
                .ForMember(p => p.VcsSettings, opt => opt.Ignore())
                .ReverseMap();

            // Recipients become an empty string when no mail parameters exist. Scan modules are
            // built from the flags, the language and both analysis switches, with a null
            // UsePmAnalysis treated as false.
            CreateMap<ScanSettings, ScanSettingsModel>()
                .ForMember(dest => dest.ProjectName, opt => opt.MapFrom(src => src.Name))
                .ForMember(dest => dest.UsePublicAnalysisMethod, opt => opt.MapFrom(src => src.IsUsePublicAnalysisMethod))
                .ForMember(dest => dest.DownloadDependencies, opt => opt.MapFrom(src => src.IsDownloadDependencies))
                .ForMember(dest => dest.ReportEmailRecipients, opt => opt.MapFrom(s => s.ReportMailSenderParameters == null
                    ? string.Empty
                    : s.ReportMailSenderParameters.EmailRecipients))
                .ForMember(dest => dest.ScanModules, opt => opt.MapFrom(src => src.ScanAppType.FromScanAppType(src.ProgrammingLanguage, src.UseTaintAnalysis, src.UsePmAnalysis ?? false)))
                .ForMember(dest => dest.BlackBoxSettings, opt =>
                {
                    // Black-box settings are mapped only when the BlackBox flag is set or an
                    // autocheck runs after the scan; otherwise the member is left unmapped.
                    opt.PreCondition(src => src.ScanAppType.HasFlag(ScanAppType.BlackBox) || src.RunAutocheckAfterScan);
                    opt.MapFrom(src => src.BlackBox);
                })
                .ForMember(dest => dest.DotNetSettings, opt =>
                {
                    // .NET settings are mapped only for these four languages.
                    opt.PreCondition(src => src.ProgrammingLanguage == ProgrammingLanguage.CSharp ||
                                            src.ProgrammingLanguage == ProgrammingLanguage.VBNet ||
                                            src.ProgrammingLanguage == ProgrammingLanguage.Cpp ||
                                            src.ProgrammingLanguage == ProgrammingLanguage.FSharp);
                    opt.MapFrom(src => src.DotNet);
                })
                .ForMember(dest => dest.JavaSettings, opt =>
                {
                    opt.PreCondition(src => src.ProgrammingLanguage == ProgrammingLanguage.Java);
                    opt.MapFrom(src => src.Java);
                })
                .ForMember(dest => dest.ComponentsSettings, opt => { opt.MapFrom(src => src.Fingerprint); })
                .ForMember(dest => dest.SourceSettings, opt =>
                {
                    opt.MapFrom(src => src.SourceSettings);
                })
                .AfterMap((src, dest, context) =>
                {
                    // VcsSettings can only be attached when source settings were mapped, because
                    // it is stored inside them.
                    if (dest.SourceSettings != null)
                    {
                        dest.SourceSettings.VcsSettings = context.Mapper
                            .Map<SourceControlScanSettingsModel>(src.SourceControlSettings);
                    }
                })
                .ReverseMap()
                .ConstructUsing((source, context) =>
                {
                    // A newly created target starts from the defaults before the members are
                    // mapped into it.
                    return (ScanSettings)ScanSettingsDefaults.SetDefaults(new ScanSettings());
                })
                .ForMember(dest => dest.ScanAppType, opt =>
                {
                    // The flags are rebuilt from the selected modules and the language, rather
                    // than copied from the model.
                    opt.MapFrom(src => src.ScanModules.ToScanAppType(src.ProgrammingLanguage));
                })
                .ForMember(dest => dest.UsePmAnalysis, opt =>
                {
                    opt.MapFrom((src, dest) =>
                    {
                        // Pattern matching is switched on only if the module is selected and the
                        // flags rebuilt from the modules include AndroidBehavioralAnalysis.
                        var args = src.ScanModules.ToScanAppType(src.ProgrammingLanguage);
                        return src.ScanModules.Contains(ScanModuleType.PatternMatching) &&
                               args.HasFlag(ScanAppType.AndroidBehavioralAnalysis);
                    });
                })
                .ForMember(dest => dest.UseTaintAnalysis, opt =>
                {
                    opt.MapFrom((src, dest) =>
                    {
                        // Comparing the language's own flag with AndroidBehavioralAnalysis chooses
                        // which module turns taint analysis on. For an Android language the
                        // SourceAnalyzer module is required; for any other language the
                        // StaticAnalysis module is required. Both cases also need the Android flag
                        // in the rebuilt flags.
                        var programmingLanguageType = src.ProgrammingLanguage.ToScanAppType();
                        var args = src.ScanModules.ToScanAppType(src.ProgrammingLanguage);
                        return
                            args.HasFlag(ScanAppType.AndroidBehavioralAnalysis)
                            && ((programmingLanguageType == ScanAppType.AndroidBehavioralAnalysis &&
                                 src.ScanModules.Contains(ScanModuleType.SourceAnalyzer)) || //Android свой анализ сорцов
                                (programmingLanguageType != ScanAppType.AndroidBehavioralAnalysis &&
                                 src.ScanModules.Contains(ScanModuleType.StaticAnalysis)));
                    });
                })
                .ForMember(dest => dest.ReportMailSenderParameters, opt =>
                {
                    opt.MapFrom((src, dest) =>
                    {
                        // A null or empty recipient string produces no mail parameters. So null
                        // parameters map forward to an empty string and come back as null.
                        if (!string.IsNullOrEmpty(src.ReportEmailRecipients))
                        {
                            return new ReportMailSenderParameters
                            {
                                EmailRecipients = src.ReportEmailRecipients
                            };
                        }

                        return null;
                    });
                });
        }
    }
}
