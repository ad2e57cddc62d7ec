/*
 * Translates black-box scan settings between the project's models and the settings-file form as
 * AutoMapper type converters, one class per direction for authentication and one that builds the
 * black-box model from a whole settings file. Each converter returns the destination it was given
 * when the source is null. The authentication converters look only at the credential type to
 * decide which sub-block to read or write, so the file side holds a Form, Http or Cookie block
 * matching its Type. The file-to-model converter copies plain fields itself and hands
 * authentication, address lists and proxy settings to the mapper in the resolution context.
 */
using System.Collections.Generic;
using System.Linq;
using AI.Domain.ScanSettings.BlackBox;
using AI.Domain.ScanSettings.BlackBox.Enums;
using AI.Domain.ScanSettings.Enums;
using AI.Domain.SettingsFile;
using AI.Enterprise.Models.Scan.Settings.BlackBox;
using AI.Enterprise.Models.Scan.Settings.BlackBox.Authentication;
using AutoMapper;

namespace AI.Enterprise.Mappings.Projects.SettingsFile;

/// <summary>
/// Writes model authentication into the file form, where the credential type picks the single
/// sub-block that gets filled and the rest stay unset.
/// </summary>
internal class BlackBoxAuthToSettingsFileConverter : ITypeConverter<BlackBoxAuthentication?, BlackBoxAuthenticationSettingsFile?>
{
    public BlackBoxAuthenticationSettingsFile? Convert(BlackBoxAuthentication? source, BlackBoxAuthenticationSettingsFile? dest, ResolutionContext context)
    {
        // A null source leaves the passed destination as it is instead of replacing it.
        if (source == null) return dest;
        // Missing auth item or missing credentials still yields a block, typed None, so the file
        // records that no authentication is used.
        if (source.AuthItem?.Credentials == null)
        {
            return new BlackBoxAuthenticationSettingsFile { Type = AuthType.None };
        }
        switch (source.AuthItem.Credentials.Type)
        {
            // Form keeps both the field names and values, for example Login.Name goes to LoginKey
            // and Login.Value to Login, with the form URL, XPath, success pattern and detection
            // mode alongside.
            case AuthType.Form:
                return new BlackBoxAuthenticationSettingsFile
                {
                    Type = AuthType.Form,
                    Form = new BlackBoxFormAuthenticationSettingsFile
                    {
                        LoginKey = source.AuthItem.Credentials.Login.Name,
                        PasswordKey = source.AuthItem.Credentials.Password.Name,
                        Login = source.AuthItem.Credentials.Login.Value,
                        Password = source.AuthItem.Credentials.Password.Value,
                        FormAddress = source.AuthItem.FormUrl,
                        FormXPath = source.AuthItem.FormXpath,
                        ValidationTemplate = source.AuthItem.RegexpOfSuccess,
                        FormDetection = source.AuthItem.FormDetection,
                    }
                };
            // Http keeps only the login and password values and the test URL as ValidationAddress;
            // field names are not written.
            case AuthType.Http:
                return new BlackBoxAuthenticationSettingsFile
                {
                    Type = AuthType.Http,
                    Http = new BlackBoxHttpAuthenticationSettingsFile
                    {
                        Login = source.AuthItem.Credentials.Login.Value,
                        Password = source.AuthItem.Credentials.Password.Value,
                        ValidationAddress = source.AuthItem.TestUrl
                    }
                };
            // Raw cookie stores the cookie string plus the test URL and success pattern used to
            // check it, with no login or password.
            case AuthType.RawCookie:
                return new BlackBoxAuthenticationSettingsFile
                {
                    Type = AuthType.RawCookie,
                    Cookie = new BlackBoxRawCookieAuthenticationSettingsFile
                    {
                        ValidationAddress = source.AuthItem.TestUrl,
                        ValidationTemplate = source.AuthItem.RegexpOfSuccess,
                        Cookie = source.AuthItem.Credentials.Cookie,
                    }
                };
            // Any other credential type, None included, is written as None with no sub-block.
            default:
                return new BlackBoxAuthenticationSettingsFile
                {
                    Type = AuthType.None
                };
        }
    }
}

