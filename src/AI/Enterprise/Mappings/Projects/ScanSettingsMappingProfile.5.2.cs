/*
 * Registers AutoMapper maps, in its constructor, between the scan-settings data contracts or
 * domain objects and the enterprise view models. White-box analysis switches are derived from the
 * ScanAppType flags. Proxy settings get defaults for a missing password or port. Black-box
 * authentication is mapped both ways between a flat AuthenticationItem and a model holding one
 * sub-model per authentication type. Site and black-box options are copied into the base black-box
 * model.
 */
#region Using Directives

using System;

using AutoMapper;

using AI.Domain.ScanSettings;
using AI.Domain.ScanSettings.BlackBox;
using AI.Domain.ScanSettings.BlackBox.Enums;
using AI.Domain.ScanSettings.WhiteBox;
using AI.Common.Extensions;
using AI.Enterprise.Models.Scan.Settings;
using AI.Enterprise.Models.Scan.Settings.BlackBox;
using AI.Enterprise.Models.Scan.Settings.BlackBox.Authentication;
using AI.Enterprise.Models.Scan.Settings.WhiteBox;
using AI.Enterprise.Models.ProjectWizard;

using Messages.DataContracts.Enums.Extensions;
using ScanSettings = Messages.DataContracts.ScanSettings;
using AI.Enterprise.Models.Scan.Settings.BlackBox.Cli;
using Messages.DataContracts.Enums;

#endregion

