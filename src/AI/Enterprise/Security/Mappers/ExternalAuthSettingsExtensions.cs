using AI.Enterprise.Security.Settings;

namespace AI.Enterprise.Security.Mappers
{
    /// <summary>
    /// Assorted util methods for <see cref="OpenIdSettings"/> and <see cref="Saml2Settings"/>.
    /// </summary>
    public static class ExternalAuthSettingsExtensions
    {
        /// <summary>
        /// Replaces `*****` (masked value) with actual data store value.
        /// </summary>
        /// <param name="settings">inbound setting to check.</param>
        /// <param name="settingsFromStore">actual setting from store.</param>
        /// <returns>result of replacement.</returns>
        public static OpenIdSettings UnsealCredentials(this OpenIdSettings settings, OpenIdSettings settingsFromStore)
        {
            // A null input stays null, and with nothing stored the input is returned as is, mask
            // included.
            if (settings == null)
            {
                return null;
            }

            if (settingsFromStore == null)
            {
                return settings;
            }

            // Only an exact five-asterisk value is treated as unchanged; any other text, including
            // empty, replaces the stored secret. The input object is changed in place.
            if (settings.ClientSecret == "*****")
            {
                settings.ClientSecret = settingsFromStore.ClientSecret;
            }

            return settings;
        }

        /// <summary>
        /// Replaces `*****` (masked value) with actual data store value.
        /// </summary>
        /// <param name="settings">inbound setting to check.</param>
        /// <param name="settingsFromStore">actual setting from store.</param>
        /// <returns>result of replacement.</returns>
        public static Saml2Settings UnsealCredentials(this Saml2Settings settings, Saml2Settings settingsFromStore)
        {
            if (settings == null)
            {
                return null;
            }

            if (settingsFromStore == null)
            {
                return settings;
            }

            // Only the password is restored; certificate names and files are taken from the input
            // as they are.
            if (settings.SigningCertificatePassword == "*****")
            {
                settings.SigningCertificatePassword = settingsFromStore.SigningCertificatePassword;
            }

            return settings;
        }

        /// <summary>
        /// Replaces `*****` (masked value) with actual data store value.
        /// </summary>
        /// <param name="settings">inbound setting to check.</param>
        /// <param name="settingsFromStore">actual setting from store.</param>
        /// <returns>result of replacement.</returns>
        public static LdapSettings UnsealCredentials(this LdapSettings settings, LdapSettings settingsFromStore)
        {
            if (settings == null)
            {
                return null;
            }

            if (settingsFromStore == null)
            {
                return settings;
            }

            // The input is modified and returned, so the caller's object and the result are the
            // same instance.
            if (settings.RootUserPassword == "*****")
            {
                settings.RootUserPassword = settingsFromStore.RootUserPassword;
            }

            return settings;
        }
    }
}
