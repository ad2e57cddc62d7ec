/*
 * Rebuilds a domain black-box authentication object from its settings-file form, the inverse of
 * BlackBoxAuthToSettingsFileConverter. The file's Type selects the branch. For Form, Http and
 * Cookie, the matching sub-object supplies the credentials and validation fields. When the type
 * names one of these schemes but its sub-object is absent, the result still records that
 * credential type with otherwise empty credentials, so the chosen scheme survives the import.
 * Other types fall back to the passed destination or a new empty object.
 */
using AI.Domain.ScanSettings.BlackBox;
using AI.Domain.ScanSettings.BlackBox.Enums;
using AI.Domain.SettingsFile;
using AutoMapper;

namespace AI.Enterprise.Mappings.Projects.SettingsFile
{
    internal class BlackBoxFileAuthToSettingsConverter : ITypeConverter<BlackBoxAuthenticationSettingsFile, BlackBoxAuthentication>
    {
        public BlackBoxAuthentication Convert(BlackBoxAuthenticationSettingsFile source, BlackBoxAuthentication dest, ResolutionContext context)
        {
            // A null source returns dest unchanged, so a missing auth section leaves whatever the
            // caller passed in.
            if (source is null)
            {
                return dest;
            }

            if (source.Type == AuthType.Form)
            {
                // Only Credentials.Type is set here; Login, Password and the AuthItem URL and
                // XPath fields stay at their defaults.
                if (source.Form is null)
                {
                    return new BlackBoxAuthentication { AuthItem = new AuthenticationItem { Credentials = new AuthenticationCredentials() { Type = AuthType.Form } } };
                }

                // Each MappedAuthenticationObject pairs the form field name (LoginKey or
                // PasswordKey) with the entered value, mirroring the Form branch of the export
                // converter.
                return new BlackBoxAuthentication
                {
                    AuthItem = new AuthenticationItem
                    {
                        Credentials = new AuthenticationCredentials
                        {
                            Type = AuthType.Form,
                            Login = new MappedAuthenticationObject { Name = source.Form.LoginKey, Value = source.Form.Login },
                            Password = new MappedAuthenticationObject { Name = source.Form.PasswordKey, Value = source.Form.Password }
                        },
                        FormUrl = source.Form.FormAddress,
                        FormXpath = source.Form.FormXPath,
                        RegexpOfSuccess = source.Form.ValidationTemplate,
                        FormDetection = source.Form.FormDetection
                    }
                };
            }

            if (source.Type == AuthType.Http)
            {
                if (source.Http is null)
                {
                    return new BlackBoxAuthentication { AuthItem = new AuthenticationItem { Credentials = new AuthenticationCredentials() { Type = AuthType.Http } } };
                }

                // Http credentials get only Value; Name stays unset, because the HTTP file section
                // stores no field names.
                return new BlackBoxAuthentication
                {
                    AuthItem = new AuthenticationItem
                    {
                        Credentials = new AuthenticationCredentials
                        {
                            Type = AuthType.Http,
                            Login = new MappedAuthenticationObject { Value = source.Http.Login },
                            Password = new MappedAuthenticationObject { Value = source.Http.Password },
                        },
                        TestUrl = source.Http.ValidationAddress
                    }
                };
            }

            if (source.Type == AuthType.Cookie)
            {
                if (source.Cookie is null)
                {
                    return new BlackBoxAuthentication { AuthItem = new AuthenticationItem { Credentials = new AuthenticationCredentials() { Type = AuthType.Cookie } } };
                }

                // The cookie string goes into Credentials.Cookie, and ValidationAddress and
                // ValidationTemplate map back to TestUrl and RegexpOfSuccess.
                return new BlackBoxAuthentication
                {
                    AuthItem = new AuthenticationItem
                    {
                        TestUrl = source.Cookie.ValidationAddress,
                        RegexpOfSuccess = source.Cookie.ValidationTemplate,
                        Credentials = new AuthenticationCredentials
                        {
                            Type = AuthType.Cookie,
                            Cookie = source.Cookie.Cookie,
                        }
                    }
                };
            }

            // None and any unrecognised type land here. In that case dest is kept if given,
            // otherwise a new BlackBoxAuthentication is returned with nothing set by this method.
            // A None export therefore comes back without a credentials item, rather than with one
            // of type None.
            return dest ?? new BlackBoxAuthentication();
        }
    }
}
