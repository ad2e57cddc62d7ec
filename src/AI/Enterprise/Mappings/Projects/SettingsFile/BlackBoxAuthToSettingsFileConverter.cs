/*
 * Maps a domain black-box authentication object to its settings-file form. The credential type
 * picks one of three branches, and each branch fills only the matching sub-object (Form, Http or
 * Cookie). A missing AuthItem or Credentials, or any other credential type, yields a result of
 * type None with no sub-object. The reverse mapping is done by
 * BlackBoxFileAuthToSettingsConverter.
 */
using AI.Domain.ScanSettings.BlackBox;
using AI.Domain.ScanSettings.BlackBox.Enums;
using AI.Domain.SettingsFile;
using AutoMapper;

namespace AI.Enterprise.Mappings.Projects.SettingsFile
{
    internal class BlackBoxAuthToSettingsFileConverter : ITypeConverter<BlackBoxAuthentication, BlackBoxAuthenticationSettingsFile>
    {
        public BlackBoxAuthenticationSettingsFile Convert(BlackBoxAuthentication source, BlackBoxAuthenticationSettingsFile dest, ResolutionContext context)
        {
            // A null source returns the existing destination as it is, which may itself be null.
            if (source is null)
            {
                return dest;
            }

            // The null-conditional check covers both a missing AuthItem and missing Credentials,
            // so the branches below can dereference both.
            if (source.AuthItem?.Credentials == null)
            {
                return new BlackBoxAuthenticationSettingsFile { Type = AuthType.None };
            }

            // Form carries both the field names (Login.Name, Password.Name) and their values, plus
            // the form address, XPath, success regex and form detection setting.
            if (source.AuthItem.Credentials.Type == AuthType.Form)
            {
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
                        FormDetection = source.AuthItem.FormDetection
                    }
                };
            }

            // Http copies only the Value of Login and Password; their Name parts are not written
            // to the file.
            if (source.AuthItem.Credentials.Type == AuthType.Http)
            {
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
            }

            // Cookie stores the raw cookie string and reuses TestUrl and RegexpOfSuccess as the
            // validation address and template.
            if (source.AuthItem.Credentials.Type == AuthType.Cookie)
            {
                return new BlackBoxAuthenticationSettingsFile
                {
                    Type = AuthType.Cookie,
                    Cookie = new BlackBoxRawCookieAuthenticationSettingsFile()
                    {
                        ValidationAddress = source.AuthItem.TestUrl,
                        ValidationTemplate = source.AuthItem.RegexpOfSuccess,
                        Cookie = source.AuthItem.Credentials.Cookie
                    }
                };
            }

            // Any other credential type, including None itself, is written as None.
            return new BlackBoxAuthenticationSettingsFile { Type = AuthType.None };
        }
    }
}