/// <summary>
/// Reads the file form back into model authentication, rebuilding credentials from whichever
/// sub-block the Type names.
/// </summary>
internal class BlackBoxFileAuthToSettingsConverter : ITypeConverter<BlackBoxAuthenticationSettingsFile?, BlackBoxAuthentication?>
{
    public BlackBoxAuthentication? Convert(BlackBoxAuthenticationSettingsFile? source, BlackBoxAuthentication? dest, ResolutionContext context)
    {
        // Null source returns the given destination unchanged.
        if (source == null) return dest;
        switch (source.Type)
        {
            case AuthType.Form:
                // A Form type without its Form block yields credentials carrying only the type,
                // with login, password and form details left unset.
                return source.Form == null ? new BlackBoxAuthentication
                {
                    AuthItem = new AuthenticationItem
                    {
                        Credentials = new AuthenticationCredentials
                        {
                            Type = AuthType.Form,
                        },
                    },
                } : new BlackBoxAuthentication
                {
                    AuthItem = new AuthenticationItem
                    {
                        Credentials = new AuthenticationCredentials
                        {
                            Type = AuthType.Form,
                            Login = new MappedAuthenticationObject
                            {
                                Name = source.Form.LoginKey,
                                Value = source.Form.Login
                            },
                            Password = new MappedAuthenticationObject
                            {
                                Name = source.Form.PasswordKey,
                                Value = source.Form.Password
                            }
                        },
                        FormUrl = source.Form.FormAddress,
                        FormXpath = source.Form.FormXPath,
                        RegexpOfSuccess = source.Form.ValidationTemplate,
                        FormDetection = source.Form.FormDetection,
                    },
                };
            // Http login and password are restored as values only, since the file holds no field
            // names for them; ValidationAddress becomes TestUrl.
            case AuthType.Http:
                return source.Http == null ? new BlackBoxAuthentication
                {
                    AuthItem = new AuthenticationItem
                    {
                        Credentials = new AuthenticationCredentials
                        {
                            Type = AuthType.Http
                        },
                    }
                } : new BlackBoxAuthentication
                {
                    AuthItem = new AuthenticationItem
                    {
                        Credentials = new AuthenticationCredentials
                        {
                            Type = AuthType.Http,
                            Login = new MappedAuthenticationObject
                            {
                                Value = source.Http.Login
                            },
                            Password = new MappedAuthenticationObject
                            {
                                Value = source.Http.Password
                            }
                        },
                        TestUrl = source.Http.ValidationAddress
                    },
                };
            // Cookie type without its block gives type-only credentials; otherwise the cookie and
            // its validation URL and pattern are restored.
            case AuthType.RawCookie:
                return source.Cookie == null ? new BlackBoxAuthentication
                {
                    AuthItem = new AuthenticationItem
                    {
                        Credentials = new AuthenticationCredentials
                        {
                            Type = AuthType.RawCookie
                        }
                    }
                } : new BlackBoxAuthentication
                {
                    AuthItem = new AuthenticationItem
                    {
                        TestUrl = source.Cookie.ValidationAddress,
                        RegexpOfSuccess = source.Cookie.ValidationTemplate,
                        Credentials = new AuthenticationCredentials
                        {
                            Type = AuthType.RawCookie,
                            Cookie = source.Cookie.Cookie
                        },
                    }
                };
        }
        // Types with no case here, such as None, return the existing destination or a new
        // authentication with no AuthItem, which the opposite converter writes back as None.
        return dest ?? new BlackBoxAuthentication();
    }
}

/// <summary>
/// Builds the black-box settings model from a whole settings file.
/// </summary>
internal class FileToBlackBoxConverter
    : ITypeConverter<AiprojSettingsFile?, BlackBoxSettingsModel?>
{
    public BlackBoxSettingsModel? Convert(AiprojSettingsFile? source, BlackBoxSettingsModel? dest, ResolutionContext context)
    {
        // Null file returns the given destination.
        if (source == null) return dest;
        // Whether black-box scanning is active comes from the file's module list, not from the
        // presence of a black-box block; with no block only IsActive is set.
        if (source.BlackBoxSettings == null) return new BlackBoxSettingsModel
        {
            IsActive = source.ScanModules.Contains(ScanModuleType.BlackBox)
        };
        // Headers become HttpHeaderModel entries one per key and value, and a missing header list
        // stays null through the null-conditional; authentication, both address lists and proxy
        // settings go through the context mapper so nested maps apply to them.
        return new BlackBoxSettingsModel()
        {
            IsActive = source.ScanModules.Contains(ScanModuleType.BlackBox),
            RunAutocheckAfterScan = source.BlackBoxSettings.RunAutocheckAfterScan,
            Site = source.BlackBoxSettings.Site,
            SslCheck = source.BlackBoxSettings.SslCheck,
            Level = source.BlackBoxSettings.Level,
            ScanScope = source.BlackBoxSettings.ScanScope,
            Authentication = context.Mapper.Map<BlackBoxAuthenticationFullModel>(source.BlackBoxSettings.Authentication),
            AdditionalHttpHeaders = source.BlackBoxSettings?.AdditionalHttpHeaders?.Select(x => new HttpHeaderModel { Key = x.Key, Value = x.Value }).ToArray(),
            BlackListedAddresses = context.Mapper.Map<IReadOnlyCollection<BlackBoxAddressModel>>(source.BlackBoxSettings?.BlackListedAddresses),
            WhiteListedAddresses = context.Mapper.Map<IReadOnlyCollection<BlackBoxAddressModel>>(source.BlackBoxSettings?.WhiteListedAddresses),
            ProxySettings = context.Mapper.Map<BlackBoxProxySettingsModel>(source.BlackBoxSettings.ProxySettings)
        };
    }
}