namespace AI.Enterprise.Mappings.Projects
{
    public class ScanSettingsMappingProfile : Profile
    {
        #region Constructors
        #region public ScanSettingsMappingProfile()
        /// <summary>
        /// Maps entities to models and back
        /// </summary>
        public ScanSettingsMappingProfile()
        {
            #region ** Scan Settings -> White Box Settings Model

            // Taint analysis is on when the Web flag and the stored taint switch are both set, or
            // when HasNonTaintMainLanguage returns true; for example, Web with the taint switch
            // false yields false unless that check succeeds.
            CreateMap<ScanSettings.ScanSettings, WhiteBoxSettingsModel>()
                .ForMember(dest => dest.UseTaintAnalysis, opt => opt.MapFrom(src => (src.CommonSettings.ScanAppType.HasFlag(ScanAppType.Web)
                                    && src.PmTaintSettings.UseTaintAnalysis)
                               || src.CommonSettings.ScanAppType.HasNonTaintMainLanguage()))
                .ForMember(dest => dest.UsePmAnalysis, opt => opt.MapFrom(src => (src.CommonSettings.ScanAppType.HasFlag(ScanAppType.Web)
                                   && src.PmTaintSettings.UsePmAnalysis)))
                .ForMember(dest => dest.UseMobileAnalysis, opt => opt.MapFrom(src => src.CommonSettings.ScanAppType.HasFlag(ScanAppType.Mobile)))
                .ForMember(dest => dest.UseNuGetAnalysis, opt => opt.MapFrom(src => src.CommonSettings.ScanAppType.HasFlag(ScanAppType.NuGet)))
                .ForMember(dest => dest.UseNpmAnalysis, opt => opt.MapFrom(src => src.CommonSettings.ScanAppType.HasFlag(ScanAppType.Npm)));

            #endregion ** Scan Settings -> White Box Settings Model

            // A null password becomes an empty string and a null port becomes 3128, so Port null
            // maps to 3128 while Port 8080 stays 8080; Username is copied unchanged.
            CreateMap<BlackBoxProxySettings, BlackBoxProxySettingsModel>()
                .ForMember(dest => dest.IsEnabled, opt => opt.MapFrom(p => p.IsEnabled))
                .ForMember(dest => dest.Username, opt => opt.MapFrom(p => p.Username))
                .ForMember(dest => dest.Password, opt => opt.MapFrom(p => p.Password ?? string.Empty))
                .ForMember(dest => dest.Port, opt => opt.MapFrom(p => p.Port ?? 3128));

            #region ** BlackBox Authentication Settings

            // The whole model is built inside ConstructUsing, and ForAllMembers Ignore stops
            // AutoMapper from overwriting the constructed members afterwards.
            CreateMap<BlackBoxAuthentication, BlackBoxAuthenticationFullModel>()
                .ConstructUsing((auth, context) =>
                {
                    // A null source maps to a null model rather than to an empty one.
                    if (auth == null)
                    {
                        return null;
                    }

                    var auth2 = new BlackBoxAuthenticationFullModel();
                    // AuthItem and its Credentials are dereferenced without checks, so both must
                    // be non-null. Only the sub-model matching the type is filled, and an unlisted
                    // type leaves Form, Http and Cookie all null.
                    switch (auth.AuthItem.Credentials.Type)
                    {
                        case AuthType.Form:
                            // Field names come from each credential's Name and entered values from
                            // its Value. The addresses, XPath and regex are trimmed only when
                            // present, so nulls stay null, and a null password becomes an empty
                            // string.
                            auth2.Form = new BlackBoxFormAuthenticationModel
                            {
                                LoginKey = auth.AuthItem.Credentials.Login.Name,
                                PasswordKey = auth.AuthItem.Credentials.Password.Name,
                                Login = auth.AuthItem.Credentials.Login.Value,
                                Password = auth.AuthItem.Credentials.Password.Value ?? string.Empty,
                                FormAddress = auth.AuthItem.FormUrl?.Trim(),
                                FormXPath = auth.AuthItem.FormXpath?.Trim(),
                                ValidationTemplate = auth.AuthItem.RegexpOfSuccess?.Trim(),
                                FormDetection = auth.AuthItem.FormDetection
                            };
                            break;

                        case AuthType.Http:
                            auth2.Http = new BlackBoxHttpAuthenticationModel
                            {
                                Login = auth.AuthItem.Credentials.Login.Value,
                                Password = auth.AuthItem.Credentials.Password.Value ?? string.Empty,
                                ValidationAddress = auth.AuthItem.TestUrl?.Trim()
                            };
                            break;

                        // Cookie values are copied without trimming, while the reverse map trims
                        // them.
                        case AuthType.RawCookie:
                            auth2.Cookie = new BlackBoxRawCookieAuthenticationModel
                            {
                                ValidationAddress = auth.AuthItem.TestUrl,
                                ValidationTemplate = auth.AuthItem.RegexpOfSuccess,
                                Cookie = auth.AuthItem.Credentials.Cookie
                            };
                            break;
                    }

                    // Type is set after the switch, so the model keeps its type even when no
                    // sub-model was filled.
                    auth2.Type = auth.AuthItem.Credentials.Type;

                    return auth2;
                })
                .ForAllMembers(x => x.Ignore());

            // Each conversion builds a fresh AuthenticationItem, and the nested assignments below
            // need its Credentials, Login and Password objects to exist already.
            CreateMap<BlackBoxAuthenticationFullModel, BlackBoxAuthentication>()
                .ForMember(dest => dest.AuthItem, opt => opt.MapFrom((src, _) =>
                {
                    var bbAuth = new AuthenticationItem();

                    switch (src.Type)
                    {
                        // Form requires src.Form to be non-null; values are copied untrimmed, and
                        // a null password stays null here.
                        case AuthType.Form:
                            bbAuth.Credentials.Login.Name = src.Form.LoginKey;
                            bbAuth.Credentials.Login.Value = src.Form.Login;
                            bbAuth.Credentials.Password.Name = src.Form.PasswordKey;
                            bbAuth.Credentials.Password.Value = src.Form.Password;
                            bbAuth.FormUrl = src.Form.FormAddress;
                            bbAuth.FormXpath = src.Form.FormXPath;
                            bbAuth.RegexpOfSuccess = src.Form.ValidationTemplate;
                            bbAuth.FormDetection = src.Form.FormDetection;
                            break;

                        // HTTP authentication sets only the credential values and leaves the field
                        // names untouched.
                        case AuthType.Http:
                            bbAuth.Credentials.Login.Value = src.Http.Login;
                            bbAuth.Credentials.Password.Value = src.Http.Password;
                            bbAuth.TestUrl = src.Http.ValidationAddress;
                            break;

                        // Every cookie field is trimmed with no null check, so RawCookie needs the
                        // address, template and cookie to be non-null.
                        case AuthType.RawCookie:
                            bbAuth.TestUrl = src.Cookie.ValidationAddress.Trim();
                            bbAuth.RegexpOfSuccess = src.Cookie.ValidationTemplate.Trim();
                            bbAuth.Credentials.Cookie = src.Cookie.Cookie.Trim();
                            break;
                    }

                    // The credential type is written for every input, including types with no
                    // branch above.
                    bbAuth.Credentials.Type = src.Type;
                    return bbAuth;
                }));
            #endregion

            #region ** Scan Settings -> BlackBoxSettings

            // Site comes from the common settings and the remaining members from the black-box
            // settings, so both parts of the source must be non-null.
            CreateMap<ScanSettings.ScanSettings, BlackBoxSettingsBaseModel>()
                .ForMember(dest => dest.Site, opt => opt.MapFrom(src => src.CommonSettings.Site))
                .ForMember(dest => dest.Level, opt => opt.MapFrom(src => src.BlackBoxSettings.Level))
                .ForMember(dest => dest.SslCheck, opt => opt.MapFrom(src => src.BlackBoxSettings.SslCheck))
                .ForMember(dest => dest.ScanScope, opt => opt.MapFrom(src => src.BlackBoxSettings.ScanScope));

            #endregion ** Scan Settings -> BlackBoxSettings
        }

        #endregion ** Scan Settings Mapping

        #endregion public ScanSettingsMappingProfile()
    }
}
