/*
 * Holds one external sign-in provider as settable data with no behaviour of its own: an identity,
 * a scheme, one settings object per protocol, and collections of user and role mappings.
 */
using System.Collections.Generic;
using AI.Enterprise.Configuration;
using UserMapping = AI.Enterprise.Security.Settings.UserMapping;
using LdapSettings = AI.Enterprise.Security.Settings.LdapSettings;
using OpenIdSettings = AI.Enterprise.Security.Settings.OpenIdSettings;
using Saml2Settings = AI.Enterprise.Security.Settings.Saml2Settings;
using RoleMapping = AI.Enterprise.Security.Settings.RoleMapping;

namespace AI.Domain.ExternalAuth
{
    /// <summary>
    /// An external auth provider with its settings; only the settings of its <see cref="Scheme"/>
    /// are used.
    /// </summary>
    public class AuthProvider
    {
        /// <summary>
        /// A string here, whereas the stored AuthProviderBase record uses a long Id and a separate
        /// Guid SettingsId.
        /// </summary>
        public string Id { get; set; }

        public string Name { get; set; }

        public AuthProviderScheme Scheme { get; set; }

        public LdapSettings LdapSettings { get; set; }

        public OpenIdSettings OpenIdSettings { get; set; }

        public Saml2Settings Saml2Settings { get; set; }

        /// <summary>
        /// The collection is read-only but the property is settable, so a change replaces the whole
        /// collection. If it is never set, it stays null.
        /// </summary>
        public IReadOnlyCollection<UserMapping> UserMappings { get; set; }

        public IReadOnlyCollection<RoleMapping> RoleMappings { get; set; }
    }
}
