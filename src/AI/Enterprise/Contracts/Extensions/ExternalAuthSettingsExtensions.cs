/*
 * Restores secret fields on incoming OpenID, SAML2 and LDAP settings from their stored
 * configuration counterparts when the incoming value is the literal "*****". Each overload changes
 * the passed settings object in place and returns that same instance, so callers may use either
 * the return value or the original reference.
 */
using AI.Enterprise.Security.Settings;
using AI.Enterprise.Contracts.ServicesSettings.ExternalAuth;

namespace AI.Enterprise.Contracts.Extensions
{
    public static class ExternalAuthSettingsExtensions
    {
        public static OpenIdSettings UnsealCredentials(this OpenIdSettings settings, OpenIdConfigurationSettings settingsFromStore)
        {
            // A null settings object yields null. A null store returns settings untouched, so a
            // "*****" value stays in place in that case.
            if (settings == null)
            {
                return null;
            }
            if (settingsFromStore == null)
            {
                return settings;
            }

            // Only an exact match is replaced: "****", an empty string or null is kept as the new
            // secret.
            if (settings.ClientSecret == "*****")
            {
                settings.ClientSecret = settingsFromStore.ClientSecret;
            }

            return settings;
        }

        public static Saml2Settings UnsealCredentials(this Saml2Settings settings, Saml2ConfigurationSettings settingsFromStore)
        {
            if (settings == null)
            {
                return null;
            }

            if (settingsFromStore == null)
            {
                return settings;
            }

            // Same rule as the OpenID overload, applied to the signing certificate password.
            if (settings.SigningCertificatePassword == "*****")
            {
                settings.SigningCertificatePassword = settingsFromStore.SigningCertificatePassword;
            }

            return settings;
        }

        public static LdapSettings UnsealCredentials(this LdapSettings settings, LdapConfigurationSettings settingsFromStore)
        {
            if (settings == null)
            {
                return null;
            }

            if (settingsFromStore == null)
            {
                return settings;
            }

            // Same rule, applied to the LDAP root user password.
            if (settings.RootUserPassword == "*****")
            {
                settings.RootUserPassword = settingsFromStore.RootUserPassword;
            }

            return settings;
        }
    }
}
